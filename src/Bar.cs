/*
 * Level bar that shows Fill either by activating the first fill child objects or by scaling a
 * tiled image's width.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bar : MonoBehaviour {

    public enum Type { LayoutGroup, Tiled }
    public Type type;

    [SerializeField]
    int fill;
    public GameObject[] childsBgs;
    public int total = 10;
    public Image onTiles;
    Vector2 originSize;
    Rect originRect;

	// Use this for initialization
	void Start () {
        if(type == Type.Tiled)
        {
            // The tiled width is scaled from this size, so a Fill set before Start scales from
            // zero.
            originSize = onTiles.rectTransform.sizeDelta;
        }
        Fill = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public int Fill
    {
        get
        {
            return fill;
        }
        set
        {
            fill = value;

            switch (type)
            {
                case Type.LayoutGroup:
                    for (int i = 0; i < childsBgs.Length; i++)
                    {
                        // Fill 4 activates children 0 to 3.
                        childsBgs[i].SetActive(i < fill);
                    }
                    break;
                case Type.Tiled:
                    Vector2 newSize = originSize;
                    // Float math: a width of 200 with fill 3 and total 10 gives 60.
                    newSize.x = originSize.x * fill / total;
                    onTiles.rectTransform.sizeDelta = newSize;
                    break;
            }
        }
    }

}
