// A plain stand-in for the Unity Ads service, not the service itself: Show only prints that an advert is shown.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static void Show() => Debug.Log("Advert shown");
	}
}
