using UnityEngine;

public static class Extensions
{
    public static T RandomItem<T>(this T[] items)
    {
        return items[Random.Range(0, items.Length)];
    }

    /// <summary>
    /// x and z of the vector with y of other.
    /// </summary>
    public static Vector3 XZ(this Vector3 vector, Vector3 other)
    {
        return new Vector3(vector.x, other.y, vector.z);
    }
}
