/*
 * Switch that sets "open" on the Entry and Entry1 animators and shows gantan for one second. It
 * does this when E is pressed while a Player is inside its trigger.
 */
using UnityEngine;

public class dynamo : MonoBehaviour
{
    public GameObject E;
    Animator anim;
    Animator anim1;

    private bool open;
    public GameObject gantan;
    void Start()
    {
        anim = GameObject.FindGameObjectWithTag("Entry").GetComponent<Animator>();
        anim1 = GameObject.FindGameObjectWithTag("Entry1").GetComponent<Animator>();


    }


    void Update()
    {
        // GetKeyDown fires once per press, and open is true only between the Player's trigger
        // enter and exit.
        if (Input.GetKeyDown(KeyCode.E) && open)
        {
            anim.SetBool("open", true);
            anim1.SetBool("open", true);
            gantan.SetActive(true);
            // nogantan is called by name one second later to hide gantan again.
            Invoke("nogantan", 1f);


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

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            E.SetActive(false);
            open = false;
        }

    }

    void nogantan()
    {
        gantan.SetActive(false);
    }
}
