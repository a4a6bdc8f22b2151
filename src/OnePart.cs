/*
 * Pickup that, on player touch, adds items, clears its one-time flag and saves.
 */
using UnityEngine;

public class OnePart : OnceTrigger
{
    public int itemIndex;
    public int itemCount;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            UIManager.instance.backpack.ChangItemNum(itemIndex, itemCount);

            GameManager.instance.oneTime[activeListIndex] = false;
            // 65 = 64 + 1, so bits 0 and 6 save only the backpack and the oneTime flags.
            GameManager.instance.saveAndLoad.SaveByJson_Int(65);

            gameObject.SetActive(false);
        }
    }
}
