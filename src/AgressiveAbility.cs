/*
 * Makes a non-vehicle animal hostile to the player while the player is close, and makes vehicle
 * animals fire at the nearest opposing animal in their zone. Each Act compares squared distances
 * to the player. Coming inside the aggressive radius activates the chase, blocks the peaceful
 * ability and registers with the trigger collider. Going beyond the let-go radius undoes all
 * three. The trigger collider then feeds CheckItem and UncheckItem, which keep the list of nearby
 * animals, and an attack happens only while activated and that list is non-empty. Update
 * accumulates the time since the last vehicle shot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AgressiveAbility : PassiveAbility
{
    public PlayerTriggerCollider triggerCollider;
    public float agressiveRadius = 20f;
    /// <summary>
    /// The let-go radius is larger than the aggressive radius to give hysteresis. With 20 and 30,
    /// the animal engages under 20 units and only gives up beyond 30, so it does not flip state at
    /// a single edge.
    /// </summary>
    public float letItGoRadius = 30f;
    /// <summary>
    /// Squared radii are computed once in Start, so Act can compare against sqrMagnitude without a
    /// square root. Changing the public radii after Start does not affect them.
    /// </summary>
    private float agressiveRadiusSquared;    
    private float letItGoRadiusSquared;
    public Transform player;
    private PeacefulAbility peaceful;
    public PathFindAbility pathFinder;
    private float rotationSpeed=3;
    private AttackAbility attackAbility;
    public bool activated;
    private MoveAbility moveAbility;
    private FlyAbility flyAbility;
    private Vector3 agressiveStartPos;
    public GameObject Tower;
    public GameObject AttackEffect;
    private float rotationTime;
    /// <summary>
    /// Minimum seconds between vehicle shots, compared against passedAfterFire, which Update raises
    /// every frame.
    /// </summary>
    private const float reFire = 7f;
    private List<Animal> otherAnimals;
    private bool condition;
    private float passedAfterFire;

    protected override void Start()
    {
        base.Start();
        agressiveRadiusSquared = agressiveRadius * agressiveRadius;
        letItGoRadiusSquared = letItGoRadius * letItGoRadius;
        otherAnimals = new List<Animal>();
        moveAbility = GetAbility<MoveAbility>();
        flyAbility = GetAbility<FlyAbility>();
        player = Player.Instance.transform;
        peaceful = GetAbility<PeacefulAbility>();
        pathFinder = GetAbility<PathFindAbility>();
        attackAbility = GetAbility<AttackAbility>();
        
        pathFinder.needToLookAtTarget = true;
    }

    /// <summary>
    /// Picks the closest animal on the opposite side in this animal's zone by squared distance,
    /// then fires only if the cooldown has passed. minDist starts at 9999999, so an animal farther
    /// than about 3162 units (its square root) is never chosen. The effect is parented to the
    /// animal and destroyed after its particle duration.
    /// </summary>
    private void VihicleAct()
    {
        float minDist = 9999999;
        Animal nearest = null;
        if (animal.side == Animal.Side.Ally)
        {
            foreach (Animal _an in animal.myZone.enemy)
            {
                if ((animal.transform.position - _an.transform.position).sqrMagnitude < minDist)
                {
                    nearest = _an;
                    minDist = (animal.transform.position - _an.transform.position).sqrMagnitude;
                }

            }
        }
        else
        {
            foreach (Animal _an in animal.myZone.ally)
            {
                if ((animal.transform.position - _an.transform.position).sqrMagnitude < minDist)
                {
                    nearest = _an;
                    minDist = (animal.transform.position - _an.transform.position).sqrMagnitude;
                }
            }
        }
        // Firing resets passedAfterFire to 0, so with reFire at 7 the next shot comes no sooner
        // than 7 seconds later, even when a target is present on every call.
        if (nearest != null && passedAfterFire >= reFire)
        {
            GameObject fire = Instantiate(AttackEffect, animal.transform.position, Quaternion.identity, animal.transform);

            float fireDuration = fire.GetComponent<ParticleSystem>().duration;
            attackAbility.VehicleAct(nearest);
            passedAfterFire = 0;
            Destroy(fire, fireDuration);
        }
    }

    void Update()
    {
        passedAfterFire += Time.deltaTime;
    }
    
    public override void Act()
    {
        base.Act();

        Transform target = player;

        if (!animal.isVehicle)
        {
            if (activated == false)
            {
                // Activation depends only on the distance to the player, not on the animals in
                // otherAnimals.
                float sqrDist = (animal.transform.position - player.position).sqrMagnitude;
                if (sqrDist < agressiveRadiusSquared)
                {
                    activated = true;
                    condition = true;
                    agressiveStartPos = animal.transform.position;

                    if (peaceful != null)
                    {
                        // Registering as a deactivator stops peaceful wandering while aggressive.
                        // It is removed again once the player leaves the let-go radius.
                        peaceful.AddDeactivator(this);
                    }

                    // A flying animal is not given the player as a path target. It only takes off,
                    // and only if it is lower than the player.
                    if (flyAbility)
                    {
                        if (animal.transform.position.y < player.transform.position.y)
                            flyAbility.Fly();
                    }
                    else
                    {
                        pathFinder.target = target;
                    }

                    // From here on, the trigger collider reports items to CheckItem, which fills
                    // otherAnimals.
                    triggerCollider.itemCheckers.Add(this);
                }
            }
            else
            {

                float distToTarget = (animal.transform.position - player.position).sqrMagnitude;
                if (distToTarget > letItGoRadiusSquared)
                {
                    activated = false;

                    if (peaceful != null)
                    {
                        peaceful.RemoveDeactivator(this);
                    }

                    triggerCollider.itemCheckers.Remove(this);
                    // Cleared together with deregistration, so the list starts empty on the next
                    // activation.
                    otherAnimals.Clear();
                }
            }

            if (activated && otherAnimals.Count > 0 )
            {
                attackAbility.Act();
            }
        }
        else
        {
            VihicleAct();
        }
        
    }

    


    IEnumerator RotateTower()
    {
        Vector3 lookHere = otherAnimals[UnityEngine.Random.Range(0, otherAnimals.Count)].transform.position - Tower.transform.position;
        lookHere.y = 0f;
        Quaternion rotation = Quaternion.LookRotation(lookHere);

        while (Tower.transform.rotation.eulerAngles.x - rotation.eulerAngles.x >= 1f &&
            Tower.transform.rotation.eulerAngles.y - rotation.eulerAngles.y >= 1f)
        {
            Tower.transform.rotation = Quaternion.Slerp(Tower.transform.rotation, rotation, rotationTime * rotationSpeed);
            rotationTime += Time.deltaTime;
        }

        yield return new WaitForSeconds(1f);
    }

    IEnumerator WaitForAttack(float _time)
    {
        attackAbility.AddDeactivator(this);
        yield return new WaitForSeconds(_time);
        attackAbility.RemoveDeactivator(this);
    }

    /// <summary>
    /// Adds any other Animal entering the trigger, excluding this animal itself. Duplicates are not
    /// filtered, so an animal reported twice appears twice, and one UncheckItem removes only one
    /// entry.
    /// </summary>
    public override bool CheckItem(GameObject item)
    {
        Animal tempAnimal = item.GetComponent<Animal>();
        if (tempAnimal != null && tempAnimal != base.animal)
            otherAnimals.Add(tempAnimal);


        return base.CheckItem(item);
    }

    /// <summary>
    /// List.Remove drops only the first matching entry. Items without an Animal component go
    /// straight to the base class.
    /// </summary>
    public override void UncheckItem(GameObject item)
    {
        Animal tempAnimal = item.GetComponent<Animal>();
        if (tempAnimal != null)
            otherAnimals.Remove(tempAnimal);

        base.UncheckItem(item);
    }
}
