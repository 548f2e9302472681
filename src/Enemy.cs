/*
 * Walks an enemy along the shared waypoint list and damages the generator by a fifth of its
 * remaining health on reaching the last point. It dies when damage brings health to zero. Awake
 * needs an object tagged GM carrying a GameController, and Start reads Waypoints.points, which the
 * waypoints' Awake must have filled. On death it may drop a pickup and hands one of its own audio
 * sources to the controller to play.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemy : Entity
{

    public float enemyMovespeed;

    private float startHealth = 100;

    public float health;

    private Transform target;
    private int waypointIndex = 0;

    public Image HealthBar;

    public GameObject gameMaster;

    public GameObject pickup;

    GameController gc;

    AudioSource[] _as;

    bool hasDamaged = false;

    bool isDead = false;

    void Awake()
    {
        gameMaster = GameObject.FindGameObjectWithTag("GM");
        gc = gameMaster.GetComponent<GameController>();
        _as = gameObject.GetComponents<AudioSource>();
        print(_as.Length);
        
    }
    public void TakeDamage(float damage)
    {
        health -= damage;
        HealthBar.fillAmount = health / startHealth;
        // Two lethal hits in one frame must not kill it twice before it is destroyed.
        if (health <= 0 && !isDead)
        {
            isDead = true;
            Die();
        }
    }
    void Die()
    {
        // The int overload excludes the upper bound, so any of the audio sources can be picked.
        int rand = Random.Range(0,_as.Length);
        DropPickUp();
        gc.deadEnemy(_as[rand]);
        Destroy(gameObject);
        
    }

    void DropPickUp()
    {
        // Random.Range(1, 5) yields 1 to 4, so 3 and 4 drop a pickup: a 1 in 2 chance.
        bool willDrop = Random.Range(1, 5) > 2;
        if (willDrop)
            Instantiate(pickup, transform.position, transform.rotation);
    }

    private void Start()
    {
        health = startHealth;
        setMovespeed(enemyMovespeed);
        target = Waypoints.points[0];
    }
    private void Update()
    {
        Vector3 dir = (target.position - transform.position).normalized;
        transform.Translate(dir * enemyMovespeed * Time.deltaTime, Space.World);
        if (Vector3.Distance(transform.position, target.position) < 0.2f)
        {
            getNextWaypoint();

        }
    }
    private void getNextWaypoint()
    {
        if (waypointIndex >= Waypoints.points.Length - 1)
        {
            // The flag stops a second generator hit if this runs again before the object is
            // destroyed at frame end; a full-health enemy deals 100 / 5 = 20.
            if (!hasDamaged)
            {
                hasDamaged = true;
                gc.DmgGenerator(health / 5);
            }
            Destroy(gameObject);
            return;

            
        }

        waypointIndex++;
        target = Waypoints.points[waypointIndex];



    }


}
