/*
 * Shows a two-line monologue after a collider tagged "Player" enters this trigger. Entry sets
 * open, which is not reset on exit, so talk then runs every frame until page passes 2. Each E
 * press raises page by one. Pages 0 and 1 keep the player portrait on and set the text, and page 2
 * hides the panel and moves the player and camera objects to the pplayer and pcamera transforms.
 */
using UnityEngine;
using UnityEngine.UI;

public class conversation3 : MonoBehaviour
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
        if (open == true && page <= 2)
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
        // Activated again on every frame the dialogue runs, so the panel goes away only in case 2,
        // after which talk is no longer called.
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
                text.text = "是没错——人啊，身与心或许是宿敌，但是未来永远承载着过去的希望。";
                break;

            case 1:
                conversation_player.SetActive(true);
                conversation_enermy.SetActive(false);
                text.text = "现在的我，没有分身，也不能时间回溯了。";
                break;
            

            case 2:
                page = 3;
                conversation.SetActive(false);
                player.gameObject.transform.position = pplayer.transform.position;
                cameran.gameObject.transform.position = pcamera.transform.position;
                break;
        }
    }
}
