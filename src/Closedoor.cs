/*
 * Drives the door Animator's "open" bool from the Space key: false while Space is held, and true
 * again on the frame Space is released.
 */
using UnityEngine;

public class Closedoor : MonoBehaviour
{
    Animator anim;


    void Start()
    {
        anim=GetComponent<Animator>();
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.Space))
        {
            anim.SetBool("open",false);
        }
        if (Input.GetKeyUp(KeyCode.Space))
        {
            anim.SetBool("open",true);
        }
    }
}
