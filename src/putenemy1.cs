/*
 * Timed spawner: every intervalTime seconds from 0.5 s it creates enemy here, but only once
 * computer.num is at least 10. It stops repeating once nlight is set.
 */
using UnityEngine;

public class putenemy1 : MonoBehaviour
{
    public GameObject enemy;
    public float intervalTime = 3;
    int counter;
    computer computer;

    void Start()
    {
        counter = 0;
        InvokeRepeating("senemy", 0.5f, intervalTime);
         computer = GameObject.FindGameObjectWithTag("computer").GetComponent<computer>();
    }


    void Update()
    {



    }
    private void senemy()
    {
      
        // num runs out of 100, so spawning starts at 10% progress and continues while num stays at
        // 10 or above.
        if (computer.num>=10)
        {
            Vector2 position = transform.position;
        Instantiate(enemy, position, Quaternion.identity);
        counter++;
        }

        if (computer.nlight==true)
        {
             CancelInvoke();
        }
        
    }
}
