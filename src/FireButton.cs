using UnityEngine;

/// <summary>
/// Sits on the fire Button; the special weapons read isFiring and hold or release the button.
/// </summary>
public class FireButton : MonoBehaviour
{
    public bool isFiring;
    bool isWaiting;

    // Called by the Button's click.
    public void Fire()
    {
        if (!isWaiting)
        {
            isFiring = true;
        }
    }

    // Holds the button: presses are ignored until ResetButton.
    public void WaitFire()
    {
        isFiring = false;
        isWaiting = true;
    }

    public void ResetButton()
    {
        isFiring = false;
        isWaiting = false;
    }
}
