/*
 * Declares an attack type that adds nothing to Attack_Attackables.
 */
using UnityEngine;

public class Stone_Attack : Attack_Attackables
{

}
