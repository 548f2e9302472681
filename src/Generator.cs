/*
 * Tracks the health of the object that enemies damage when they finish their path, and mirrors it
 * on a fill bar every frame. When health reaches zero, it plays its sound and asks the
 * GameController to end the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class Generator : MonoBehaviour
{
    public float health;

    private float startHealth = 100f;
    public Image healthBar;
    AudioSource AS;

    public GameObject gameController;
    GameController gm;
    // Start is called before the first frame update
    void Start()
    {
        health = startHealth;
        AS = gameObject.GetComponent<AudioSource>();
        gm = gameController.GetComponent<GameController>();
    }

    // Update is called once per frame
    void Update()
    {
        // The fill is a 0 to 1 fraction, so 60 health shows 0.6.
        healthBar.fillAmount = health / startHealth;
    }

    public void TakeDMG(float damage) 
    {    
        health -= damage;
        Debug.Log(health);
        if (health <= 0f)
        {
            Die();
        }
    }
    void Die()
    {
        Debug.Log("You Died");
        AS.Play();
        gm.GameOver();
    } 
    
}
