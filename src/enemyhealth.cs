/*
 * Health holder: Takedamage subtracts damage and destroys the object once health is zero or below.
 */
using UnityEngine;

public class enemyhealth : MonoBehaviour
{
    BoxCollider2D box;
    public int health;

    void Start()
    {
        box=GetComponent<BoxCollider2D>();
    }


    void Update()
    {
    }
    public void Takedamage(int damage)
    {
        health -= damage;
        if(health<=0)
        {
            Destroy(gameObject);
        }
    }
}
