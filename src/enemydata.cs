/*
 * Component with empty Start and Update; it holds no data and does nothing.
 */
using UnityEngine;

public class enemydata : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {


    }
}
