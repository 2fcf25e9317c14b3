using UnityEngine;

/// <summary>
/// Note projectile; like bullet, it travels along its local up, and it stays alive after a hit
/// until lifeTime runs out.
/// </summary>
public class yinfu : MonoBehaviour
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
        Invoke("DestroyProjectile", lifeTime);
        box=GetComponent<BoxCollider2D>();
        direction = Vector3.up;
    }

    private void Update()
    {
        attack();
    }
    private void attack()
    {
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
