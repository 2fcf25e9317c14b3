/*
 * Plays a scripted dialogue once a collider tagged "Player" enters this trigger. Entry sets open
 * and activates the twice object, and from then on Update calls talk every frame while page is 5
 * or less. talk keeps the dialogue panel active, counts each E press as one step, and for each
 * page chooses which speaker portrait is visible and what text shows. Page 5 hides the panel,
 * moves the player and camera objects to the pplayer and pcamera positions, and sets page to 6,
 * which ends the Update calls.
 */
using UnityEngine;
using UnityEngine.UI;

public class conversation1 : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject conversation;
    public GameObject conversation_player;
    public GameObject conversation_enermy;
    public GameObject twice;
    /// <summary>
    /// Current dialogue step: 0 to 4 show lines, 5 runs the exit, and 6 means finished.
    /// </summary>
    private int page;
    public Text text;
    private bool open;

    public Transform pplayer;
    public Transform pcamera;
    public GameObject player;
    public GameObject cameran;

    void Start()
    {
        conversation.SetActive(false);
        conversation_enermy.SetActive(false);
        conversation_player.SetActive(false);
        page = 0;
        
    }

    // Update is called once per frame
    void Update()
    {
        // open is never cleared, so leaving the trigger does not pause the dialogue once it has
        // started.
        if (open==true&&page <= 5)
        {
            talk();
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            open = true;
            twice.SetActive(true);
        }
    }
    private void talk()
    {
        conversation.SetActive(true);
        if (Input.GetKeyDown(KeyCode.E))
        {
            page++;
        }
        switch (page)
        {
            default:
                break;
            case 0:
                conversation_enermy.SetActive(true);
                text.text = "生死面前，唯有依靠自己。";
                break;

            case 1:
                conversation_enermy.SetActive(true);
                conversation_player.SetActive(false);
                text.text = "每个人都是痛苦的载体，同时也是催化剂和传递媒介。";
                break;
            case 2:
                conversation_player.SetActive(false);
                conversation_enermy.SetActive(false);
                text.text = "*所有敌人都被消灭了。*";

                break;
            case 3:
                conversation_player.SetActive(true);
                conversation_enermy.SetActive(false);
                text.text = "前方没有路？我已经回不去了呢。";

                break;
            case 4:
                conversation_player.SetActive(false);
                conversation_enermy.SetActive(false);
                text.text = "*苦笑之后，什么表情都没有了。*";

                break;
            case 5:
                page = 6;
                conversation.SetActive(false);
                player.gameObject.transform.position = pplayer.transform.position;
                cameran.gameObject.transform.position= pcamera.transform.position;
                break;

                


        }
    }
}
