/*
 * Keeps an inspector-assigned array of Item assets on a scene object.
 */
using UnityEngine;

public class AllItems : MonoBehaviour
{
    public Item[] items;
}
