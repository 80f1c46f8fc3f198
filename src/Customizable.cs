/*
 * One cosmetic option's price, bought flag, and the model or material it applies.
 */
using UnityEngine;

[System.Serializable]
public class Customizable
{
	public int price;
	public bool bought;
	public bool changeByInstantiating = true;
	public bool changeModel;
	public GameObject model;
	public bool changeMaterial;
	public Material material;
}
