// Stand-in for the Tappx ad SDK's Unity manager: no ad is fetched; a loaded interstitial is shown
// once, printed and counted.
using UnityEngine;

public class TappxManagerUnity
{
	public static TappxManagerUnity instance = new TappxManagerUnity();
	public bool loaded;
	public int shown;

	public void loadInterstitial()
	{
		loaded = true;
		Engine.Print("ad: Tappx interstitial loaded");
	}

	public void interstitialShow()
	{
		if (!loaded)
			return;
		loaded = false;
		shown++;
		Engine.Print("ad: Tappx interstitial shown");
	}
}
