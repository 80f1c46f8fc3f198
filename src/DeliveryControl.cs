using UnityEngine;

public class DeliveryControl : MonoBehaviour
{
    private static DeliveryControl instance;
    public GameObject[] points;

    public static DeliveryControl Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<DeliveryControl>();
            }
            return instance;
        }
    }

    /// <summary>
    /// Shows one delivery point at random and hides the others.
    /// </summary>
    public void UpdatePoints()
    {
        GameObject chosen = points.RandomItem();
        foreach (GameObject point in points)
        {
            point.SetActive(point == chosen);
        }
    }
}
