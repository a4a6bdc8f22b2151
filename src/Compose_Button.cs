/*
 * A single crafting-list button. It stores its recipe index and its own position and passes both
 * to Compose.ShowCompose when clicked.
 */
using UnityEngine;
using UnityEngine.UI;
public class Compose_Button : MonoBehaviour
{
    //物品精灵
    public Image image;

    //物品名字
    public Text itemName;

    //合成管理器
    public Compose compose;

    //当前合成的索引
    int composesIndex;

    //自身的索引
    int selfindex;

    //转换
    public void ChangeOneButton(Sprite _sprite,string _name,int _composesIndex,int _selfindex){
        image.sprite=_sprite;
        itemName.text=_name;
        // The recipe index selects the entry in Compose.composes, and the position selects the
        // child to highlight.
        composesIndex=_composesIndex;
        selfindex=_selfindex;
    }

    //被点击时调用
    public void OnClick(){
        compose.ShowCompose(composesIndex,selfindex);
    }
}
