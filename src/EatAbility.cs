/*
 * Lets an animal eat food objects reported by its trigger collider. CheckItem records the latest
 * food and activates the ability. Act then restores health and satiety, turns excess satiety into
 * poop, and sends the food off to respawn.
 */
using UnityEngine;

public class EatAbility : ActiveAbility {

	public PlayerTriggerCollider trigger;
	public GameObject food;
	public int feaderNumber;
	public AudioSource s;
	Health health;
	Satiety satiety;
	PoopAbility poopAbility;
	public int specialFoodReward= 200;
	/// <summary>
	/// feaderNumber must be below 15 to index this array.
	/// </summary>
	bool[] Eated = new bool [15];
	protected override void Start ()
	{
		base.Start ();
		health = GetAbility<Health>();
		satiety = GetAbility<Satiety>();
		poopAbility = GetAbility<PoopAbility>();
		trigger.itemCheckers.Add(this);
	}
	
	public override void Act()
	{
		float healthFood = 0;
		float satietyFood = 0;
		s.Play();
		if(food != null )
		{
			// Only the player eating a food-tagged object gains 10 health and 10 satiety; in every
			// other case both stay 0.
			if(playerAbility && food.CompareTag("food"))
			{
				healthFood = 10;
				satietyFood = 10;
				Eated[feaderNumber] = true;
				animal.animator.SetTrigger("eat");
				foreach(bool k in Eated)
				{
					int i = 0;
					if(k)
					{
						i++;
					}
				}
			}

			if(health != null)
			{	
				health.Value += healthFood;
			}
			
			if(satiety != null)
			{
				// Satiety above the maximum becomes poop. For example, at 95 of 100 with 10 more
				// food, 5 is added to poopCurrent, and going past poopMax activates the poop
				// ability.
				if( satiety.Value + satietyFood > satiety.maxValue )
				{
					poopAbility.poopCurrent += (int) (satiety.Value + satietyFood - satiety.maxValue);
					if( poopAbility.poopCurrent > poopAbility.poopMax)
					{
						poopAbility.AddActivator(this);
					}
				}
					
				satiety.Value += satietyFood ;
			}
			// Eaten food hides, leaves the trigger and comes back later.
			if(food.CompareTag("food") && food.GetComponent<FoodRespawner>() != null)
			{
				food.GetComponent<FoodRespawner>().beEaten();
			}
		}
	}
	
	public override bool CheckItem (GameObject item)
	{
		bool ret = false;
		
		if(item.CompareTag("food"))
		{
			AddActivator(item);
			food = item;
			ret = true;
		}
     	return ret;
	}
	
	public override void UncheckItem (GameObject item)
	{
		// If this item was an activator, rescans the objects still inside the trigger and adopts
		// the first food found, so another food in range becomes the current one.
		if(RemoveActivator(item))
		{
			foreach(GameObject temp in trigger.collidedObjects)
			{
				if(temp != null)
				{
					if(CheckItem(temp))
					{
						break;
					}
				}
			}
		}
	}
}
