/*
 * Controls a boss enemy that walks toward the player, stops and plays an attack when within
 * atkdis, and fires the laser object whenever its timer passes laserAtkCD. Start hands one OneAtk
 * record, with this boss as attacker and the player as defender, to both the melee collider and
 * the laser, and shows the boss health bar. Each hit that does not kill lowers the bar, spawns a
 * minion, raises atk and shortens the laser cooldown. A killing hit gives drops to the backpack,
 * calls the trigger's OnBossDeath and destroys the boss; its OnDisable then hides the bar and
 * restores the music.
 */
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
public class Boss_Avenger : Character, ITakeDamage
{
    //动画器引用
    protected Animator anim;

    //对象透明度引用
    protected SpriteRenderer sp;

    //移动对象双引用
    protected Rigidbody2D rb2;

    //左右边变量
    protected int dir;

    //玩家引用位置
    protected Transform player;

    /// <summary>
    /// Base attack, captured in Start. TakeDamage rescales atk from this value and not from the
    /// current one, so repeated hits do not compound.
    /// </summary>
    private float o_Atk;
    /// <summary>
    /// Base laser cooldown, captured in Start and used the same way as o_Atk.
    /// </summary>
    private float o_LaserAtkCD;
    /// <summary>
    /// Seconds since the last laser, also advanced by 0.3 on each hit.
    /// </summary>
    private float timer;
    private bool canAtk = true;
    /// <summary>
    /// True from Attack until Atk_End. While it is set, FixedUpdate leaves the velocity alone and
    /// Update skips turning and moving.
    /// </summary>
    private bool isAtk;
    public bool canMove = true;

    /// <summary>
    /// 移动速度
    /// </summary>
    public float moveSpeed;
    /// <summary>
    /// 默认方向
    /// </summary>
    public bool isRight;
    /// <summary>
    /// 攻击距离
    /// </summary>
    public float atkdis;

    public float atkRestTime;
    public float laserAtkCD;

    /// <summary>
    /// 受击闪白时长
    /// </summary>
    public float hurtlength;

    public GameObject enemyBabys;
    public GameObject laserAtk;
    public Boss_MSK_Trigger b_m_t;

    [Header("掉落")]

    /// <summary>
    /// 物体掉落
    /// </summary>
    public Item[] fallItems;

    /// <summary>
    /// Per-drop count bounds, indexed in parallel with fallItems. Both arrays need at least
    /// fallItems.Length entries.
    /// </summary>
    public int[] fallMinCount;

    public int[] fallMaxCount;


    /// <summary>
    /// Boss名字
    /// </summary>
    public string bossName;

    //Boss血条
    private Slider bossHp;

    private void Start()
    {
        player = Player.instance.transform;
        rb2 = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        hp = maxhp;
        sp = GetComponent<SpriteRenderer>();
        OneAtk oneAtk = new OneAtk
        {
            atkRole = this,
            defRole = Player.instance
        };
        // The same OneAtk instance goes to the melee collider here and to the laser below, so both
        // report this boss against the player.
        GetComponentInChildren<EnemyAtkCollider>().oneAtk = oneAtk;
        //将攻击力和攻击cd保存
        o_Atk = atk;
        o_LaserAtkCD = laserAtkCD;
        anim.SetBool("IsRun",true);
        laserAtk.GetComponent<EnemyAtkCollider>().oneAtk=oneAtk;
        if(!gameObject.activeSelf)return;
        bossHp = UIManager.instance.bossHp;
        UIManager.instance.bossName.text = bossName;
        bossHp.value=1f;
        UIManager.instance.bossHpArea.SetActive(true);
    }

    private void FixedUpdate()
    {
        //isAtk为true则不设置速度
        if (!isAtk) rb2.velocity = new Vector2(dir * moveSpeed, rb2.velocity.y);
    }

    private void Update()
    {
        timer += Time.deltaTime;
        // The laser check runs before the isAtk return, so the laser fires even in the middle of a
        // melee attack.
        if (timer > laserAtkCD)
        {
            LaserLightAtk();
        }
        //获取对象与玩家x距离
        float dis = transform.position.x - player.position.x;
        //正在攻击则返回
        if (isAtk) return;
        //算对方在左边还是右边
        if (dis > 0)
        {
            isRight = false;
            transform.localEulerAngles = Vector3.zero;
            dir = -1;
        }
        else
        {
            isRight = false;
            transform.localEulerAngles = new Vector3(0, 180, 0);
            dir = 1;
        }
        // Within atkdis the boss stops walking, and a dir of 0 makes FixedUpdate set the
        // horizontal speed to 0.
        if (Mathf.Abs(dis) < atkdis)
        {
            dir = 0;
            anim.SetBool("IsRun",false);
        }
        else
        {
            anim.SetBool("IsRun",true);
        }
        //如果可以攻击则攻击
        if (Mathf.Abs(dis) < atkdis && canAtk)
        {
            // An attack starts only once canAtk is back, so after Atk_End the boss waits
            // atkRestTime seconds near the player before striking again.
            Attack();
        }
    }

