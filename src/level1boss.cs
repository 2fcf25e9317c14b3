/*
 * Boss that fires projectiles on a cooldown while able is true and health is positive;
 * Dooropen.shoot on the Entry object drives its attack animation. preble and dishoot set and clear
 * able. checkplayer shows gantan, clears the attack bool and turns the boss 180° about Y whenever
 * a layer-7 collider is within collisionRadius. At zero health, Update runs die every frame: a
 * four-page dialogue that E releases advance and that destroys the boss at page 4.
 */
using UnityEngine;
using UnityEngine.UI;

public class level1boss : MonoBehaviour
{
    public float offset;
    public GameObject projectile;
    public GameObject aimp;
    private Dooropen Dooropen;

    public GameObject conversation;
    public GameObject conversation_player;
    public GameObject conversation_enermy;
    public Text text;
    private int page;
    public Transform shotPoint;

    float timeBtwshots;
    public float startTimeBtwshots;
    Animator anim;
    private bool able;
    public int health;
    //血量
    public ParticleSystem HitPs;
    public LayerMask playerLayer;//检测玩家

    [SerializeField]
    private float face;
    [SerializeField]
    private float radialLength = 1.2f;
    [SerializeField]
    private float collisionRadius = 3f; //检测玩家的半径（半径检测玩家）
    private Vector2 down = new Vector2(0, -1);

    public GameObject gantan;

    void Start()
    {
        Dooropen = GameObject.FindGameObjectWithTag("Entry").GetComponent<Dooropen>();
        anim = GetComponent<Animator>();
        // Overrides the inspector value with a mask for layer 7 only (1 << 7 = 128).
        playerLayer = 1 << 7;
        conversation_enermy.SetActive(false);
        conversation_player.SetActive(false);
        page = 0;
        conversation.SetActive(false);


    }


    void Update()
    {

        // Order matters: checkplayer runs after Shooting, so while the player is in range its
        // false for the attack bool is the one that stands.
        Shooting();
        if (able==true&&health>0)
        {
            // timeBtwshots starts at 0, so the first shot fires on the first frame able is true,
            // then about every startTimeBtwshots seconds.
            shootbullet();
        }

        if (health<=0)
        {
            if (page<=5)
            {
              die();  
            }
        
        }

        checkplayer();
    }
    void Shooting()
    {
        if (Dooropen.shoot == true)
        {
            anim.SetBool("attack", true);
        }
        else
        {
            anim.SetBool("attack", false);
        }
    }
    void shootbullet()
    {
        if (timeBtwshots <= 0)
        {
            SoundManager.laserPlay();
            // A fixed 140° about Z; since bullet moves along its local up, shots head down-left.
            Instantiate(projectile, shotPoint.position, Quaternion.Euler(0, 0, 140));
            timeBtwshots = startTimeBtwshots;
        }
        else
        {
            timeBtwshots -= Time.deltaTime;
        }

    }

    void preble()
    {
        able = true;
    }

    void dishoot()
    {
        able = false;
    }
    public void Takedamage(int damage)
    {
        health -= damage;
        Hit();
        if (health <= 0)
        {
            // Update picks up health at or below 0 and starts polling die.
            anim.SetBool("die", true);

        }
    }
    void die()
    {
        conversation.SetActive(true);
        // Each E release advances one page and hides gantan.
        if (Input.GetKeyUp(KeyCode.E))
        {
            gantan.SetActive(false);
            page++;
        }


        switch (page)
        {
            case 0:
            conversation_enermy.SetActive(true);
            text.text="你和我们不同。你现在什么也不知道";
            break;
            case 1:
            conversation_enermy.SetActive(false);
            conversation_player.SetActive(true);
            text.text="那又怎样";
            break;
            case 2:
            conversation_player.SetActive(false);
            conversation_enermy.SetActive(true);
            text.text="再往前走，也找不到尽头";
            break;
            case 3:
            conversation_enermy.SetActive(false);
            conversation_player.SetActive(true);
            text.text="......";
            break;
            case 4:
            // page is reset, but Destroy removes the boss at the end of this frame.
            page = 0;
            conversation.SetActive(false);
            Destroy(gameObject);
            break;
        }
    }
    private void Hit()
    {
        HitPs.Play();
    }
    /// <summary>
    /// Returns an overlapping collider on playerLayer, or null if there is none; callers only test
    /// it for null.
    /// </summary>
    private Collider2D IsPlayerView()
    {
        return Physics2D.OverlapCircle(transform.position, collisionRadius, playerLayer);
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, collisionRadius);
        // Editor gizmo: with face 1 and radialLength 1.2 the line ends 1.2 right and 1.2 below the
        // boss.
        Gizmos.DrawLine(transform.position, (Vector2)transform.position + new Vector2(face, 0) * radialLength + down * radialLength);
    }

    void checkplayer()
    {

        if (IsPlayerView() != null)
        {
            gantan.SetActive(true);
            anim.SetBool("attack", false);
            // Sets an absolute rotation rather than a flip, so repeating it each frame keeps the
            // boss at 180°.
            transform.localRotation = Quaternion.Euler(0, 180, 0);
        }
    }



}
