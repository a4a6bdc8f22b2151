/*
 * Combat stats component; Sword treats both the player and enemies as this type.
 */
using UnityEngine;

public class Character : MonoBehaviour
{

    [HideInInspector] public float hp;
    public int atk;
    public int def;
    public int maxhp;

}
