// Stand-in for the Google Analytics V3 plug-in: prints each hit instead of sending it.
using System;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public void StartSession() { Console.WriteLine("analytics: session"); }
    public void LogScreen(string title) { Console.WriteLine("analytics: screen " + title); }
    public void LogEvent(EventHitBuilder builder) { Console.WriteLine("analytics: event " + builder.category + " " + builder.action); }
}

public class EventHitBuilder
{
    internal string category, action;

    public EventHitBuilder SetEventCategory(string eventCategory) { category = eventCategory; return this; }
    public EventHitBuilder SetEventAction(string eventAction) { action = eventAction; return this; }
}
