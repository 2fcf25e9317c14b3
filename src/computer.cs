/*
 * Loading terminal: num counts toward total, 100, and sets nlight once it gets there; lightdown
 * and the putenemy spawners read both values. Holding E while a Player is inside raises num by 4
 * per second. With a twice_player inside and E up, num rises by 1 per second. With neither inside
 * and E up, num decays by 3 per second and tishi shows. The slider and text show num as a
 * percentage.
 */
using UnityEngine;
using UnityEngine.UI;

public class computer : MonoBehaviour
{
    public GameObject E;
    public Slider slider;
    public Text text;
    private bool loading;
    private int total;
    public float num;
    public bool nlight;
    public bool tload;
    bool bothload;
    public GameObject tishi;

    void Start()
    {
        tishi.SetActive(false);
        total = 100;
        num = 0;
        nlight = false;
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.E))
        {
            tishi.SetActive(false);
            if (loading == true || bothload)
            {

                // From 0, holding E alone takes 25 seconds to reach 100.
                num += 4f * Time.deltaTime;

            }
        }
        else
        {
            if (tload == false&&loading==false&&bothload==false)
            {
                tishi.SetActive(true);

                // Decay stops once num is at or below 0.1, so progress settles near zero rather
                // than falling further.
                if (num > 0.1f)
                {
                    num -= 3f * Time.deltaTime;
                }
            }
            else if (tload == true || bothload)
            {
                num += 1f * Time.deltaTime;
            }
        }

        if (num >= total)
        {
            // Nothing here resets nlight, so once set it stays true even if num later drops.
            nlight = true;

        }
        print(num);
        slider.value=num/total;
        // Flooring means the text reads 99% until num actually reaches 100.
        text.text=Mathf.FloorToInt(num).ToString()+"%";
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            E.SetActive(true);
            loading = true;
        }

        if (collision.CompareTag("twice_player"))
        {
            tload = true;
        }

        if (collision.CompareTag("twice_player") && collision.CompareTag("Player"))
        {
            bothload = true;
        }
        else
        {
            bothload = false;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
         if (collision.CompareTag("Player"))
        {
            E.SetActive(false);
            loading = false;
        }
        if (collision.CompareTag("twice_player"))
        {
            tload = false;
        }
    }
}
