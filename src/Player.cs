using UnityEngine;

/// <summary>
/// The animal the user plays.
/// </summary>
public class Player : Animal
{
    private static Player instance;

    public static Player Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<Player>();
            }
            return instance;
        }
    }
}
