/*
 * Applies a cosmetic option to an animal, by swapping or toggling its model and replacing renderer
 * materials, and stores the player's choice and purchases in PlayerPrefs. Start loads the
 * selection and bought flags for the player, or picks a random option for other animals, then
 * calls SetCustom. BuyCustom charges through the game manager and reapplies the selection whether
 * or not the purchase succeeds.
 */
using UnityEngine;

public class CustomizeAbillity : Ability
{
	public GameObject startModel;
	public int selected;
	public Customizable[] customizable;


	protected override void Start ()
	{
		base.Start();

		if(animal == Player.Instance)
		{
			// Keys include the runtime type name, so each subclass keeps its own selection and
			// purchases. A key that was never set reads as 0, the first option.
			selected = PlayerPrefs.GetInt("Customizable_" + base.GetType() + "_selected");

			// Option 0 is always owned and never saved, which is why both loops start at 1.
			customizable[0].bought = true;
			for(int i = 1 ; i < customizable.Length ; i++)
			{
				customizable[i].bought = PlayerPrefs.GetInt("Customizable_" + base.GetType() + "_" + i + "_bought") != 0;
			}
		}
		else
		{
			selected = Random.Range(0, customizable.Length);
		}

		SetCustom(selected);
	}



	public virtual void SetCustom(int set)
	{
		if(set < customizable.Length)
		{
			selected = set;

			if(customizable[selected].changeModel)
			{
				// Without instantiation, every option's model must already exist in the scene. All
				// of them are hidden, then the chosen one is shown.
				if(!customizable[selected].changeByInstantiating)
				{
					foreach(Customizable custom in customizable)
					{
						custom.model.SetActive(false);
					}

					customizable[selected].model.SetActive(true);
				}
				else
				{
					if(customizable[selected].model == null)
					{
						Debug.Log("There is no model!");
					}
					else
					{
						// The new model copies the old one's position, rotation, parent and scale,
						// then replaces it in startModel, so later material changes and swaps act
						// on the new model.
						GameObject newModel = Instantiate(customizable[selected].model,
						                                  startModel.transform.position,
						                                  startModel.transform.rotation);

						newModel.transform.parent = startModel.transform.parent;

						newModel.transform.localScale = startModel.transform.localScale;

						Destroy(startModel);
						startModel = newModel;
					}
				}
			}

			if(customizable[selected].changeMaterial)
			{
				if(customizable[selected].material == null)
				{
					Debug.Log("There is no material!");
				}
				else
				{
					Renderer[] renderers = startModel.GetComponentsInChildren<Renderer>();

					foreach(Renderer render in renderers)
					{
						render.material = customizable[selected].material;
					}
				}
			}
		}

		animal.animator = animal.GetComponentInChildren<Animator>();

		SavePlayerPrefs();
	}

	public virtual bool BuyCustom(int index)
	{
		Customizable custom = customizable[index];

		if(!custom.bought && LANRIDOR.GameManager.Instance.Buy(custom.price))
		{
			custom.bought = true;

			selected = index;
			SetCustom(selected);

			return true;
		}

		// On failure the current selection is reapplied, which also saves it.
		SetCustom(selected);

		return false;
	}



	private void SavePlayerPrefs()
	{
		if(playerAbility)
		{
			PlayerPrefs.SetInt("Customizable_" + this.GetType() + "_selected", selected);
			for(int i = 1 ; i < customizable.Length ; i++)
			{
				PlayerPrefs.SetInt("Customizable_" + this.GetType() + "_" + i + "_bought", (customizable[i].bought ? 1 : 0));
			}
		}
	}
}
