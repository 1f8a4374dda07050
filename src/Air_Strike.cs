/*
 * Drop-zone marker for the air strike. Until triggered, it follows the point the camera looks at
 * each frame, snapping to ground hits or to the x/z of attackable targets at its current height.
 * CallAirStrike spawns the attacking aircraft once and then locks the marker in place.
 */
using UnityEngine;

public class Air_Strike : MonoBehaviour
{
    Camera playerCam;
    bool isTriggered;
    public GameObject airAttacker;
    public GameObject fireButton;
    FireButton fireScript;

    // Start is called before the first frame update
    void Start()
    {
        fireScript = fireButton.GetComponent<FireButton>();
        playerCam = FindObjectOfType<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!isTriggered)
        {
            RaycastHit hit;
            Ray ray = new Ray(playerCam.transform.position, playerCam.transform.forward);
            if (Physics.Raycast(ray, out hit, 1000))
            {
                if (hit.collider.tag == "Ground")
                {
                    transform.position = hit.point;
                }
                else if (hit.collider.tag == "Attackable" || hit.collider.tag == "Attacked")
                {
                    // Keeps its own height and takes only the target's horizontal position, so the
                    // marker centres on the object rather than on the surface point hit.
                    transform.position = new Vector3(hit.transform.position.x, transform.position.y, hit.transform.position.z);
                }
            }
        }
        
    }

    public void CallAirStrike()
    {
        playerCam = FindObjectOfType<Camera>();
        if (!isTriggered)
        {
            Debug.Log("calling air strike");
            Instantiate(airAttacker, playerCam.transform.position + new Vector3(-100 , 10, 0), airAttacker.transform.rotation);
            isTriggered = true;
            fireScript.WaitFire();
        }
        
    }

}
