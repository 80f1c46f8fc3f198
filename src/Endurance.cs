/*
 * Stamina stat that regenerates each tick outside scene 0, more slowly or not at all depending on
 * movement, and halves movement speed while low.
 */
using UnityEngine;

public class Endurance : StatAbility
{
    MoveAbility moveAbility;
    AttackAbility attackAbility;
    public float regenRate = 10;
    Rigidbody rb;

    protected override void Start()
    {
        moveAbility = GetAbility<MoveAbility>();
        attackAbility = GetAbility<AttackAbility>();
        rb = animal.GetComponent<Rigidbody>();
        base.Start();
    }

    public override void Act()
    {
        if (Application.loadedLevel != 0)
        {
            base.Act();
            float tmpRegen = regenRate;
            // Example with regenRate 10: forward input 0.3 regenerates 5 per second, input 0.8
            // regenerates nothing, and zero input on a kinematic body also regenerates nothing.
            float forwardInput = Mathf.Abs(moveAbility.moveDirection.y);
            if (forwardInput > 0)
            {
                if (forwardInput > 0.5f)
                {
                    tmpRegen = 0;
                }
                else
                {
                    tmpRegen /= 2; 
                }
            }
            else if (rb.isKinematic)
            {
                tmpRegen = 0;
            }

            Value += tmpRegen * refreshTime;
        }
    }

    public void Change(float change)
    {
        Value += change;
    }


    protected override void OnLowValue()
    {
        base.OnLowValue();
        // OnNormalValue doubles it back, so the two hooks must alternate to keep speedMultiplyer
        // balanced.
        moveAbility.speedMultiplyer *= 0.5f;
    }

    protected override void OnNormalValue()
    {
        base.OnNormalValue();
        if (moveAbility != null)
        {
            moveAbility.speedMultiplyer *= 2;
        }
    }
}
