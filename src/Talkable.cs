/*
 * NPC that picks its dialogue once on Start, based on GameManager's oneTime flags, and shows it
 * through UIManager when touched.
 */
using UnityEngine;
using System.Linq;
using Cinemachine;

public class Talkable : MonoBehaviour, ITouched
{
    public int[] oneTimeIndex;//(从大到小排序)判断多个游戏进度文字
    public int[] wordsIndex;//（从小到大）为第一个0，所有文字储量
    [TextArea(1, 3)]
    public string[] allWords;
    [TextArea(1, 3)]
    public string speakName;

    private string[] words;

    private void Start()
    {
        int i = oneTimeIndex.Length - 1;
        words = allWords.Take(wordsIndex[1]).ToArray();
        while (i >= 0)
        {
            if (!GameManager.instance.oneTime[oneTimeIndex[i]])
            {
                words = allWords.Skip(wordsIndex[i + 1]).Take(wordsIndex[i + 2] - wordsIndex[i + 1]).ToArray();
                Debug.Log(oneTimeIndex[i]);
                break;
            }
            i--;
        }
    }
    public void Touched()
    {
        // A second touch mid-dialogue would reset the line index, so it is ignored while the panel
        // is open.
        if (UIManager.instance.dialoguePanel.activeSelf) return;
        UIManager.instance.ShowDialogue(words, speakName);
    }

}
