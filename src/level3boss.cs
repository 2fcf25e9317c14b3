/*
 * Teleports the boss between three points once fadian.bossmove is true and fires lasers on a
 * cooldown. Update rolls a random index from 1 to 3 every frame, and choose turns it into a place
 * and a floor. protal, repeated from Start every intervalTime seconds, uses the latest roll to
 * show the matching floor object, move the boss there and step the shot cooldown. When the
 * cooldown runs out, shoot is scheduled 3 seconds later and spawns the left and right prefabs at
 * the two shot points.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class level3boss : MonoBehaviour
{
    public Transform place1;
    public Transform place2;
    public Transform place3;
    private Transform place;
    private int randomPlace;
    private bool allow=false;
    public GameObject boss;
    private fadian fadian;
    public GameObject left;
    public GameObject right;
    public float intervalTime = 3f;
    public float ontervalTime = 3f;
    //发射
    private float timeBtwshots;
    public float startTimeBtwshots;
    public Transform shotPoint1;
    public Transform shotPoint2;

    //地板
    private int floor;
    public GameObject g1;
    public GameObject g2;
    public GameObject g3;
    void Start()
    {
        fadian = GameObject.FindGameObjectWithTag("close").GetComponent<fadian>();
        InvokeRepeating("protal", 0.5f, intervalTime);
    }

    // Update is called once per frame
    void Update()
    {
        // Random.Range with ints excludes the upper bound, so this yields 1, 2 or 3.
        randomPlace = Random.Range(1, 4);
        choose();
    }
    //随机到三个值，1，2，3，赋值给识别器，识别器控制着传送的位置
    private void choose()
    {
        if (randomPlace == 1)
        {
            place = place1;
            floor = 1;
        }
        if (randomPlace == 2)
        {
            place = place2;
            floor = 2;
        }
        if (randomPlace == 3)
        {
            place = place3;
            floor = 3;
        }
    }
    /// <summary>
    /// place is chosen in Update; if protal runs before the first Update, place is null and this
    /// throws.
    /// </summary>
    private void protal()
    {
        if(fadian.bossmove==true)
        {
            showfloor();
            boss.gameObject.transform.position = place.transform.position;
            shootbullet();
        }
    }
    private void shootbullet()
    {
        // This is checked once per teleport, so each teleport takes intervalTime off the cooldown.
        if(timeBtwshots<=0)
        {
            Invoke("shoot",3f);
            // Example with startTimeBtwshots 9 and intervalTime 3: the first teleport shoots
            // because the cooldown starts at 0. The next three teleports take it to 6, 3 and 0,
            // and the fifth teleport shoots again.
            timeBtwshots = startTimeBtwshots;
        }
        else
        {
            timeBtwshots -= intervalTime;
        }
    }

    private void showfloor()
    {
        if(fadian.bossmove==true)
        {
            if (floor == 1)
            {
                g1.SetActive(true);
                g2.SetActive(false);
                g3.SetActive(false);
            }
            else if (floor == 2)
            {
                g2.SetActive(true);
                g1.SetActive(false);
                g3.SetActive(false);
            }
            else if (floor == 3)
            {
                g3.SetActive(true);
                g2.SetActive(false);
                g1.SetActive(false);
            }
        }
    }    

    private void shoot()
    {
        SoundManager.laserPlay();
        Instantiate(left, shotPoint1.position, Quaternion.identity);
        Instantiate(right, shotPoint2.position, Quaternion.identity);
    }
}
