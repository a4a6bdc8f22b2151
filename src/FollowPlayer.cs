/*
 * Each frame snaps this object onto the player's current position.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    private void Update()
    {
        transform.position = Player.instance.transform.position;
    }
}
