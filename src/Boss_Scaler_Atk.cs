/*
 * Plays a ground-eruption attack. Particles start immediately. After riseTime the collider child
 * rises at riseSpeed each physics step. After riseTime plus desTime it stops, its collider is
 * disabled, and the whole object is destroyed one second later.
 */
using UnityEngine;

public class Boss_Scaler_Atk : MonoBehaviour
{
    private bool isRise;

    public float riseSpeed;

    public float desTime;
    public float riseTime;

    public GameObject atkCollider;
    public ParticleSystem pars;

    private void Start()
    {
        Invoke("Des", riseTime + desTime);
        pars.Play();
        Invoke("Rise", riseTime);
    }

    private void FixedUpdate()
    {
        if (isRise)
        {
            atkCollider.transform.position += Vector3.up * Time.fixedDeltaTime * riseSpeed;
        }
    }

    private void Rise()
    {
        isRise = true;
    }

    private void Des()
    {
        isRise = false;

        atkCollider.GetComponent<Collider2D>().enabled = false;
        Destroy(gameObject,1);
    }
}
