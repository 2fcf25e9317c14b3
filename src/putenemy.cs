/*
 * Spawner that creates enemy at its position every intervalTime seconds, starting at 0.5 s. It
 * stops once computer.nlight is set, and the call that notices the flag still spawns one.
 */
using UnityEngine;

public class putenemy : MonoBehaviour
{
    public GameObject enemy;
    public float intervalTime = 3;
    int counter;
    computer computer;

    void Start()
    {
        counter = 0;
        // intervalTime is read once here, so changing it later does not change the repeat rate.
        InvokeRepeating("senemy", 0.5f, intervalTime);
          computer = GameObject.FindGameObjectWithTag("computer").GetComponent<computer>();
    }


    void Update()
    {



    }
    private void senemy()
    {
        Vector2 position = transform.position;
        Instantiate(enemy, position, Quaternion.identity);
        counter++;

        if (computer.nlight==true)
        {
             CancelInvoke();
        }
    }
}
