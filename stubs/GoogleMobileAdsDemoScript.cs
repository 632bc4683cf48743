// Stand-in for the AdMob interstitial script: no ad network is reached; it prints that an interstitial was shown.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public void ShowInterstitial()
    {
        print("Interstitial ad shown");
    }
}
