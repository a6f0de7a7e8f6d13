/*
 * Holds the waypoints of the town and dungeon map and turns touches into movement on them. Start
 * gathers the RouteObj children into MovePoint and publishes this instance through GetInstance.
 * Update forwards touches to the map player unless input is stopped or a delay is still running.
 * getNearWayObj finds the closest usable waypoint, and SetUpWayAndReturn builds a path between two
 * points from each point's WayOKPoint links. The story and tutorial methods switch the quest, shop
 * and tutorial points on or off.
 */
using System.Collections.Generic;
using UnityEngine;

public class RouteManager : MonoBehaviour {

	//Namesに移動可能なオブジェクト名を入れる

	public enum TownRouteNames{
		None,
		PointTitle,
		PointFirst,
		WayCenter1,
		WayCenter2,
		PointShop,
		PointCamp,
		PointRank,
		WayShop,
		PointQuest,
		PointDungeonExit,
		PointTutorial,
		WayDungeonExit,
		WayTutorial
	}

	private List<RouteObj> MovePoint;


	private static RouteManager main;
	private float inputStopTimer;
	private bool inputStop;

	//ダンジョン内
	public bool isDungeon = false;

	// Use this for initialization
	void Start () {
		main = this;

		MovePoint = new List<RouteObj> ();

		// GetComponentsInChildren without its include-inactive flag skips children that are
		// inactive at this moment, so such points never enter MovePoint and none of the methods
		// below can find them.
		RouteObj[] list = GetComponentsInChildren<RouteObj> ();

		foreach (RouteObj obj in list) {
			MovePoint.Add (obj);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Counts down the input delay, then hands a touch to the map player.
		if (inputStop) {
			// inputStop takes priority over the timer, which stays frozen until the flag is
			// cleared.
			return;
		}

		if (inputStopTimer > 0) {
			inputStopTimer -= Time.deltaTime;
			return;
		}

		if (Library.IsTouch ()) {
			PlayerManagerMap.GetInstance().TouchMove(Library.GetTouchPoint());
		} else {
			return;
		}
				
	}

	public void SetInputStopTimer(float timer){
		inputStopTimer = timer;
	}
	public void SetInputStop(bool flag){
		inputStop = flag;
	}

	//現在地から一番近い移動できる地点を見つける
	public RouteObj getNearWayObj(Vector3 point){

		float distance = 100000;
		RouteObj minDisObj = null;

		foreach(RouteObj obj in MovePoint){
			
			//非アクティヴなら処理しない
			if(!obj.gameObject.activeSelf){
				continue;
			}


			//ダン移動している場合
			if(isDungeon){
				
				// Local x 400 splits the map: dungeon points lie to its right and town points to
				// its left, and a point at exactly 400 is skipped in both modes.
				if (obj.transform.localPosition.x <= 400) {
					continue;
				}
				
			//街の場合
			}else{
				if (obj.transform.localPosition.x >= 400) {
					continue;
				}
			}
			
			//探す
			float dis = Vector2.Distance(obj.transform.localPosition,point);
			// Only points within 250 units are candidates, so null comes back when nothing active
			// on the current side is that close.
			if(dis <= 250 && dis < distance){
				distance = dis;
				minDisObj = obj;
			}
		}
		
		return minDisObj;
	}

	public static RouteManager GetInstance(){
		return main;
	}

	public RouteObj GetRouteObj(string name){

		for (int i = 0; i < MovePoint.Count; i++) {
			if (MovePoint[i].name == name) {
				return MovePoint[i];
			}
		}
		return null;	
	}

	//移動ルート作成(OKポイントを参考にして道を作る)
	//ゴールのポイントとスタートのポイントを指定する
	public List<GameObject> SetUpWayAndReturn(RouteObj targetPoint,RouteObj startPoint){

		List<GameObject> MoveWay = new List<GameObject> ();

		// The path is built backwards. Starting at the target, each step picks a neighbour of the
		// current point and inserts it at the front, so a finished list runs from start to target.
		RouteObj currentPoint = targetPoint;

		MoveWay.Add (targetPoint.gameObject);

		int count = 0;

		//ゴールから逆算して一番近いポイントを調べて作り上げていく
		while(true){
		
			float distance = 222220;

		    GameObject nearestPoint = null;

			//現在地点から移動可能な地点の最短を見つける
			for(int i = 0;i< currentPoint.WayOKPoint.Count; i++){

				//今いる場所は除外
				bool isExcluded = false;
				// Points already in the path are matched by name, so two points that share a name
				// count as the same point.
				foreach(GameObject obj in MoveWay){
					if(obj.name == currentPoint.WayOKPoint[i].name){
						isExcluded = true;
					}
				}

				//移動できない地点は除外
					if(currentPoint.WayOKPoint[i].GetComponent<RouteObj>().displayType != UI_HOME.ACTION_KIND_MAPROUTE.NONE
					&& startPoint.name != currentPoint.WayOKPoint[i].name){
					// A point whose display type is not NONE is entered only when it is the start
					// itself.
					isExcluded = true;
				}

				if(isExcluded){
					continue;
				}

				//探す
					float dis = Vector2.Distance(startPoint.transform.localPosition,currentPoint.WayOKPoint[i].transform.localPosition);
					// Among the remaining neighbours, the one closest to the start in a straight
					// line wins. The search never backtracks, so if no neighbour is left, the list
					// begins at the last point reached instead of at the start.
					if(distance > dis){
						distance = dis;
						nearestPoint = currentPoint.WayOKPoint[i].gameObject;
					}

			}

			//見つからなかったよ…
			if(nearestPoint == null){
				break;
			}

			MoveWay.Insert(0,nearestPoint);

			//スタートポイントならbreak
			if(nearestPoint.name == startPoint.name){
				break;
			}

			currentPoint = nearestPoint.GetComponent<RouteObj>();


			count ++;
			//無限ループ防止
			if(count >= 100){
				break;
			}


		}
			
		return MoveWay;

	}

	//ストーリーインが終わった時に呼ばれる
	//スポットを消して、アクティブにしていないといけない
	public void StoryYadoGo(){
		// List.Find returns null when no point has the name, so all three points must be in
		// MovePoint. StoryYadoGo hides all three, the two battle methods show only the quest
		// point, and TutorialEnd shows all three; hidden points are skipped by getNearWayObj.
		MovePoint.Find (x=> x.name == TownRouteNames.PointQuest.ToString()).gameObject.SetActive(false);
		MovePoint.Find (x=> x.name == TownRouteNames.PointShop.ToString()).gameObject.SetActive(false);
		MovePoint.Find (x=> x.name == TownRouteNames.PointTutorial.ToString()).gameObject.SetActive(false);
	}

	//ストーリーバトルが終わった時に呼ばれる
	//スポットを開放して、アクティブにしていないといけない
	public void StoryBattleGo(){
		MovePoint.Find (x=> x.name == TownRouteNames.PointQuest.ToString()).gameObject.SetActive(true);
		MovePoint.Find (x=> x.name == TownRouteNames.PointShop.ToString()).gameObject.SetActive(false);
		MovePoint.Find (x=> x.name == TownRouteNames.PointTutorial.ToString()).gameObject.SetActive(false);
	}

	//撤退が終わった時に呼ばれる
	//スポットを開放して、アクティブにしていないといけない
	public void StoryBossBattleGo(){
		MovePoint.Find (x=> x.name == TownRouteNames.PointQuest.ToString()).gameObject.SetActive(true);
		MovePoint.Find (x=> x.name == TownRouteNames.PointShop.ToString()).gameObject.SetActive(false);
		MovePoint.Find (x=> x.name == TownRouteNames.PointTutorial.ToString()).gameObject.SetActive(false);
	}

	//チュートリアルが終わった時に呼ばれる
	//スポットを開放して、アクティブにしていないといけない
	public void TutorialEnd(){
		MovePoint.Find (x=> x.name == TownRouteNames.PointQuest.ToString()).gameObject.SetActive(true);
		MovePoint.Find (x=> x.name == TownRouteNames.PointShop.ToString()).gameObject.SetActive(true);
		MovePoint.Find (x=> x.name == TownRouteNames.PointTutorial.ToString()).gameObject.SetActive(true);
	}
}
