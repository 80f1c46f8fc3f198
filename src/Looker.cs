using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The arrow that turns to the nearest point of the current task.
/// </summary>
public class Looker : MonoBehaviour
{
    private static Looker instance;
    List<Transform> points = new List<Transform>();

    public static Looker Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<Looker>();
            }
            return instance;
        }
    }

    void Start()
    {
        GetPoints();
    }

    public void GetPoints()
    {
        points.Clear();
        string pointTag = (Mission.Instance.currentTask == 0) ? "DeliveryPoint" : "GetMailPoint";
        foreach (GameObject point in GameObject.FindGameObjectsWithTag(pointTag))
        {
            points.Add(point.transform);
        }
    }

    void Update()
    {
        Transform nearest = null;
        float minDist = Mathf.Infinity;
        foreach (Transform point in points)
        {
            float dist = (point.position - transform.position).sqrMagnitude;
            if (point.gameObject.activeInHierarchy && dist < minDist)
            {
                nearest = point;
                minDist = dist;
            }
        }
        if (nearest != null)
        {
            transform.LookAt(nearest.position);
        }
    }
}
