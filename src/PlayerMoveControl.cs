/*
 * Controls a 2D player from input. Each frame, Update checks ground contact through the feet
 * collider, turns the sprite to face its horizontal velocity, handles jumps and sets animator
 * bools. Then, unless the limit flag is set, it applies run velocity. Ground contact resets the
 * jump counter, which allows one extra jump in the air. TakeDamage lowers health; at zero or below
 * it sets the limit flag, starts the die animation and makes the body static.
 */
using UnityEngine;

public class PlayerMoveControl : MonoBehaviour
{
    public float runSpeed;
    public float jumpSpeed;
    /// <summary>
    /// A ground jump sets this to 1 and the one air jump raises it to 2. Further presses are
    /// ignored until ground contact resets it.
    /// </summary>
    private int jumpCount;
    private Rigidbody2D rb;
    private Animator myAnimator;
    private BoxCollider2D myfeet;
    private bool isGround, isSprinting, isWalking;
    public float gravity;
    /// <summary>
    /// While this is true, limitKey skips Run, so input no longer sets horizontal velocity.
    /// </summary>
    private bool limit;
    private float moving;
    public int health;
    public float sprintSpeedMultiplier = 2.0f;
    public float sprintDuration = 0.5f;
    private void CheckGround()
    {
        isGround = myfeet.IsTouchingLayers(LayerMask.GetMask("Ground"));
        // On the ground one air jump is left, so walking off a ledge gives one, as a jump does.
        if (isGround)
            jumpCount = 1;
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

        // CheckGround runs first so that Jump and changeAnimation see this frame's ground state
        // and jump counter.
        CheckGround();
        Flip();
        Jump();
        changeAnimation();
        // This runs last because Jump replaces the whole velocity; Run then restores horizontal
        // speed and keeps the new vertical speed.
        limitKey();
    }
    private void Run()
    {
        moving = Input.GetAxis("Horizontal");
        // For example, an axis value of 0.5 with runSpeed 8 gives a horizontal speed of 4, while
        // the vertical speed is kept.
        Vector2 PlayerVelocity = new Vector2(moving * runSpeed, rb.velocity.y);

        rb.velocity = PlayerVelocity;

        isWalking = Mathf.Abs(rb.velocity.x) > Mathf.Epsilon && isGround;

        myAnimator.SetBool("walk", isWalking);

        myAnimator.SetBool("stand", isGround);
    }
    private void Flip()
    {
        // Between -0.1 and 0.1 neither branch fires, so the previous facing is kept.
        if (Mathf.Abs(rb.velocity.x) > Mathf.Epsilon)
        {
            if (rb.velocity.x > 0.1f)
                transform.localRotation = Quaternion.Euler(0, 0, 0);
            if (rb.velocity.x < -0.1f)
                transform.localRotation = Quaternion.Euler(0, 180, 0);
        }
    }
    private void Jump()
    {
        if (Input.GetButtonDown("Jump"))
        {
            if (isGround)
            {
                myAnimator.SetBool("jump", true);
                Vector2 jumpVelocity = new Vector2(0, jumpSpeed);
                // Vector2.up times the jump vector multiplies per component, giving (0,
                // jumpSpeed).
                rb.velocity = Vector2.up * jumpVelocity;
                jumpCount = 1;
                return;
            }
            if (jumpCount < 2)
            {
                myAnimator.SetBool("jump", true);
                Vector2 jumpVelocity = new Vector2(0, jumpSpeed);
                rb.velocity = Vector2.up * jumpVelocity;
                jumpCount++;
            }
        }

    }
    private void changeAnimation()
    {
        // Run, called later in the same Update, sets stand to the ground state again unless limit
        // is set.
        myAnimator.SetBool("stand", false);

        if (myAnimator.GetBool("jump"))
        {
            if (rb.velocity.y < 0)
            {
                myAnimator.SetBool("jump", false);
                myAnimator.SetBool("fall", true);

            }
        }
        if (rb.velocity.y < 0)
        {
            myAnimator.SetBool("jump", false);
            myAnimator.SetBool("fall", true);

        }
        else if (isGround)
        {
            myAnimator.SetBool("fall", false);
            myAnimator.SetBool("stand", true);
        }
    }
    public void StopMovement()
    {
        rb.velocity = Vector2.zero; // 将速度设置为零以停止移动
        myAnimator.SetBool("walk", false); // 停止 walk 动画
    
    }
    private void limitKey()
    {
        if (limit)
        {
            if (Input.GetKey(KeyCode.W))
                return;
            if (Input.GetKey(KeyCode.A))
                return;
            if (Input.GetKey(KeyCode.S))
                return;
            if (Input.GetKey(KeyCode.D))
                return;
            moving = 0;
        }
        else
        {
            Run();
        }
    }
    private void startlimit()
    { limit = true; }
    private void endlimit()
    {
        Time.timeScale = 1;
        limit = false;
    }
    public void TakeDamage(int damage)
    {
        health -= damage;
        if (health <= 0)
        {
            limit = true;
            myAnimator.SetBool("die", true);
            rb.bodyType = RigidbodyType2D.Static;
        }
    }
    void dead()
    {
        Destroy(gameObject);
    }
    private void playsound() { SoundManager.walkPlay(); }
    
}
