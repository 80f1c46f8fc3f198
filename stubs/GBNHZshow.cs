// Stand-in for the GBNHZshow ad SDK, not the SDK: no ad is shown. Each request prints one line and
// is kept in `asked`, so a run shows what the game asked for.
using System.Collections.Generic;
using UnityEngine;

public class GBNHZshow
{
    static GBNHZshow instance;
    public readonly List<string> asked = new List<string>();

    public static GBNHZshow Instance { get { return instance ?? (instance = new GBNHZshow()); } }

    public void Show(string placement) { Ask("ad " + placement); }

    public void ShowNow() { Ask("ad now"); }

    void Ask(string what)
    {
        asked.Add(what);
        Debug.Log("[GBNHZshow stand-in] " + what);
    }
}
