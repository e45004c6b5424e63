/*
 * Moves this object steadily along negative z, removes it once Health is zero or below, and
 * handles trigger contacts by tag: it calls ApplyDamage.AreaDamageEnemies at its own position with
 * 12 and 50, spawns an effect where the other object is, and destroys that object.
 */
using UnityEngine;
using UnityEngine.UI;

public class move : MonoBehaviour
{
    public GameObject Explosion;
    public GameObject Volumetric;
    public GameObject Explosion2D;
    public int Health = 100;
    // Start is called before the first frame update
    void Start()
    {
      
    }
    // Update is called once per frame
    void Update()
    {
        // The speed is 2 units per second at any frame rate; at 50 fps each frame moves the object
        // 0.04 units.
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 2 * Time.deltaTime);
        // This runs every frame, so Health set to zero or below elsewhere removes the object by
        // the next Update.
        if(Health <= 0)
        {
            Destroy(this.gameObject);
        }
    }
   
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "abc")
        {
            // Zero passes this check, so a contact that arrives before Update destroys the object
            // still triggers a blast.
            if (Health >= 0)
            {
                print("Healt Before Blast1="+Health);
                ApplyDamage.AreaDamageEnemies(this.gameObject.transform.position, 12, 50);
                Instantiate(Explosion, other.gameObject.transform.position, other.gameObject.transform.rotation);
                Destroy(other.gameObject);
                print("Healt After Blast1=" + Health);
            }
        }
        else if (other.gameObject.tag == "EnemyToKill" )
        {
            if (Health >= 0)
            {
                print("Healt Before Blast2=" + Health);
                ApplyDamage.AreaDamageEnemies(this.gameObject.transform.position, 12, 50);
                Instantiate(Explosion2D, other.gameObject.transform.position, other.gameObject.transform.rotation);
                Destroy(other.gameObject);
                print("Healt After Blast2=" + Health);
            }
                
        }

        else if (other.gameObject.tag == "bullet")
        {
            // Unlike the two branches above, bullets trigger the blast whatever Health is.
            ApplyDamage.AreaDamageEnemies(this.gameObject.transform.position, 12, 50);
            Instantiate(Volumetric, other.gameObject.transform.position, other.gameObject.transform.rotation);
            Destroy(other.gameObject);
        }
        else
        {
            print("tag not found");
        }
    }
}
