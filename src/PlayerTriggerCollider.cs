using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// An animal's reach: keeps what is inside it and tells the registered abilities what comes and goes.
/// </summary>
public class PlayerTriggerCollider : MonoBehaviour
{
    private static PlayerTriggerCollider instance;
    public List<GameObject> collidedObjects = new List<GameObject>();
    public List<Ability> itemCheckers = new List<Ability>();

    /// <summary>
    /// The player's own trigger.
    /// </summary>
    public static PlayerTriggerCollider Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Player.Instance.GetComponentInChildren<PlayerTriggerCollider>();
            }
            return instance;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        collidedObjects.Add(other.gameObject);
        foreach (Ability checker in itemCheckers.ToArray())
        {
            checker.CheckItem(other.gameObject);
        }
    }

    public void OnTriggerExit(Collider other)
    {
        collidedObjects.Remove(other.gameObject);
        foreach (Ability checker in itemCheckers.ToArray())
        {
            checker.UncheckItem(other.gameObject);
        }
    }
}
