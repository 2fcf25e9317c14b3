/*
 * Snapshot of one physics step, pushed and popped by Replay.
 */
using UnityEngine;

public class TimeRe
{
    public Vector3 position { get; set; }
    public Vector3 velocity { get; set; }
    public Sprite Sprite { get; set; }
    public bool attack { get; set; }
}
