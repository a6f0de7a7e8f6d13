/*
 * Builds a horizontal row of character icon buttons inside a scroll view and refreshes them from
 * saved data. The constructor clones one icon per slot and routes clicks to CharaButtonPush with
 * the icon's index. Subclasses override CharaButtonPush, SettingActionMark and SettingStatusText.
 * UpdateCharaWindow blanks every icon and then fills one per owned character id. SortPartyMember
 * moves the icons so the party slots come first.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerSelectUIBase {
	protected GameObject charaWindow; //キャラ更新
	protected List<ViewLabels> charaButtonIconList; //キャラボタンアイコンリスト
	//キャラボタンアイコン
	protected const int OBJ_ACTION = 0; //キャラ行動回数がある場合の位置

	protected const int LABEL_NAME = 0;
	protected const int LABEL_INDEX = 1;
	protected const int LABEL_LEVEL = 2;
	protected const int LABEL_SKILL_LEARNING = 3;
	protected const int SPRITE_BUTTON = 0;
	protected const int SPRITE_CHARA = 1;
	protected const int SPRITE_SELECT = 2;

	UIScrollView scrollBase;

	/// <summary>
	/// Horizontal spacing between icons: icon i sits at x = -220 + i * 220, so icons 0, 1 and 2 are
	/// at -220, 0 and 220.
	/// </summary>
	const int INTERVAL_ICON_SIZE = 220;

	public PlayerSelectUIBase(GameObject window) {
		ViewLabels viewOriginal = window.transform.Find("Scroll View/CharaIconButton").GetComponent<ViewLabels>();
		charaWindow = window;
		charaWindow.transform.localPosition = new Vector3(0, -15, 0);
		scrollBase = window.transform.Find("Scroll View").GetComponent<UIScrollView>();
		scrollBase.ResetPosition();
		charaButtonIconList = new List<ViewLabels>();

		// Creates PARTY_CHAR_MAX + 1 icons, one for each index from 0 to PARTY_CHAR_MAX.
		for (int i = 0; i <= SaveLoad.PARTY_CHAR_MAX; i++) {
			ViewLabels view = GameObject.Instantiate(viewOriginal);
			view.transform.parent = scrollBase.transform;
			view.transform.localPosition = new Vector3(-INTERVAL_ICON_SIZE + i * INTERVAL_ICON_SIZE, 0);
			// The click handler parses this name back into the index it passes to CharaButtonPush.
			view.name = "" + i;
			charaButtonIconList.Add(view);
			UIButton button = charaButtonIconList[i].buttons[0];
			button.name = "" + i;
			button.enabled = true;
			button.onClick.Clear();
			button.onClick.Add(new EventDelegate(() => {
				int charaIndex = int.Parse(button.name);
				CharaButtonPush(charaIndex);
			}));
		}
		// The template is destroyed once the clones exist, so it never shows as an extra icon.
		GameObject.Destroy(viewOriginal.gameObject);
		UpdateCharaWindow();
	}

	public virtual void OnWindow() {
		charaWindow.gameObject.SetActive(true);
	}

	public virtual void OffWindow() {
		charaWindow.gameObject.SetActive(false);
		SelectErase();
	}

	protected virtual void CharaButtonPush(int charaIndex) {
		SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
	}

	/// <summary>
	/// Places the party's icons first in party order, then the rest in ascending order. For
	/// example, with four icons and three party slots holding 2, 0 and empty (100), slot 0 gets
	/// icon 2 and slot 1 gets icon 0. Slot 2 gets the lowest unplaced icon, 1, and slot 3 gets icon
	/// 3.
	/// </summary>
	protected void SortPartyMember() {
		// tmpPartyList[i] is i while icon i is unplaced and -1 once it has been placed.
		int[] tmpPartyList = new int[SaveLoad.PARTY_CHAR_MAX + 1];
		for (int i = 0; i <= SaveLoad.PARTY_CHAR_MAX; i++) {
			tmpPartyList[i] = i;
		}

		for (int charaIndex = 0; charaIndex <= SaveLoad.PARTY_CHAR_MAX; ++charaIndex) {
			ViewLabels view = null;
			int id = 0;
			// An empty slot (100) is filled like the slots after the party.
			if (charaIndex < SaveLoad.PARTY_CHAR && SaveLoad.Get_Party_List(charaIndex) != 100) {
				id = SaveLoad.Get_Party_List(charaIndex);
				// Marks this id as used so the fill loop skips it.
				tmpPartyList[id] = -1;
			} else {
				for (int i = 0; i <= SaveLoad.PARTY_CHAR_MAX; i++) {
					if (tmpPartyList[i] != -1) {
						id = tmpPartyList[i];
						tmpPartyList[i] = -1;
						break;
					}
				}
			}
			view = charaButtonIconList[id];
			// Only positions change; the icon list keeps its order.
			view.transform.localPosition = new Vector3(-INTERVAL_ICON_SIZE + charaIndex * INTERVAL_ICON_SIZE, 0);

		}
		scrollBase.ResetPosition();
	}
	//キャラ性能など表示を更新する処理
	protected void UpdateCharaWindow() {
		// Every icon is blanked and disabled first. Icon k then gets the k-th id from the saved
		// list, so icons past the list's end stay closed.
		List<int> charaIdList = SaveLoad.get_player_Id_List();

		SelectErase();

		//全てのボタン不許可
		foreach (ViewLabels button in charaButtonIconList) {
			button.objs[OBJ_ACTION].gameObject.SetActive(false);
			button.labels[LABEL_NAME].text = string.Empty;
			button.labels[LABEL_INDEX].text = string.Empty;
			button.labels[LABEL_LEVEL].text = string.Empty;
			button.labels[LABEL_SKILL_LEARNING].text = string.Empty;
			button.sprites[SPRITE_CHARA].spriteName = "close";
			button.buttons[SPRITE_BUTTON].enabled = false;
		}

		for (int charaIndex = 0; charaIndex < charaIdList.Count; ++charaIndex) {
			SkillFixingBase fixingData = SkillStatusFixingManager.getInstance().getSkillData((SkillStatusFixingManager.CHARA_KIND)charaIdList[charaIndex]);
			charaButtonIconList[charaIndex].objs[OBJ_ACTION].gameObject.SetActive(false);
			charaButtonIconList[charaIndex].labels[LABEL_NAME].text = fixingData.player_name;
			charaButtonIconList[charaIndex].labels[LABEL_INDEX].text = string.Empty;
			charaButtonIconList[charaIndex].labels[LABEL_LEVEL].text = SettingStatusText(charaIdList[charaIndex]);
			charaButtonIconList[charaIndex].sprites[SPRITE_CHARA].spriteName = fixingData.charaIcon;
			UIButton charaButton = charaButtonIconList[charaIndex].buttons[SPRITE_BUTTON];
			charaButton.enabled = true;
			//trueの場合アクション表示
			SettingActionMark(charaIndex);
		}
	}

	protected virtual void SettingActionMark(int index) {

	}

	//画面下部にレベルなどを設定
	protected virtual string SettingStatusText(int charaId) {
		return "Lv" + GameManager.getInstance().charaStatusSaveData.Get_player_Levels(charaId);
	}

	protected void SkillLearning(int index, string msg) {
		// The label is reset to its origin and slid up to local y 65 over 0.3 seconds, so each
		// call replays the animation.
		GameObject skillLearningLabelBase = charaButtonIconList[index].labels[LABEL_SKILL_LEARNING].gameObject;
		skillLearningLabelBase.transform.localPosition = new Vector3(0, 0);
		iTween.MoveTo(skillLearningLabelBase, iTween.Hash("y", 65, "time", 0.3f, "islocal", true));
		charaButtonIconList[index].labels[LABEL_SKILL_LEARNING].text = msg;
	}

	/// <summary>
	/// Hides the selection marker on every icon; called on refresh and when the window is turned
	/// off.
	/// </summary>
	void SelectErase() {
		foreach(ViewLabels charaButton in charaButtonIconList) {
			charaButton.sprites[SPRITE_SELECT].gameObject.SetActive(false);
		}
	}
}
