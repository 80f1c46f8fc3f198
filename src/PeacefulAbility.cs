/*
 * Each Act outside scene 0 sets the path finder to the animal's own position or to a random bot
 * waypoint.
 */
using UnityEngine;

public class PeacefulAbility : PassiveAbility
{
    PathFindAbility pathFinder;
    public float standPossibility = 0.5f;

    protected override void Start()
    {
        base.Start();
        pathFinder = GetAbility<PathFindAbility>();
    }

    public override void Act()
    {
        base.Act();

        if (Application.loadedLevel != 0)
        {
            // A value above standPossibility means staying put, so raising it makes wandering more
            // likely.
            if (Random.value > standPossibility)
            {
                pathFinder.target = animal.transform;
            }
            else
            {
                pathFinder.target = BotManager.Instance.wayPoints.RandomItem();
            }
        }
    }
    
    void Update()
    {
    }
}
