/*
 * Damage hitbox: on trigger entry it checks the other collider's tag and calls that target's
 * damage method with damage.
 */
using UnityEngine;

public class attack : MonoBehaviour
{
    public int damage;
    /// <summary>
    /// limit attack,used in boss
    /// </summary>
    public bool limitattack;

    private void Start()
    {
        limitattack = false;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("level1boss"))
        {
            other.GetComponent<level1boss>().Takedamage(damage);
        }
        if (other.gameObject.CompareTag("enemy"))
        {
            other.GetComponent<enemy1>().Takedamage(damage);
        }
        if (other.gameObject.CompareTag("enemy2"))
        {
            other.GetComponent<enemy2>().Takedamage(damage);
            // Takedamage runs before the flag is set, so the first hit lands. enemy2 reads
            // limitattack on the attack-tagged object and ignores sword damage while it is true;
            // only Start clears it.
            limitattack = true;
        }
       
        // The enemy1 tag maps to the enemy3 component, not enemy1.
        if (other.gameObject.CompareTag("enemy1"))
        {
            other.GetComponent<enemy3>().Takedamage(damage);
        }

        if (other.gameObject.CompareTag("sheshou"))
        {
            other.GetComponent<sheshou>().Takedamage(damage);
        }

        if (other.gameObject.CompareTag("Player"))
        {
            other.GetComponent<PlayerMoveControl>().TakeDamage(damage);
        }

        if (other.gameObject.CompareTag("Doppelganger"))
        {
            other.GetComponent<dcontrol>().TakeDamage(damage);
        }
    }
}
