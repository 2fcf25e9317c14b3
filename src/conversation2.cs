/*
 * Runs a short dialogue that starts when a collider tagged "Player" enters this trigger and keeps
 * running after it leaves. Update calls talk each frame while page is at most 2. talk shows the
 * panel, advances page on each E press, and sets the player portrait and text for pages 0 and 1.
 * On page 2 it hides the panel, moves the player and camera objects to pplayer and pcamera, and
 * sets page to 3 so Update stops calling talk.
 */
using UnityEngine;
using UnityEngine.UI;

public class conversation2 : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject conversation;
    public GameObject conversation_player;
    public GameObject conversation_enermy;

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
        if (open == true&&page<=2)
        {
            talk();
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            open = true;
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
                conversation_player.SetActive(true);
                conversation_enermy.SetActive(false);
                text.text = "现在活与死都没有意义了吧。我自己都已经背叛了我自己。";
                break;

            case 1:
                conversation_player.SetActive(true);
                conversation_enermy.SetActive(false);
                text.text = "…………过去的我为了拯救我，拼命地与自己战斗着。我现在要做的应该是！！";
                break;
            case 2:
                // Raising page past Update's bound of 2 makes this exit run a single time.
                page = 3;
                conversation.SetActive(false);
                player.gameObject.transform.position = pplayer.transform.position;
                cameran.gameObject.transform.position = pcamera.transform.position;
                break;

        }
    }
}
