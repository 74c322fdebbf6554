// Stand-in for the StartApp ad SDK: there is no ad network here, so it serves a blank ad.
public static class StartAppWrapper
{
	public interface AdEventListener { void onReceiveAd(); void onFailedToReceiveAd(); }
	public interface AdDisplayListener { void adHidden(); void adDisplayed(); void adClicked(); }

	public static bool isAdLoaded;

	public static void loadAd(AdEventListener listener)
	{
		isAdLoaded = true;
		listener.onReceiveAd();
	}

	public static void showAd(AdDisplayListener listener)
	{
		if (!isAdLoaded) return;
		isAdLoaded = false;
		listener.adDisplayed();
	}

	public static void addBanner() { }
}
