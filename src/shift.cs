/*
 * While K is held, moves the object one unit per frame in its direction of travel, or 0.1 units
 * right when horizontal speed is within ±0.1.
 */
using UnityEngine;

public class shift : MonoBehaviour
{
    Rigidbody2D rb;
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        shiftdash();
    }
    void shiftdash()
    {
        Vector3 step = new Vector3(0.1f, 0, 0);
        if (rb.velocity.x > 0.1f)
        {
            step = new Vector3(1f, 0, 0);
        }
        if (rb.velocity.x < -0.1f)
        {
            step = new Vector3(-1f, 0, 0);
        }
        if (Input.GetKey(KeyCode.K))
            transform.position += step;


    }
}
