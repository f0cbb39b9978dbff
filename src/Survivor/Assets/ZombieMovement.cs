/*
 * Drives one zombie. Each frame it steers a NavMeshAgent toward the object named MainCharacter and
 * switches between attack and walk animations and sounds by distance. Bullet collisions cost it 20
 * health and update its own health bar. Once dead, it adds one to the score in GameControl, drops
 * a heart and removes itself. While it touches the Player, it lowers the player's health through
 * PlayerController and calls GameOver when that health reaches zero or less.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class ZombieMovement : MonoBehaviour
{
    private ParticleSystem bloodEffect;

    private int zombieHealth = 100;

    private float distance;
    private float zombieAttackWaitingPeriod = 1.667f;
   
    public GameObject heartAnimation;
    public AudioSource[] audioSources;
    
    private GameObject mainCharacter;
    private bool isZombieDead;

    private Image characterHealthBar;
    private Image zombieHealthBar;
    private void Start()
    {
        mainCharacter = GameObject.Find("MainCharacter");
        // Index 1 takes the second Image under each bar, the one whose fillAmount and color are
        // later set, so each bar needs at least two Images.
        characterHealthBar = GameObject.FindWithTag("CharacterHealthBar").GetComponentsInChildren<Image>()[1];
        zombieHealthBar = transform.Find("ZombieHealthBar").GetComponentsInChildren<Image>()[1];
        bloodEffect = transform.Find("BloodEffect").GetComponent<ParticleSystem>();
    }

    void Update()
    {
        if (!isZombieDead)
        {
            GetComponent<NavMeshAgent>().destination = mainCharacter.transform.position;
            distance = Vector3.Distance(transform.position, mainCharacter.transform.position);
            // Within 2.375 units it attacks: the health bar canvas is hidden, sound 0 stops and
            // sound 1 plays, and the walk branch reverses all three.
            if (distance < 2.375f)
            {

                GetComponentInChildren<Animation>().Play("Zombie_Attack_01");
                GetComponentInChildren<Canvas>().enabled = false;
                if (audioSources[0].isPlaying)
                {
                    audioSources[0].Stop();
                }
                if (!audioSources[1].isPlaying)
                {
                    audioSources[1].Play();
                }

            }
            else
            {
                
                GetComponentInChildren<Animation>().Play("Zombie_Walk_01");
                GetComponentInChildren<Canvas>().enabled = true;
                if (!audioSources[0].isPlaying)
                {
                    audioSources[0].Play();
                }
                if (audioSources[1].isPlaying)
                {
                    audioSources[1].Stop();
                }
               
            }
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.gameObject.tag.Equals("bullet") && !isZombieDead)
        {
            bloodEffect.Play();
            zombieHealth -= 20;
            float percentage = zombieHealth / 100.0f;
            zombieHealthBar.fillAmount = percentage;
            zombieHealthBar.color = Color.Lerp(Color.red, Color.green, percentage);
            // Health falls 100, 80, 60, 40, 20, 0, so the fifth hit is the one that drops it below
            // 20.
            if (zombieHealth < 20)
            {
                isZombieDead = true;
                GameObject.Find("_Scripts").GetComponent<GameControl>().SetScoreValue(GameObject.Find("_Scripts").GetComponent<GameControl>().GetScoreValue() + 1);
                // Making the collider a trigger and zeroing agent speed stop further collisions
                // and movement during the 1.667 seconds before the object is destroyed.
                GetComponent<Collider>().isTrigger = true;
                GetComponent<NavMeshAgent>().speed = 0;
                GetComponentInChildren<Canvas>().enabled = false;
                bloodEffect.Play();
                GetComponentInChildren<Animation>().Play("Zombie_Death_01");
                if (!audioSources[2].isPlaying)
                {
                    audioSources[2].Play();
                }
                Instantiate(heartAnimation, new Vector3(transform.position.x, transform.position.y + 2.15f, transform.position.z), Quaternion.identity);
                Destroy(gameObject,1.667f);
                
            }
        }
    }

    /// <summary>
    /// Calls the health update on each physics step the contact lasts, and the timing check there
    /// decides whether damage applies.
    /// </summary>
    void OnCollisionStay(Collision collision)
    {
        if (collision.collider.gameObject.tag.Equals("Player"))
        {
           
            characterHealthUpdater();
        }
    }

    public void characterHealthUpdater()
    {
        float timer = Time.time +1.667f;
        // Damage of 10 applies only when timer has reached zombieAttackWaitingPeriod, and that
        // threshold then moves to 1.667 seconds past timer.
        if (timer >= zombieAttackWaitingPeriod)
        {
            GameObject.Find("MainCharacter").GetComponent<PlayerController>().updateHealth(GameObject.Find("MainCharacter").GetComponent<PlayerController>().getHealth() - 10);
            float percentage = GameObject.Find("MainCharacter").GetComponent<PlayerController>().getHealth() / 100.0f;
            characterHealthBar.fillAmount = percentage;
            characterHealthBar.color = Color.Lerp(Color.red, Color.green, percentage);
            zombieAttackWaitingPeriod = timer + 1.667f;
        }
        // Checked on every call, whether or not damage was applied this time.
        if (GameObject.Find("MainCharacter").GetComponent<PlayerController>().getHealth() <= 0)
        {
            GameObject.Find("_Scripts").GetComponent<GameControl>().GameOver();
        }
    }

}
