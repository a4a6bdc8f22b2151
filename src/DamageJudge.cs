using UnityEngine;

public class DamageJudge : MonoBehaviour
{
    public static DamageJudge instance;

    public DamageNumber damageNumber;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The damage is the attacker's atk less the defender's def, at least 1.
    /// </summary>
    public void ADamage(OneAtk oneAtk)
    {
        int damage = Mathf.Max(1, oneAtk.atkRole.atk - oneAtk.defRole.def);
        oneAtk.defRole.GetComponent<ITakeDamage>().TakeDamage(damage);
        Instantiate(damageNumber, oneAtk.defRole.transform.position, Quaternion.identity).ShowDamageNum(damage);
    }
}
