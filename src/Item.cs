/*
 * Asset describing one item: its index, name, text, icon and whether it is a spar.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "new item", menuName = "new item")]
public class Item : ScriptableObject
{
    public enum Type { NoSpar, Spar }
    public int itemIndex;
    public string itemName;
    [TextArea]
    public string itemInformation;
    public Sprite itemImage;
    public Item.Type itemType;
}
