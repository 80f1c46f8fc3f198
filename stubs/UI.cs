// Stand-in for Unity's UI (UnityEngine.UI), not Unity itself: the widgets keep their state for the
// host to read; nothing is drawn and nothing is clicked but by the host.
namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Outline : MonoBehaviour { }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
        RectTransform rect;

        public RectTransform rectTransform
        {
            get { return rect ? rect : (rect = GetComponent<RectTransform>() ?? gameObject.AddComponent<RectTransform>()); }
        }
    }
}
