/*
 * Rewinds this object while Space is held. Each physics step without Space pushes position,
 * velocity and sprite onto a stack. Each step with Space pops the newest entry and, if the
 * listener's play flag is true, applies it with gravity and the animator off. Releasing Space
 * re-enables the animator in Update, and the next step without Space resumes recording and
 * restores gravity and time scale to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Timeback : MonoBehaviour
{
    private Animator myAnimator;
    private Rigidbody2D rb;
    private SpriteRenderer Sprite;
    private float timer;
    private bool checkKey;
    private bool checkKeyUp;
    public GameObject GameObject;
    private keyboardlistener keyboardlistener;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        myAnimator = GetComponent<Animator>();
        Sprite = GetComponent<SpriteRenderer>();
        timer = Time.realtimeSinceStartup;
        keyboardlistener = GameObject.FindGameObjectWithTag("keylistener").GetComponent<keyboardlistener>();
        
    }
    public Stack datas = new Stack();
    public Data data = new Data();
    void SaveData()
    {
        
        Data data = new Data();
        data.position = transform.position;
        data.velocity = rb.velocity;
        data.Sprite = Sprite.sprite;
        datas.Push(data);
    }
    Data LoadData()
    {
        // The last entry is peeked so the player stays on the oldest frame; with nothing saved
        // yet there is nothing to show.
        if (datas.Count > 1)
        {
            return (Data)datas.Pop();
        }
        else
            return datas.Count > 0 ? (Data)datas.Peek() : null;
    }
    void ShowData(Data data)
    {
        myAnimator.enabled = false;
        transform.position = data.position;
        rb.velocity = data.velocity;
        Sprite.sprite = data.Sprite;
    }
    private void FixedUpdate()
    {
        if (checkKey)
        {
            data = LoadData();
            if (data != null && keyboardlistener.play)
            {

                // Time scale 2 doubles the physics steps per real second, and each step pops one
                // entry, so the rewind plays at twice the recorded speed.
                Time.timeScale = 2;
                ShowData(data);
                // The bools are left in a standing state so the animator resumes from stand when
                // Update turns it back on.
                myAnimator.enabled = false;
                myAnimator.SetBool("walk", false);
                myAnimator.SetBool("jump", false);
                myAnimator.SetBool("fall", false);
                myAnimator.SetBool("stand", true);
                if (rb.velocity.x < -0.1f)
                {
                    transform.localRotation = Quaternion.Euler(0, 180, 0);
                }
                if (rb.velocity.x > 0.1f)
                {
                    transform.localRotation = Quaternion.Euler(0, 0, 0);
                }
                GetComponent<Rigidbody2D>().gravityScale = 0;
            }
        }
        else 
        {
            // Saving happens only while Space is up. Holding Space with play false still pops
            // entries without showing them.
            SaveData();
            GetComponent<Rigidbody2D>().gravityScale = 1;
            Time.timeScale = 1;
        }
    }
    private void Update()
    {
        checkKey = Input.GetKey(KeyCode.Space);
        // GetKeyUp is true only in the frame of release, so it is read here in Update rather than
        // in FixedUpdate, which may not run that frame.
        checkKeyUp = Input.GetKeyUp(KeyCode.Space);
        if (checkKeyUp)
        {
            myAnimator.enabled = true;
            rb.simulated = true;
        }
    }
    public void StopMovement()
    {
        rb.velocity = Vector2.zero; // 将速度设置为零以停止移动
        myAnimator.SetBool("walk", false); // 停止 walk 动画
        myAnimator.SetBool("stand", true);
        myAnimator.SetBool("jump", false);
        myAnimator.SetBool("fall", false);
    }

}
