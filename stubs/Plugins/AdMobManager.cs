// Stand-in for the AdMob plug-in's manager: answers the ad messages by printing them; no ad is shown.
using System;
using UnityEngine;

public class AdMobManager : MonoBehaviour
{
    void ShowBanner() { Console.WriteLine("ad: banner"); }
    void ShowInterstitial() { Console.WriteLine("ad: interstitial"); }
}
