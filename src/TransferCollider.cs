/*
 * Scene exit: on player entry it freezes the player, stores the arrival position and asks TheScene
 * to load the target scene.
 */
using UnityEngine;

public class TransferCollider : MonoBehaviour
{
    public int sceneIndex;
    public Vector3 playerPos;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // With the collider off, zero gravity and zero velocity, the player cannot fall or
            // retrigger this during the change.
            Player.instance.GetComponent<Collider2D>().enabled = false;
            Player.instance.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            Player.instance.GetComponent<Rigidbody2D>().gravityScale = 0;
            Player.instance.rightPostion = playerPos;
            Player.instance.canMove = false;
            TheScene.instance.ChangeSceneInt(sceneIndex);
        }
    }
}
