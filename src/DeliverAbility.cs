/*
 * An active ability with no members of its own.
 */
using UnityEngine;
using LANRIDOR;

public class DeliverAbility : ActiveAbility {
	
}
