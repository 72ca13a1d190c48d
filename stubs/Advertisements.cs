// Stand-in for Unity Ads (UnityEngine.Advertisements): no real ads. A video is always ready, and
// Show only says on the output which placement it showed.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show(string placementId)
        {
            Console.WriteLine("(ad shown: " + placementId + ")");
        }
    }
}
