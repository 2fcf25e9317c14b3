/*
 * Rewind timer shared through public flags. Holding Space while counter is 0 raises timer and sets
 * play, playtwice and stop, which enemy1 reads to freeze. After release, counter runs down from
 * maxtime; at 0, playtwice is set and unlimit resets timer so Space works again. Holding until
 * timer reaches maxtime ends the rewind and starts the same cooldown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class keyboardlistener : MonoBehaviour
{
    float timer;
    float counter;
    public float maxtime;
    public Replay Replay;
    private Animator anim;
    public GameObject player;
    public bool playtwice;
    public bool play;
    public bool stop;

    void Start()
    {
        timer = 0;
        anim=GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
        counter=0;
    }


    void Update()
    {
        timelimit();
        if (timer>0 && Input.GetKey(KeyCode.Space)==false)
        {
            if (timer < maxtime)
            {
                // Releasing early jumps timer to maxtime, so the cooldown is always a full
                // maxtime: with maxtime 3, a 1-second rewind still waits 3 seconds.
                counter = maxtime;
                timer = maxtime;
            }
                
            // This block only runs while Space is up, so holding Space during cooldown pauses the
            // countdown.
            if (counter > 0)
            {
                counter -= Time.deltaTime;
                playtwice = false;
                play = false;
                stop = false;
                
            }
            else
            {
                playtwice = true;
                unlimit();
            }
                
        }
    }
    void timelimit()
    {

        if (Input.GetKey(KeyCode.Space)==true&&counter<=0)
        {
            // At the limit, animation and gravity come back and counter is armed, so Update starts
            // the cooldown once Space is released.
            if(timer>=maxtime)
            {
                anim.enabled=true;
                player.GetComponent<Rigidbody2D>().gravityScale = 1f;
                playtwice=false;
                play=false;
                stop=false;
                counter = maxtime;
            }
            else
            {
                timer += Time.deltaTime;
                playtwice = true;
                play =true;
                stop = true;
                counter =0;
            }
            
        }else{play=false;}
    }
    void unlimit()
    {
        timer = 0;
        anim.enabled=true;
    }
}
