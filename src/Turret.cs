/*
 * Aims at the nearest tagged enemy within range, rechecked ten times a second, and fires bullets
 * at firerate shots per second. Health doubles as ammunition: each shot costs chargePerShot. At
 * 100 health with the default 20, it fires five times, then stays silent until Heal adds enough
 * again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Turret : Entity
{
    public Transform target;

    public string enemyTag = "Enemy";

    public float range = 5f;

    public GameObject bulletPrefab;
    public float firerate = 1f;
    private float firerateCountdown = 0f;

    private float startHealth = 100;

    public float health;

    public Image healthBar;

    public float chargePerShot = 20;

    AudioSource _as;

    // Start is called before the first frame update
    private void Start()
    {
        health = startHealth;
        InvokeRepeating("UpdateTarget", 0f, 0.1f);
        _as = gameObject.GetComponent<AudioSource>();
    }

    void UpdateTarget()
    {
        
        GameObject[] enemies = GameObject.FindGameObjectsWithTag(enemyTag) ;
        // Starting at infinity lets the first enemy checked become the nearest.
        float dist = Mathf.Infinity;

        
        GameObject nearestEnemy = null;
        foreach(GameObject enm in enemies)
        {
            float distToEnemy = Vector3.Distance(transform.position,enm.transform.position);
            if(distToEnemy < dist)
            {
                dist = distToEnemy;
                nearestEnemy = enm;
            }
        }
        if(nearestEnemy != null && dist <= range) 
        {
            target = nearestEnemy.transform;
        }
        else
        {
            target = null;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (target == null)
        {
            return;
        }
        
        if(firerateCountdown <= 0f)
        {
            Shoot();
            // A firerate of 1 resets the wait to 1 second; a firerate of 2 gives 0.5.
            firerateCountdown = 1f / firerate;
        }
        firerateCountdown -= Time.deltaTime;

        // Health is redrawn here only while a target exists; Player.Repair also calls UpdateHealth
        // after healing.
        UpdateHealth();
    }

    public void UpdateHealth()
    {
        healthBar.fillAmount = health / startHealth;
    }

    void Shoot()
    {
        if (health >= chargePerShot) {
            GameObject bulletGO = Instantiate(bulletPrefab, transform.position, transform.rotation);
            Bullet bullet = bulletGO.GetComponent<Bullet>();
            // Charge is spent only when the prefab carries a Bullet to aim.
            if (bullet != null)
            {
                bullet.Seek(target);
                _as.Play();
        
                health -= chargePerShot;
            }
            Debug.Log("shoot!");
        }
        
    }

    public void Heal(float healAmt) {

        health += healAmt;
    }
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position + Vector3.up * 0.5f, range);
    }
}
