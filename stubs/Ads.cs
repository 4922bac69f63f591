// Stand-in for Unity Ads, an ad service: not the service. Initialize makes every placement ready;
// Show plays nothing and tells each listener that the ad started and finished.
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public interface IUnityAdsListener
    {
        void OnUnityAdsReady(string placementId);
        void OnUnityAdsDidError(string message);
        void OnUnityAdsDidStart(string placementId);
        void OnUnityAdsDidFinish(string placementId, ShowResult showResult);
    }

    public static class Advertisement
    {
        private static bool initialized;
        private static readonly List<IUnityAdsListener> listeners = new List<IUnityAdsListener>();

        public static void Initialize(string gameId, bool testMode) { initialized = true; }
        public static void AddListener(IUnityAdsListener listener) { listeners.Add(listener); }
        public static void RemoveListener(IUnityAdsListener listener) { listeners.Remove(listener); }
        public static bool IsReady(string placementId) { return initialized; }

        public static void Show(string placementId)
        {
            if (!initialized) return;
            foreach (var l in listeners.ToArray()) l.OnUnityAdsDidStart(placementId);
            foreach (var l in listeners.ToArray()) l.OnUnityAdsDidFinish(placementId, ShowResult.Finished);
        }
    }
}
