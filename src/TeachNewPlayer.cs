/*
 * Reveals the backstory as the player walks right, three characters per world unit past startPosX,
 * clamped to the story length.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeachNewPlayer : MonoBehaviour
{
    public Text text;
    [TextArea(1, 4)]
    public string backStroy;

    public float startPosX;
    private void Update()
    {
        int wordsCount = Mathf.FloorToInt((Player.instance.transform.position.x - startPosX) * 3);
        wordsCount = Mathf.Clamp(wordsCount, 0, backStroy.Length);
        text.text = backStroy.Substring(0, wordsCount);
    }

    private void OnDisable()
    {
        GameManager.instance.saveAndLoad.ChangeSceneIndex(1);
        // Mask 0 copies no live fields, so this write stores only the scene index set just above.
        GameManager.instance.saveAndLoad.SaveByJson_Int(0);
    }
}
