/*
 * Shows the unlocked diary entries. activeDiary holds diary ids in unlock order, and Started puts
 * entry i on child button i of content, titled from menuName. It then selects the first and shows
 * its text from menuContent. Buttons call ShowDiary with their position, and ActiveOneDiary
 * appends new ids.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Diary : MonoBehaviour,IStarted
{

    //激活的日志数组
    [HideInInspector]public  int[] activeDiary;

    //日志名字数组
    public StringArray menuName;

    //日志内容数组
    public StringArray menuContent;

    public GameObject content;

    public Text showText;

    //当前索引
    int nowIndex=1;

    //开始
    public void Started(){
        //循环打开物品按钮
        for (int i = 0; i < activeDiary.Length; i++)
        {
            //对这个按钮进行赋值
            GameObject temps=content.transform.GetChild(i).gameObject;
            // Child i shows id activeDiary[i], so content needs at least activeDiary.Length
            // children. Buttons beyond that count are left as they were.
            temps.SetActive(true);
            temps.GetComponent<Diary_Button>().ChangeName(i,menuName.diary[activeDiary[i]]);
            //初始化生成的按钮颜色
            temps.GetComponent<Image>().color=Color.white;
            temps.GetComponent<Image>().raycastTarget=true;
        }
        if(activeDiary.Length==0)return;
        //展示第一个
        showText.text = menuContent.diary[activeDiary[0]];
            //将第一个设置为灰
        content.transform.GetChild(0).GetComponent<Image>().color=Color.gray;
            //将第一个设置为不能射线检测
        content.transform.GetChild(0).GetComponent<Image>().raycastTarget=false;
        nowIndex=0;
    }
    /// <summary>
    /// _index is a button position, mapped to a diary id through activeDiary. Passing the position
    /// that is already highlighted does nothing.
    /// </summary>
    public void ShowDiary(int _index){
        if(_index==nowIndex)return;
        //显示物品的说明
        showText.text = menuContent.diary[activeDiary[_index]];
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

    public void ActiveOneDiary(int _diaryIndex){
        List<int> oneList=activeDiary.ToList<int>();
        // An id that is already unlocked is ignored without a message. The array is replaced
        // rather than resized, and the new entry only gets a button on the next Started.
        if(oneList.Contains(_diaryIndex))return;
        oneList.Add(_diaryIndex);
        activeDiary=oneList.ToArray();
        UIManager.instance.textArea.Show("日记已经更新");
    }
}
