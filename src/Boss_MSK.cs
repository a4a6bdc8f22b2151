/*
 * Runs a melee boss whose Msk_State drives both decisions and movement. In Follow, Update steers
 * toward the player and starts a ground attack within atkDis on X, while FixedUpdate applies
 * walking velocity only in that state. Jump_Atk and Atk_End are not called from this class.
 * Atk_End moves the boss to AtkRest, and after atkRestTime, State_Follow may chain up to three
 * jump attacks before returning to Follow. Each hit flashes the sprite and sets a ScreenEffect
 * mask size. Below 40% hp the boss turns red, rests less and holds the mask at twoStateMskSize.
 */
using UnityEngine;
using UnityEngine.UI;

public class Boss_MSK : Character, ITakeDamage
{
    private Transform player;
    private Rigidbody2D rb2;
    private int dir;
    private Animator anim;
    private SpriteRenderer sp;

    private int jumpCount;

    private int state;

    public enum Msk_State : byte
    {
         Attack,
         AtkRest,
         Follow
    }
    public Msk_State msk_State;

    public float moveSpeed;
    public float msklength;
    public float hurtLength;
    public ScreenEffect se;

    public float atkDis;

    public float atkRestTime;

    public int mskSize;
    public int twoStateMskSize;

    public Boss_MSK_Trigger b_m_t;
    public ParticleSystem pars;

    [Header("掉落")]
    public Item[] fallItems;
    public int[] fallMinCount;
    public int[] fallMaxCount;


    public string bossName;
    private Slider bossHp;

    public bool canMove = true;

    private void Start()
    {
        state = 0;
        jumpCount = 0;
        hp = maxhp;
        dir = 0;
        msk_State = Msk_State.Follow;
        player = Player.instance.transform;
        rb2 = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        sp = GetComponent<SpriteRenderer>();

        // The child attack collider gets a OneAtk naming this boss as attacker and the player as
        // defender.
        OneAtk temp = new OneAtk()
        {
            atkRole = this,
            defRole = Player.instance
        };

        GetComponentInChildren<EnemyAtkCollider>().oneAtk = temp;

        bossHp = UIManager.instance.bossHp;
        UIManager.instance.bossName.text = bossName;
        bossHp.value = 1;
    }

    private void FixedUpdate()
    {
        // Velocity is written only in Follow, so a jump impulse given in other states plays out
        // under physics alone.
        if (canMove&&msk_State == Msk_State.Follow)
        {
            rb2.velocity = new Vector2(dir * moveSpeed, rb2.velocity.y);
        }

    }

    private void Update()
    {
        switch (msk_State)
        {
            case Msk_State.Attack:
                break;
            case Msk_State.AtkRest:
                break;
            case Msk_State.Follow:
                float value = player.position.x - transform.position.x;

                // Range is measured on X only, so the height difference between boss and player is
                // ignored.
                if (Mathf.Abs(value) < atkDis)
                {
                    Attack(0);
                }
                else
                {
                    anim.SetBool("IsRun", true);
                    if (value > 0)
                    {
                        dir = 1;
                        transform.localEulerAngles = new Vector3(0, 180, 0);
                    }
                        
                    else
                    {
                        dir = -1;
                        transform.localEulerAngles = new Vector3(0, 0, 0);
                    }
                        
                }
                break;
            default:
                break;
        }
    }

    private void Attack(int atkvalue)
    {
        msk_State = Msk_State.Attack;
        rb2.velocity = Vector2.zero;
        // AtkValue selects the animation: 0 for the ground attack started from Follow, 1 for the
        // jump attack chained in State_Follow.
        anim.SetFloat("AtkValue", atkvalue);
        anim.SetTrigger("IsAtk");
        anim.SetBool("IsRun",false);
        dir = 0;
    }

    private void Jump_Atk()
    {
        // The impulse's X is the horizontal gap to the player and its Y is fixed at 5. For
        // example, a gap of -4 gives (-4, 5), so a farther player draws a stronger lunge.
        var force = new Vector2(player.transform.position.x - transform.position.x, 5);
        Debug.Log("jump_atk");
        rb2.AddForce(force, ForceMode2D.Impulse);
        Debug.Log(rb2.velocity);
    }

    private void Atk_End()
    {
        pars.Play();
        msk_State = Msk_State.AtkRest;
        // The boss stays in AtkRest for atkRestTime seconds; Update does nothing and FixedUpdate
        // leaves velocity alone during that time.
        Invoke("State_Follow", atkRestTime);
    }

    private void State_Follow()
    {
        // Random.Range(0, 2) returns 0 or 1, so each rest has a 50% chance to chain another jump
        // attack, at most three in a row. jumpCount resets only on return to Follow.
        if (jumpCount < 3 && Random.Range(0, 2) == 1)
        {
            Attack(1);
            jumpCount++;
            return;
        }

        msk_State = Msk_State.Follow;
        jumpCount = 0;
    }

    public float TakeDamage(float hpdam)
    {
        // A dead boss waits for Destroy and takes no more hits.
        if (hp <= 0) return 0;
        hp -= hpdam;

        bossHp.value = hp / maxhp;

        // Runs once, on the first hit leaving hp at or under 40%. It shortens rests to 75% (2 s
        // becomes 1.5 s) and holds the mask at twoStateMskSize.
        if (hp <= 0.4 * maxhp && state == 0)
        {
            sp.color = Color.red;
            atkRestTime *= .75f;
            se.msk_size = twoStateMskSize;
            state = 1;
        }

        if (hp <= 0)
        {
            Death();
        }

        sp.material.SetFloat("_FlashAmount", 1);

        // Cancelling first lets a new hit restart the mask timer instead of an older timer
        // shrinking the mask early. In stage two no HurtOut1 is rescheduled, so twoStateMskSize
        // stays.
        CancelInvoke("HurtOut1");
        Invoke("HurtOut2", hurtLength);

        if (state == 0)
        {
            Invoke("HurtOut1", msklength);
            se.msk_size = mskSize;
        }


        return hpdam;
    }

    private void HurtOut1()
    {
        // Runs msklength seconds after the latest stage-one hit, and on death.
        se.msk_size = 1;
    }

    private void HurtOut2()
    {
        sp.material.SetFloat("_FlashAmount", 0);
    }

    private void Death()
    {
        for (int i = 0; i < fallItems.Length; ++i)
        {
            int randomNum = Random.Range(fallMinCount[i], fallMaxCount[i] + 1);

            if (randomNum > 0)
            {
                UIManager.instance.backpack.ChangItemNum(fallItems[i].itemIndex, randomNum);
            }
        }

        // Resets the mask before destruction so the screen effect does not stay at a hit size.
        HurtOut1();
        b_m_t.OnBossDeath();

        Destroy(gameObject);
    }

    private void OnDisable()
    {
        // Unity calls OnDisable when Destroy removes the object, so death also hides the bar and
        // restores the music.
        UIManager.instance.bossHpArea.SetActive(false);
        GameManager.instance.music_sound.ReturnMusic();
    }
}
