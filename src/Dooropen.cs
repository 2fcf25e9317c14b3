/*
 * Toggles the BoxCollider2D to open or close a passage; shoot mirrors the open state, and
 * level1boss reads it to start attacking.
 */
using UnityEngine;

public class Dooropen : MonoBehaviour
{
    BoxCollider2D box;
    public bool shoot;
    void Start()
    {
        box=GetComponent<BoxCollider2D>();
    }


    void Update()
    {


    }
    void opendoor()
    {
        SoundManager.edoorPlay();
        box.enabled=false;
        shoot=true;
    }
    void closedoor()
    {
        box.enabled=true;
        shoot=false;
    }



}
