/*
 * Jump-tuning helper. Context-menu commands either apply an impulse and log velocity, then log x
 * two seconds later, or reset position and velocity.
 */
using UnityEngine;
using Unity.Mathematics;

public class Test : MonoBehaviour
{
    public Vector2 dir;
    private Rigidbody2D rb2;
    private void Start()
    {
        rb2 = GetComponent<Rigidbody2D>();

    }

    [ContextMenu("jump")]
    public void Jump()
    {
        rb2.AddForce(dir, ForceMode2D.Impulse);
        Debug.Log(rb2.velocity);
        // Invoke calls De by name, so renaming that method breaks this call.
        Invoke("De", 2f);

    }

    void De()
    {
        Debug.Log(transform.position.x);
    }

    [ContextMenu("again")]
    public void Again()
    {
        transform.position = Vector3.zero;
        rb2.velocity = Vector2.zero;
    }
}
