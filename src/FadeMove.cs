/*
 * Singleton that waits FADE_TIME after StartFade and then sends the registered message to the
 * registered object once.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 画面のフェード。終わったら登録先へメッセージを送る。
/// </summary>
public class FadeMove : MonoBehaviour {
	const float FADE_TIME = 0.5f;

	public static FadeMove main;

	GameObject _returnObj;
	string _returnMsg;

	void Awake() {
		main = this;
	}

	public static FadeMove getInstance() {
		return main;
	}

	public void StartFade() {
		// Restarting cancels an earlier wait, so only the last call delivers.
		StopAllCoroutines();
		StartCoroutine(Fade());
	}

	public void setReturnMsgObj(GameObject obj, string msg) {
		_returnObj = obj;
		_returnMsg = msg;
	}

	IEnumerator Fade() {
		yield return new WaitForSeconds(FADE_TIME);
		if (_returnObj != null) {
			GameObject obj = _returnObj;
			// The target is cleared before sending. The receiver can register a new target, and a
			// later fade with nothing registered sends nothing.
			_returnObj = null;
			obj.SendMessage(_returnMsg);
		}
	}
}
