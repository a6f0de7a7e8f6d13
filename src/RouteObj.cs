/*
 * A waypoint that lists the points reachable from it and its display kind; Start hides its child
 * tk2d sprites.
 */
using System.Collections.Generic;
using UnityEngine;

public class RouteObj : MonoBehaviour {

	//この地点から移動できる地点
	public List<GameObject> WayOKPoint;

	public UI_HOME.ACTION_KIND_MAPROUTE displayType;

	void Start () {
		//子の表示用スプライトを隠す
		tk2dSprite[] list = GetComponentsInChildren<tk2dSprite> ();

		foreach (tk2dSprite sprite in list) {
			sprite.gameObject.SetActive (false);
		}
	}
}
