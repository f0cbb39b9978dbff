/*
 * Fires bullets while the left mouse button is held, each launched forward at 20 units per second
 * with a muzzle effect and a sound. Touching a Heart-tagged trigger raises health by 10. Other
 * scripts read and set health through getHealth and updateHealth.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    public Transform bulletPos;
    public GameObject bullet;
    public GameObject burstEffect;

    private float shootWaitingPeriod = 0.325f;
    private float timer;
   
    private int health = 100;

    public Image healthBar;
    
    public AudioSource[] audioSources;
    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            timer = Time.time + 0.325f;
            Shoot();
        }
    }

    void Shoot()
    {
        // Fires only when timer has reached shootWaitingPeriod, and a shot then moves that
        // threshold to 0.325 seconds past timer.
        if (timer >= shootWaitingPeriod)
        {
            GameObject tmpBullet = Instantiate(bullet, bulletPos.position, bulletPos.rotation);
            GameObject tmpEffect = Instantiate(burstEffect, bulletPos.position, bulletPos.rotation);
            tmpBullet.GetComponent<Rigidbody>().velocity = bulletPos.transform.forward * 20;
            audioSources[0].Play();
            Destroy(tmpBullet, 0.5f);
            Destroy(tmpEffect, 1.25f);
            shootWaitingPeriod = timer + 0.325f;
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag.Equals("Heart"))
        {
            audioSources[1].Play();
            // The check against 90 keeps health at most 100: for example, 90 becomes 100 and 95
            // stays 95, though the heart is still consumed.
            if (health <= 90)
            {
                health += 10;
                float percentage = health / 100.0f;
                healthBar.fillAmount = percentage;
                healthBar.color = Color.Lerp(Color.red, Color.green, percentage);
            }
            Destroy(collider.gameObject);
        }
    }

    public int getHealth()
    {
        return health;
    }

    public void updateHealth(int newHealth)
    {
        health = newHealth;
    }
}
