using UnityEngine;

/// <summary>
/// menus: Backpack, UpLevel, Diary, Inlay, Compose, CharacterInterface, Setting.
/// </summary>
public class BonfireMenu : MonoBehaviour
{
    public GameObject[] menus;

    public void Click(int index)
    {
        for (int i = 0; i < menus.Length; i++)
        {
            menus[i].SetActive(i == index);
        }
        // The panel is active first, so its OnEnable has run before Started.
        IStarted started = menus[index].GetComponent<IStarted>();
        if (started != null)
        {
            started.Started();
        }
    }

    /// <summary>
    /// Resting at the bonfire applies the spars and saves everything.
    /// </summary>
    public void Close()
    {
        UIManager.instance.inlay.CloseBonfire();
        GameManager.instance.saveAndLoad.SaveByJson_All();
        gameObject.SetActive(false);
    }
}
