/*
 * AI driver for Animal bots. Each frame it turns a path-finding direction, a random air waypoint
 * or the player position into a local-space move direction for MoveAbility. Kinematic rigidbodies
 * take the flying branch; touching layer 20 makes a flyer non-kinematic, and leaving it makes the
 * flyer kinematic again. Objects named as tanks or helicopters skip BotManager registration and
 * are clamped to surfaces each physics step. Vehicles report their visibility into their WarZone's
 * mayOff slot, which BotManager reads before disabling the zone.
 */
using UnityEngine;

public class Bot : Animal
{
    MoveAbility moveAbility;
    FlyAbility flyAbility;
    PathFindAbility pathFindAbility;
    AgressiveAbility agressiveAbility;
    public LayerMask lm;
    public bool mustLookOnTarget;
    public int inZoneNumber;



    // Use this for initialization
    void Start () {
        moveAbility = this.GetAbility<MoveAbility>();
        flyAbility = this.GetAbility<FlyAbility>();
        pathFindAbility = this.GetAbility<PathFindAbility>();
        agressiveAbility = this.GetAbility<AgressiveAbility>();


        // Only registered bots are culled by distance and counted toward BotManager.maxBots.
        if (name != "Tank" && name != "TankEnemy" && name != "Helecopter" && name != "HelecopterEnemy")
        {
            BotManager.Instance.bots.Add(gameObject);

        }

        if (name == "Tank" || name == "TankEnemy" )
        {
            RaycastHit hitDOWN;
            if (Physics.Raycast(transform.position, Vector3.down, out hitDOWN))
            {
                // At start a tank drops onto the first surface directly below it; it is never
                // moved upward here.
                if (hitDOWN.point.y < transform.position.y)
                {
                    transform.position = hitDOWN.point;
                }
            }

        }
    }

    void OnBecameInvisible()
    {
        if (isVehicle)
        {
            // true means this vehicle is off screen; BotManager disables the zone only when no
            // slot is false.
            myZone.mayOff[inZoneNumber] = true;
        }
    }

    void OnBecameVisible()
    {
        if (isVehicle)
        {
            myZone.mayOff[inZoneNumber] = false;
        }

    }

    
    // Update is called once per frame
    protected override void Update ()
    {
        base.Update();
        Vector3 aiV;
        if (!rb.isKinematic)
        {

            aiV = transform.InverseTransformDirection(pathFindAbility.moveDirection);

        }
        else
        {
        // A new random air waypoint is picked every frame.
        aiV = transform.InverseTransformPoint(BotManager.Instance.wayPointsInAir.RandomItem().position);
            // Swaps y and z. The swap at 616 undoes it, so a non-aggressive flyer gets the
            // unswapped local point, while the ground branch gets (x, z, y) of its local
            // direction.
            aiV = new Vector3(aiV.x, aiV.z, aiV.y);

        }

        if (agressiveAbility.activated==false)
        {
            moveAbility.moveDirection = new Vector3(aiV.x, aiV.z, aiV.y);
        }
        else
        {

            if (rb.isKinematic)
            {
                aiV = transform.InverseTransformPoint(Player.Instance.transform.position);
                moveAbility.moveDirection = new Vector3(aiV.x, aiV.z, aiV.y);
            }
            else
            {
                pathFindAbility.target = Player.Instance.transform;
                aiV = transform.InverseTransformDirection(pathFindAbility.moveDirection);
                // The ground chase drops the vertical component, giving (x, z, 0).
                moveAbility.moveDirection = new Vector3(aiV.x, aiV.z);
            }
          }

        if (mustLookOnTarget && pathFindAbility.TargetReached)
        {
            transform.LookAt(pathFindAbility.target.position.XZ(transform.position));
        }

       
       


    }




    void FixedUpdate()
    {
        RaycastHit hitDOWN;
        RaycastHit hitUP;

        if (name == "Helecopter" || name == "HelecopterEnemy" )
        {
            // A helicopter that is below a surface hit within 5 units under a point 3 above it is
            // lifted onto that surface.
            if (Physics.SphereCast(transform.position + Vector3.up * 3, 5f, Vector3.down, out hitDOWN, 5f, lm))
            {
                if (transform.position.y < hitDOWN.point.y)
                {
                    transform.position = hitDOWN.point;
                }
            }
        }
        if (name == "Tank" || name == "TankEnemy")
        {
            if (Physics.SphereCast(transform.position + Vector3.up * 3, 5f, Vector3.up, out hitUP, 5f, lm))
            {
                if (transform.position.y > hitUP.point.y)
                {
                    transform.position = hitUP.point;
                }
            }

            if (Physics.SphereCast(transform.position + Vector3.up * 3, 5f, Vector3.down, out hitDOWN, Mathf.Infinity, lm,QueryTriggerInteraction.Ignore))
            {
                if (transform.position.y > hitDOWN.point.y)
                {
                    // Repeats each physics step, which holds a tank 2 units above the lm surface
                    // found below it.
                    transform.position = hitDOWN.point + new Vector3(0,2,0);
                }
            }
        }
    }

    protected override void OnCollisionEnter (Collision collision)
    {
        base.OnCollisionEnter(collision);

        // Layer 20 contact matters only for bots that have a FlyAbility.
        if(collision.gameObject.layer == 20 && flyAbility)
        {
            rb.isKinematic = false;

        }
    }



    void OnCollisionExit(Collision collision)
    {

        if (collision.gameObject.layer == 20 && flyAbility)
        {
            rb.isKinematic = true;
        }
    }

     protected override void OnDestroy()
    {
		base.OnDestroy ();
        if (BotManager.Instance != null && BotManager.Instance.bots != null)
        {
            BotManager.Instance.bots.Remove(gameObject);


        }

    }

}
