// Stand-in for the LANRIDORFlurry analytics, not the service: nothing is sent. Each event prints one
// line and is kept in `events`, so a run shows what the game reported.
using System.Collections.Generic;
using UnityEngine;

public class LANRIDORFlurry
{
    static LANRIDORFlurry instance;
    public readonly List<string> events = new List<string>();

    public static LANRIDORFlurry Instance { get { return instance ?? (instance = new LANRIDORFlurry()); } }

    public void pSetEventStr(string eventName)
    {
        events.Add(eventName);
        Debug.Log("[LANRIDORFlurry stand-in] event " + eventName);
    }
}
