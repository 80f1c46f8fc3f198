/*
 * Serializable shop entry pairing an ability with its price, bought flag and UI.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class BuyableAbility
{
    public Ability ability;
    public GameObject container;
    public int price;
    public bool bought;
    public Text priceText;
}
