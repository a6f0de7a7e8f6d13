// Stand-in for the ad network: nothing is shown; a video is reported as watched.
using System;
using System.Collections;
using UnityEngine;

public class GameAdManager : com.norriria.gameworks.SingletonMono<GameAdManager> {
	// Victories between two interstitials (the ad network's setting; VictoryManager counts the wins).
	public static int InstCounter = 3;

	public void ShowBanner() {
		Debug.Log("Ad: banner");
	}

	public void ShowInterstitial() {
		Debug.Log("Ad: interstitial");
	}

	// The video "closes" on the next frame and is reported as watched.
	public void ShowVideo(Action onSuccess, Action onFailed) {
		Debug.Log("Ad: video");
		if (gameObject.activeInHierarchy) {
			StartCoroutine(Watched(onSuccess));
		} else if (onSuccess != null) {
			onSuccess();
		}
	}

	IEnumerator Watched(Action onSuccess) {
		yield return null;
		if (onSuccess != null) {
			onSuccess();
		}
	}
}
