/*
 * Persistent singleton that counts game events, triggers GBNHZshow displays and plays a random
 * ambient sound every 30 seconds. Instance finds an existing component or creates one, and Awake
 * disables any later duplicate.
 */
using UnityEngine;
using System.Collections;


public class AdsControl : MonoBehaviour {
    private int countPauses,countWinLose, countUpgrades;
    


    public AudioSource[] s;
    private static AdsControl _instance;
    private float lastAds = 0;
    private float lastSND = 0;
    Health playerHealth;

    public static AdsControl Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = FindObjectOfType<AdsControl>();
                if(_instance == null)
                {
                    // Created on demand when no AdsControl exists in the scene.
                    _instance = new GameObject("AdsControl").AddComponent<AdsControl>();
                }
            }
            return _instance;
        }
    }

	
	void Start () {
        DontDestroyOnLoad(gameObject);
        countWinLose = PlayerPrefs.GetInt("countWinLose", 0);

        playerHealth = Player.Instance.GetAbility<Health>();
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            // Duplicates are deactivated, not destroyed.
            gameObject.SetActive(false);
        }
    }

        public void CountPauses()
    { 
            GBNHZshow.Instance.Show("pause");
    }

    

    public void CountUpgrades()
    {
        // Cycles 0 to 3 in memory only.
        if (countUpgrades == 3)
        {
            countUpgrades = 0;
        }
        else
        {
            countUpgrades++;
        }
    }

    public void CountMaps()
    {
        GBNHZshow.Instance.Show("entermap");
    }

    public void CountWinLose()
    {
        // Cycles 0, 1, 2, 0 and stores each value, so Start resumes the cycle in the next session.
        if (countWinLose == 2)
        {
            countWinLose = 0;
            PlayerPrefs.SetInt("countWinLose", countWinLose);
        }
        else
        {
            countWinLose++;
            PlayerPrefs.SetInt("countWinLose", countWinLose);
        }
    }

    private void ShowAds()
    {
        lastAds = Time.realtimeSinceStartup;
        GBNHZshow.Instance.ShowNow();
    }

    public void Update()
    {
        // Uses unscaled time, so the 30-second interval keeps running while the game is paused.
        if (lastSND + 30 < Time.realtimeSinceStartup) {
            lastSND = Time.realtimeSinceStartup;
            // Only s[0] is checked before a random element is played.
            if (s[0])
            {  
                s[Random.Range(0, s.Length)].Play();

            }
        }
    }

    public void ShowDelayedAds(float delay)
    {
        StartCoroutine(ShowDelayedAdsCoroutine(delay));
    }

    IEnumerator ShowDelayedAdsCoroutine(float delay)
    {
        // WaitForSeconds uses scaled time, so at timeScale 0 the ad waits until time resumes.
        yield return new WaitForSeconds(delay);
        ShowAds();
    }
}
