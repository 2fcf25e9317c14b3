/*
 * Moves the player object to place after time seconds when E is pressed inside this trigger.
 * Entering shows the E prompt and sets open, and leaving hides the prompt and clears open.
 */
using UnityEngine;

public class door : MonoBehaviour
{
    public GameObject E;
    private bool open = false;

    public Transform place;

    public GameObject player;
    public float time;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.E)&&open==true)
        {
            // Each press queues its own delayed upto, and leaving the trigger does not cancel a
            // queued move.
            Invoke("upto", time);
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

    private void upto()
    {
        player.gameObject.transform.position= place.transform.position;
    }
}
