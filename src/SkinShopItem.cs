/*
 * One skin tile in the shop. SkinsShop assigns its skin, customizable and index, Start fills in
 * the texts, and Select passes the index to the shop and logs an event named Skin plus the index.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinShopItem : MonoBehaviour {

    public Text priceText;
    public Text stateText;
    public Text skinName;
    public Text descriptionText;
    public Image skinImage;
    public Outline selectedOutline;
    public GameObject Model;

    public int price;
    public int index;
    public SkinsShop.Skin skin;
    public Customizable customizable;
    public SkinsShop shop;


    /// <summary>
    /// Write-only: true shows the state label and false shows the price.
    /// </summary>
    public bool Bought
    {
        set
        {
            priceText.gameObject.SetActive(!value);
            stateText.gameObject.SetActive(value);
        }
    }

    void Start()
    {
        Initialize();
    }

    void Initialize()
    {
        priceText.text = customizable.price.ToString();
        // Index 0 is always shown as bought.
        Bought = index == 0 || customizable.bought;
        skinImage.sprite = skin.sprite;
        skinName.text = skin.name;
        descriptionText.text = skin.description;
    }

    public void Select()
    {
        shop.SelectSkin(index);
        LANRIDORFlurry.Instance.pSetEventStr("Skin" + index.ToString());
    }

}
