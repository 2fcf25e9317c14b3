/*
 * Switches three lights off while a collider tagged "level3boss" is inside this trigger and back
 * on when it leaves. This happens only while bossmove is true on the fadian found on the object
 * tagged "close".
 */
using UnityEngine;

public class elight : MonoBehaviour
{
    public GameObject light1;
    public GameObject light2;
    public GameObject light3;
    private fadian fadian;
    // Start is called before the first frame update
    void Start()
    {
       fadian=GameObject.FindGameObjectWithTag("close").GetComponent<fadian>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The flag is checked at the moment of entry, so a boss that is already inside when
        // bossmove turns true leaves the lights on.
        if(collision.CompareTag("level3boss")&&fadian.bossmove==true)
        {
            light1.SetActive(false);
            light2.SetActive(false);
            light3.SetActive(false);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("level3boss")&&fadian.bossmove == true)
        {
            light1.SetActive(true);
            light2.SetActive(true);
            light3.SetActive(true);
        }
    }
}
