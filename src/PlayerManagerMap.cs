/*
 * Walks the map character through the waypoint list RouteManager builds and acts on the final
 * point. It opens that point's home action, or at a dungeon exit locks movement and runs the
 * town/dungeon switch coroutine. A tap picks the nearest route object. Taps are ignored during
 * story stops, while movement is locked, when the home screen is inactive, or when other UI or
 * dialogs are open. Start places the character at the title point; Warp teleports and drops any
 * pending route.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ホームの地図上の主人公。ルートをたどって地点まで歩き、着いたらその地点の画面を開く。
/// 街とダンジョンの切り替え、町アイコンの表示も持つ。
/// </summary>
public class PlayerManagerMap : MonoBehaviour {
	public enum FIRST_POINT_TYPE {
		AZITO,
		TOWN,
	}

	//パーティ設定後に置く場所
	public static FIRST_POINT_TYPE First_Point_Type = FIRST_POINT_TYPE.TOWN;

	//1秒に歩く距離
	const float MOVE_SPEED = 600f;

	static PlayerManagerMap main;

	[SerializeField] GameObject townObj;
	[SerializeField] GameObject stageObj;

	UI_HOME_MapMove _mapMove;
	TownIconDisp _townIconDisp;
	RouteObj _nowPoint;
	RouteObj _targetPoint;
	List<GameObject> _moveWay = new List<GameObject>();
	bool _eventStop;
	bool _movementOk = true;

	void Awake() {
		main = this;
	}

	void Start() {
		_mapMove = new UI_HOME_MapMove(UI_HOME.main, townObj, stageObj);
		_mapMove.TownObjOn();
		_townIconDisp = new TownIconDisp(townObj, stageObj);
		_townIconDisp.StartUpdateDisp();
		Warp(RouteManager.GetInstance().GetRouteObj(RouteManager.TownRouteNames.PointTitle.ToString()));
	}

	public static PlayerManagerMap GetInstance() {
		return main;
	}

	void Update() {
		// Idle while there is no route.
		if (_moveWay.Count == 0) {
			return;
		}
		Vector3 pos = transform.localPosition;
		Vector3 next = _moveWay[0].transform.localPosition;
		float step = MOVE_SPEED * Time.deltaTime;
		float distance = Vector3.Distance(pos, next);
		// Moves straight toward the next waypoint by at most one step. At 60 fps that is about 10
		// units a frame; when closer than a step, it snaps to the waypoint.
		if (distance > step) {
			pos.x += (next.x - pos.x) * step / distance;
			pos.y += (next.y - pos.y) * step / distance;
			transform.localPosition = pos;
			return;
		}
		transform.localPosition = next;
		// Updated at each waypoint, so a new target chosen mid-route is planned from the last
		// point reached.
		_nowPoint = _moveWay[0].GetComponent<RouteObj>();
		_moveWay.RemoveAt(0);
		// Arrival fires only at the final waypoint.
		if (_moveWay.Count == 0) {
			Arrival(_nowPoint);
		}
	}

	/// <summary>
	/// 地点まで歩く。isWarpなら瞬時に置く。
	/// </summary>
	public void MoveTargetTownRoute(RouteObj target, bool isWarp) {
		if (target == null) {
			return;
		}
		RouteObj start = _nowPoint;
		// With no known current point there is nothing to route from, so the character is placed
		// directly.
		if (isWarp || start == null) {
			Warp(target);
			return;
		}
		// Choosing the current point while idle triggers arrival without asking RouteManager for a
		// route.
		if (target == start && _moveWay.Count == 0) {
			Arrival(target);
			return;
		}
		_targetPoint = target;
		// Replaces any running route; the character heads from where it stands toward the new
		// first waypoint.
		_moveWay = RouteManager.GetInstance().SetUpWayAndReturn(target, start);
	}

	/// <summary>
	/// 地図をタッチした時(RouteManagerから)。近くの地点へ歩く。
	/// </summary>
	public void TouchMove(Vector3 screenPoint) {
		if (_eventStop || !_movementOk || UI_HOME.main == null || !UI_HOME.main.gameObject.activeSelf) {
			return;
		}
		if (UIManager.getInstance().is_UI_OpenToOutside(UIEnum.UI_TYPE.UI_HOME) || DialogManager.GetInstance().IsOpenDialog()) {
			return;
		}
		Vector3 point = CameraManager.getInstance().GetComponent<Camera>().ScreenToWorldPoint(screenPoint);
		RouteObj target = RouteManager.GetInstance().getNearWayObj(point);
		// Tapping the current target again is ignored. After arrival the target is null, so the
		// same point can be tapped again.
		if (target != null && target != _targetPoint) {
			MoveTargetTownRoute(target, false);
		}
	}

	void Warp(RouteObj target) {
		_moveWay.Clear();
		_nowPoint = target;
		_targetPoint = target;
		transform.localPosition = target.transform.localPosition;
	}

	/// <summary>
	/// 着いた地点の画面を開く。出口なら街とダンジョンを切り替える。
	/// </summary>
	void Arrival(RouteObj point) {
		// Cleared so the same point can be chosen again.
		_targetPoint = null;
		// While movement is locked, reaching a point does nothing.
		if (!_movementOk) {
			return;
		}
		if (point.displayType != UI_HOME.ACTION_KIND_MAPROUTE.NONE) {
			UI_HOME.main.ActionMapRoutePoint(point.displayType);
		} else if (point.name == RouteManager.TownRouteNames.PointDungeonExit.ToString() || (RouteManager.GetInstance().isDungeon && point.name == RouteManager.TownRouteNames.WayDungeonExit.ToString())) {
			// Movement stays locked until SwitchingMovementRestriction(true) is called, so taps
			// during the map switch are ignored.
			SwitchingMovementRestriction(false);
			StartCoroutine(_mapMove.ChangeMapMove(RouteManager.GetInstance().isDungeon));
		}
	}

	/// <summary>
	/// ストーリー中は地図を止める
	/// </summary>
	public void OnEventStop() {
		// Blocks taps both here and in RouteManager, and pauses the town icon updates.
		_eventStop = true;
		RouteManager.GetInstance().SetInputStop(true);
		_townIconDisp.StopUpdateDisp();
	}

	public void OffEventStop() {
		_eventStop = false;
		RouteManager.GetInstance().SetInputStop(false);
		_townIconDisp.StartUpdateDisp();
	}

	/// <summary>
	/// 街に戻して、First_Point_Typeの場所に置く
	/// </summary>
	public void SettingFirstMap() {
		_mapMove.TownObjOn();
		// Resets the camera to the origin.
		CameraManager.getInstance().setCameraPoint(new Vector3(0, 0, 0));
		// AZITO places the character at PointCamp; TOWN places it at PointFirst.
		RouteManager.TownRouteNames point = First_Point_Type == FIRST_POINT_TYPE.AZITO ? RouteManager.TownRouteNames.PointCamp : RouteManager.TownRouteNames.PointFirst;
		Warp(RouteManager.GetInstance().GetRouteObj(point.ToString()));
	}

	/// <summary>
	/// trueで移動できる
	/// </summary>
	public void SwitchingMovementRestriction(bool flag) {
		_movementOk = flag;
	}
}
