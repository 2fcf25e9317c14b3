/*
 * Holds a recorded position, velocity and sprite as one snapshot value.
 */
using UnityEngine;

public class Data
{
    public Vector3 position { get; set; }
    public Vector3 velocity { get; set; }

    public Sprite Sprite { get; set; }


}
