/*
 * Handles the level-up and stat-point panel. Experience is the backpack count of item 0, and
 * UpOneLevel spends it to raise the level and grant one point. OneLevel spends unconfirmed points
 * on a working OneCharacter taken from Player.GetPlayerValue, and ResetPower reloads it. Ensure
 * commits the spent points and writes the values back through SetPlayerValue.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpLevel : MonoBehaviour,IStarted
{
    //一开始持有的点数
    public int haveDots;
    //当前持有的点数
    int nowDots;
    //当前持有的经验
    int haveExp;

    //当前等级
    public int levels;

    //UI上要调的文本
    public Text needExpText;

    public Text levelTxet;

    //每级展示的文本
    public Text[] texts;

    //记录该次的玩家数值
    OneCharacter playerV;

    public void Started(){
        //给保存点数
        nowDots=haveDots;
        //拿到玩家属性
        playerV=Player.instance.GetPlayerValue();
        ShowValue();
        //展示升级需要的文本
        haveExp=UIManager.instance.backpack.GetItemNumber(0);
        levelTxet.text=levels.ToString();
        needExpText.text=$"执念碎片：{haveExp}/{NeedExp(levels)}";
        
    }

    public void OneLevel(int power){
        // With no points left every button does nothing. Each valid power costs one point: 1 adds
        // 10 max HP, 2 adds 10 max MP, 3 adds 1 attack and 4 adds 1 defence. Any other value
        // returns without spending.
        if(nowDots==0)return;
        switch (power)
        {
            default:
                return;
                case 1:
                {
                    nowDots--;
                    texts[4].text=nowDots.ToString();
                    playerV._maxhp+=10;
                    texts[0].text = playerV._maxhp.ToString();
                }break;
                case 2:
                {
                    nowDots--;
                    texts[4].text=nowDots.ToString();
                    playerV._maxmp+=10;
                    texts[1].text = playerV._maxmp.ToString();
                }break;
                case 3:
                {
                    nowDots--;
                    texts[4].text=nowDots.ToString();
                    playerV._atk++;
                    texts[2].text = playerV._atk.ToString();
                }break;
                case 4:
                {
                    nowDots--;
                    texts[4].text=nowDots.ToString();
                    playerV._def++;
                    texts[3].text = playerV._def.ToString();
                }break;
        }
    }
    /// <summary>
    /// 重置按钮用
    /// </summary>
    public void ResetPower(){
        // Puts the point count back to the confirmed pool and redraws from a fresh GetPlayerValue
        // call.
        nowDots=haveDots;
        playerV=Player.instance.GetPlayerValue();
        ShowValue();
    }
    /// <summary>
    /// 确认加点使用功能
    /// </summary>
    public void Ensure(){
        // Spent points become permanent only here.
        haveDots=nowDots;
        Player.instance.SetPlayerValue(playerV);
    }
    private void ShowValue(){
        texts[0].text = playerV._maxhp.ToString();
        texts[1].text = playerV._maxmp.ToString();
        texts[2].text = playerV._atk.ToString();
        texts[3].text = playerV._def.ToString();
        texts[4].text=nowDots.ToString();
    }
    public void UpOneLevel(){
        // At level 2 the cost is 30. With 35 held, 30 is removed from item 0 in the backpack,
        // leaving 5, and level 3 then needs 40.
        if(haveExp>=NeedExp(levels)){
            haveExp-=NeedExp(levels);
            UIManager.instance.backpack.ChangItemNum(0,-NeedExp(levels));
            levels++;
            levelTxet.text=levels.ToString();
            // The new point is added to both pools, so it survives a ResetPower.
            haveDots++;
            nowDots++;
            texts[4].text=nowDots.ToString();
            needExpText.text=$"执念碎片：{haveExp}/{NeedExp(levels)}";
        }
    }

    /// <summary>
    /// The cost of the next level is (levels + 1) × 10, so 10 at level 0 and 20 at level 1.
    /// </summary>
    private int NeedExp(int levels){
        return (levels+1)*10;
    }
}
