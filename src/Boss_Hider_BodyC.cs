/*
 * Makes the hider boss teleport via Flee whenever the player enters this body trigger.
 */
using UnityEngine;

public class Boss_Hider_BodyC : MonoBehaviour
{
    public Boss_Hider hider;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            hider.Flee();
        }
    }
}
