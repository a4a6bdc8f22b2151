/*
 * Byte-backed enum of the states an enemy can be in.
 */
using UnityEngine;

//敌人状态
public enum EnemyState : byte
{
    Idle, Follow, Attack, AtkRest, Lose
}
