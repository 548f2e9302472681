/*
 * Flies a projectile toward the transform given to Seek, a fixed distance per second. On reaching
 * it, the projectile damages that object's Enemy component and removes itself; it also removes
 * itself once the target is gone.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    private Transform target;

    private float speed = 6f;
    public float damage = 30f;
    public void Seek(Transform _target)
    {
        target = _target;
    }
    // Update is called once per frame
    private void Update()
    {
        if (target == null)
        {
            Destroy(gameObject);
            return;
        }
        Vector3 dir = target.position - transform.position;
        float distanceThisFrame = speed * Time.deltaTime;
        // Hitting when the gap fits within this frame's step keeps the bullet from overshooting
        // the target.
        if (dir.magnitude <= distanceThisFrame)
        {
            HitTarget();
            return;
        }
        transform.Translate(dir.normalized * distanceThisFrame, Space.World);
    }
    void HitTarget()
    {
        target.GetComponent<Enemy>().TakeDamage(damage);
        Destroy(gameObject);
    }
}
