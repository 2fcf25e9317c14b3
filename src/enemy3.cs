/*
 * Controls an enemy that reacts to the player. Update first zeroes velocity whenever the
 * keyboardlistener's stop flag is set, then checks a circle of collisionRadius on playerLayer.
 * With the player in range it shows gantan, clears the attack animation bool and turns to a 180
 * degree Y rotation; otherwise it hides gantan. A Player-tagged collider entering the trigger is
 * hurt through its PlayerMoveControl.TakeDamage. Takedamage on this enemy lowers health, plays the
 * hit particles and starts the die animation at zero or below.
 */
using UnityEngine;

public class enemy3 : MonoBehaviour
{
    private Rigidbody2D rb;
    private CapsuleCollider2D col;
    private Animator anim;
    public float enemyspeed;
    public float speed;
    [SerializeField]
    private float face;
    public int health;
    public ParticleSystem HitPs;
    public int damage;
    private keyboardlistener keyboardlistener;

    public LayerMask playerLayer; //玩家层级
    [SerializeField]
    private float radialLength = 1.2f; //正射线检测长度
    [SerializeField]
    private float collisionRadius = 3f; //圆检测半径.
    private Vector2 down = new Vector2(0, -1);//下方向.
    public GameObject gantan;


    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        col = GetComponent<CapsuleCollider2D>();
        anim = GetComponent<Animator>();
        keyboardlistener=GameObject.FindGameObjectWithTag("keylistener").GetComponent<keyboardlistener>();
        // Overrides any Inspector value with the mask for layer 7 alone, so OverlapCircle matches
        // only colliders on that layer.
        playerLayer = 1 << 7;
    }

    // Update is called once per frame
    void Update()
    { 
        stop();
        checkplayer();
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            collision.GetComponent<PlayerMoveControl>().TakeDamage(damage);
        }
    }
    public void Takedamage(int damage)
    {
        health -= damage;
        Hit();
        if (health <= 0)
        {
            anim.SetBool("die", true);
        }
    }

    private void die()
    {
        Destroy(gameObject);
    }
    private void Hit()
    {
        HitPs.Play();
    }
    private void stop() //暂停功能复写，不通过object是因为整个游戏没有激活情况不一样
    {
        if(keyboardlistener.stop)
        {
            rb.velocity = Vector2.zero;
            GetComponent<Rigidbody2D>().gravityScale = 1;
        }
    }
    private void destroyrb()//死亡之后取消碰撞体
    {
        col.enabled = false;
        rb.bodyType= RigidbodyType2D.Static;
    }
    // 检测发射射线判断玩家是否进入巡逻圈内.
    private Collider2D IsPlayerView()
    {
        return Physics2D.OverlapCircle(transform.position, collisionRadius, playerLayer);
    }
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, collisionRadius);
        // The line points diagonally down: with face 1 and radialLength 1.2 it ends at an offset
        // of (1.2, -1.2).
        Gizmos.DrawLine(transform.position, (Vector2)transform.position + (new Vector2(face, 0) + down) * radialLength);
    }
    private void checkplayer()
    {
        if (IsPlayerView() != null)
        {
            gantan.SetActive(true);
            anim.SetBool("attack", false);
            transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
        }
        else
        {
            gantan.SetActive(false);
        }
    }
}
