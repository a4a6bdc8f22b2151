/*
 * Sword hitbox. When its trigger touches a damageable enemy, it plays a sound, sends the
 * player-versus-enemy pair to DamageJudge and plays a particle effect. With plural hits on, every
 * hit within keepTime of the previous one raises a combo counter that boosts the player's attack.
 * Update clears the counter and restores the base attack once keepTime passes without a hit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Cinemachine;

public class Sword : MonoBehaviour
{

    private Collider2D swordCollider;
    private Player player;
    public OneAtk oneAtk;
    //每次攻击命中一名敌人增加一次命中数
    private float hitTimer;
    private bool isPluralHits;//是否多重命中
    public float keepTime;
    private float hitsCounts;
    public Text hitsText;
    public ParticleSystem par;

    private AudioSource audioSource;
    public AudioClip hitEnemy;
    void Start()
    {
        swordCollider = GetComponent<BoxCollider2D>();
        audioSource = GetComponent<AudioSource>();
        player = Player.instance;
        // atkRole is set to the player once; only defRole changes per hit.
        oneAtk.atkRole = player;
    }

    // Update is called once per frame
    void Update()
    {
        if (hitsCounts > 0)
        {
            // The timer runs only while a combo is active, and each new hit resets it to zero.
            hitTimer += Time.deltaTime;
            if (hitTimer > keepTime)
            {
                hitsCounts = 0;
                // The base attack comes from GetPlayerValue, so the combo bonus never compounds.
                player.atk = player.GetPlayerValue()._atk;
                hitsText.text = "";
            }
        }

    }

    List<Collider2D> hits = new List<Collider2D>();
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Enemy"))
        {
            Debug.Log(collision.name);
            if (collision.GetComponent<ITakeDamage>() != null)
            {
                audioSource.clip = hitEnemy;
                audioSource.Play();

                oneAtk.defRole = collision.GetComponent<Character>();
                DamageJudge.instance.ADamage(oneAtk);
                if (isPluralHits)
                {
                    hitsCounts = hitsCounts + 1;
                    hitTimer = 0;
                    hitsText.text = hitsCounts.ToString();
                    if (hitsCounts < 11)
                    {
                        // hitsCounts is a float, so hitsCounts / 10 keeps its fraction: 3 hits
                        // give round(atk × 1.3). From the 11th hit on, the attack stays at the ×2
                        // reached at 10.
                        player.atk = Mathf.RoundToInt(player.GetPlayerValue()._atk * (1 + hitsCounts / 10));
                    }
                }
            }
            // The particle plays for any Enemy-tagged collider, even one without ITakeDamage.
            par.transform.position = collision.transform.position;
            par.Play();
        }

    }
    public void Atk_Begin()
    {
        swordCollider.enabled = true;
    }

    /// <summary>
    /// Switches combo counting; a running count still expires in Update either way.
    /// </summary>
    public void PluralHits(bool isOpen)
    {
        isPluralHits = isOpen;
    }
}
