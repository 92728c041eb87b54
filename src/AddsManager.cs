/*
 * Shows a rewarded video ad when one is ready and sends OnAddFinished to the listener only if the
 * ad was watched to the end.
 */
using UnityEngine;
using UnityEngine.Advertisements;

[System.Serializable]
public class AddsManager : MonoBehaviour
{
	public virtual void ShowAd(GameObject listener)
	{
		if (Advertisement.isReady())
		{
			ShowOptions options = new ShowOptions();
			options.resultCallback = delegate(ShowResult result) {
				if (result == ShowResult.Finished)
					listener.SendMessage("OnAddFinished");
			};
			Advertisement.Show("rewardedVideoZone", options);
		}
	}
}
