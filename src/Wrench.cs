/*
 * Allows one repair per contact: touching a Turret-tagged collider while the player is repairing
 * calls Player.Repair once. Leaving a turret re-arms it for the next touch.
 */
using UnityEngine;

public class Wrench : MonoBehaviour
{
    public GameObject player;
    private Player pp;

    private bool hasRepaired = false;
    private void Start()
    {
        pp = player.GetComponent<Player>();
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.transform.tag == "Turret")
        {
            // Only the moment of entry counts, so holding Space after contact triggers nothing
            // more.
            if (!hasRepaired && pp.isRepairing)
            {
                pp.Repair(collision.transform);
                hasRepaired = true;
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (hasRepaired)
        {
            if (collision.transform.tag == "Turret")
            {
                hasRepaired = false;
            }
        }
    }
}
