/*
 * Runs the spar inlay panel. inlay_of_spars holds one value per slot: 0 means empty and k means
 * sparsIndex[k - 1]. AStart must supply that array before Started, which lists the owned spars as
 * buttons, selects the first, draws the slots and highlights slot 0. Spar buttons call
 * ChangeSelect and slot buttons call ChangeSlotIndex; InlayASpar and DeleteASpar then edit the
 * array in place. CloseBonfire hands off to GameManager.ChangeSparValue.
 */
using UnityEngine;
using UnityEngine.UI;

public class Inlay : MonoBehaviour,IStarted
{

    //精灵UI更新
    //精灵实例数组
    public Item[] sparsIndex;
    
    //索引值所对应的意思文本
    public StringArray information;

    //背包管理器
    Backpack backpack;

    public GameObject content;

    public Inlay_Slot[] inlay_slots;

    public Text expain;

    //当前滚动条索引
    private int nowScrollIndex;

    //当前选择的精灵索引
    int selectSparIndex;

    /// <summary>
    /// Set in Started only when at least one spar is owned. InlayASpar does nothing while it is
    /// false.
    /// </summary>
    private bool isCanInlay;
    

    //当前存在的精灵值数组引用
    private int[] inlay_of_spars;

    //当前粘贴的索引
    private int nowSlotIndex;


    private void Awake() {
        backpack=UIManager.instance.backpack;
    }

    //开启之前
    public void AStart(int[] one){
        // Keeps the array reference, so slot edits made here land in the caller's array.
        inlay_of_spars=one;

    }
    public void Started(){
        isCanInlay=false;
        //将所有滚动条设置为关
        foreach (Transform item in content.transform)
        {
            item.gameObject.SetActive(false);
        }
        //在滚动条中记录现在持有的精灵数量
        int scrollIndex=0;
        for (int i = 0; i < sparsIndex.Length; i++)
        {
            // Scroll buttons are only for owned spars; scrollIndex is the button position and i is
            // the spar index.
            if(backpack.GetItemNumber(sparsIndex[i].itemIndex)>0){
                //精灵滚动条
                GameObject temp=content.transform.GetChild(scrollIndex).gameObject;
                    //将滚动条按钮还原
                temp.GetComponent<Image>().color=Color.white;
                temp.GetComponent<Image>().raycastTarget=true;
                // The first owned spar becomes the selection and its button is greyed.
                // selectSparIndex stores the spar index i, not the button position.
                if(scrollIndex==0){
                    isCanInlay=true;
                    nowScrollIndex=0;
            //将当前按钮设置为灰色不能射线检测
            Image temp1=temp.GetComponent<Image>();
            temp1.color=Color.grey;
            temp1.raycastTarget=false;
            selectSparIndex=i;
                }
                    //将滚动条开启
                temp.SetActive(true);
                    //进行滚动条赋值
                temp.GetComponent<Inlay_Button>().ChangeOneButton(sparsIndex[i].itemImage,sparsIndex[i].itemName,scrollIndex,i);
                    //滚动条索引自增
                scrollIndex++;
            }
            
        }
        //在插槽上贴上现在拿有的精灵
        for (int i = 0; i < inlay_slots.Length; i++)
        {
            inlay_slots[i].back.color=Color.white;
            // Each slot reads inlay_of_spars[i], so that array needs at least as many entries as
            // inlay_slots.
            if(inlay_of_spars[i]>0){
                inlay_slots[i].Started(sparsIndex[inlay_of_spars[i]-1].itemImage);
            }
            else{
                inlay_slots[i].Started(null);
            }
        }
        // After Started, slot 0 is the current slot.
        nowSlotIndex=0;
        inlay_slots[0].back.color=Color.gray;
    }

    /// <summary>
    /// 改变当前选择的精灵
    /// </summary>
    /// <param name="_sparsindex">索引值</param>
    public void ChangeSelect(int _sparsindex,int _scrollIndex){
        // Compares spar indices, so picking the spar that is already selected leaves both buttons
        // unchanged.
        if(selectSparIndex==_sparsindex)return;
        //改变滚动条为灰色
        Image temp=content.transform.GetChild(_scrollIndex).gameObject.GetComponent<Image>();
            //将当前按钮设置为灰色不能射线检测
        temp.color=Color.grey;
        temp.raycastTarget=false;
        //将先前滚动条显示为白
        Image temp1=content.transform.GetChild(nowScrollIndex).gameObject.GetComponent<Image>();
        //将之前的显示按钮还原
        temp1.color=Color.white;
        temp1.raycastTarget=true;
        nowScrollIndex=_scrollIndex;
        //改变当前选择的精灵
        selectSparIndex=_sparsindex;
    }

    /// <summary>
    /// 修改选择奥插槽位置
    /// </summary>
    /// <param name="_slotIndex">插槽位置</param>
    public void ChangeSlotIndex(int _slotIndex){
        //改变之前插槽设置
        inlay_slots[nowSlotIndex].back.color=Color.white;
        //改变先插槽设置
        inlay_slots[_slotIndex].back.color=Color.grey;
        nowSlotIndex=_slotIndex;
        // An empty slot clears the description. Otherwise a value k shows information.diary[k -
        // 1].
        if(inlay_of_spars[_slotIndex]==0)
        {
            expain.text="";
            return;
        }
        expain.text=information.diary[inlay_of_spars[_slotIndex]-1];
    }

    /// <summary>
    /// Puts the selected spar into the current slot, and a spar sits in only one slot. If the spar
    /// is already in slot i, slot i takes whatever the current slot held. Example: slots [2, 0, 3],
    /// selected spar 1 (stored as 2), current slot 2. Slot 0 gets 3, then slot 2 gets 2, giving [3,
    /// 0, 2]. Only the first three slots are checked.
    /// </summary>
    public void InlayASpar(){
        if(!isCanInlay)return;
        //如果插槽上有精灵则交换
        for (int i = 0; i < 3; i++)
        {
            if(inlay_of_spars[i]==selectSparIndex+1){
                inlay_of_spars[i]=inlay_of_spars[nowSlotIndex];
                //判断是否为空
                if(inlay_of_spars[i]==0){
                    inlay_slots[i].Started(null);
                }
                else{
                    inlay_slots[i].Started(sparsIndex[inlay_of_spars[i]-1].itemImage);
                }
            }
        }
        inlay_of_spars[nowSlotIndex]=selectSparIndex+1;
        expain.text=information.diary[selectSparIndex];
        inlay_slots[nowSlotIndex].Started(sparsIndex[selectSparIndex].itemImage);
    }

    /// <summary>
    /// 删除插槽上的精灵
    /// </summary>
    public void DeleteASpar(){
        // Empties the current slot. Backpack counts are not touched here.
        inlay_of_spars[nowSlotIndex]=0;
        inlay_slots[nowSlotIndex].Started(null);
        expain.text="";
    }

    /// <summary>
    /// 关闭篝火时调用
    /// </summary>
    public void CloseBonfire(){
        GameManager.instance.ChangeSparValue();
    }


}
