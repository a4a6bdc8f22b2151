using UnityEngine;

/// <summary>
/// The camera's mask effect; msk_size is 1 when idle.
/// </summary>
public class ScreenEffect : MonoBehaviour
{
    public Material material;

    public float msk_size = 1;

    private void Update()
    {
        material.SetFloat("_MskSize", msk_size);
    }
}
