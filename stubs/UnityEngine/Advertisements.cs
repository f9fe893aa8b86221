// Stand-in for Unity Ads: nothing is displayed. Whether a video is ready and how it ends are set
// by the host or a test; none is ready until they say so.
namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public System.Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static bool ready;
		public static ShowResult result;

		public static bool IsReady() => ready;

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Debug.Log("video " + placementId + ": " + result);
			showOptions.resultCallback(result);
		}
	}
}
