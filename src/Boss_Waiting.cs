/*
 * Runs a boss that stays put and spawns attack prefabs at x 9.5. Attack is not called from this
 * class. Each call advances a counter that fires Attack_1 on some calls and Attack_2 on others,
 * and Attack_2 cycles its spawn height. Start shows the HP bar and music, then keeps the boss
 * active only while its oneTime flag is set. Death pays loot, clears that flag, saves and disables
 * the boss.
 */
using UnityEngine;
using UnityEngine.UI;

public class Boss_Waiting : Character, ITakeDamage
{
    private Transform player;
    private SpriteRenderer sp;

    private int atkIndex;
    private int atkIndex1;

    public float hurtLength;
    public GameObject attack1Object;
    public GameObject attack2Object;

    public Boss_MSK_Trigger b_m_t;

    public int activeListIndex;
    public int activeDiaryIndex;

    [Header("掉落")]
    public Item[] fallItems;
    public int[] fallMinCount;
    public int[] fallMaxCount;


    public string bossName;
    private Slider bossHp;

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
        GameManager.instance.music_sound.ChangeMusic(3);
        // A cleared oneTime flag deactivates the boss here, and OnDisable then hides the bar and
        // restores the music set just above.
        gameObject.SetActive(GameManager.instance.oneTime[activeListIndex]);
    }

    private void Attack()
    {
        // With atkIndex1 from 0, calls 0 and 2 fire nothing, call 1 fires both, 3 fires Attack_2,
        // 4 fires Attack_1 and 5 fires Attack_2, repeating every six calls.
        if(atkIndex1 % 3 == 1)
        {
            Attack_1();
        }

        if(atkIndex1 % 2 == 1)
        {
            Attack_2();
        }

        atkIndex1++;
    }

    private void Attack_1()
    {
        Instantiate(attack1Object, new Vector3(9.5f, player.transform.position.y, 0), Quaternion.identity);
    }

    private void Attack_2()
    {
        // The height cycles -2.4, -3.4, -4.4, -3.4 as atkIndex goes 0 to 3, so shots sweep down
        // and back up.
        int index = atkIndex % 4;
        Vector3 temp = new Vector3(9.5f, -3.4f, 0);

        switch (index)
        {
            case 0:
                temp.y = -2.4f;
                break;
            case 2:
                temp.y = -4.4f;
                break;
        }

        Instantiate(attack2Object, temp, Quaternion.identity);

        atkIndex++;
    }

    public float TakeDamage(float hpdam)
    {
        Debug.Log("Boss_Scaler take damage");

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
            // The +1 makes the maximum inclusive, and a draw of 0 adds nothing.
            int randomNum = Random.Range(fallMinCount[i], fallMaxCount[i] + 1);

            if (randomNum > 0)
            {
                UIManager.instance.backpack.ChangItemNum(fallItems[i].itemIndex, randomNum);
            }
        }

        UIManager.instance.diary.ActiveOneDiary(activeDiaryIndex);
        // A cleared flag makes Start deactivate the boss the next time it runs.
        GameManager.instance.oneTime[activeListIndex] = false;
        GameManager.instance.saveAndLoad.SaveByJson_Int(97);
        gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        UIManager.instance.bossHpArea.SetActive(false);
        GameManager.instance.music_sound.ReturnMusic();
    }
}
