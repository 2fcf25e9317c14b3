/*
 * Drives the HUD bars for a rewind budget, two timed effects bound to J and E, and a stock of K
 * charges. Holding Space while available drains back, a 5-second budget, and lengthens any running
 * attack or eve timer. Once Space is up, back refills and available is set to false on each
 * refilling frame. count_clock then counts 5 seconds on Clockbar and sets available back to true;
 * J, E and rewind all need it. shanxianhappen spends one charge per K press and prints the count
 * left.
 */
using UnityEngine;
using UnityEngine.UI;

public class Counter_UI : MonoBehaviour
{
    public Text text_shanxian;
    public GameObject attackbar1;
    public GameObject evebar1;
    public Slider evebar;
    public Slider attackbar;
    public Slider shanxianbar;
    public Slider Clockbar;

    private float attack;
    private float eve;
    private float back;
    private bool available;
    private bool available_shanxian;
    private float count;
    public int count_shanxianmax;
    private int count_shanxian;

    private void Start()
    {
        attackbar1.SetActive(false);
        evebar1.SetActive(false);

        attack = 0;
        eve = 0;
        back = 5;
        available = true;
        available_shanxian = true;
        count = 0;
        count_shanxian = count_shanxianmax;

    }
 

    private void Update()
    {
        /// <summary>
        /// rewind player
        /// </summary>
        if (Input.GetKey(KeyCode.Space) == true && available)
        {

            if (back > 0)
            {
                // Drains 1 per second, so 5 seconds of holding empties the budget; the last frame
                // can leave it slightly below 0.
                back -= Time.deltaTime;
            }
            if (attack > 0)
            {
                // While Space is held these timers grow here, and attackhappen and evehappen skip
                // their decrement, so a running effect gains time.
                attack += Time.deltaTime;
            }
            if (eve > 0)
            {
                eve += Time.deltaTime;
            }

        }
        else
        {
            if (back < 5f)
            {
                back += Time.deltaTime;
                // Set on every refilling frame, so even a short rewind locks J, E and Space until
                // count_clock sets available back to true.
                available = false;
            }
        }
        count_clock();
        attackhappen();
        evehappen();
        // count is 0 when idle, so the clock bar shows full; during cooldown it fills from 0, e.g.
        // 2.5 s in shows 0.5.
        if (count == 0)
        {
            Clockbar.value = 1f;
        }
        else
        {

            Clockbar.value = count / 5f;
        }
        shanxianhappen();
    }



    private void attackhappen()
    {


        if (Input.GetKeyDown(KeyCode.J) == true && !Input.GetKey(KeyCode.Space) && available)
        {
            attack = 5f;
        }
        // Scaled over 10, so a fresh 5-second timer shows the bar half full.
        attackbar.value = attack / 10f;
        if (attack > 0 && !Input.GetKey(KeyCode.Space))
        {
            attackbar1.SetActive(true);

            attack -= Time.deltaTime;

        }
        else if (attack <= 0f)
        {
            attackbar1.SetActive(false);
        }

    }
    private void evehappen()
    {
        if (Input.GetKeyDown(KeyCode.E) == true && !Input.GetKey(KeyCode.Space) && available)
        {
            eve = 5f;
        }
        evebar.value = eve / 10f;
        if (eve > 0 && !Input.GetKey(KeyCode.Space))
        {
            evebar1.SetActive(true);
            eve -= Time.deltaTime;

        }
        else if (eve <= 0f)
        {
            evebar1.SetActive(false);
        }

    }
    private void count_clock()
    {
        if (!available)
        {

            if (count < 5f)
            {
                count += Time.deltaTime;
            }
            else
            {
                count = 0;
                available = true;
            }
        }
    }
    private void shanxianhappen()
    {

        // The float cast avoids integer division: 2 of 3 charges shows about 0.67 rather than 0.
        shanxianbar.value = (float)count_shanxian / count_shanxianmax;
        if (count_shanxian > 0 && Input.GetKey(KeyCode.K) == true)
        {
            available_shanxian = false;

        }
        else if (available_shanxian == false)
        {
            // Reached on the first frame after K stops being held, so a press costs one charge
            // however long K was held.
            count_shanxian--;
            available_shanxian = true;
        }
        text_shanxian.text = count_shanxian.ToString();
    }








}
