/*
 * A collectible that expires after timeActive seconds. When an object tagged Player first touches
 * it, the time still left becomes scrap for BuildManager.
 */
using UnityEngine;

public class Pickup : MonoBehaviour
{
    public float timeActive = 5f;

    public GameObject gameController;
    BuildManager bm;


    bool isCollected = false;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.transform.tag == "Player")
        {
            if (!isCollected)
            {
                // Scrap is half the remaining time, rounded: 3.2 seconds left gives 2.
                bm.CollectPickup(Mathf.RoundToInt(timeActive / 2));
                isCollected = true;
                Destroy(gameObject);
            }
        }
    }

    void Awake()
    {
        gameController = GameObject.FindGameObjectWithTag("GM");
        bm = gameController.GetComponent<BuildManager>();
    }

    void Update()
    {
        timeActive -= Time.deltaTime;

        if (timeActive <= 0)
        {
            Destroy(gameObject);
        }
    }

}
