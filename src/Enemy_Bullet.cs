/*
 * Moves by dir times speed each physics step; touching the Player tag deals oneAtk and destroys
 * it.
 */
using UnityEngine;

public class Enemy_Bullet : MonoBehaviour
{
    public OneAtk oneAtk;
    public Vector3 dir;
    public float speed;

    private void FixedUpdate()
    {
        transform.position += dir * speed * Time.fixedDeltaTime;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // Filled here, so only atkRole must be set beforehand.
            oneAtk.defRole = Player.instance;
            DamageJudge.instance.ADamage(oneAtk);
            Destroy(gameObject);
        }
    }
}
