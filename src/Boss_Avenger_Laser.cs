/*
 * Runs one laser shot each time its object is enabled. A charge particle effect plays for 1
 * second, then the beam is visible and the hit collider enabled for 0.5 seconds. The coroutine
 * then switches both off and deactivates the object, ready for the next SetActive(true).
 */
using System.Collections;
using UnityEngine;

public class Boss_Avenger_Laser : MonoBehaviour
{
    public GameObject line_Laser;

    public ParticleSystem pars_Ready;

    public Collider2D collider2;

    private void OnEnable()
    {
        StartCoroutine(Laser());
    }
    IEnumerator Laser()
    {
        pars_Ready.Play();
        yield return new WaitForSeconds(1);
        line_Laser.SetActive(true);
        collider2.enabled=true;
        yield return new WaitForSeconds(0.5f);
        line_Laser.SetActive(false);
        collider2.enabled=false;
        gameObject.SetActive(false);
    }
}
