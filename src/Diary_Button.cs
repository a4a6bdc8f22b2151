/*
 * A single diary-list button. It remembers its position and passes it to Diary.ShowDiary when
 * clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class Diary_Button : MonoBehaviour
{
    //名字
    public Text menuName;
    //父级管理器
    public Diary diary;
    //按钮索引
    int index;
    public void ChangeName(int _index,string _menuName){
        menuName.text=_menuName;
        index=_index;
    }

    public void OnClick(){
        //调用日志描述
        diary.ShowDiary(index);
    }

}
