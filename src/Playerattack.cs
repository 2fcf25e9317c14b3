using UnityEngine;
//主角攻击脚本，对应攻击动画事件
public class Playerattack : MonoBehaviour
{
    private PolygonCollider2D pol;
    public GameObject attack0;
    public int damage;
    private Animator anim;

    public bool twiceack;
    // Start is called before the first frame update
    void Start()
    {
        // Uses the collider on the object tagged "attack"; the animator is taken from the
        // Player-tagged object, not this one.
        pol = GameObject.FindGameObjectWithTag("attack").GetComponent<PolygonCollider2D>();
        // This assignment replaces any attack0 set in the Inspector with this object.
        attack0=gameObject;
        anim = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
    }

    // Update is called once per frame

    void attack()
    {
        if (Input.GetKeyDown(KeyCode.J))
        {
            anim.SetTrigger("attack");
        }

    }

    void Update()
    {
        attack();
    }
    private void showattack()
    {

        // Runs as an animation event: enables the hitbox and sets time to 0.1 for hit-stop;
        // closeattack only disables the hitbox, so time scale must be restored elsewhere.
        pol.enabled = true;
        SoundManager.swordPlay();
        Time.timeScale = 0.1f;
    }
    private void closeattack()
    {
        pol.enabled = false;

    }
}
