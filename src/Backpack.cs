/*
 * Keeps the player's inventory as a map from item index to count and drives the inventory panel
 * from it. Started rebuilds the panel with one child button per entry, in dictionary enumeration
 * order, then selects the first and shows its description. Buttons call back into ShowItem with
 * the item index and their own position, and ShowItem moves the grey, unclickable highlight
 * between positions tracked in nowIndex. Other panels read and change stock through GetItemNumber
 * and ChangItemNum, and ChangItemNum also posts a gain or loss message.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Backpack : MonoBehaviour,IStarted
{
    //背包实例化数组
    public AllItems allItems;

    //背包物品的父级
    public GameObject content;

    //文本
    public Text showText;

    //背包
    public Dictionary<int,int> myBackpack=new Dictionary<int,int>();

    //当前索引
    int nowIndex=1;

    //开始
    public void Started(){
        //将所有物品按钮设置为关
        foreach (Transform item in content.transform)
        {
            // Every slot is hidden first so buttons left over from a larger inventory do not stay
            // visible.
            item.gameObject.SetActive(false);
        }
        //背包物品迭代器
        Dictionary<int,int>.Enumerator enumerator=myBackpack.GetEnumerator();
        //让其指向第一个元素
        enumerator.MoveNext();
        //第一个元素的键
        int first=enumerator.Current.Key;
        //循环打开物品按钮
        for (int i = 0; i < myBackpack.Count; i++)
        {
            //对这个按钮进行赋值
            GameObject temps=content.transform.GetChild(i).gameObject;
            // Child i is paired with entry i, so content needs at least myBackpack.Count children.
            // With an empty backpack this loop runs zero times and the early return below means
            // the default key read into first is never used.
            temps.SetActive(true);
            // The enumerator was advanced once before the loop, so Current here is entry i. The
            // MoveNext below steps to the next entry.
            temps.GetComponent<Backpack_Button>().ChangeName(enumerator.Current.Key,enumerator.Current.Value,i);
            //读取下一个值
            enumerator.MoveNext();
            //初始化生成的按钮颜色
            temps.GetComponent<Image>().color=Color.white;
            temps.GetComponent<Image>().raycastTarget=true;
        }
        //如果为0就返回
        if(myBackpack.Count==0)return;
        //展示第一个
        showText.text = allItems.items[first].itemInformation;
            //将第一个设置为灰
        content.transform.GetChild(0).GetComponent<Image>().color=Color.gray;
            //将第一个设置为不能射线检测
        content.transform.GetChild(0).GetComponent<Image>().raycastTarget=false;
        // Index 0 is now the greyed button; ShowItem restores it when another is picked.
        nowIndex=0;
        Debug.Log("Bag Start");
    }

    /// <summary>
    /// _itemIndex selects the description and _index is the clicked button's position. Clicking the
    /// position that is already highlighted does nothing. Otherwise the old position is restored to
    /// white and clickable before the new one is greyed.
    /// </summary>
    public void ShowItem(int _itemIndex,int _index){
        if(_index==nowIndex)return;
        //显示物品的说明
        showText.text = allItems.items[_itemIndex].itemInformation;
            //将之前的显示按钮还原
        Image temp=content.transform.GetChild(nowIndex).GetComponent<Image>();
        temp.color=Color.white;
        temp.raycastTarget=true;
            //将当前按钮设置为灰色不能射线检测
        Image temp1=content.transform.GetChild(_index).GetComponent<Image>();
        temp1.color=Color.grey;
        temp1.raycastTarget=false;
            //记录当前按钮索引
        nowIndex=_index;
    }

    /// <summary>
    /// Adds _num to the count of _itemindex; a negative _num removes stock. Holding 5, a _num of -5
    /// gives 0 and the key is removed, while a _num of 2 gives 7. Holding none, a _num of 3 adds an
    /// entry of 3. A negative change to an item not held also reaches Remove, which leaves the
    /// dictionary unchanged.
    /// </summary>
    public void ChangItemNum(int _itemindex,int _num){
        int temp;
        myBackpack.TryGetValue(_itemindex,out temp);
        // A missing key reads as 0; a change that leaves no stock stores no key.
        if(temp==0&&_num>0){
            myBackpack.Add(_itemindex,_num);
        }
        else{
            if(temp+_num<=0){
                myBackpack.Remove(_itemindex);
            }
            else{
            myBackpack[_itemindex]=temp+_num;
            }
        }
        // The message uses the raw _num, so a loss shows a negative count, and a _num of 0 takes
        // the loss branch.
        if(_num>0)
        {
            UIManager.instance.textArea.Show($"获取{allItems.items[_itemindex].itemName}:{_num}个");
        }else{
            UIManager.instance.textArea.Show($"失去{allItems.items[_itemindex].itemName}:{_num}个");
        }
    }

    /// <summary>
    /// Returns 0 for an item not in the backpack, because TryGetValue leaves the out value at its
    /// default.
    /// </summary>
    public int GetItemNumber(int _itemindex){
        int num;
        myBackpack.TryGetValue(_itemindex,out num);
        Debug.Log($"<color=green>索要了数据{num}</color>");
        return num;
    }
}
