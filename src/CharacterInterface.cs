/*
 * Shows the player's max HP, max MP, attack and defence, plus the text of up to three inlaid
 * spars.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterInterface : MonoBehaviour,IStarted
{
    //数值文本
    public Text[] texts;
    //精灵说明文本
    public StringArray strings;
   //   数组显示文本
    public Text[] sparTexts;
    //精灵起始组
    [HideInInspector]public int[] sparsIndex;
    /// <summary>
    /// Takes GameManager's inlaySpars array by reference when the panel is enabled, and Started
    /// reads it.
    /// </summary>
    private void OnEnable() {
        sparsIndex=GameManager.instance.inlaySpars;
    }
    public void Started(){
        //获取玩家数值
        OneCharacter playerV=Player.instance.GetPlayerValue();
        //展示数值
        texts[0].text=playerV._maxhp.ToString();
        texts[1].text=playerV._maxmp.ToString();
        texts[2].text=playerV._atk.ToString();
        texts[3].text=playerV._def.ToString();
        //显示镶嵌的精灵
        for (int i = 0; i < 3; i++)
        {
            // A slot value of 0 means empty. A value k shows strings.diary[k - 1], so 2 shows
            // entry 1.
            if(sparsIndex[i]>0){
                sparTexts[i].text=strings.diary[sparsIndex[i]-1];
            }
            else{
                sparTexts[i].text="";
            }
        }
    }
}
