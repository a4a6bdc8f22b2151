/*
 * Floating damage text. It destroys itself desTimer seconds after Start, rises upSpeed units per
 * second in FixedUpdate, and ShowDamageNum sets the value it shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageNumber : MonoBehaviour
{
    //伤害显示文字
    public Text damText;

    //存在时间
    public float desTimer;

    //上升速度
    public float upSpeed;

    private void Start() {
        Destroy(gameObject,desTimer);
    }

    private void FixedUpdate() {
        transform.position += Vector3.up*upSpeed*Time.fixedDeltaTime;
    }
    public void ShowDamageNum(float _damage){
        damText.text=_damage.ToString();
    }
}
