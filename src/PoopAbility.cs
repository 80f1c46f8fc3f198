using UnityEngine;

/// <summary>
/// EatAbility fills poopCurrent and switches this on past poopMax; acting empties it.
/// </summary>
public class PoopAbility : ActiveAbility
{
    public int poopCurrent;
    public int poopMax = 20;

    public override void Act()
    {
        base.Act();
        poopCurrent = 0;
        ClearActivators();
    }
}
