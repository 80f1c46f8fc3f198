/*
 * A jump costs 10 endurance, lifts the animal 2 units, makes its rigidbody kinematic without
 * gravity, and blocks attacking. Start registers the move ability as an activator. UpdateLevel
 * sets jumpMultiplier from the per-level table for the player.
 */
using UnityEngine;

public class JumpAbility : ActiveAbility
{
    public float[] perLevelMultiplier;

    public float jumpHeight = 5f;
    public float jumpLength = 3f;
    public float jumpMultiplier = 1f;

    private Rigidbody rb;
    private MoveAbility moveAbility;
    private AttackAbility attackAbility;
    private Endurance endurance;

    protected override void Start()
    {
        base.Start();
        endurance = GetAbility<Endurance>();
        moveAbility = GetAbility<MoveAbility>();
        attackAbility = GetAbility<AttackAbility>();
        rb = animal.GetComponent<Rigidbody>();

        AddActivator(moveAbility);

        UpdateLevel();
    }

    public override void Act()
    {
        base.Act();
        endurance.Value -= 10f;
        animal.transform.position = new Vector3(animal.transform.position.x, animal.transform.position.y + 2, animal.transform.position.z);
        rb.isKinematic = true;
        rb.useGravity = false;
        attackAbility.AddDeactivator(this);
    }

    public override void UpdateLevel()
    {
        base.UpdateLevel();
        if (playerAbility && perLevelMultiplier != null && perLevelMultiplier.Length > 0)
        {
            // level must be an index within perLevelMultiplier, and the value replaces
            // jumpMultiplier rather than scaling it.
            jumpMultiplier = perLevelMultiplier[level];
        }
    }
}
