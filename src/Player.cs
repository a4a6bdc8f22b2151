using UnityEngine;

/// <summary>
/// The player, kept across scene loads. canMove gates walking and attacking.
/// </summary>
public class Player : Character, ITakeDamage
{
    public static Player instance;

    public bool canMove = true;

    //下一个场景中玩家的位置
    public Vector3 rightPostion;

    public float moveSpeed;

    public Sword sword;

    //剑的碰撞体开启的时间
    public float atkTime;

    private OneCharacter playerValue;
    private Rigidbody2D rb2;
    private float moveDir;

    //当前站在其中的可互动对象
    private Collider2D touchedCollider;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
        rb2 = GetComponent<Rigidbody2D>();
    }

    private void FixedUpdate()
    {
        // Without canMove the player stands still, e.g. while a dialogue is open.
        rb2.velocity = new Vector2(canMove ? moveDir * moveSpeed : 0, rb2.velocity.y);
    }

    /// <summary>
    /// -1, 0 or 1 from the on-screen buttons.
    /// </summary>
    public void Move(float dir)
    {
        moveDir = dir;
    }

    public void Attack()
    {
        if (!canMove) return;
        sword.Atk_Begin();
        Invoke("AtkEnd", atkTime);
    }

    private void AtkEnd()
    {
        sword.GetComponent<Collider2D>().enabled = false;
    }

    public void Touch()
    {
        if (touchedCollider != null)
        {
            touchedCollider.GetComponent<ITouched>().Touched();
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<ITouched>() != null)
        {
            touchedCollider = collision;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision == touchedCollider)
        {
            touchedCollider = null;
        }
    }

    /// <summary>
    /// The base values; Sword's combo changes atk but not these.
    /// </summary>
    public OneCharacter GetPlayerValue()
    {
        return playerValue;
    }

    public void SetPlayerValue(OneCharacter _playerValue)
    {
        playerValue = _playerValue;
        atk = playerValue._atk;
        def = playerValue._def;
        maxhp = playerValue._maxhp;
        hp = maxhp;
    }

    public float TakeDamage(float hpdam)
    {
        hp -= hpdam;
        return hp;
    }
}
