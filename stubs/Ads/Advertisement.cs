// Stand-in for Unity Ads: ready once initialized with a game id; showing only logs the zone.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static string _appId;

        static Advertisement()
        {
            EngineHost.Resetting += () => _appId = null;
        }

        public static void Initialize(string appId, bool testMode = false)
        {
            _appId = appId;
        }

        public static bool IsReady()
        {
            return !string.IsNullOrEmpty(_appId);
        }

        public static void Show()
        {
            Show(null);
        }

        /// <summary>A null or empty zone means the default zone.</summary>
        public static void Show(string zoneId)
        {
            Debug.Log("Unity Ads: showing zone " + (string.IsNullOrEmpty(zoneId) ? "default" : zoneId));
        }
    }
}
