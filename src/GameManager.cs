using UnityEngine;

/// <summary>
/// Singleton kept across scene loads. inlaySpars is the save's own array, shared with Inlay and
/// CharacterInterface.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    [HideInInspector] public bool[] oneTime;
    [HideInInspector] public int[] inlaySpars;

    public SaveAndLoad saveAndLoad;
    public Music_Sound music_sound;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        inlaySpars = saveAndLoad.InlaySpars();
        ChangeSparValue();
    }

    /// <summary>
    /// Spar 0 (slot value 1) turns on the sword's combo mode while it is inlaid.
    /// </summary>
    public void ChangeSparValue()
    {
        Player.instance.sword.PluralHits(System.Array.IndexOf(inlaySpars, 1) >= 0);
    }
}
