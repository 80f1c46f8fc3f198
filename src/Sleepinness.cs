/*
 * Stat that falls by decreaseSpeed per second and, on every tick while it is at or below 5, forces
 * the sleep ability to sleep.
 */
using UnityEngine;

public class Sleepinness : StatAbility
{
    SleepAbility sleepAbility;
    public float decreaseSpeed = 0.3f;

    protected override void Start()
    {
        base.Start();
        sleepAbility = GetAbility<SleepAbility>();
    }

    public override void Act()
    {
        base.Act();
        Value -= decreaseSpeed * refreshTime;
        if (Value <= 5)
        {
            sleepAbility.ForcedSleep();
        }
    }

    public void Regen(float regen)
    {
        Value += regen;
    }
}
