/*
 * Controls an enemy that turns and moves toward the player. Each Update finds a collider on
 * playerLayer within collisionRadius and zeroes velocity if the keyboardlistener's stop flag is
 * set. For a collider tagged Player or twice_player, it then compares the player's side with face
 * and flips and moves on a mismatch. A Player-tagged collider entering the trigger is hurt through
 * PlayerMoveControl.TakeDamage. Takedamage on this enemy lowers health, plays hit particles and
 * starts the die animation at zero or below.
 */
using UnityEngine;

public class sheshou : MonoBehaviour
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
        keyboardlistener = GameObject.FindGameObjectWithTag("keylistener").GetComponent<keyboardlistener>();
        // Replaces the Inspector mask with the one for layer 7.
        playerLayer = 1 << 7;
    }

    // Update is called once per frame
    void Update()
    {
        Collider2D playerColl = IsPlayerView();
        stop();
        AccordingDirectionFlip(playerColl);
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
        if (keyboardlistener.stop)
        {
            rb.velocity = Vector2.zero;
            GetComponent<Rigidbody2D>().gravityScale = 1;
        }
    }
    private void destroyrb()//死亡之后取消碰撞体
    {
        col.enabled = false;
        rb.bodyType = RigidbodyType2D.Static;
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
        Gizmos.DrawLine(transform.position, (Vector2)transform.position + (new Vector2(face, 0) + down) * radialLength);
    }

    //位置更新
    private void AccordingDirectionFlip(Collider2D playerColl)
    {
        if (playerColl != null)
        {
            if (playerColl.CompareTag("Player") || playerColl.CompareTag("twice_player"))
            {
                // Equal x positions count as the player being on the right.
                int playerFace = 0;
                if (playerColl.transform.position.x < transform.position.x)
                {
                    playerFace = -1;


                }
                else
                {
                    playerFace = 1;
                }
                if (playerFace != face)
                {
                    Flip();
                    // Move runs only on a turn, so velocity is set at that moment and not every
                    // frame.
                    Move();
                }
            }
        }
    }
    private void Flip()
    {
        // Any face other than -1, including the default 0, becomes -1. With face 0 and the player
        // on the right, the first frame flips to -1 and the next frame flips to 1.
        face = (face == -1) ? 1 : -1;
        // The sign of face mirrors the sprite horizontally through the x scale.
        transform.localScale = new Vector2(face * 1, 1);
    }
    private void Move()
    {
        rb.velocity = new Vector2(face * enemyspeed, rb.velocity.y);
        if (Mathf.Abs(rb.velocity.x) > Mathf.Epsilon)
        {
            anim.SetBool("walk", true);
        }
        if (Mathf.Abs(rb.velocity.y) < 0)
        {
            anim.SetBool("walk", false);
        }
    }
}
