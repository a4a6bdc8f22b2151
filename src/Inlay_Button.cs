/*
 * A single spar-list button. It stores its list position and the spar index, and passes both to
 * Inlay.ChangeSelect when clicked: the position drives the highlight and the index drives the
 * selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class Inlay_Button : MonoBehaviour
{
    //精灵名字
    public Text spar_name;
    //精灵图片
    public Image spar_sprite;

    //镶嵌管理器
    public Inlay inlay;

    //滚动条索引
    int scrollIndex;

    //精灵索引
    int spar_index;
    //转换
    public void ChangeOneButton(Sprite _sprite,string _name,int _scrollIndex,int _sparindex){
        spar_sprite.sprite=_sprite;
        spar_name.text=_name;
        scrollIndex=_scrollIndex;
        spar_index=_sparindex;
    }

    //被点击时调用
    public void OnClick(){
        inlay.ChangeSelect(spar_index,scrollIndex);
    }
}
