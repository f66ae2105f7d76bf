// Stand-in for the ad service: the rewarded video is not shown; it reports the video watched unless
// a test's own call has set watched to false.
using UnityEngine;

public class Ads : MonoBehaviour
{
    private static Ads instance;
    public static Ads Instance { get { return instance; } }

    /// <summary>Set only by a test.</summary>
    public bool watched = true;

    void Awake()
    {
        instance = this;
    }

    public bool ADVRew()
    {
        Debug.Log("ad: rewarded video");
        return watched;
    }
}
