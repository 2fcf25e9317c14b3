using UnityEngine;
using UnityEngine.UI;

public class fadian : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject E;
    private bool open = false;
    public GameObject Light;
    public bool bossmove = false;
    public GameObject wall1;
    public GameObject wall2;

    public GameObject conversation;
    public GameObject conversation_player;
    public GameObject conversation_enermy;
    private int page;
    public Text text;
    void Start()
    {
        conversation.SetActive(false);
        conversation_enermy.SetActive(false);
        conversation_player.SetActive(false);
        page = -1;
    }

    // Update is called once per frame
    void Update()
    {
        // Each press advances the dialogue; page starts at -1, so the first press shows page 0.
        if (Input.GetKeyDown(KeyCode.E) && open == true&&page<=3)
        {
            talk();
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            E.SetActive(true);
            open = true;
        }
    }

    //离开触发器范围时调用
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {

            E.SetActive(false);
            open = false;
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
                text.text = "你这样做毫无意义。我有千万座工厂，它们永远不缺求死之人。战争工厂永远不会停止轰鸣";
                break;

            case 1:
                conversation_enermy.SetActive(false);
                conversation_player.SetActive(true);
                text.text = "我只不过是一抹火星。当大风吹起，烈火燃烧，你将葬送于你狂妄的梦想";
                break;
            case 2:
                conversation_player.SetActive(false);
                conversation_enermy.SetActive(true);
                text.text = "当你被我碾碎之后，又有谁会记得不存在的火种？";
                break;
            // Final page: resets page to -1 so the scene can be replayed, hides the light and
            // walls, and sets bossmove, which gates the boss, its lights and teleporting.
            case 3:
                page = -1;
                conversation.SetActive(false);
                Light.SetActive(false);
                wall1.SetActive(false);
                wall2.SetActive(false);
                bossmove = true;
                break;
        }
    }
}
