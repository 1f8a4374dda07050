/*
 * On enable, hands the fire button to the drop-zone prefab and spawns one drop zone. When the
 * button reports firing, it plays a horn, calls the strike on that drop zone, restores the basic
 * gun, resets the button and disables itself.
 */
using UnityEngine;

public class AirStrikeCaller : MonoBehaviour
{
    public GameObject dropZone;
    GameObject dropZoneInstance;
    public GameObject basicGun;
    public GameObject fireButton;
    FireButton fireScript;

    public void OnEnable()
    {
        fireScript = fireButton.GetComponent<FireButton>();
        dropZone.GetComponent<Air_Strike>().fireButton = fireButton;
        dropZoneInstance = Instantiate(dropZone);

    }

    // Update is called once per frame
    void Update()
    {
        if (fireScript.isFiring)
        {
            FindObjectOfType<AudioManager>().Play("Horn");
            dropZoneInstance.GetComponent<Air_Strike>().CallAirStrike();
            basicGun.SetActive(true);
            fireScript.ResetButton();
            gameObject.SetActive(false);
        }
    }
}
