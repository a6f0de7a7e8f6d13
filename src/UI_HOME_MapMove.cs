/*
 * Switches the home map between the town and stage objects, moving the player and camera to the
 * matching entry route. ChangeMapMove is a coroutine that the caller must run on a MonoBehaviour,
 * since this class cannot start one itself. TownObjOn and StageObjOn also set
 * RouteManager.isDungeon, so route logic knows which map is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_HOME_MapMove
{
    GameObject townObj;
    GameObject stageObj;
	private UI_HOME uI_HOME;

	public UI_HOME_MapMove(UI_HOME uI_Home, GameObject townOBJ, GameObject stageOBJ)
	{
        uI_HOME = uI_Home;
        townObj = townOBJ;
        stageObj = stageOBJ;
	}

	/// <summary>
	/// The dungeon argument is the side being left: true sends the player to WayTutorial with the
	/// camera at x 0 and ends in the town. Both maps stay hidden through two half-second waits.
	/// Player movement is switched back only after those waits.
	/// </summary>
	public IEnumerator ChangeMapMove(bool dungeon)
    {
        townObj.gameObject.SetActive(false);
        stageObj.gameObject.SetActive(false);
        if (dungeon == true)
        {
            var townRoute = RouteManager.GetInstance().GetRouteObj(RouteManager.TownRouteNames.WayTutorial.ToString());
            PlayerManagerMap.GetInstance().MoveTargetTownRoute(townRoute, false);
            CameraManager.getInstance().moveCamera(new Vector3(0, 0, 0));
        }
        else
        {
            var dungeonRoute = RouteManager.GetInstance().GetRouteObj(RouteManager.TownRouteNames.WayDungeonExit.ToString());
            PlayerManagerMap.GetInstance().MoveTargetTownRoute(dungeonRoute, false);
            CameraManager.getInstance().moveCamera(new Vector3(765, 0, 0));
        }

        PlayerManager.GetInstance().DisplayCharacter(true);
        yield return new WaitForSeconds(0.5f);

        PlayerManager.GetInstance().DisplayCharacter(true);
        yield return new WaitForSeconds(0.5f);
        PlayerManagerMap.GetInstance().SwitchingMovementRestriction(true);

        if (dungeon == true)
        {
            TownObjOn();
        }
        else
        {
            StageObjOn();
        }
    }

    public void TownObjOn()
    {
        RouteManager.GetInstance().isDungeon = false;
        townObj.gameObject.SetActive(true);
        stageObj.gameObject.SetActive(false);
    }

    public void StageObjOn()
    {
        RouteManager.GetInstance().isDungeon = true;
        townObj.gameObject.SetActive(false);
        stageObj.gameObject.SetActive(true);
    }
}
