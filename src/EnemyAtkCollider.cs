using UnityEngine;

/// <summary>
/// An enemy's attack area; its owner sets oneAtk.
/// </summary>
public class EnemyAtkCollider : MonoBehaviour
{
    public OneAtk oneAtk;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            DamageJudge.instance.ADamage(oneAtk);
        }
    }
}
