/*
 * Spawns bots around the player and culls them by distance. Start spawns one bot per air waypoint
 * and, with a 20% chance, a war zone per ground waypoint. Each frame tops the registered list up
 * to maxBots and checks one slice of it against the player distance. Distant bots are deactivated,
 * and nearby ones are reactivated only after the first 10 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BotManager : MonoBehaviour {
    private static BotManager instance;
    public int currentStep;
	public float maxBotDistance = 30;
	public int maxBots = 200;
	public int allysCount = 5;
	public int botCheckStep = 10;
	public Transform[] wayPoints;
	public Transform[] wayPointsInAir;
	public Transform[] allysPoints;
	List<Transform> pointsWithCage;
	public List<GameObject> bots;
	float sqrMaxBotDistance;
	Transform player;
	Transform botContainer;
	bool able;

	public static BotManager Instance {
		get {
			// Found once in the scene; returns null if none exists.
			if (instance == null) {
				instance = FindObjectOfType<BotManager> ();
			}

			return instance;
		}
	}

	void Start () {
		botContainer = new GameObject ("Container").transform;
		botContainer.parent = transform;
		pointsWithCage = new List<Transform> ();
		player = Player.Instance.transform;
		sqrMaxBotDistance = maxBotDistance * maxBotDistance;
        Initialize();
		StartCoroutine (Enabler ());
	}

	void Update () {
        // Round-robin slice: with 25 bots and a step of 10, frames check 0 to 9, 10 to 19 and 20
        // to 24. Then currentStep 3 gives 30 > 25 and the cycle restarts at 0.
        int beginBotIndex = currentStep * botCheckStep;
		for (int i = beginBotIndex; i < beginBotIndex + botCheckStep && i < bots.Count; i++) {
			CheckBot (bots [i]);
		}
		currentStep++;
        if (currentStep * botCheckStep > bots.Count)
        {
            currentStep = 0;
        }

        InstantiateBots();
	}

    void Initialize()
    {
        foreach (Transform point in wayPointsInAir)
        {
            Instantiate(GamePrefabs.Instance.bots.RandomItem(), point.position, point.rotation);
        }

        foreach (Transform point in wayPoints)
        {
            if (Random.Range(0, 1f) <= 0.2f)
            {
                Instantiate(GamePrefabs.Instance.warZones.RandomItem(), point.position, point.rotation);
            }
        }
    }

    void InstantiateBots()
    {
        // bots.Count grows only when a new bot's Start registers it, so one frame spawns maxBots
        // minus the current count. Deactivated bots stay in the list and still count.
        for (int i = 0; i < maxBots - bots.Count; i++)
        {
            GameObject bot = Instantiate(GamePrefabs.Instance.bots.RandomItem(), wayPoints.RandomItem().position, Quaternion.identity);
            bot.transform.parent = botContainer;

            if (bot.name == "WarZone(Clone)")
            {
                Destroy(bot);
            }
        }
    }

    IEnumerator Enabler()
    {
		yield return new WaitForSeconds(10);
		able = true;
	}



	void CheckBot(GameObject bot)
	{
		float sqrDist = (player.position - bot.transform.position).sqrMagnitude;
		if (sqrDist > sqrMaxBotDistance)
		{
            WarZone zone = bot.GetComponent<WarZone>();

            if (zone)
            {
                // A WarZone is hidden only while every mayOff slot is true, meaning all its
                // vehicles are off screen.
                if(!zone.mayOff.Contains(false))
                bot.SetActive(false);
            }
            else
            {
                bot.gameObject.SetActive(false);
            }

		} else if (able) {
			bot.gameObject.SetActive(true);
		}
	}
}
