/*
 * Trigger handler that runs outside scene 0. Touching any trigger re-enables grabbing, stops
 * sprinting and lands the player, and a collider tagged Water loses the game.
 */
using UnityEngine;
using LANRIDOR;

public class Lander : PassiveAbility
{
    private float stayTime;
    private FlyAbility flyAbility;
    public Transform[] points;

    private GameObject activeCat;
    private PoopAbility poop;
    private GrabAbility grab;
    private SprintAbility sprint;

    protected override void Start()
    {
        base.Start();
        poop = GetAbility<PoopAbility>();
        flyAbility = GetAbility<FlyAbility>();
        grab = GetAbility<GrabAbility>();
        sprint = GetAbility<SprintAbility>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (Application.loadedLevel != 0)
        {
            // List.Remove of an absent entry just returns false, so this is harmless when grab was
            // never blocked by this component.
            grab.RemoveDeactivator(this);
            sprint.Disable();
            if (playerAbility)
            {
                flyAbility.Land();
            }
            if (other.CompareTag("Water"))
            {
                GameManager.Instance.Lose();
            }
        }
    }
}
