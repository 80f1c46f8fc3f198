/*
 * Shop entry data: prices are looked up by current level, and levelsMax and levelsStart by active
 * skin index.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradableAbility : MonoBehaviour {
    public Ability ability;
    public GameObject buyButton;
    public int[] levelsPrices;
    public Bar bar;
    public int[] levelsMax;
    public int[] levelsStart;
    public Text priceText;
    
}
