/*
 * Hit-point stat that takes damage through armor first and plays hit and death sounds. On death it
 * deactivates every ability of the animal by adding itself as their deactivator. Resurrect undoes
 * this by removing itself from each ability, restoring full health and clearing the screen damage
 * tint. For the player, each hit records its time and restarts a short white screen fade. Attacks
 * also flash hit particles for one second, and a player death calls the game manager's Lose.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Health : StatAbility
{
    Coroutine damageFadeCoroutine;
    Coroutine fever;
    Armor armor;
    AudioSource getHit;
    AudioSource died;
    public float lastDamage;
    GrabAbility grab;
    public GameObject timeToLose;
    public GameObject hitParticles;

    protected override void Start()
    {
        base.Start();
        if (Application.loadedLevel != 0)
        {
            // Sound sources are found by GameObject name in the scene. Armor and grab are looked
            // up only for the player, so for other animals they stay null.
            if (!playerAbility)
            {
                getHit = GameObject.Find("soundPlayerAttack").GetComponent<AudioSource>();
                died = GameObject.Find("soundSnakeDie").GetComponent<AudioSource>();
            }
            else
            {
                getHit = GameObject.Find("soundPlayerDamage").GetComponent<AudioSource>();
                died = GameObject.Find("soundDie").GetComponent<AudioSource>();
                armor = GetAbility<Armor>();
                grab = GetAbility<GrabAbility>();
            }
        }
    }

    public void Resurrect()
    {
        animal.animator.SetBool("dead", false);
        animal.animator.SetTrigger("attack");
        // Removing itself from every ability reverses Die; abilities still held off by other
        // deactivators stay off.
        foreach (Ability a in animal.abilities)
        {
            a.RemoveDeactivator(this);
        }
        grab.loseTimer = 90;
        Rigidbody rb = animal.GetComponent<Rigidbody>();
        rb.constraints = RigidbodyConstraints.FreezeRotation;
        if (damageFadeCoroutine != null)
        {
            StopCoroutine(damageFadeCoroutine);                
        }
        UIController.Instance.damageFader.color = new Color(1, 1, 1, 0);
        Value = maxValue;
        timeToLose.SetActive(true);
    }

    public bool ApplyDamage(float damage, bool isAttack = false)
    {
        // A dead animal, whose Value is clamped at 0, ignores further damage and reports no kill.
        if (Value == 0)
        {
            return false;
        }
        if(!playerAbility)
        getHit.Play();
        if (armor)
        {
            // Example: armor 10 and damage 15 leave armor at 0 and take 5 from health. Damage 8
            // only lowers armor to 2 and returns true without touching health.
            if (armor.Value >= damage)
            {
                armor.Value -= damage;
                return true;
            }
            else
            {
                damage -= armor.Value;
                armor.Value = 0;
            }
        }
        Value -= damage;
        
        if (playerAbility)
        {
            lastDamage = Time.time;
            // Only one particle coroutine runs at a time. Non-attack damage leaves it running.
            if(fever != null && isAttack)
            {
                StopCoroutine(fever);
            }
            if (isAttack)
            {
                fever = StartCoroutine(ParticlesCorutine());
            }
            if (damageFadeCoroutine != null)
            {
                StopCoroutine(damageFadeCoroutine);
            }
            damageFadeCoroutine = StartCoroutine(DamageFadeCoroutine());
        }
        // The result is true only when this hit killed the animal or armor absorbed all of it.
        if (Value <= 0)
        {
            Die();
            return true;
        }
        return false;
    }

    public void Regen(float regen)
    {
        Value += regen;
    }

    public void BuySmallKit()
    {
        Value += maxValue / 2;
        if(Value > maxValue)
        {
            Value = maxValue;
        }
    }
    public void BuyBigKit()
    {
        Value = maxValue;
    }

    void Die()
    {
        animal.animator.SetBool("dead", true);
        animal.animator.SetTrigger("die");
        if (!playerAbility)
            died.Play();
        foreach (Ability a in animal.abilities)
        {
            a.AddDeactivator(this);
        }

        if (playerAbility)
        {
            LANRIDOR.GameManager.Instance.Lose();
        }
    }

    IEnumerator ParticlesCorutine()
    {
        if (hitParticles)
        {
            hitParticles.SetActive(true);
        }
        yield return new WaitForSeconds(1);

        if (hitParticles)
        {
            hitParticles.SetActive(false);
        }
    }

    IEnumerator DamageFadeCoroutine()
    {
        // Alpha falls linearly from 1 toward 0 over 0.3 seconds; for example, 0.15 s after the hit
        // it is 0.5.
        float t = Time.time + 0.3f;
        Color fadeColor = Color.white;
        fadeColor.a = 1;
        while(t > Time.time && fadeColor.a > 0)
        {
            float progress = (Time.time - (t - 0.3f)) / 0.3f;
            fadeColor.a = 1 - progress;
            UIController.Instance.damageFader.color = fadeColor;
            yield return null;
        }
    }
}
