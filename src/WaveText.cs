/*
 * Deactivates this object four seconds after each time it is enabled.
 */
using UnityEngine;

public class WaveText : MonoBehaviour
{
    private void OnEnable()
    {
        Invoke("CloseText",4);
    }


    private void CloseText()
    {
        gameObject.SetActive(false);
    }
}
