using UnityEngine;

/// <summary>
/// A forced sleep stops movement and raises Sleepinness by regenSpeed per second until it is full.
/// </summary>
public class SleepAbility : PassiveAbility
{
    public float regenSpeed = 10;
    public bool sleeping;
    Sleepinness sleepinness;
    MoveAbility moveAbility;

    protected override void Start()
    {
        base.Start();
        sleepinness = GetAbility<Sleepinness>();
        moveAbility = GetAbility<MoveAbility>();
    }

    public void ForcedSleep()
    {
        sleeping = true;
        moveAbility.AddDeactivator(this);
        animal.animator.SetBool("sleep", true);
    }

    public override void Act()
    {
        base.Act();
        if (sleeping)
        {
            sleepinness.Regen(regenSpeed * refreshTime);
            if (sleepinness.Value >= sleepinness.maxValue)
            {
                sleeping = false;
                moveAbility.RemoveDeactivator(this);
                animal.animator.SetBool("sleep", false);
            }
        }
    }
}