    protected void Attack()
    {
        anim.SetTrigger("IsAtk");
        //使速度为0
        rb2.velocity = Vector2.zero;
        anim.SetBool("IsRun", false);
        //方向为0
        dir = 0;
        //将isAtk设置为true
        isAtk = true;
    }
    private void LaserLightAtk()
    {
        timer = 0;
        laserAtk.transform.position = this.transform.position;
        laserAtk.transform.localEulerAngles = this.transform.localEulerAngles;
        laserAtk.SetActive(true);
    }
    /// <summary>
    /// Ends a melee attack. Movement resumes at once, but canAtk stays false until CanAttack runs
    /// atkRestTime seconds later through Invoke.
    /// </summary>
    protected void Atk_End()
    {
        //攻击结束
        isAtk = false;
        //不能攻击
        canAtk = false;
        //按CD时间设置攻击时间
        Invoke(nameof(CanAttack), atkRestTime);
        anim.SetBool("IsRun",true);
    }
    //可以Atk对应的触发方法
    private void CanAttack()
    {
        canAtk = true;
    }

    /// <summary>
    /// 被攻击时的接口方法
    /// </summary>
    /// <param name="hpdam">攻击伤害</param>
    /// <returns>被攻击时血量伤害</returns>
    public float TakeDamage(float hpdam)
    {
        // A dead boss waits for Destroy and takes no more hits.
        if (hp <= 0) return 0;
        hp -= hpdam;
        // On the killing hit the bar is not updated, no minion spawns, and the full damage is
        // returned.
        if (hp <= 0)
        {
            Death();
            return hpdam;
        }
        //实时更新血量
        bossHp.value = hp / maxhp;
        
        // Every hit that does not kill spawns one minion.
        CallEnemy();

        //随HP的下降，ATK会上升
        atk = Mathf.FloorToInt(o_Atk * (1 + ((maxhp - hp) / maxhp)));
        //随血量下降加快激光的攻击时间
        laserAtkCD = o_LaserAtkCD * 0.5f * (1 + hp / maxhp);
        //触发激光计时器
        timer += 0.3f;
        // By this point, with o_Atk 10, maxhp 100 and hp 40, atk has become floor(10 × 1.6) = 16.
        // With o_LaserAtkCD 6 the cooldown has become 6 × 0.5 × 1.4 = 4.2, and it falls toward
        // half the base as hp nears 0. The white flash set here is cleared by HurtOut after
        // hurtlength seconds.
        sp.material.SetFloat("_FlashAmount", 1);
        Invoke(nameof(HurtOut), hurtlength);
        return hpdam;
    }

    /// <summary>
    /// Spawns the minion on the side away from the player. posX + 9 &gt; 23 means the player is
    /// past x 14, so the minion appears at x 2.5; otherwise it appears at x 22.5, at the boss's
    /// height.
    /// </summary>
    private void CallEnemy()
    {
        Vector3 createPos;
        float posX = player.position.x;
        //玩家靠右时在左边生成
        if (posX + 9 > 23)
        {
            createPos = new Vector3(2.5f, transform.position.y);
        }
        else
        {
            createPos = new Vector3(22.5f, transform.position.y);
        }

        // The minion's atk is then overwritten with the boss's current, already scaled atk.
        GameObject createBaby=Instantiate(enemyBabys, createPos, Quaternion.identity);
        //数值测试需要
        createBaby.GetComponent<Character>().atk=atk;
    }

    /// <summary>
    /// 取消受击闪白
    /// </summary>
    protected void HurtOut()
    {
        sp.material.SetFloat("_FlashAmount", 0);
    }
    protected void Death()
    {
        //掉落随机大小物品
        for (int i = 0; i < fallItems.Length; i++)
        {
            // Random.Range with ints excludes the upper bound, hence the + 1: a min of 1 and a max
            // of 3 gives 1, 2 or 3. A result of 0 adds nothing and shows no message.
            int count = UnityEngine.Random.Range(fallMinCount[i], fallMaxCount[i] + 1);
            if (count > 0)
                UIManager.instance.backpack.ChangItemNum(fallItems[i].itemIndex, count);
        }
        //打开传送门
        b_m_t.OnBossDeath();
        // Destroying the object also runs OnDisable, which hides the boss bar and restores the
        // music.
        Destroy(this.gameObject);
    }

    private void OnDisable()
    {
        UIManager.instance.bossHpArea.SetActive(false);
        GameManager.instance.music_sound.ReturnMusic();
    }
}
