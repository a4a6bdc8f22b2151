/*
 * Subclasses set dir and call Attack; only the Follow state lets FixedUpdate drive the body.
 * Attack halts it and fires IsAtk; the Atk_End event enters AtkRest and after atkRestTime
 * State_Follow restores Follow. Start needs Player.instance and an EnemyAtkCollider child.
 */
using UnityEngine;

/// <summary>
/// Base of small enemies: follows by dir, attacks through its animation, and rests after each attack.
/// </summary>
public class Enemy : Character, ITakeDamage
{
    public Vector2 offset;
    public bool isRight;
    public EnemyState enemyState;

    public float moveSpeed;
    public float atkdis;
    public float atkRestTime;

    protected Transform player;
    protected Animator anim;
    protected Rigidbody2D rb2;
    protected int dir;

    private void Start()
    {
        hp = maxhp;
        player = Player.instance.transform;
        anim = GetComponent<Animator>();
        rb2 = GetComponent<Rigidbody2D>();

        OneAtk temp = new OneAtk()
        {
            atkRole = this,
            defRole = Player.instance
        };

        // Without an EnemyAtkCollider child this line throws.
        GetComponentInChildren<EnemyAtkCollider>().oneAtk = temp;
    }

    private void FixedUpdate()
    {
        if (enemyState == EnemyState.Follow)
        {
            // Only the horizontal speed is set, so gravity keeps acting on y.
            rb2.velocity = new Vector2(dir * moveSpeed, rb2.velocity.y);
        }
    }

    protected void Attack()
    {
        rb2.velocity = Vector2.zero;
        // Clearing dir keeps the enemy from moving off when it returns to Follow.
        dir = 0;
        enemyState = EnemyState.Attack;
        anim.SetTrigger("IsAtk");
    }

    /// <summary>
    /// Animation event at the end of an attack.
    /// </summary>
    private void Atk_End()
    {
        enemyState = EnemyState.AtkRest;
        Invoke("State_Follow", atkRestTime);
    }

    private void State_Follow()
    {
        enemyState = EnemyState.Follow;
    }

    public float TakeDamage(float hpdam)
    {
        // At 0 or below the object is destroyed; the dealt damage, not the remaining hp, is
        // returned.
        hp -= hpdam;

        if (hp <= 0)
        {
            Destroy(gameObject);
        }

        return hpdam;
    }
}
