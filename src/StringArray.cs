using UnityEngine;

/// <summary>
/// Asset holding a list of multi-line text entries.
/// </summary>
[CreateAssetMenu(fileName = "String[]", menuName = "new string[]")]
public class StringArray : ScriptableObject
{
    [TextArea(1, 4)]
    public string[] diary;
}
