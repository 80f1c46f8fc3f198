using UnityEngine;
using UnityEngine.UI;

public class StatBar : MonoBehaviour
{
    public Image image;

    public float FillAmount
    {
        set
        {
            image.fillAmount = value;
        }
    }
}
