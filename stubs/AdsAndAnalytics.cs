// Stand-in for Unity Ads and Unity Analytics. An ad is ready only when the environment variable
// AD_READY is 1; a shown ad and each analytics event are printed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady() => Environment.GetEnvironmentVariable("AD_READY") == "1";
        public static void Show() => Console.WriteLine("ad played");
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Console.WriteLine($"analytics {customEventName} " + string.Join(", ", eventData.Select(p => $"{p.Key}={p.Value}")));
        }
    }
}
