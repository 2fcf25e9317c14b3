/*
 * Shows the assigned object while a Player-tagged collider is inside this trigger and hides it
 * when that collider leaves.
 */
using UnityEngine;

public class c1 : MonoBehaviour
{
    public GameObject g;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        { 
            g.SetActive(true);
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            g.SetActive(false);

        }
    }
}
