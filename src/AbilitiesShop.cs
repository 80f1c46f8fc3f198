/*
 * Runs the ability upgrade shop and keeps each ability's state in PlayerPrefs under keys that end
 * with the active skin id. Each enable reloads levels and bought flags for that id, raises levels
 * to the skin's starting minimum, and redraws the bars and price buttons. Update redraws them
 * again every frame. Upgrade spends coins through GameManager.Instance.Buy, raises the level,
 * saves both tables and increments a per-skin upgrade counter. The levelsMax and levelsStart
 * arrays are indexed by id, so each needs an entry for every skin index.
 */
using UnityEngine;
using LANRIDOR;



public class AbilitiesShop : MonoBehaviour {

    public  bool isStat;

    public BuyableAbility[] buyableAbilities;
    public UpgradableAbility[] upgradableAbilities;

    /// <summary>
    /// Active skin index, read from the "activeskin" key; every save key and every levelsMax or
    /// levelsStart lookup uses it.
    /// </summary>
    public  int id;
	public StatAbility[] stats;
    void Awake(){


        LoadPlayerPrefs();
        UpdateScreen();

    }

    void OnEnable(){


        LoadPlayerPrefs();
        UpdateScreen();
    }
    // Use this for initialization
    void Start () {

        LoadPlayerPrefs();
        UpdateScreen();

    }

    /// <summary>
    /// The kit is granted only when Buy(50) reports that the coins were taken; when it returns
    /// false nothing changes.
    /// </summary>
    public void BuySmallKit()
    {
        bool purchaseAllowed = GameManager.Instance.Buy(50);

        if(purchaseAllowed)
        {
            Player.Instance.GetAbility<Health>().BuySmallKit();
        }
    }

    public void BuyBigKit()
    {
        bool purchaseAllowed = GameManager.Instance.Buy(75);

        if(purchaseAllowed)
        {
            Player.Instance.GetAbility<Health>().BuyBigKit();
        }
    }

    void LoadPlayerPrefs()
    {


         id = PlayerPrefs.GetInt("activeskin", 0);
        foreach (UpgradableAbility u in upgradableAbilities)
        {

            // Missing keys read as 0. Example: with id 2 and an ability whose type FullName is
            // Health, the key is Ability_Health_level2.
            u.ability.level = PlayerPrefs.GetInt("Ability_" + u.ability.GetType().FullName + "_level" +id);
				u.ability.UpdateLevel ();

        }
        foreach (BuyableAbility b in buyableAbilities)
        {
            b.bought = PlayerPrefs.GetInt("Ability_" + b.ability.GetType().FullName + "_bought" + id) != 0;
            // Unbought abilities get this shop registered as a deactivator and bought ones have it
            // removed, so switching skins can turn an ability off or on.
            if(!b.bought) b.ability.AddDeactivator(this);
            else b.ability.RemoveDeactivator(this);

        }


        // Runs after loading, so a stored level below the skin's start, including 0 from a fresh
        // key, is lifted to levelsStart[id].
        foreach (UpgradableAbility u in upgradableAbilities)
        {

            if (u.ability.level < u.levelsStart[id])
            {
                u.ability.level = u.levelsStart[id];
                u.ability.UpdateLevel();
            }
        }

    }

    void SavePlayerPrefs()
    {
        foreach (UpgradableAbility u in upgradableAbilities)
        {
            PlayerPrefs.SetInt("Ability_" + u.ability.GetType().FullName + "_level" +id, u.ability.level);
        }
        foreach (BuyableAbility b in buyableAbilities)
        {
            PlayerPrefs.SetInt("Ability_" + b.ability.GetType().FullName + "_bought"+id, b.bought?1:0);
        }
    }

    

    public void Upgrade(int index)
    {

        UpgradableAbility upgradable = upgradableAbilities[index];

        Ability ability = upgradable.ability;

        

        if (ability.level < upgradable.levelsMax[id])
        {

            // levelsPrices[level] is the price of the next level, so a level at or past the table
            // length cannot be bought even when it is below levelsMax[id].
            if (ability.level < upgradable.levelsPrices.Length)
            {
                if(GameManager.Instance.Buy(upgradable.levelsPrices[ability.level]))
                {

                    ability.level++;
                    ability.UpdateLevel();
                    // Stat abilities are refilled to their new maximum after the level rises.
                    StatAbility sa = ability as StatAbility;
                    if (sa != null)
                    {
                        sa.UpdateToMaxValue();
                    }

                    SavePlayerPrefs();
                    //increase upgrades count
                    int count = PlayerPrefs.GetInt("abilitiesUpgradesCount" + id) + 1;
                    PlayerPrefs.SetInt("abilitiesUpgradesCount" + id, count);
                }
            }

            UpdateScreen();
        }



    }

    void Update () {
        UpdateScreen();
    }

    
    public void UpdateScreen()
    {
        foreach (UpgradableAbility u in upgradableAbilities)
        {
            Ability ability = u.ability;

            

            //update bar
            u.bar.Fill = ability.level;
            //update prices and buttons
            if (ability.level >= u.levelsPrices.Length)
            {
                // Visibility depends only on the price table. With five prices, level 5 hides the
                // button and level 2 shows levelsPrices[2]; levelsMax is not consulted here.
                u.buyButton.SetActive(false);
                u.priceText.gameObject.SetActive(false);
            }
            else
            {
                u.buyButton.SetActive(true);
                u.priceText.gameObject.SetActive(true);

                u.priceText.text = u.levelsPrices[ability.level].ToString();
            }
        }
    }



}
