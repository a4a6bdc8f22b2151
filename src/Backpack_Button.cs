/*
 * Fills one inventory row from the item table and, when clicked, reports its item index and its
 * own position to Backpack.ShowItem.
 */
using UnityEngine;
using UnityEngine.UI;

public class Backpack_Button : MonoBehaviour
{
    //名字
    public Text menuName;

    //数量
    public Text number;

    //图片
    public Image menuImage;

    //父级管理器
    public Backpack backpack;

    //物品索引
    int itemIndex;

    //按钮索引
    int index;
    /// <summary>
    /// _index is this row's position under the backpack's content object, and ShowItem uses it to
    /// move the highlight.
    /// </summary>
    public void ChangeName(int _itemIndex,int _num,int _index){
        Item item=backpack.allItems.items[_itemIndex];
        menuName.text=item.itemName;
        menuImage.sprite=item.itemImage;
        itemIndex=_itemIndex;
        number.text=_num.ToString();
        index=_index;
    }

    public void OnClick(){
        backpack.ShowItem(itemIndex,index);
    }

}
