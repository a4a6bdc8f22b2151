/*
 * Runs a boss that picks an action each frame from its horizontal distance to the player, with
 * isatk and atkrest blocking new choices. Far away it runs in. In a middle band it stops and drops
 * a ranged attack at the player's X once atktimer passes atkcdtime. Closer it runs in again, and
 * within atkDis it makes a close attack followed by a rest. FixedUpdate turns dir into velocity
 * while canMove is set. Atack_End and Atk_Par are not called from this class, and isatk stays set
 * until Atack_End runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Boss_Scaler : Character, ITakeDamage
{
    private Transform player;
    private Rigidbody2D rb2;
    private int dir;
    private Animator anim;
    private SpriteRenderer sp;

    private float atktimer;

    private bool atkrest;
    private bool isatk;

    public float moveSpeed;
    public float hurtLength;
    public float atkDis;
    public float atkRestTime;

    public Boss_MSK_Trigger b_m_t;
    public ParticleSystem pars;

    public GameObject attackObject;

    public GameObject attack2Object;

    public float atkcdtime;

    [SerializeField]
    private float dis_max;
    [SerializeField]
    private float dis_min;

    [Header("掉落")]
    public Item[] fallItems;
    public int[] fallMinCount;
    public int[] fallMaxCount;


    public bool canMove = true;


    public string bossName;
    private Slider bossHp;
    private void Start()
    {
        hp = maxhp;
        dir = 0;
        player = Player.instance.transform;
        rb2 = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        sp = GetComponent<SpriteRenderer>();

        bossHp = UIManager.instance.bossHp;
        UIManager.instance.bossName.text = bossName;
        bossHp.value = 1;
    }

    private void FixedUpdate()
    {
        if (canMove)
        {
            rb2.velocity = new Vector2(dir * moveSpeed, rb2.velocity.y);
        }
    }

    private void Update()
    {
        // The timer keeps counting during attacks and rests, and both attacks reset it.
        atktimer += Time.deltaTime;

        float value = transform.position.x - player.position.x;

        // Facing updates before the gate, so it follows the player even mid-attack.
        if(value < 0)
        {
            transform.localEulerAngles = new Vector3(0, 180, 0);
        }
        else
        {
            transform.localEulerAngles = Vector3.zero;
        }

        if (atkrest||isatk)
            return;

        // Bands by distance. For example, with dis_max 8, dis_min 4 and atkDis 1.5, a gap of 6
        // stops and fires when ready, 3 runs closer, and 1 attacks up close.
        float min = Mathf.Abs(value);

        if(min > dis_max)
        {
            anim.SetBool("IsRun", true);

            // value is boss minus player, so a positive value means the player is to the left and
            // dir becomes -1.
            dir = value > 0 ? -1 : 1;
        }
        else if (min > dis_min)
        {
            if (atktimer > atkcdtime)
            {
                Attack_1();
            }

            // The boss stands still in this band even when the cooldown has not elapsed.
            anim.SetBool("IsRun", false);

            dir = 0;
        }
        else if (min > atkDis)
        {
            anim.SetBool("IsRun", true);

            dir = value > 0 ? -1 : 1;
        }
        else
        {
            // The close attack ignores atkcdtime; only atkrest, held for atkRestTime, spaces
            // repeats.
            Attack_2();
        }

        


    }
    private void Attack()
    {
        rb2.velocity = Vector2.zero;
        anim.SetTrigger("IsAtk");
        anim.SetBool("IsRun", false);
        dir = 0;
        isatk = true;
    }

    private void Attack_1()
    {
        Instantiate(attackObject, new Vector3(player.position.x, 0, 0), Quaternion.identity);

        atktimer = 0;

        Attack();
    }

    private void Attack_2()
    {
        Instantiate(attack2Object, new Vector3(transform.position.x, 0, 0), Quaternion.identity);

        atkrest = true;
        atktimer = 0;
        Invoke("AtkRest", atkRestTime);

        // The red tint lasts until Atack_End restores white.
        sp.color = Color.red;

        Attack();
    }

    private void AtkRest()
    {
        atkrest = false;
    }

    private void Atk_Par()
    {
        pars.Play();
    }

    private void Atack_End()
    {
        isatk = false;

        sp.color = Color.white;
    }

    public float TakeDamage(float hpdam)
    {
        Debug.Log("Boss_Scaler take damage");

        // A dead boss waits for Destroy and takes no more hits.
        if (hp <= 0) return 0;
        hp -= hpdam;

        bossHp.value = hp / maxhp;

        if (hp <= 0)
        {
            Death();
        }

        sp.material.SetFloat("_FlashAmount", 1);
        Invoke("HurtOut", hurtLength);
        return hpdam;
    }

    private void HurtOut()
    {
        sp.material.SetFloat("_FlashAmount", 0);
    }

    private void Death()
    {
        for (int i = 0; i < fallItems.Length; ++i)
        {
            // The +1 makes the maximum inclusive, and a draw of 0 adds nothing. Both count arrays
            // must cover fallItems.
            int randomNum = Random.Range(fallMinCount[i], fallMaxCount[i] + 1);

            if (randomNum > 0)
            {
                UIManager.instance.backpack.ChangItemNum(fallItems[i].itemIndex, randomNum);
            }
        }

        b_m_t.OnBossDeath();

        Destroy(gameObject);
    }

    private void OnDisable()
    {
        // Unity calls OnDisable on Destroy too, so death hides the bar and restores the music.
        UIManager.instance.bossHpArea.SetActive(false);
        GameManager.instance.music_sound.ReturnMusic();
    }

}
