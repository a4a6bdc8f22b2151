/*
 * Enum of the player's movement and combat states.
 */
using UnityEngine;

//玩家各种状态（walk，attack，Fall，Jump，Dash）
public enum PlayerState
{
    Walk, Attack, Fall, Jump, Dash
}
