/*
 * Reveals five children in a staggered spread: the first at once, the second and third after 0.25
 * s, and the fourth and fifth after 0.5 s. The whole object is destroyed after 3 s, so gameObjects
 * needs at least five entries.
 */
using UnityEngine;

public class Boss_Scaler_Atk2 : MonoBehaviour
{
    public GameObject[] gameObjects;
    private void Start()
    {
        gameObjects[0].SetActive(true);
        Destroy(gameObject, 3);
        Invoke("Sides", 0.25f);
        Invoke("Sides2", 0.5f);
    }

    private void Sides()
    {
        gameObjects[1].SetActive(true);
        gameObjects[2].SetActive(true);
    }

    private void Sides2()
    {
        gameObjects[3].SetActive(true);
        gameObjects[4].SetActive(true);
    }
}
