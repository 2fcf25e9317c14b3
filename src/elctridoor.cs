using UnityEngine;

public class elctridoor : MonoBehaviour
{
    private Animator anim;
    private escreen screen;
    private BoxCollider2D box;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        box = GetComponent<BoxCollider2D>();
        // Needs exactly one object tagged "Screen" carrying escreen in the scene, or Start throws.
        screen = GameObject.FindGameObjectWithTag("Screen").GetComponent<escreen>();
    }

    // Update is called once per frame
    void Update()
    {
        // eledoor is never reset by the screen, so once set the door stays open for the rest of
        // the scene.
        if(screen.eledoor)
        {
            opendoor();
        }
    }
    private void opendoor()
    {
        anim.SetBool("open", true);
    }

    /// <summary>
    /// door() and sound() have no callers here; they are meant to be fired as animation events from
    /// the open clip.
    /// </summary>
    private void door()
    {
        box.enabled = false;
    }

    private void sound()
    {
        SoundManager.edoorPlay();
    }
}
