using UnityEngine;

public class GamePrefabs : MonoBehaviour
{
    private static GamePrefabs instance;
    public GameObject[] bots;
    public GameObject[] warZones;

    public static GamePrefabs Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GamePrefabs>();
            }
            return instance;
        }
    }
}
