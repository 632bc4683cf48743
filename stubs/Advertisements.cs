// Stand-in for the Unity Ads network (UnityEngine.Advertisements): no ad is fetched or played. It is ready,
// and a shown video reports Finished, unless a test sets otherwise.
namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public System.Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isReady = true;
        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady(string placementId = null)
        {
            return isReady;
        }

        public static void Show(string placementId = null, ShowOptions options = null)
        {
            Debug.Log("Ad shown: " + (placementId ?? "video"));
            if (options != null) options.resultCallback(result);
        }
    }
}
