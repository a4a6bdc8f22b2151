/*
 * A single inlay slot. Started only swaps the slot image, with null for empty, and a click passes
 * the inspector-set index to Inlay.ChangeSlotIndex.
 */
using UnityEngine;
using UnityEngine.UI;
public class Inlay_Slot : MonoBehaviour
{
    //背景图片
    public Image back;

    //插槽图片
    public Image slot;

    //父级
    public Inlay inlay;

    //索引
    public int index;

    public void Started(Sprite _sprite){
        slot.sprite=_sprite;
    }

    /// <summary>
    /// 当被按下时调用
    /// </summary>
    public void OnClick(){
        inlay.ChangeSlotIndex(index);
    }
}
