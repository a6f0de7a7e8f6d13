/*
 * Runs the title screen. On first run TitleStartSetting sets the language, saves and reloads the
 * game scene; later runs open the title UI. Closing that UI moves the camera, may route the player
 * and starts the BGM. It also sets _scene to 1, after which UpdateTitle, polled by the caller,
 * invokes OnTitleEnd when its timer reaches 1 second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleManager {
    public System.Action OnTitleEnd; 

	UIBase titleUI;       //タイトルUI用
	UIBase language;
	int _oldLanguage;
	bool isSetting;
	int _scene;
    float _timer;

	public TitleManager() {
    }

	public void TitleStartSetting() {
		CameraManager.getInstance().setCameraPoint(new Vector3(0 - 845, 0, 0));
		// GetInt returns 0 for a missing key, so a fresh install takes the reset branch.
		if (PlayerPrefs.GetInt("bisfirst") != 1) {
			SaveLoad.MySystemData.SetLanguage(Language.CHINA_S);
			SaveLoad.SaveAll();
			ResetGame();
		} else {
			OpenTitle();
		}
	}

	void ResetGame() {
		SceneManager.LoadScene("game");
		PlayerPrefs.SetInt("bisfirst", 1);
	}

	void OpenTitle() {
		if (language != null) {
			language.OnClose -= OpenTitle;
			SaveLoad.MySystemData.SetFirstLanguage();
		}
		titleUI = UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_NEW_TITLE); //タイトルUI生成
		titleUI.OnClose += CloseTitle;
	}

	/// <summary>
	/// 状態の更新
	/// </summary>
	public void UpdateTitle() {
		switch (_scene) {
			case 0:
				break;
			case 1:
				_timer += Time.deltaTime;
				if (_timer >= 1) {
					OnTitleEnd();
				}
				break;
		}
	}

	void CloseTitle() {
		titleUI.OnClose -= CloseTitle;
		TitleEnd();
		_scene = 1;
		_timer = 0f;
	}

	void TitleEnd() {
		//タイトル終了
		CameraManager.getInstance().moveCamera(new Vector3(0, 0, 0));

		int pro = SaveLoad.GetStoryProgress();
		// From progress 2 on, the player is moved to the WayShop town route.
		if (pro >= 2) {
			RouteObj routeObj = RouteManager.GetInstance().GetRouteObj(RouteManager.TownRouteNames.WayShop.ToString());
			PlayerManagerMap.GetInstance().MoveTargetTownRoute(routeObj, false);
		}
		//BGM再生
		SoundBgm.main.playBgm(GameEnum.SOUND_TYPE_BGM.stageSelect, true);

		UIManager.getInstance().UI_Close(UIEnum.UI_TYPE.UI_NEW_TITLE);
	}
}
