/*
 * Exposes StartAppWrapper's static ad calls through a Unity component that passes itself as the ad
 * listener; every listener callback here is empty.
 */
using UnityEngine;

public class StartAppAds : MonoBehaviour, StartAppWrapper.AdEventListener, StartAppWrapper.AdDisplayListener
{
	void StartAppWrapper.AdEventListener.onReceiveAd ()
	{}

	void StartAppWrapper.AdEventListener.onFailedToReceiveAd ()
	{}

	void StartAppWrapper.AdDisplayListener.adHidden ()
	{}

	void StartAppWrapper.AdDisplayListener.adDisplayed ()
	{}

	void StartAppWrapper.AdDisplayListener.adClicked ()
	{}

    public bool isAdLoaded()
    {
        // Reads the wrapper's shared static flag, so every instance of this component reports the
        // same loaded state.
        return StartAppWrapper.isAdLoaded;
    }

	public void loadAd ()
	{
		StartAppWrapper.loadAd (this);
	}

	public void showAd ()
	{
		StartAppWrapper.showAd (this);
	}

	public void addBanner ()
	{
		StartAppWrapper.addBanner ();
	}

}
