/*
 * Hunger stat that drains by lowingSpeed per second each tick; once clamped at zero, it damages
 * Health by damageSpeed per second.
 */
using UnityEngine;

public class Satiety : StatAbility
{
    public float lowingSpeed = 0.5f;

    Health health;
    public float damageSpeed = 1;
    
    protected override void Start()
    {
        base.Start();
        health = GetAbility<Health>();
    }

    public override void Act()
    {
        base.Act();
        Value -= lowingSpeed * refreshTime;
        if(Value == 0)
        {
            health.ApplyDamage(damageSpeed * refreshTime, false);
        }
    }
}
