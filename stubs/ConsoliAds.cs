// Stand-in for ConsoliAds, the ad network. It shows no ads: it logs each call, and a rewarded video
// is reported as watched to the end by raising onRewardedVideoAdCompletedEvent.
using System;
using UnityEngine;

public class ConsoliAds
{
	public static readonly ConsoliAds Instance = new ConsoliAds ();

	public static event Action onRewardedVideoAdCompletedEvent;

	public void ShowInterstitial (int sceneIndex)
	{
		Debug.Log ("[ads] interstitial " + sceneIndex);
	}

	public void ShowBanner (int sceneIndex)
	{
		Debug.Log ("[ads] banner " + sceneIndex);
	}

	public void HideBanner ()
	{
		Debug.Log ("[ads] banner hidden");
	}

	public void ShowRewardedVideo (int sceneIndex)
	{
		Debug.Log ("[ads] rewarded video " + sceneIndex + " watched");
		if (onRewardedVideoAdCompletedEvent != null)
		{
			onRewardedVideoAdCompletedEvent ();
		}
	}
}
