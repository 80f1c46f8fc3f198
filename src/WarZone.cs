using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Root of a war zone: sorts the animals under it by side and counts in BotManager like a bot, so
/// that it is culled while none of its vehicles is visible.
/// </summary>
public class WarZone : MonoBehaviour
{
    public List<Animal> ally = new List<Animal>();
    public List<Animal> enemy = new List<Animal>();
    public List<bool> mayOff = new List<bool>();

    void Awake()
    {
        foreach (Animal a in GetComponentsInChildren<Animal>(true))
        {
            a.myZone = this;
            if (a.side == Animal.Side.Ally)
            {
                ally.Add(a);
            }
            else
            {
                enemy.Add(a);
            }
            Bot vehicle = a as Bot;
            if (a.isVehicle && vehicle != null)
            {
                vehicle.inZoneNumber = mayOff.Count;
                mayOff.Add(false);
            }
        }
    }

    void Start()
    {
        BotManager.Instance.bots.Add(gameObject);
    }

    void OnDestroy()
    {
        if (BotManager.Instance != null && BotManager.Instance.bots != null)
        {
            BotManager.Instance.bots.Remove(gameObject);
        }
    }
}
