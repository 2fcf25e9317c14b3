/*
 * Every intervalTime seconds from 0.5 s, spawns yinfu at this position while the enemy2-tagged
 * enemy's show flag is true, during its attack phase.
 */
using UnityEngine;

public class showyinfu : MonoBehaviour
{
    public float intervalTime = 3;
    public GameObject yinfu;
    int counter;
    enemy2 enemy2;



    void Start()
    {
        counter = 0;
        InvokeRepeating("senemy", 0.5f, intervalTime);
        // Found once in Start, before the first invoke at 0.5 s reads it.
        enemy2=GameObject.FindGameObjectWithTag("enemy2").GetComponent<enemy2>();


    }


    void Update()
    {

    }
    void senemy()
    {
       
        
        if (enemy2.show==true)
        {
            Vector2 position = transform.position;
        Instantiate(yinfu, position, Quaternion.identity);
        counter++;
        }
       


    }
}
