using UnityEngine;

public enum TaskType
{
    DeliverAMail,
    GetAMission
}

/// <summary>
/// currentTask is 1 while the player is to get mail and 0 while carrying it.
/// </summary>
public class Mission : MonoBehaviour
{
    private static Mission instance;
    public int currentTask = 1;
    public int[] progress = new int[2];

    public static Mission Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<Mission>();
            }
            return instance;
        }
    }

    public static void Progress(TaskType type, int count)
    {
        Instance.progress[(int)type] += count;
        Instance.currentTask = (type == TaskType.GetAMission) ? 0 : 1;
    }
}
