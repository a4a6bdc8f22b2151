/*
 * Drives the crafting panel. Started lists each recipe in composes for which the backpack holds at
 * least one of the ingredients, putting its button at the next free child of content, and selects
 * the first. Buttons call ShowCompose with the recipe index and their position; the highlighted
 * position is kept in nowIndex and the shown recipe in showComposeIndex. ComposeItem then crafts
 * the shown recipe through the backpack.
 */
using UnityEngine;
using UnityEngine.UI;

public class Compose : MonoBehaviour,IStarted
{
    //合成物列表
    public OneCompose[] composes;

    //合成能展示的父级
    public GameObject content;

    //消耗的数量
    public Text[] needCounts;

    //消耗的物品名字
    public Text[] needNames;

    //要合成物的名字
    public Text composeName;

    //背包管理器
    Backpack backpack;

    //当前索引
    int nowIndex;

    //当前展示合成的索引
    int showComposeIndex;

    //是否能合成物品
    bool isCanCompose;

    //唤醒
    private void Awake()
    {
        // Read in Awake, so UIManager.instance must already be set when this panel wakes.
        backpack=UIManager.instance.backpack;
    }
    public void Started(){
        //遍历所有子物体，将子物体关闭
        foreach (Transform item in content.transform)
        {
            // Every child is reset to hidden, white and clickable, so a highlight from an earlier
            // opening does not carry over.
            item.gameObject.SetActive(false);
            item.GetComponent<Image>().color=Color.white;
            item.GetComponent<Image>().raycastTarget=true;
        }
        //子物体开启的数量
        int shownCount=0;
        bool findFirst=false;
        // i is the recipe index and shownCount is the button position. They differ once a recipe
        // is skipped.
        for (int i = 0; i < composes.Length; i++)
        {
            // A recipe is listed if any single ingredient is in stock, not only when all the
            // requirements are met. ComposeItem checks the full amounts.
            bool isFind=false;
            for(int j=0;j<composes[i].intoItem.Length;j++)
                if(backpack.GetItemNumber(composes[i].intoItem[j].itemIndex)>0)
                {
                    isFind=true;
                    break;
                }
            if(isFind){
                GameObject button=content.transform.GetChild(shownCount).gameObject;
                button.SetActive(true);
                Item item=composes[i].outItem;
                button.GetComponent<Compose_Button>().ChangeOneButton(item.itemImage,item.itemName,i,shownCount);
                if(shownCount==0){
                    // Called directly rather than through ShowCompose, so a nowIndex of 0 left
                    // from an earlier opening does not cause an early return.
                    ShowCompose_1(i,shownCount);
                    findFirst=true;
                }
                shownCount++;
            }
        }
        isCanCompose=findFirst;
        // With no recipe listed, the requirement and name texts are blanked and ComposeItem
        // refuses to run.
        if(!isCanCompose){
            foreach (Text item in needCounts)
            {
                item.text="";
            }
            foreach (Text item in needNames)
            {
                item.text="";
            }
            composeName.text="";
        }
    }

    /// <summary>
    /// Restores the previously highlighted button, then shows the chosen recipe. Choosing the
    /// current position does nothing.
    /// </summary>
    public void ShowCompose(int _composesIndex,int _index){
        if(_index==nowIndex)return;
        //将之前的显示按钮还原
        Image temp=content.transform.GetChild(nowIndex).GetComponent<Image>();
        temp.color=Color.white;
        temp.raycastTarget=true;
        ShowCompose_1(_composesIndex,_index);

    }

    void ShowCompose_1(int _composesIndex,int _index){
        // All rows are blanked first because a recipe can have fewer ingredients than there are
        // rows.
        OneCompose oneCompose=composes[_composesIndex];

        //隐藏之前的合成需求
        foreach (Text item in needCounts)
        {
            item.text="";
        }
        foreach (Text item in needNames)
        {
            item.text="";
        }
        
        //隐藏需要的物品显示并显示当前滚动条的合成物品
        for (int i = 0; i < composes[_composesIndex].intoItem.Length; i++)
        {
            needNames[i].text=oneCompose.intoItem[i].itemName;
            // Each row reads required/held, so 3/5 means 3 are needed and 5 are in the backpack.
            // needNames and needCounts need at least as many entries as the recipe has
            // ingredients.
            needCounts[i].text=$"{oneCompose.intoItemCount[i]}/{backpack.GetItemNumber(oneCompose.intoItem[i].itemIndex)}";
        }
        composeName.text=oneCompose.outItem.itemName;
            //将当前按钮设置为灰色不能射线检测
        Image temp1=content.transform.GetChild(_index).GetComponent<Image>();
        temp1.color=Color.grey;
        temp1.raycastTarget=false;
            //记录当前按钮索引
        nowIndex=_index;
        showComposeIndex=_composesIndex;
    }
    /// <summary>
    /// Crafts one output of the shown recipe only if every ingredient count is met. Nothing is
    /// deducted unless all the checks pass.
    /// </summary>
    public void ComposeItem(){
        if(!isCanCompose)return;
        OneCompose oneCompose=composes[showComposeIndex];
        //看物品够不够
        bool isEnough=true;
        for (int i = 0; i < oneCompose.intoItem.Length; i++)
        {
            if(backpack.GetItemNumber(oneCompose.intoItem[i].itemIndex)<oneCompose.intoItemCount[i])
            {
                isEnough=false;
                break;
            }
        }
        //若不够则退出
        if(!isEnough)return;
        // Each ingredient is deducted through ChangItemNum, which posts one loss message per
        // ingredient, and then one output is added.
        for (int i = 0; i < oneCompose.intoItem.Length; i++)
        {
            //失去合成要的物品
           backpack.ChangItemNum(oneCompose.intoItem[i].itemIndex,-oneCompose.intoItemCount[i]);
        }
        //获得成品
        backpack.ChangItemNum(oneCompose.outItem.itemIndex,1);
        
        // Refreshes the held counts in the rows after the deduction. The button list itself is not
        // rebuilt until Started runs again.
        for (int i = 0; i < oneCompose.intoItem.Length; i++)
        {
            needNames[i].text=oneCompose.intoItem[i].itemName;
            needCounts[i].text=$"{oneCompose.intoItemCount[i]}/{backpack.GetItemNumber(oneCompose.intoItem[i].itemIndex)}";
        }
    }
}
