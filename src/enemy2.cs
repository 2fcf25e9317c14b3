/*
 * Stationary enemy that switches between attack and stand. InvokeRepeating calls attack every 5
 * seconds starting at 0.5 s, and Update's own 5-second counter calls stand; show marks the attack
 * phase for showyinfu. Damage comes from Takedamage, which skips it while the sword's limitattack
 * is set, and from twice_player contact at 1 per touch. Once health reaches 0, Update calls die
 * every frame; die runs a dialogue that E releases page through and destroys the object on page 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class enemy2 : MonoBehaviour
{
    public bool show;
    Animator anim;
    float counter;
    public int health;
    public ParticleSystem HitPs;
    public GameObject conversation;
    public GameObject conversation_player;
    public GameObject conversation_enermy;
    public GameObject showyinifu;
    public GameObject showyinifu1;

    private int page;
    public Text text;
    private attack sword;
    
    void Start()
    {
        anim = GetComponent<Animator>();
        // attack runs at 0.5, 5.5, 10.5 s and stand at about 5 and 10 s, so show is true for about
        // 4.5 s of every 5.
        InvokeRepeating("attack", 0.5f, 5f);

        page = 0;
        conversation.SetActive(false);
        conversation_enermy.SetActive(false);
        conversation_player.SetActive(false);
        sword=GameObject.FindGameObjectWithTag("attack").GetComponent<attack>();

    }

    void Update()
    {
        counter += Time.deltaTime;
        if (counter >= 5)
        {
            stand();
            counter=0;
        }

        // die must run every frame because it polls GetKeyUp to turn pages.
        if (health <= 0&&page<=3)
        {
            die();
        }
        
    }
    void attack()
    {
        anim.SetBool("attack", true);
        anim.SetBool("stand", false);
        show=true;
    }
    void stand()
    {
        anim.SetBool("stand", true);
        anim.SetBool("attack", false);
        show=false;
    }
    public void Takedamage(int damage)
    {
        // With limitattack set, sword hits do no damage, but the death check below still runs.
        if(sword.limitattack==false)
        {
        health -= damage;
        Hit();
        }



        if (health <= 0)
        {
            anim.SetBool("die", true);
        }
    }
    void die()
    {
        conversation.SetActive(true);
        Destroy(showyinifu);
        Destroy(showyinifu1);
        if (Input.GetKeyUp(KeyCode.E))
        {
            // GetKeyUp is true on one frame per release, so each E release advances exactly one
            // page.
            page++;
        }


        switch (page)
        {
            case 0:
            conversation_player.SetActive(true);
            text.text="你们并没有与我战斗的理由";
            break;
            case 1:
            conversation_player.SetActive(false);
            conversation_enermy.SetActive(true);
            text.text="我从出生起就开始演奏这首曲子。我未曾知晓其中的意义";
            break;
            case 2:

            text.text="舒伯特小夜曲终尽之时，我的生命也将落幕。";
            break;
            case 3:
            conversation.SetActive(false);
            conversation_enermy.SetActive(false);
            conversation_player.SetActive(false);
            Destroy(gameObject);
            break;
        }
    }


    private void Hit()
    {
        HitPs.Play();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("twice_player"))
        {
            // Contact damage ignores limitattack.
            health -= 1;
            Hit();
        }
        if (health <= 0)
        {
            anim.SetBool("die", true);
        }
    }
}
