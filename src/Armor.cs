/*
 * Stat ability whose value Change shifts; player armor takes its maximum from perLevelStats and
 * refills on every level change.
 */
using UnityEngine;

public class Armor : StatAbility {
    public float regenRate;
    MoveAbility moveAbility;
    AttackAbility attackAbility;
    Rigidbody rb;

    protected override void Start()
    {
        base.Start();
    }



    public override void Act () {
        
    }

    public void Change(float change)
    {
        Value += change;
    }

    public override void UpdateLevel()
    {
        base.UpdateLevel();

        if (playerAbility)
        {
            // level must be a valid index into perLevelStats.
            maxValue = perLevelStats[level];
            Value = maxValue;
        }
    }
}
