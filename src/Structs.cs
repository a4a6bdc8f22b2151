/*
 * Small data types: saved player stats, an attacker/defender pair for damage handling, and a
 * recipe of input items and counts producing an output item.
 */
using UnityEngine;
using Cinemachine;

[System.Serializable]
public struct OneCharacter
{
    public int _atk;//攻击力
    public int _def;//防御力
    public int _maxhp;//最大生命
    public int _maxmp;//最大法力
}

public struct OneAtk
{

    public Character atkRole;
    public Character defRole;
}

[System.Serializable]
public struct OneCompose
{
    public Item[] intoItem;
    public int[] intoItemCount;
    public Item outItem;
    public int outItemCount;
}
