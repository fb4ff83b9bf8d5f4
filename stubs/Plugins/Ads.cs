// Stands in for the ad network's banner: no network is reached; the banner is printed as it is made, shown and hidden,
// and each request to show it is answered as the network answers a failed one, by the listener's failedToReceiveAd.
using UnityEngine;

public class AdBanner
{
	string adUnitId;
	MonoBehaviour listener;

	public AdBanner(string adUnitId, MonoBehaviour listener)
	{
		this.adUnitId = adUnitId;
		this.listener = listener;
		Debug.Log("ad: banner " + adUnitId);
	}

	public void Show()
	{
		Debug.Log("ad: show " + adUnitId + ", no ad received");
		Engine.Invoke(listener, "failedToReceiveAd", "no network");
	}

	public void Hide()
	{
		Debug.Log("ad: hide " + adUnitId);
	}
}
