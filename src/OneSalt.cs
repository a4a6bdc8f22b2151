/*
 * Like OnePart, except that touching it also unlocks a diary entry before it adds items and saves.
 */
using UnityEngine;

public class OneSalt : OnceTrigger
{
    public int activeDiaryIndex;
    public int itemIndex;
    public int itemCount;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            UIManager.instance.diary.ActiveOneDiary(activeDiaryIndex);
            UIManager.instance.backpack.ChangItemNum(itemIndex, itemCount);

            GameManager.instance.oneTime[activeListIndex] = false;
            // 97 = 64 + 32 + 1: bits 0, 5 and 6 save the backpack, diary and oneTime state.
            GameManager.instance.saveAndLoad.SaveByJson_Int(97);

            gameObject.SetActive(false);
        }
    }
}
