/*
 * Projectile that moves along its local up at speed each frame, removes itself after lifeTime
 * seconds, and damages a Player it touches without being destroyed.
 */
using UnityEngine;

public class bullet : MonoBehaviour
{   
    public float speed;
    public float lifeTime;
    public int damage;
    PolygonCollider2D pol;
    BoxCollider2D box;
    public GameObject destroyEffect;
    Vector3 direction;

    
    private void Start()
    {
        // Scheduled once at spawn; a hit does not shorten the lifetime.
        Invoke("DestroyProjectile",lifeTime);
        box=GetComponent<BoxCollider2D>();
        // The bullet travels along its local up, so the spawn rotation aims it.
        direction = Vector3.up;
    }

    private void Update() {
        attack();
    }
    private void attack()
    {
        // Translate works in local space, so the spawn rotation steers it: at 140° about Z, up
        // points down-left.
        transform.Translate(direction * speed * Time.deltaTime);
    }


    private void DestroyProjectile()
    {
        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            other.GetComponent<PlayerMoveControl>().TakeDamage(damage);
        }
    }
}
