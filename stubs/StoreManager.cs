// Stand-in for in-app billing: no store here, so every purchase answers unpaid unless a test says otherwise.
using System;
using UnityEngine;

public class StoreManager {
	// Product ids of the four crystal packs (UI_TOP_SHOP_SEL indexes them by button).
	public static readonly string[] Cristal_ID_NUM = { "cristal_0", "cristal_1", "cristal_2", "cristal_3" };
	// Set only by tests: then a purchase answers paid.
	public static bool TestAnswersPaid;

	public Action<string> OnSuccess;
	public Action OnFailure;

	public void InitializePurchasing() {
		Debug.Log("Store: no billing here");
	}

	public void BuyCristal(string productId) {
		Debug.Log("Store: buy " + productId);
		if (TestAnswersPaid) {
			if (OnSuccess != null) {
				OnSuccess(productId);
			}
		} else if (OnFailure != null) {
			OnFailure();
		}
	}
}
