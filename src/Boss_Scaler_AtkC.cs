/*
 * Lands one scaler-boss hit on the player at first contact. It sets the player's vertical velocity
 * to riseForce while keeping the horizontal speed, and passes a OneAtk to DamageJudge. It then
 * disables its own collider so it cannot hit again.
 */
using UnityEngine;

public class Boss_Scaler_AtkC : MonoBehaviour
{
    private OneAtk onceAtk;

    public float riseForce;

    private void Start()
    {
        onceAtk.atkRole = FindObjectOfType<Boss_Scaler>();
        onceAtk.defRole = Player.instance;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            Debug.Log("Attack Player");

            var temp = collision.GetComponent<Rigidbody2D>();

            temp.velocity = new Vector2(temp.velocity.x, riseForce);

            DamageJudge.instance.ADamage(onceAtk);

            GetComponent<Collider2D>().enabled = false;
        }
    }
}
