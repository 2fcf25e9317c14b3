/*
 * Enemy that walks horizontally at face * enemyspeed until it enters a cilmbingpoint trigger, then
 * climbs straight up with gravity off until a climbend trigger. stop runs after the movement each
 * frame and zeroes velocity while keyboardlistener.stop is true, so the freeze overrides whatever
 * Move or climbing set. Touching the Player deals damage. Takedamage plays hit particles and sets
 * the die animator bool.
 */
using UnityEngine;

public class enemy1 : MonoBehaviour
{
    Rigidbody2D rb;
    CapsuleCollider2D col;
    Animator anim;
    public float enemyspeed;
    public float speed;
    bool isclimb;
    float startspeed;

    [SerializeField]
    private float face;
    public int health;
    public ParticleSystem HitPs;
    public int damage;
    private keyboardlistener keyboardlistener;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        col=GetComponent<CapsuleCollider2D>();
        anim=GetComponent<Animator>();
        isclimb=false;
        // Keeps the inspector climb speed so each climb starts from it again.
        startspeed=speed;
          keyboardlistener = GameObject.FindGameObjectWithTag("keylistener").GetComponent<keyboardlistener>();

    }

    void Update()
    {
        if (isclimb)
        {
            climbing();
        }
        else
        {
            anim.SetBool("climb", false);
             Move();
        }
        stop();
    }
    private void Move()
    {
        GetComponent<Rigidbody2D>().gravityScale = 1;
        // Vertical velocity is reset to 0 every frame, so gravity cannot build up falling speed
        // while walking.
        rb.velocity = new Vector2(face * enemyspeed, 0);
        if (Mathf.Abs(rb.velocity.x) > Mathf.Epsilon)
        {
            anim.SetBool("walk", true);

        }
        if (Mathf.Abs(rb.velocity.y) < 0)
        {
            anim.SetBool("walk", false);

        }   
    }
    private void climbing()
    {
        GetComponent<Rigidbody2D>().gravityScale = 0;
        // Uses the growing speed, e.g. starting at 2 the upward speed is about 7 after one second
        // of climbing.
        rb.velocity = new Vector2(0,speed);
        anim.SetBool("climb", true);
        anim.SetBool("walk", false);
        // Climb speed grows by 5 a second and is reset at the next climbing point.
        speed+=5*Time.deltaTime;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("cilmbingpoint"))
        {
            isclimb=true;
            speed=startspeed;
        }
        if (collision.CompareTag("climbend"))
        {
            isclimb=false;
        }
        if(collision.gameObject.CompareTag("Player"))
        {
            collision.GetComponent<PlayerMoveControl>().TakeDamage(damage);
        }
        
    }
    public void Takedamage(int damage)
    {   
        health -= damage;
        Hit();
        // health is not clamped, so any further hit after death sets die again.
        if (health <= 0)
        {
            anim.SetBool("die", true);
            
        }
    }
    void die()
    {
        Destroy(gameObject);
    }
    private void Hit()
    {
        HitPs.Play();
    }
    private void stop()
    {
        if (keyboardlistener.stop==true)
        {
            rb.velocity = Vector2.zero;
            // Gravity goes back to 1 while frozen, even though climbing turns it off earlier in
            // the same frame.
            GetComponent<Rigidbody2D>().gravityScale=1;
        }
    }
    private void destroyrb()
    {
        col.enabled=false;
        rb.bodyType=RigidbodyType2D.Static;
    }
}
