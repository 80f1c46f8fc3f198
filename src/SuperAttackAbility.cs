/*
 * Special attack that activates itself whenever the attack ability's GameObject is active in the
 * hierarchy. When Act runs with enough endurance, it pays enduranceCost and plays the special
 * animation and sound. It then damages every animal of another side currently inside the trigger
 * collider.
 */
using UnityEngine;

public class SuperAttackAbility : ActiveAbility
{
    // Использует TriggerCollider
    // Когда начинается атака, каждый активированный триггер наносит урон

    public PlayerTriggerCollider triggerCollider;
    AttackAbility attackAbility;
    Endurance endurance;
    AudioSource superAttackSound;

    public float enduranceCost = 25;

    protected override void Start()
    {
        base.Start();
        attackAbility = GetAbility<AttackAbility>();
        endurance = GetAbility<Endurance>();
        if (Application.loadedLevel != 0)
        {
            superAttackSound = GameObject.Find("Eagle_super_attack").GetComponent<AudioSource>();
        }
    }

    protected override void Update()
    {
        base.Update();
        if (Application.loadedLevel != 0)
        {
            if (attackAbility.gameObject.activeInHierarchy)
            {
                // AddActivator ignores duplicates, so calling it every frame changes state only on
                // the first call.
                AddActivator(this);
            }
            else
            {
                RemoveActivator(this);
            }
        }
    }

    public override void Act()
    {
        base.Act();
        if (endurance.Value >= enduranceCost)
        {
            endurance.Value -= enduranceCost;

            animal.animator.SetTrigger("specialAttack");
            superAttackSound.Play();
            animal.animator.SetTrigger("attack");

            foreach (GameObject g in triggerCollider.collidedObjects)
            {
                if (g == null)
                {
                    continue;
                }
                Animal gAnimal = g.GetComponent<Animal>();

                if (gAnimal != null && gAnimal.side != animal.side)
                {
                    Health gAnimalHealth = gAnimal.GetAbility<Health>();

                    if (gAnimalHealth != null)
                    {
                        // Example: attack damage 10 at level 2 deals 10*2.5 + 0.5*2 = 26. It is
                        // passed as an attack, so a player target flashes hit particles.
                        gAnimalHealth.ApplyDamage((attackAbility.damage * 2.5f) + (0.5f) * level, true);
                        if (playerAbility)
                        {
                            attackAbility.ShowEnemyHealth(gAnimalHealth);
                        }
                    }
                }
            }

        }
    }
}
