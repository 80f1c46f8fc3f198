/*
 * Builds one SkinShopItem per customizable by cloning the template, then selects or buys skins
 * through CustomizeAbillity. The selected index is saved as "activeskin", which AbilitiesShop uses
 * as its per-skin key suffix.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinsShop : MonoBehaviour
{
	[System.Serializable]
	public class Skin
	{
		public Sprite sprite;
		public string name;
		public string description;
	}

	public Skin[] skins;
	public CustomizeAbillity customize;

	public SkinShopItem templateSkin;
	public SkinShopItem[] skinsItems;

	public int selectedSkin;

	public Image[] pushSelectedSkinImages;

	void Awake()
	{
		Transform iconsParent = templateSkin.transform.parent;
		templateSkin.skin = skins[0];
		templateSkin.price = customize.customizable[0].price;

		// skins needs at least as many entries as customizable.
		skinsItems = new SkinShopItem[customize.customizable.Length];
		skinsItems[0] = templateSkin;

		// start at 1 because one icon already exists (templateSkin)
		for (int i = 1; i < customize.customizable.Length; i++)
		{
			Customizable c = customize.customizable[i];
			skinsItems[i]                = Instantiate(templateSkin);
			skinsItems[i].transform.parent = iconsParent;
			// Reparenting keeps the world scale, so the template's local scale is copied back.
			skinsItems[i].transform.localScale = templateSkin.transform.localScale;
			skinsItems[i].skin           = skins[i];
			skinsItems[i].customizable   = c;
			skinsItems[i].index          = i;
		}
	}

	void Start()
	{
        SelectSkin(customize.selected);
	}

	void Update()
	{
        
    }

	public void SelectSkin(int index)
	{
		// Owned skins are applied through SetCustom. Other skins are bought through BuyCustom; a
		// successful purchase selects the index and updates the images but does not call
		// SetCustom.
		if (customize.customizable[index].bought)
		{
			selectedSkin = index;
            customize.SetCustom(selectedSkin);
			foreach (Image image in pushSelectedSkinImages)
				image.sprite               = skins[selectedSkin].sprite;
		}
		else
		{
            bool bought= customize.BuyCustom(index);
			skinsItems[index].Bought = bought;

			if (bought)
			{
                skinsItems[index].priceText.gameObject.SetActive(false);
				selectedSkin = index;

				foreach (Image image in pushSelectedSkinImages)
					image.sprite = skins[selectedSkin].sprite;
			}
		}

		foreach (SkinShopItem item in skinsItems)
			item.stateText.text = "Select";
		// After a failed purchase selectedSkin is unchanged, so the previous skin stays labelled
		// Selected and is saved again.
		skinsItems[selectedSkin].stateText.text = "Selected";

		PlayerPrefs.SetInt("activeskin", selectedSkin);

        
    }
}
