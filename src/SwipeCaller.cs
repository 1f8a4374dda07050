using UnityEngine;


//will rotate the camera based on what swipe the player does 
public class SwipeCaller : MonoBehaviour
{
    public Swipe_Mechanics swipeControls;
    private Transform left, right;
    public Transform[] rocks;
    public bool righting, lefting;

    private Vector3 lookPosition;
    private Gyroscope_Rotation gyro;
    private float lerpTime = 0.5f;
    private int index = 1;

    private void Start()
    {
        lookPosition = this.transform.position;
        // index starts at 1, so rocks needs at least two entries or this throws.
        this.transform.LookAt(rocks[index]);
    }

    // Update is called once per frame
    void Update()
    {
        // Resetting to this frame's delta means the checks below clear a flag unless a swipe this
        // frame added extra time.
        lerpTime = Time.deltaTime;



        if (swipeControls.SwipeLeft)
        {
            lefting = true;
            lerpTime = Time.deltaTime + .05f;
        }

        if (lefting == true)
        {
            Debug.Log("swiping left");
            lookPosition = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z - 10);
            // Steps only in the frame of the swipe (the flag lasts one frame more) and stops at the
            // last rock; further left swipes re-aim at it.
            if (swipeControls.SwipeLeft && (index + 1) < rocks.Length)
            {
                index += 1;
                right = rocks[index];

            }
            else
            {
                right = rocks[index];
            }

            Vector3 _direction = (right.position - this.transform.position).normalized;
            Quaternion _lookRotation = Quaternion.LookRotation(_direction);

            var startRotation = this.transform.rotation;
            // Needs an AudioManager in the scene, otherwise this throws a null reference.
            FindObjectOfType<AudioManager>().Play("MenuChange");
            // A t of 1 returns the target rotation, so the camera snaps instead of easing.
            this.transform.rotation = Quaternion.Slerp(startRotation, _lookRotation, 1f);

        }
        if (Time.deltaTime >= lerpTime)
        {
            lefting = false;
        }

        if (swipeControls.SwipeRight)
        {
            righting = true;
            lerpTime = Time.deltaTime + 1f;
        }

        if (righting == true)
        {
            Debug.Log("swiping right");


            lookPosition = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z + 10);

            // Steps only in the frame of the swipe and stops at the first rock, index 0.
            if (swipeControls.SwipeRight && (index - 1) >= 0)
            {
                index -= 1;
                left = rocks[index];
            }
            else
            {
                left = rocks[index];
            }

            Vector3 _direction = (left.position - this.transform.position).normalized;
            Quaternion _lookRotation = Quaternion.LookRotation(_direction);

            var startRotation = this.transform.rotation;
            FindObjectOfType<AudioManager>().Play("MenuChange");
            this.transform.rotation = Quaternion.Lerp(startRotation, _lookRotation, 1f);
        }
        if (Time.deltaTime >= lerpTime)
        {
            righting = false;
        }
    }
}
