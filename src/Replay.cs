/*
 * Records the player's motion and plays it back on this second body. While the listener's
 * playtwice flag is true, each physics step pushes the player's position, velocity, sprite and
 * J-key state onto a stack. When the flag is false, each step makes the object in the GameObject
 * field visible, pops one snapshot and applies it here, and switches the attack collider to match.
 * Because a stack is used, playback runs from the newest snapshot back to the oldest, and the
 * oldest is then shown repeatedly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Replay : MonoBehaviour
{
    private Animator myAnimator;
    private Rigidbody2D rb;
    private Rigidbody2D rb_twice;
    private PolygonCollider2D pol;
    private SpriteRenderer Sprite;
    private SpriteRenderer Sprite_twice;
    private Transform transformplayer;
    private bool checkKey;
    public GameObject GameObject;
    private keyboardlistener keyboardlistener;
    private bool showattack;
    private bool attackHeld;
    void Start()
    {
        rb = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>();
        rb_twice = GetComponent<Rigidbody2D>();
        Sprite_twice = GetComponent<SpriteRenderer>();
        myAnimator = GetComponent<Animator>();
        Sprite = GameObject.FindGameObjectWithTag("Player").GetComponent<SpriteRenderer>();
        transformplayer = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        keyboardlistener = GameObject.FindGameObjectWithTag("keylistener").GetComponent<keyboardlistener>();
        pol = GameObject.FindGameObjectWithTag("attack1").GetComponent<PolygonCollider2D>();

    }
    private TimeRe TimeRe = new TimeRe();
    public Stack newstack = new Stack();

    public void SaveData()
    {

        TimeRe timeRe = new TimeRe();
        
        timeRe.position = transformplayer.position;
        timeRe.velocity = rb.velocity;
        timeRe.Sprite = Sprite.sprite;
        // attackHeld is the J state from the latest Update, so attacks replay alongside the moves.
        timeRe.attack = attackHeld;
        
        // One entry is pushed per FixedUpdate, so the stack grows by one snapshot per physics step
        // while recording lasts.
        newstack.Push(timeRe);
   
    }
    public TimeRe LoadData()
    {
        if (newstack.Count > 0)
        {
            // Popping stops at one entry so the first recorded snapshot stays. With three entries,
            // successive steps return the newest, then the middle, then the oldest on every later
            // step.
            if (newstack.Count > 1)
            {
                return (TimeRe)newstack.Pop();
            }
            else
                return (TimeRe)newstack.Peek();
        }
        return null;
    }
    public void ShowData(TimeRe timeRe)
    {
        // The animator is turned off so it cannot overwrite the sprite taken from the recording.
        myAnimator.enabled = false;
        transform.position = timeRe.position;
        rb_twice.velocity = timeRe.velocity;
        Sprite_twice.sprite = timeRe.Sprite;
        showattack = timeRe.attack;
       
    }
    private void FixedUpdate()
    {

        if (!keyboardlistener.playtwice)
        {
            GameObject.GetComponent<Renderer>().enabled = true;
            TimeRe = LoadData();
            if (TimeRe != null)
            {
                
                Time.timeScale = 1;
                ShowData(TimeRe);
                if (rb_twice.velocity.x < -0.1f)
                {
                    transform.localRotation = Quaternion.Euler(0, 180, 0);
                }
                if (rb_twice.velocity.x > 0.1f)
                {
                    transform.localRotation = Quaternion.Euler(0, 0, 0);
                }
                // Gravity is zeroed so that only the recorded velocity moves the body between
                // steps.
                GetComponent<Rigidbody2D>().gravityScale = 0;
                if (showattack)
                    pol.enabled = true;
                else
                    pol.enabled = false;            
            }
        }
        else
        {
            SaveData();
            GetComponent<Rigidbody2D>().gravityScale = 0;
        }
        
    }
    private void Update()
    {
        checkKey = Input.GetKey(KeyCode.Space);
        if (Input.GetKey(KeyCode.J))
        {
            attackHeld = true;
        }
        else
        {
            attackHeld = false;
        }

    }
}
