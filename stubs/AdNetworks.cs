// Stand-in for the ad networks: shows no ad, only prints a line where one would be shown.
using UnityEngine;

public class AdNetworks : MonoBehaviour
{
    public void ShowBanner()
    {
        Debug.Log("ad: banner");
    }

    public void ShowInterstitial()
    {
        Debug.Log("ad: interstitial");
    }
}
