/*
 * Health of an object that enemies try to ruin: damage lowers health and heals restore it. At zero
 * health, Update marks it ruined once by spawning two fire effects, swapping all renderers to the
 * attacked material and retagging it Attacked. Once healed back to full, it restores the saved
 * materials, retags it Attackable and removes the fire. The optional health bar is rescaled and
 * labelled with the percentage after each change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Attackable_Health : MonoBehaviour
{
    public float health;
    public float original_health;

    /// <summary>
    /// Holds the original materials, the object's own first, then one per child in transform order;
    /// the restore in Update reads them back in that same order.
    /// </summary>
    private List<Material> child_renders = new List<Material>();
    public Material attacked;
    public GameObject fire;
    public float max_hor;
    public float min_hor;
    public float max_ver;
    public float min_ver;

    bool fire_added;
    bool is_attacked;
    GameObject fire_object_1;
    GameObject fire_object_2;
    Image[] collect;
    public Image currentHealthBar;
    public Text ratioText;
    Renderer myRender;
    // Start is called before the first frame update
    void Start()
    {
        collect = FindObjectsOfType<Image>();
        myRender = GetComponent<Renderer>();
        fire_added = false;
        child_renders.Add(myRender.material);
        foreach (Transform child in transform)
        {
            child_renders.Add(child.GetComponent<Renderer>().material);
        }
        UpdateHealthBar();
    }

    private void UpdateHealthBar()
    {
        if (currentHealthBar != null)
        {
            // Example: health 25 of original_health 100 gives ratio 0.25, a bar scaled to a
            // quarter width and the text 25%.
            float ratio = health / original_health;
            currentHealthBar.rectTransform.localScale = new Vector3(ratio, 1, 1);
            ratioText.text = (ratio * 100).ToString() + '%';
            
        }
    }

    public void Heal(float amount)
    {
        health += amount;
        UpdateHealthBar();
    }

    public void TakeDamage(float amount)
    {
        health -= amount;
        UpdateHealthBar();
    }


    // Update is called once per frame
    void Update()
    {
        if (health <= 0 && !fire_added && !is_attacked)
        {
            // The x and y offsets fall within the configured horizontal and vertical ranges; z
            // stays zero because only two components are given.
            Vector3 fireOffset_1 = new Vector3(Random.Range(max_hor, min_hor), Random.Range(max_ver, min_ver));
            Vector3 fireOffset_2 = new Vector3(Random.Range(max_hor, min_hor), Random.Range(max_ver, min_ver));
            if (fire != null)
            {
                fire_object_1 = Instantiate(fire, transform.position + fireOffset_1, transform.rotation);
                fire_object_2 = Instantiate(fire, transform.position + fireOffset_2, transform.rotation);
                ParticleSystem fire_flash = fire_object_1.GetComponent<ParticleSystem>();
                ParticleSystem fire_flash_2 = fire_object_2.GetComponent<ParticleSystem>();
                fire_flash.Play();
                fire_flash_2.Play();
                fire_added = true;
            }
            
            myRender.material = attacked;
            foreach (Transform child in transform)
            {
                child.GetComponent<Renderer>().material = attacked;
            }
            gameObject.tag = "Attacked";
            is_attacked = true;
            
        }

        // Health only climbs back through Heal, so this is the recovery point; health is set back
        // to original_health to drop any overshoot from the last heal.
        if (gameObject.tag == "Attacked"  && health >= original_health && is_attacked)
        {
            health = original_health;
            gameObject.tag = "Attackable";
            is_attacked = false;
            fire_added = false;
            int i = 1;
            myRender.material = child_renders[0];
            foreach (Transform child in transform)
            {
                if (child_renders.Count != 0)
                {
                    child.GetComponent<Renderer>().material = child_renders[i];
                    i += 1;
                }
               
               
            }
            if (fire != null)
            {
                Destroy(fire_object_1.gameObject);
                Destroy(fire_object_2.gameObject);
            }
            
            
        }
        
    }
}
