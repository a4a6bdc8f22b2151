/*
 * Persistent UI singleton holding the menus and the dialogue box. Awake keeps the first instance
 * and its event system across scene loads and destroys any later copy. ShowDialogue loads lines
 * and freezes the player. A tap then finishes the line being typed or advances, and after the last
 * line the panel closes and the player can move again.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public enum DeBuff : byte
{
    Default, Forzen, Firing
}

public class UIManager : MonoBehaviour
{
    public static UIManager instance;

    public GameObject eventsystem;

    #region Dialogue 对话
    [Header("Dialogue")]
    public GameObject dialoguePanel;
    public Text dialogueText;
    public Text nameText;

    [TextArea(1, 3)]
    public string[] dialogueLines;

    [SerializeField]
    private int dialogueIndex;

    private bool isRolling;
    private Coroutine cor;

    [SerializeField]
    private static float rollingSpeed = 0.1f;
    /// <summary>
    /// Built once from rollingSpeed and reused for every typed character.
    /// </summary>
    private readonly WaitForSeconds seconds = new WaitForSeconds(rollingSpeed);
    #endregion

    #region EightUI  八种菜单
    [Header("Eight Menus")]
    public GameObject bonfireMenu;
    public Backpack backpack;
    public UpLevel upLevel;
    public Diary diary;
    public Inlay inlay;
    #endregion

    [Header("以及其他菜单")]
    public TextArea textArea;

    public Text bossName;
    public Slider bossHp;
    public GameObject bossHpArea;
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
            return;
        }
        // Only the kept instance reaches this, since copies return right after Destroy.
        DontDestroyOnLoad(gameObject);
        DontDestroyOnLoad(eventsystem);
    }

    private void Start()
    {
        dialogueText.text = dialogueLines[dialogueIndex];

    }
    private void Update()
    {
        // Only the first touch's Began phase counts, so a held finger advances just once.
        if (dialoguePanel.activeSelf && Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began)
        {
            // A tap during typing shows the full line without advancing.
            if (isRolling)
            {
                StopCoroutine(cor);
                dialogueText.text = dialogueLines[dialogueIndex];
                isRolling = false;
            }
            else
            {
                dialogueIndex++;
                // Past the last line: close and unfreeze. dialogueIndex stays out of range until
                // the next ShowDialogue resets it to 0.
                if (dialogueIndex >= dialogueLines.Length)
                {
                    Player.instance.canMove = true;
                    dialoguePanel.SetActive(false);
                }
                else
                {
                    cor = StartCoroutine(NextLine(dialogueLines[dialogueIndex]));
                }
            }
        }

    }

    public void ShowDialogue(string[] _newWords, string speakName)
    {
        nameText.text = speakName;
        dialogueLines = _newWords;
        dialogueIndex = 0;
        dialoguePanel.SetActive(true);
        Player.instance.canMove = false;
        // Element 0 is read directly, so an empty array throws here.
        cor = StartCoroutine(NextLine(dialogueLines[dialogueIndex]));
    }
    IEnumerator NextLine(string one)
    {
        isRolling = true;
        dialogueText.text = "";
        foreach (char letter in one.ToCharArray())
        {
            // Appends one character per wait. isRolling lets Update tell a line still typing from
            // a finished one.
            dialogueText.text = string.Format("{0}{1}", dialogueText.text, letter);
            yield return seconds;
        }
        isRolling = false;
    }
}
