/*
 * When touched, opens the bonfire menu held by UIManager and passes 0 to its BonfireMenu.Click.
 */
using UnityEngine;

public class Bonfire : MonoBehaviour, ITouched
{
    public void Touched()
    {
        Debug.Log("触碰篝火");
        UIManager.instance.bonfireMenu.SetActive(true);
        UIManager.instance.bonfireMenu.GetComponent<BonfireMenu>().Click(0);
    }
}
