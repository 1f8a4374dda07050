/*
 * Homing weapon that works in two phases. While marking is open, each frame the camera ray puts a
 * child marker on an unmarked enemy or attacked object until maxAttacks are marked. Once firing,
 * the boomerang spins and steers toward the first marked object; touching a marked object damages
 * enemies or heals attacked objects and removes the marker. When no markers remain, it returns to
 * its holder, re-enables the basic gun and disables its parent.
 */
using System.Collections.Generic;
using UnityEngine;

public class Boomerang : MonoBehaviour
{
    public int maxAttacks;
    public float speed;
    public float damage;
    private bool markingComplete;
    private bool firingComplete; //When the boomerang is deactivated
    public Camera playerCam;
    public Transform posHolder;
    public GameObject marker;
    public GameObject boomerangModel;
    public GameObject basicGun;
    public GameObject FireButton;
    FireButton fireScript;
    /// <summary>
    /// Marker objects still waiting to be hit; index 0 is the current target, and entries are
    /// removed as each marker is hit in OnTriggerEnter.
    /// </summary>
    private List<GameObject> marked = new List<GameObject>();

    public void OnEnable()
    {
        fireScript = FireButton.GetComponent<FireButton>();
        // Each time the weapon is taken it marks and fires anew.
        markingComplete = false;
        firingComplete = false;
    }

    void Deactivate()
    {
        transform.position = posHolder.position;
        transform.eulerAngles = posHolder.eulerAngles;
        boomerangModel.GetComponent<BoomerangRotate>().enabled = false;
        firingComplete = true;
    }
    // Update is called once per frame
    void Update()
    {
        RaycastHit hit;
        Ray ray = new Ray(playerCam.transform.position, playerCam.transform.forward);
        if (Physics.Raycast(ray, out hit, 1000))
        {
            // Marking stays closed once complete, even after markers are used up, until the next enable.
            if (marked.Count < maxAttacks && !markingComplete)
            {
                if (hit.collider.tag == "Enemy" || hit.collider.tag == "Mage" || hit.collider.tag == "Attacked")
                {
                    bool isMarked = false;
                    // A marker child means the object is already targeted, so this check leaves
                    // each object with at most one marker.
                    foreach (Transform child in hit.collider.transform)
                    {
                        if (child.tag == "Marker")
                        {
                            isMarked = true;
                        }
                    }
                    if (!isMarked)
                    {
                        GameObject mark = Instantiate(marker, hit.point, marker.transform.rotation);
                        mark.transform.SetParent(hit.collider.transform);
                        marked.Add(mark);
                    }
                    
                }
                
            }
            // Example: with maxAttacks 3, the third marker closes marking, so later looks at other
            // enemies add nothing.
            if (marked.Count == maxAttacks)
            {
                markingComplete = true;
            }
        }

        //Launch Boomerang
        if (fireScript.isFiring)
        {
            boomerangModel.GetComponent<BoomerangRotate>().enabled = true;
            if (marked.Count > 0)
            {
                GameObject currentTarget = marked[0];
                Vector3 direction = currentTarget.transform.position - transform.position;
                // Moves forward along its current facing, then turns a tenth of the way toward the
                // target, so it flies in a curve rather than straight at it.
                transform.Translate(Vector3.forward * speed * Time.deltaTime);
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), 0.1f);
            }
            else if(marked.Count == 0)
            {
                // With nothing left to hit, firing ends, and the check below hands control back to
                // the basic gun on this same frame.
                Deactivate();
            }
        }  
        if (firingComplete)
        {
            basicGun.SetActive(true);
            fireScript.ResetButton();
            transform.parent.gameObject.SetActive(false);
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Attacked")
        {
            Debug.Log("Hit");
            foreach (Transform child in other.gameObject.transform)
            {
                if (child.tag == "Marker")
                {
                    Attackable_Health health = other.transform.GetComponent<Attackable_Health>();
                    health.Heal(damage);
                    // Removes this marker from the target list so that marked[0] moves on to the
                    // next target.
                    marked.Remove(child.gameObject);
                    Destroy(child.gameObject);
                }
            }
        }
        else if (other.gameObject.tag == "Enemy" || other.gameObject.tag == "Mage")
        {
            foreach (Transform child in other.gameObject.transform)
            {
                if (child.tag == "Marker")
                {
                    Enemy_Health health = other.transform.GetComponent<Enemy_Health>();
                    health.TakeDamage(damage);
                    marked.Remove(child.gameObject);
                    Destroy(child.gameObject);
                }
            }
        }
    }
}
