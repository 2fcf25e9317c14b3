/*
 * Drives the player body each frame: Update runs CheckGround, Flip, Jump, changeAnimation and
 * limitKey in that order, and limitKey calls Run unless limit is set. The BoxCollider2D touching
 * the Ground layer resets jumpCount, which allows one extra jump in the air. The Animator bools
 * walk, stand, jump and fall follow velocity and ground state. TakeDamage lowers health and plays
 * the hit particles; at zero or below it sets limit, starts the die animation and makes the
 * Rigidbody2D static. endlimit clears limit and sets Time.timeScale back to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

//主角移动跳跃
public class dcontrol : MonoBehaviour
{
    public ParticleSystem HitPs;

    public float runSpeed;
    public float jumpSpeed;
    private int jumpCount;
    private Rigidbody2D rb;
    private Animator myAnimator;
    private BoxCollider2D myfeet;
    private bool isGround;
    public float sprintSpeedMultiplier = 2f; // 冲刺速度倍增因子
    public float sprintDuration = 0.5f; // 冲刺持续时间
    private bool isSprinting;
    private bool isWalking;
    public float gravity;

    private bool limit;
    private float moving;
    public int health;
    void CheckGround()
    {
        // 检查地面碰撞
        isGround = myfeet.IsTouchingLayers(LayerMask.GetMask("Ground"));
        if (isGround)
        {
            jumpCount = 1;
        }
    }
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        myAnimator = GetComponent<Animator>();
        myfeet = GetComponent<BoxCollider2D>();
        rb.gravityScale = gravity;
        jumpCount = 0;
    }

    // Update is called once per frame
    void Update()
    {
        CheckGround();
        Flip();
        Jump();
        changeAnimation();
        limitKey();

    }

    void Run()
    {
        moving = Input.GetAxis("Horizontal");
        //行走速度
        Vector2 playerVel = new Vector2(moving * -runSpeed, rb.velocity.y);
        rb.velocity = playerVel;
        //walk动画
        isWalking = Mathf.Abs(rb.velocity.x) > Mathf.Epsilon && isGround;
        myAnimator.SetBool("walk", isWalking);
        myAnimator.SetBool("stand", isGround);
    }
    void Flip()
    {
        if (Mathf.Abs(rb.velocity.x) > Mathf.Epsilon)
        {

            // Speeds between Mathf.Epsilon and 0.1 in either direction leave the current rotation
            // unchanged.
            if (rb.velocity.x > 0.1f)
            {
                transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
            }
            if (rb.velocity.x < -0.1f)
            {
                transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            }
        }
    }
    void Jump()
    {
        if (Input.GetButtonDown("Jump"))
        {

            if (isGround)
            {
                myAnimator.SetBool("jump", true);
                Vector2 jumpVelocity = new Vector2(0, jumpSpeed);
                // Vector2 multiplication is component-wise, so this gives (0, jumpSpeed) and
                // zeroes horizontal speed. Run, later in the same Update, writes x from input
                // again unless limit is set.
                rb.velocity = Vector2.up * jumpVelocity;
                jumpCount = 1;
            }
            else if (jumpCount < 2)
            {
                // Mid-air jump: a ground jump leaves jumpCount at 1, so one press in the air
                // raises it to 2, and further presses fail until CheckGround sees the ground
                // again.
                myAnimator.SetBool("jump", true);
                Vector2 jumpVelocity = new Vector2(0, jumpSpeed);
                rb.velocity = Vector2.up * jumpVelocity;
                jumpCount++;
            }
        }
    }
    void changeAnimation()
    {

        // Cleared every frame. The grounded branch below, and Run later in Update, set it again.
        myAnimator.SetBool("stand", false);

        if (myAnimator.GetBool("jump"))//因为jump只上升后下降切换
        {
            if (rb.velocity.y < 0)
            {
                myAnimator.SetBool("jump", false);
                myAnimator.SetBool("fall", true);
            }
        }
        if (rb.velocity.y < 0)//下降自动触发fall
        {
            myAnimator.SetBool("jump", false);
            myAnimator.SetBool("fall", true);
        }
        else if (isGround)//站起
        {
            myAnimator.SetBool("fall", false);
            myAnimator.SetBool("stand", true);
        }
    }
    public void StopMovement()
    {

        // 将速度设置为零，停止角色的移动
        rb.velocity = Vector2.zero;

        // 禁用控制器的行走动画
        myAnimator.SetBool("walk", false);
    }

    //暂停策略
    private void limitKey()
    {
        // While limit is set, Run is skipped, so input no longer writes the velocity and the body
        // keeps whatever velocity physics gives it.
        if (limit)
        {
            if (Input.GetKey(KeyCode.W))
            {
                return;
            }
            if (Input.GetKey(KeyCode.A))
            {
                return;
            }
            if (Input.GetKey(KeyCode.S))
            {
                return;
            }
            if (Input.GetKey(KeyCode.D))
            {
                return;
            }
            moving = 0f;
        }
        else
        {
            Run();
        }
    }

    private void startlimit()
    {
        limit = true;


    }
    private void endlimit()
    {
        Time.timeScale = 1;
        limit = false;
    }
    public void TakeDamage(int damage)
    {
        health -= damage;
        Hit();
        if (health <= 0)
        {
            limit = true;
            myAnimator.SetBool("die", true);
            rb.bodyType = RigidbodyType2D.Static;
        }
    }
    private void dead()
    {
        SceneManager.LoadScene(9);
        Destroy(gameObject);
    }
    private void playsound()
    {
        SoundManager.walkPlay();
    }

    private void Hit()
    {
        HitPs.Play();
        

    }
}
