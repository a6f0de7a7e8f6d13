/*
 * A static instance is set in Awake; shake moves this GameObject's position through iTween by
 * power on x and y for half a second.
 */
using UnityEngine;

/// <summary>
/// 画面揺れ
/// </summary>
public class ShackManager : MonoBehaviour {
	const float SHAKE_TIME = 0.5f;

	static ShackManager main;

	void Awake() {
		main = this;
	}

	public static ShackManager getInstance() {
		return main;
	}

	public void shake(float power) {
		iTween.ShakePosition(gameObject, iTween.Hash("x", power, "y", power, "time", SHAKE_TIME));
	}
}
