// Stand-ins for the ad services (banner and cross-promotion icon): there is no ad network here, so no
// banner shows and the icon has nothing to show. BannerRequests counts what the game asked for.
namespace garlavio.ad
{
	public static class AdsMaster
	{
		public static int BannerRequests;
		public static void ShowBanner(System.Action onDone) { BannerRequests++; }
	}
}

namespace garlavio.crossads
{
	public class IconAdView : UnityEngine.MonoBehaviour
	{
		public bool ShowOrRefresh() => false;
	}
}
