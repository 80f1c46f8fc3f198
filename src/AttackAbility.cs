using UnityEngine;

/// <summary>
/// Hits the animals of other sides inside the trigger, then holds itself off for coolDown seconds.
/// </summary>
public class AttackAbility : ActiveAbility
{
    public float damage = 10;
    public PlayerTriggerCollider triggerCollider;
    public StatBar enemyHealthBar;

    protected override void Start()
    {
        base.Start();
        AddActivator(GetAbility<MoveAbility>());
    }

    public override void Act()
    {
        base.Act();
        animal.animator.SetTrigger("attack");
        foreach (GameObject g in triggerCollider.collidedObjects)
        {
            Animal other = (g != null) ? g.GetComponent<Animal>() : null;
            if (other != null && other.side != animal.side)
            {
                Health health = other.GetAbility<Health>();
                if (health != null)
                {
                    health.ApplyDamage(damage, true);
                    if (playerAbility)
                    {
                        ShowEnemyHealth(health);
                    }
                }
            }
        }
        // The holder's destruction after coolDown removes it as a deactivator.
        GameObject holder = new GameObject("AttackCoolDown");
        holder.AddComponent<AbilityDelayedDeactivator>().parent = this;
        AddDeactivator(holder);
        Destroy(holder, coolDown);
    }

    public void VehicleAct(Animal target)
    {
        target.GetAbility<Health>().ApplyDamage(damage, true);
    }

    public void ShowEnemyHealth(Health health)
    {
        enemyHealthBar.FillAmount = health.Value / health.maxValue;
    }
}
