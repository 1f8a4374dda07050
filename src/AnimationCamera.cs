/*
 * Plays an intro view for five seconds. On start it hides the main menu and turns off the main
 * camera, its audio listener and swipe input; StartMainCamera then restores all of them and
 * destroys this intro camera object.
 */
using UnityEngine;

public class AnimationCamera : MonoBehaviour
{
    public Camera mainCamera;
    public GameObject mainMenuCanvas;
    // Start is called before the first frame update
    void Start()
    {
        mainMenuCanvas.SetActive(false);
        GetComponent<Camera>().enabled = true;
        mainCamera.GetComponent<AudioListener>().enabled = false;
        mainCamera.GetComponent<SwipeCaller>().enabled = false;
        mainCamera.enabled = false;
        Invoke("StartMainCamera", 5f);
    }

    void StartMainCamera()
    {
        mainMenuCanvas.SetActive(true);
        mainCamera.enabled = true;
        mainCamera.GetComponent<SwipeCaller>().enabled = true;
        mainCamera.GetComponent<AudioListener>().enabled = true;
        Destroy(gameObject);
    }

}
