/*
 * Moves left at speed each physics step. Touching the player knocks them left with a pushForce
 * impulse and removes the bullet when isOnce is set. Touching the object named BossBulletCollider
 * always removes it.
 */
using UnityEngine;

public class Boss_Waiting_Bullet : MonoBehaviour
{
    [SerializeField]
    private float pushForce;
    public bool isOnce;
    public float speed;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            collision.GetComponent<Rigidbody2D>().AddForce(Vector2.left * pushForce, ForceMode2D.Impulse);

            if (isOnce)
                Destroy(gameObject);
        }
        else if (collision.name == "BossBulletCollider")
        {
            Destroy(gameObject);
        }
    }

    private void FixedUpdate()
    {
        transform.position += Vector3.left * speed * Time.fixedDeltaTime;
    }
}
