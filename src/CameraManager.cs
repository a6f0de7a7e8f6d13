/*
 * Keeps the last awoken CameraManager as the static instance and moves its own object, either at
 * once or by a linear one-second iTween in local space.
 */
using UnityEngine;

/// <summary>
/// カメラの位置。瞬時に置くか、1秒で動かす。
/// </summary>
public class CameraManager : MonoBehaviour {
	const float MOVE_TIME = 1f;

	static CameraManager main;

	void Awake() {
		main = this;
	}

	public static CameraManager getInstance() {
		return main;
	}

	public void setCameraPoint(Vector3 point) {
		// Stopping any running tween keeps an unfinished moveCamera from dragging the camera away
		// from the point just set.
		iTween.Stop(gameObject);
		transform.localPosition = point;
	}

	public void moveCamera(Vector3 point) {
		iTween.MoveTo(gameObject, iTween.Hash("position", point, "time", MOVE_TIME, "islocal", true, "easetype", iTween.EaseType.linear));
	}
}
