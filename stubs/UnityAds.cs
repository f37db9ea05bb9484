// Stand-in for the Unity Ads SDK: ready once initialized; no ad is fetched, a shown one is printed
// and counted.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool initialized;
		public static int shown;

		public static void Initialize(string gameId, bool testMode)
		{
			initialized = true;
		}

		public static bool IsReady()
		{
			return initialized;
		}

		public static void Show()
		{
			shown++;
			Engine.Print("ad: Unity Ads video shown");
		}
	}
}
