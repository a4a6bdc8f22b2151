/*
 * Moves a guard object either orbiting its parent or easing toward targetPos. Switch picks the
 * mode and Update calls whichever delegate is current. While orbiting, its collider is on, and a
 * player touching it is pushed to one unit beyond pos, on the side away from this object.
 */
using UnityEngine;
using Unity.Mathematics;
using System;

public class Boss_Hider_Def : MonoBehaviour
{
    public Transform pos;
    public float rotateSpeed;

    [HideInInspector]
    public Vector3 targetPos;

    private Transform parent;

    private Action action;

    private void Start()
    {
        parent = transform.parent;

        action = Rotate;
    }

    private void Update()
    {
        action();
    }

    private void Rotate()
    {
        Vector3 dir = transform.position - parent.position;

        Vector3 rotateVector = Vector3.zero;

        // Rotates the offset from the parent by rotateSpeed*deltaTime radians. With x' = cos x +
        // sin y and y' = -sin x + cos y, a positive speed turns clockwise; for example, (1, 0)
        // moves toward negative Y. The offset's Z is dropped.
        float cos = math.cos(rotateSpeed * Time.deltaTime);
        float sin = math.sin(rotateSpeed * Time.deltaTime);

        rotateVector.x = cos * dir.x + sin * dir.y;

        rotateVector.y = -sin * dir.x + cos * dir.y;

        transform.position = parent.position + rotateVector;
    }

    private void Follow()
    {
        // Using deltaTime as the lerp factor closes about that fraction of the remaining gap each
        // frame, so the motion slows as it nears targetPos.
        transform.position = Vector3.Lerp(transform.position, targetPos, Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            collision.transform.position = pos.position + (pos.position - transform.position).normalized;
        }
    }

    public void Switch(bool isCollider)
    {
        if (isCollider)
        {
            GetComponent<Collider2D>().enabled = true;
            action = Rotate;
        }
        else
        {
            GetComponent<Collider2D>().enabled = false;
            action = Follow;
        }
    }
}
