/*
 * Drives a wolf boss through a per-frame switch on the inherited enemyState. Idle and Lose both
 * drop straight into Follow. Follow either attacks or turns and runs toward the player. Attack and
 * AtkRest are left unchanged here.
 */
using UnityEngine;

public class Boss_Avenger_Wolf : Enemy
{


    private void Update()
    {
        Vector2 temp = offset;

        temp.x *= isRight ? -1 : 1;

        switch (enemyState)
        {
            case EnemyState.Idle:
                enemyState = EnemyState.Follow;
                break;
            case EnemyState.Follow:

                // Attacks only when the player is within atkdis and on the side the wolf faces.
                // For example, with the player 2 units to the right and isRight false, the second
                // test fails and the wolf turns instead.
                if ((player.position - transform.position).magnitude< atkdis&&((player.position.x- transform.position.x)>0==isRight))
                {
                    Attack();
                }
                else
                {
                    anim.SetBool("IsRun", true);

                    // Facing right is a 180-degree Y rotation and facing left is the identity
                    // rotation.
                    if (player.position.x - transform.position.x > 0)
                    {
                        dir = 1;
                        isRight = true;
                        transform.localEulerAngles = new Vector3(0, 180, 0);
                    }
                    else
                    {
                        dir = -1;
                        isRight = false;
                        transform.localEulerAngles = new Vector3(0, 0, 0);
                    }
                }
                break;
            case EnemyState.Lose:
                enemyState = EnemyState.Follow;

                break;
            case EnemyState.Attack:
                break;
            case EnemyState.AtkRest:
                break;
            default:
                break;
        }


    }
}
