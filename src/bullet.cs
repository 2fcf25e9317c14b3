using UnityEngine;

/// <summary>
/// Projectile that moves every frame and removes itself after lifeTime seconds.
/// </summary>
public class bullet : MonoBehaviour
{   
    public float speed;
    public float lifeTime;
    public int damage;
    PolygonCollider2D pol;
    BoxCollider2D box;
    public GameObject destroyEffect;
    Vector3 drection;

    
    private void Start()
    {
        Invoke("DestroyProjectile",lifeTime);
        box=GetComponent<BoxCollider2D>();
        // The spawn position is used as the travel vector in local space, so speed and heading
        // depend on where the bullet was created.
        drection = transform.position;
    }

    private void Update() {
        attack();
    }
    private void attack()
    {
        transform.Translate(drection * speed * Time.deltaTime);
    }


    private void DestroyProjectile()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Contact deals damage but does not destroy the bullet; it can hit again until lifeTime runs
    /// out.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            other.GetComponent<PlayerMoveControl>().TakeDamage(damage);
        }
    }
}
