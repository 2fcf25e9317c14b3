/*
 * Keeps its Rigidbody2D weightless until computer.nlight is set, then gives it gravity scale 1 so
 * it drops; the scale is reapplied every frame from the flag.
 */
using UnityEngine;

public class lightdown : MonoBehaviour
{
    computer computer;
    Rigidbody2D rb;

    void Start()
    {

        computer = GameObject.FindGameObjectWithTag("computer").GetComponent<computer>();
        rb=GetComponent<Rigidbody2D>();
    }
    void Update()
    {
        down();

    }


    void down()
    {
        if (computer.nlight == true)
        {

            GetComponent<Rigidbody2D>().gravityScale = 1;
        }
        else
        {
            GetComponent<Rigidbody2D>().gravityScale = 0;
        }
    }
}
