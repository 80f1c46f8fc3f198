using UnityEngine;

namespace LANRIDOR
{
    /// <summary>
    /// Holds the coin balance, saved under "coins", and ends the round once.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        private static GameManager instance;
        public Transform mapMarksContainer;
        public GameObject losePanel;
        public bool lost;

        public static GameManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<GameManager>();
                }
                return instance;
            }
        }

        /// <summary>
        /// Spends price coins when the balance covers it; otherwise nothing changes.
        /// </summary>
        public bool Buy(int price)
        {
            int coins = PlayerPrefs.GetInt("coins");
            if (coins < price)
            {
                return false;
            }
            PlayerPrefs.SetInt("coins", coins - price);
            return true;
        }

        public void Lose()
        {
            if (lost)
            {
                return;
            }
            lost = true;
            losePanel.SetActive(true);
            AdsControl.Instance.CountWinLose();
        }
    }
}
