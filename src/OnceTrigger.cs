/*
 * On Start, keeps this object active only while its oneTime flag in GameManager is still true.
 */
using UnityEngine;

public class OnceTrigger : MonoBehaviour
{
    public int activeListIndex;

    void Start()
    {
        gameObject.SetActive(GameManager.instance.oneTime[activeListIndex]);
    }
}
