using UnityEngine;

public class lazer : MonoBehaviour
{
    private BoxCollider2D box;
    public int damage;
    // Start is called before the first frame update
    void Start()
    {
        box = GetComponent<BoxCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Called every frame, so a new Invoke is queued each frame; the first one fires 3 seconds
        // after spawn and destroys the laser.
        Invoke("deletelazer", 3f);
    }

    private void deletelazer()
    {
        Destroy(gameObject);
    }
    /// <summary>
    /// closebox and openbox have no callers here; animation events toggle the hit box during the
    /// beam.
    /// </summary>
    private void closebox()
    {
        box.enabled = false;
    }
    private void openbox()
    {
        box.enabled = true;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            other.GetComponent<PlayerMoveControl>().TakeDamage(damage);
        }
    }
}
