/*
 * Keeps an animal neutral until it is hurt. Aggression starts blocked, and once health is below
 * maximum, Act blocks peaceful behaviour, unblocks aggression and blocks itself.
 */
using UnityEngine;

public class NeutralAbility : PassiveAbility {

	Health health;
	PeacefulAbility peacefulAbility;
	AgressiveAbility agressiveAbility;

	
	protected override void Start () {
		base.Start();
		health = GetAbility<Health>();
		
		peacefulAbility = GetAbility<PeacefulAbility>();
		agressiveAbility = GetAbility<AgressiveAbility>();
		
		
		agressiveAbility.AddDeactivator(this);
	}
	
	
	public override void Act () {
		base.Act();
		
		if(health.Value < health.maxValue)
		{
			peacefulAbility.AddDeactivator(this);
			agressiveAbility.RemoveDeactivator(this);
			this.AddDeactivator(this);
		}
	}
}
