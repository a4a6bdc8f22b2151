/*
 * Interfaces that let objects touch, damage or start a component without knowing its type.
 */
using UnityEngine;

//可互动的接口
public interface ITouched
{
    void Touched();
}

public interface ITakeDamage
{
    //返回hp
    float TakeDamage(float hpdam);
}

//通知其他游戏对象启动
public interface IStarted
{
    void Started();
}
