using UnityEngine;

/// <summary>
/// Moves the plane toward the drop zone, releases the bomb when close enough, then flies on
/// straight.
/// </summary>
public class Air_Move : MonoBehaviour
{
    GameObject target;
    public GameObject bomb;
    public float speed;
    float targetDistance;
    bool isDropped;
    public float dropDist;
    private Vector3 direction;
    // Start is called before the first frame update
    void Start()
    {
        
        isDropped = false;
        target = GameObject.FindGameObjectWithTag("Drop_Zone");
    }

    // Update is called once per frame
    void Update()
    {
         
        if (target != null)
        {
            //Get the distance from the bomb to the target
            Vector3 dest = new Vector3(target.transform.position.x , transform.position.y, target.transform.position.z);
            targetDistance = Vector3.Distance(dest, transform.position);
            Debug.Log(targetDistance);
            direction = dest - transform.position;
        }

        // Distance is never negative, so this fires once the plane is within dropDist of the zone.
        if (targetDistance > -dropDist && targetDistance < dropDist && !isDropped)
        {
            //Allow the bomb to fall off
            bomb.GetComponent<Rigidbody>().useGravity = true;
            bomb.GetComponent<SphereCollider>().enabled = true;
            Debug.Log("Bomb Dropped");
            isDropped = true;
        }


        // After the drop the plane stops turning and keeps its heading.
        if (!isDropped)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), 0.1f);
        }
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
        // The bomb is gone once it has been destroyed; the zone marker is removed and the plane
        // later.
        if (bomb == null)
        {
            Destroy(target);
            Destroy(gameObject, 10);
        }
        
    }
}
