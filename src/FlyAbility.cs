/*
 * Handles take-off and landing. Fly raises the animal 2 units, makes its rigidbody kinematic
 * without gravity, and blocks this ability from reactivating. Land restores physics and lifts that
 * block. For the player, flying enables the sprint ability and its button and landing disables
 * them; for other animals, flying pauses path finding. The player lands when the trigger reports
 * an object on layer 31.
 */
using UnityEngine;

public class FlyAbility : ActiveAbility
{
    public float[] perLevelMultiplier;

    public float jumpHeight = 5f;
    public float jumpLength = 3f;
    public float jumpMultiplier = 1f;

    private Rigidbody rb;
    private MoveAbility moveAbility;
    private AttackAbility attackAbility;
    private PathFindAbility pathFindingAbility;
    private SuperAttackAbility attackSuperAbility;
    private SprintAbility sprint;
    private Endurance endurance;
    private AudioSource liftUp;

    protected override void Start()
    {
        base.Start();
        // The lift-up sound is looked up by object name only outside scene 0, so Act plays it only
        // when it was found.
        if(Application.loadedLevel != 0)
            liftUp = GameObject.Find("flyandeat").GetComponent<AudioSource>();
        endurance = GetAbility<Endurance>();
        moveAbility = GetAbility<MoveAbility>();
        attackAbility = GetAbility<AttackAbility>();
        attackSuperAbility = GetAbility<SuperAttackAbility>();
        pathFindingAbility = GetAbility<PathFindAbility>();
        sprint = GetAbility<SprintAbility>();
        rb = animal.GetComponent<Rigidbody>();

        AddActivator(moveAbility);

        UpdateLevel();
    }

    public override void Act()
    {
        base.Act();
        AddDeactivator(this);
        Fly();
		if(liftUp){
			liftUp.Play();
		}
    }

    protected override void Update()
    {
        base.Update();
        if (!playerAbility)
        {
            return;
        }
    
        
       if(endurance.Value <= 0 )
        {
        }
    }
    public void Fly()
    {
        AddDeactivator(this);
        animal.animator.SetBool("unjump", false);
        animal.animator.SetTrigger("jump");
        // Raising the animal 2 units before turning off gravity leaves it hovering above the
        // ground until Land turns physics back on.
        animal.transform.position = new Vector3(animal.transform.position.x, animal.transform.position.y + 2, animal.transform.position.z);
        rb.isKinematic = true;
        rb.useGravity = false;

        if (!playerAbility)
        {
            pathFindingAbility.AddDeactivator(this);
        }

        if (playerAbility)
        {
            sprint.RemoveDeactivator(this);
            sprint.button.gameObject.SetActive(true);
        }
    }

    public void Land()
    {
        // Removing itself as a deactivator lets the ability be activated again for the next
        // flight.
        RemoveDeactivator(this);

        if (playerAbility)
        {
            sprint.Disable();
            sprint.AddDeactivator(this);
            sprint.button.gameObject.SetActive(false);
            
        }
        if(playerAbility && moveAbility.fly)
            moveAbility.fly.Stop();

        if (!playerAbility)
        {
            pathFindingAbility.RemoveDeactivator(this);
        }

        rb.useGravity = true;
        rb.isKinematic = false;

        if (animal.animator)
        {
            animal.animator.SetBool("unjump", true);
        }
    }

    public override void UpdateLevel()
    {
        base.UpdateLevel();

        if (playerAbility && perLevelMultiplier != null && perLevelMultiplier.Length > 0)
        {
            // Writes the per-level value into the move ability's jumpMultiplier, not this class's
            // own field. level must be a valid index into the array.
            moveAbility.jumpMultiplier = perLevelMultiplier[level];
        }
    }

    public override bool CheckItem(GameObject item)
    {
        // Layer 31 items end a player's flight.
        if (item.layer == 31 && playerAbility)
            Land();
        return base.CheckItem(item);
    }
}
