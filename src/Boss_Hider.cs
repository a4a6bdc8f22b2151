/*
 * Runs a stationary ranged boss that teleports between anchor transforms instead of walking. While
 * not attacking, Update turns the body and defClolliders toward the player, aims the
 * LineRenderer's second point at the player and counts atkTimer. Past atkCoolDown, Attack plays
 * the particle charge, and EndAttack fires a bullet along that line half a second later. Hits move
 * it to the farther of two anchors. At 40% hp it enters a faster second stage that jumps to a
 * random anchor after every shot. Death pays loot, notifies the trigger and disables the object,
 * and OnDisable resets the stage.
 */
using UnityEngine;
using UnityEngine.UI;

public class Boss_Hider :  Character, ITakeDamage
{
    private Transform player;
    private SpriteRenderer sp;

    private bool isAttack;

    private bool isStage2;

    public float hurtLength;

    [HideInInspector]
    public float atkTimer;
    public float atkCoolDown;

    public GameObject attack1Object;
    public Boss_MSK_Trigger b_m_t;
    public LineRenderer line;
    public ParticleSystem par;

    public Transform[] transforms;
    public Transform defClolliders;
    [Header("掉落")]
    public Item[] fallItems;
    public int[] fallMinCount;
    public int[] fallMaxCount;


    public string bossName;
    private Slider bossHp;

    private void OnEnable()
    {
        // Refilling hp here makes a re-enabled boss start at full health, so the bar reads
        // hp/maxhp = 1.
        hp = maxhp;

        UIManager.instance.bossHp.value = hp / maxhp;
    }

    private void Start()
    {
        hp = maxhp;

        player = Player.instance.transform;
        sp = GetComponent<SpriteRenderer>();

        if (!gameObject.activeSelf)
            return;

        bossHp = UIManager.instance.bossHp;
        UIManager.instance.bossName.text = bossName;
        bossHp.value = 1;
        UIManager.instance.bossHpArea.SetActive(true);
    }

    private void Update()
    {
        if (!isAttack)
        {
            if(player.position.x > transform.position.x)
            {
                transform.localEulerAngles = Vector3.zero;
                defClolliders.localEulerAngles = Vector3.zero;
            }
            else
            {
                transform.localEulerAngles = new Vector3(0,180,0);
                defClolliders.localEulerAngles = new Vector3(0, 180, 0);
            }




            // Offset from boss to player. When the body is turned 180 degrees on Y, X is negated
            // to match the mirrored local axis, so the line still ends at the player.
            Vector3 pos = player.transform.position - transform.position;

            if (transform.localEulerAngles.y != 0)
            {
                pos.x *= -1;
            }

            line.SetPosition(1, pos);


            // The timer only advances while not attacking, so the 0.5 s charge does not count
            // toward the next cooldown.
            atkTimer += Time.deltaTime;

            if (atkTimer > atkCoolDown)
            {
                Attack();
            }
        }
    }

    private void Attack()
    {
        // isAttack freezes facing, aiming and the timer until EndAttack clears it, so the shot
        // keeps the aim it had when the charge began.
        isAttack = true;
        par.Play();
        Invoke("EndAttack", 0.5f);
    }

    private void EndAttack()
    {
        atkTimer = 0;

        var temp = Instantiate(attack1Object, par.transform.position, Quaternion.identity);

        temp.GetComponent<Enemy_Bullet>().oneAtk.atkRole = this;
        // The direction is read back from the line and X is mirrored again when turned, undoing
        // the local-space flip made in Update.
        Vector3 dir = (line.GetPosition(1) - line.GetPosition(0)).normalized;
        if (transform.localEulerAngles.y != 0)
        {
            dir.x *= -1;
        }
        temp.GetComponent<Enemy_Bullet>().dir = dir;
        isAttack = false;
        // In stage two every shot is followed by a random teleport.
        if (isStage2)
        {
            Flee2();
        }
    }

    public void Flee()
    {
        if (isStage2)
            return;

        // Moves to whichever of the first two anchors is farther from the player, comparing
        // squared distances. Stage two returns early, so only stage one uses these anchors.
        if ((transforms[0].position - player.position).sqrMagnitude > (transforms[1].position - player.position).sqrMagnitude)
        {
            transform.position = transforms[0].position;
        }
        else
        {
            transform.position = transforms[1].position;
        }
    }

    private void Flee2()
    {
        // Random.Range(1, 4) gives 1 to 3, which *2-1 maps to index 1, 3 or 5. With the player
        // right of x 3.49 the index drops to 0, 2 or 4, so transforms needs at least six entries.
        int index = Random.Range(1, 4);
        index *= 2;
        index--;

        if (player.position.x > 3.49f)
        {
            index--;
        }

        transform.position = transforms[index].position;
    }

    public float TakeDamage(float hpdam)
    {
        Debug.Log("Boss_Scaler take damage");

        hp -= hpdam;

        bossHp.value = hp / maxhp;

        if (hp <= 0)
        {
            Death();
            return hpdam;
        }

        // Stage two starts once, on the first surviving hit at or under 40%. For example, with
        // maxhp 100, hp 40 qualifies; the cooldown becomes 1.5 and the boss teleports at once.
        if (!isStage2&&hp <= maxhp * 0.4f)
        {
            isStage2 = true;
            atkCoolDown = 1.5f;
            Flee2();
        }

        // After stage two begins, Flee returns immediately, so this only relocates during stage
        // one.
        Flee();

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
            // The +1 makes the maximum inclusive: min 0 and max 2 draw 0, 1 or 2, and a draw of 0
            // adds nothing. Both count arrays must be at least as long as fallItems.
            int randomNum = Random.Range(fallMinCount[i], fallMaxCount[i] + 1);

            if (randomNum > 0)
            {
                UIManager.instance.backpack.ChangItemNum(fallItems[i].itemIndex, randomNum);
            }
        }

        b_m_t.OnBossDeath();

        gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        UIManager.instance.bossHpArea.SetActive(false);
        // Resets stage and a cooldown of 3, so a re-enabled boss restarts in stage one.
        isStage2 = false;
        atkCoolDown = 3;

        GameManager.instance.music_sound.ReturnMusic();
    }

}
