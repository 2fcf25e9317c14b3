/*
 * Starts an attack on J by setting the attack trigger on this object's Animator. showattack
 * enables the PolygonCollider2D on the object tagged "attackdg", plays the sword sound and slows
 * Time.timeScale to 0.1. closeattack disables that collider again.
 */
using UnityEngine;
//双重攻击
public class dgattack : MonoBehaviour
{
    private PolygonCollider2D pol;
    public GameObject attack0;
    public int damage;
    private Animator anim;

    public bool twiceack;

    void Start()
    {
        pol = GameObject.FindGameObjectWithTag("attackdg").GetComponent<PolygonCollider2D>();
        // This overwrites any attack0 set in the Inspector with this object.
        attack0 = gameObject;
        anim = GetComponent<Animator>();
    }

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

        pol.enabled = true;
        SoundManager.swordPlay();
        Time.timeScale = 0.1f;
    }
    private void closeattack()
    {
        pol.enabled = false;

    }
}
