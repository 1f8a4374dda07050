/*
 * An empty script that adds no fields or behaviour to its object.
 */
using UnityEngine;

public class Gyroscope_Rotation : MonoBehaviour
{
}
