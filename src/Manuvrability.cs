using UnityEngine;

/// <summary>
/// Looked up by MoveAbility; adds no members of its own.
/// </summary>
public class Manuvrability : Ability
{
}
