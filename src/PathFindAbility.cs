using UnityEngine;

/// <summary>
/// Steers toward target on the ground plane. moveDirection is the world direction to go, zero with
/// no target or once the target is within stopDistance.
/// </summary>
public class PathFindAbility : PassiveAbility
{
    public Transform target;
    public Vector3 moveDirection;
    public bool needToLookAtTarget;
    public float stopDistance = 2;

    public bool TargetReached
    {
        get
        {
            return target != null && (target.position - animal.transform.position).XZ(Vector3.zero).magnitude <= stopDistance;
        }
    }

    public override void Act()
    {
        base.Act();
        moveDirection = Vector3.zero;
        if (target == null)
        {
            return;
        }
        if (TargetReached)
        {
            if (needToLookAtTarget)
            {
                animal.transform.LookAt(target.position.XZ(animal.transform.position));
            }
        }
        else
        {
            moveDirection = (target.position - animal.transform.position).XZ(Vector3.zero).normalized;
        }
    }
}
