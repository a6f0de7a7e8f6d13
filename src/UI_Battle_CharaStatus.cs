/*
 * Builds and updates one skill panel per party slot in the battle HUD, each with a column of skill
 * cooldown icons. CreatePlayerData clones the template panel per slot, wires its skill button to
 * reserve the special skill and creates a UI_Battle_SkillDelayViewer for the slot. SetPlayerIcon
 * then shows a panel, and UpdateMove refreshes every viewer each frame. SetPlayerSpecial slides a
 * panel up and lights its button when the special gauge is full, and slides it back down when it
 * is not, using per-slot arrays indexed by party slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_Battle_CharaStatus {
	/// <summary>
	/// Set by the constructor to the most recently built instance.
	/// </summary>
	public static UI_Battle_CharaStatus main;

	private UI_Battle uI_Battle;
	private ViewLabels originalPlayerSpecialSkill;
	private Transform playerBase;

	/// <summary>
	/// Indexed by party slot, like every array below; all of them are sized in CreatePlayerData.
	/// </summary>
	private ViewLabels[] playerStatusList;

	/// <summary>
	/// SkillSpOk marks slots that have a special skill; skillSpIndex is the skill reserved when the
	/// button is pressed.
	/// </summary>
	private bool[] SkillSpOk;
	private int[] skillSpIndex;

	/// <summary>
	/// True while the slot's special is ready; it gates the button and lets SetPlayerSpecial
	/// animate only on changes.
	/// </summary>
	private bool[] _special_SkillUseOk;

	private long[] scores;

	//ラベル
	private const int SKILL_LABEL = 0;
	private const int SCORE_LABEL = 1;

	//スプライト
	private const int SPRITE_CHARA_ICON = 0;
	private const int SPRITE_SP = 1;

	//オブジェクト
	private const int SKILL_DELAY_OBJ = 0;
	private const int SKILL_ICON_ORIGINAL_OBJ = 1;
	private const int SKILL_FLASH = 2; //スキル発動可能時に点滅

	//座標
	private const float SKILL_OK_POINT_Y = 30f;
	private const float SKILL_NOT_POINT_Y = -140f;
	private const float SKILL_FIRST_POINT_Y = -345f;

	private List<UI_Battle_SkillDelayViewer> skillViewerList;

	public UI_Battle_CharaStatus(UI_Battle ui_battle, ViewLabels originalSpecialSkill, Transform playBase) {
		this.uI_Battle = ui_battle;
		this.originalPlayerSpecialSkill = originalSpecialSkill;
		this.playerBase = playBase;
		main = this;
		skillViewerList = new List<UI_Battle_SkillDelayViewer>();
	}

	public void UpdateMove() {
		foreach (var skill in skillViewerList) {
			skill.IconMove();
		}
	}

	public void CreatePlayerData() {
		playerStatusList = new ViewLabels[SaveLoad.PARTY_CHAR];
		SkillSpOk = new bool[SaveLoad.PARTY_CHAR];
		skillSpIndex = new int[SaveLoad.PARTY_CHAR];
		_special_SkillUseOk = new bool[SaveLoad.PARTY_CHAR];
		scores = new long[SaveLoad.PARTY_CHAR];
		for (int i = 0; i < SaveLoad.PARTY_CHAR; i++) {
			// Only slots 0 to 2 get an x offset (-253, 0, 253); a further slot would keep the
			// template's position.
			playerStatusList[i] = UnityEngine.Object.Instantiate<ViewLabels>(originalPlayerSpecialSkill);
			playerStatusList[i].transform.parent = playerBase;
			if (i == 0) {
				playerStatusList[i].transform.localPosition = new Vector3(-253, SKILL_FIRST_POINT_Y, 0);
			} else if (i == 1) {
				playerStatusList[i].transform.localPosition = new Vector3(0, SKILL_FIRST_POINT_Y, 0);
			} else if (i == 2) {
				playerStatusList[i].transform.localPosition = new Vector3(253, SKILL_FIRST_POINT_Y, 0);
			}
			playerStatusList[i].transform.localScale = new Vector3(1, 1, 1);
			playerStatusList[i].gameObject.SetActive(false);
			var skillButton = playerStatusList[i].buttons[SKILL_LABEL];
			// The slot index travels in the button's name and is parsed back on click.
			skillButton.name = i.ToString();
			skillButton.onClick.Clear();
			skillButton.onClick.Add(new EventDelegate(() => {
				var charaIndex = int.Parse(skillButton.name);
				// A ready special is queued through StackSkillReservation with the slot's chosen
				// skill, and the confirm sound plays only if the reservation succeeds; a press
				// while not ready plays the buzzer.
				if (_special_SkillUseOk[charaIndex]) {
					if (PlayerManager.GetInstance().StackSkillReservation(charaIndex, skillSpIndex[charaIndex])) {
						SoundManager.main.Play(SoundManager.SOUND_TYPE.Speed);
					}
				} else {
					SoundManager.main.Play(SoundManager.SOUND_TYPE.Buzzer);
				}
			}));

			playerStatusList[i].labels[SCORE_LABEL].text = "0";
			//技遅延ビューワー追加
			skillViewerList.Add(new UI_Battle_SkillDelayViewer(i, playerStatusList[i].objs[SKILL_DELAY_OBJ], playerStatusList[i].objs[SKILL_ICON_ORIGINAL_OBJ].GetComponent<ViewLabels>()));
			//フラッシュ一先ず全キャラオフ 使用量に必要なスペシャルメーターに到達したオンにする
			playerStatusList[i].objs[SKILL_FLASH].gameObject.SetActive(false);

			//移動
			iTween.Stop(playerStatusList[i].gameObject);
			// Each panel eases from its start height to the resting height over one second.
			iTween.MoveTo(playerStatusList[i].gameObject, iTween.Hash("y", SKILL_NOT_POINT_Y, "time", 1f, "easeType", iTween.EaseType.easeOutBack, "islocal", true));
		}

		// The template is hidden after cloning, so only the clones show.
		this.originalPlayerSpecialSkill.gameObject.SetActive(false);

	}

	public void SetPlayerIcon(int index, string charaIcon) {
		playerStatusList[index].gameObject.SetActive(true);
		playerStatusList[index].sprites[SPRITE_CHARA_ICON].spriteName = charaIcon;
		skillViewerList[index].IconInit();
	}

	public void SetPlayerSpecial(int index, float nowSp) {
		// nowSp runs from 0 to 100, so 50 gives a half-filled gauge; only negative values are
		// clamped.
		float amount = nowSp / 100;
		if (amount <= 0) amount = 0f;
		ViewLabels labels = playerStatusList[index];
		labels.sprites[SPRITE_SP].fillAmount = amount;
		CharaBase chara = PlayerManager.GetInstance().GetPlayer(index);
		// Ready needs both a full gauge and the character allowing skill 5. The slide and flash
		// start only on the change from not ready, so calling this every frame does not restart
		// the tween, while the label colour is reapplied on every call.
		if (nowSp >= 100 && chara.status.SkillSelectOk(5)) {
			if (!_special_SkillUseOk[index]) {
				//ここにスライドインと音
				iTween.Stop(labels.gameObject);
				iTween.MoveTo(labels.gameObject, iTween.Hash("y", SKILL_OK_POINT_Y, "time", 0.4f, "easeType", iTween.EaseType.linear, "islocal", true));
				FlashIcon flashIcon = labels.sprites[SPRITE_SP].GetComponent<FlashIcon>();
				flashIcon.isOffFlash = false;
				labels.objs[SKILL_FLASH].gameObject.SetActive(true);
			}
			_special_SkillUseOk[index] = true;
			OnSkillButton(index);
		} else {
			// Leaving the ready state slides the panel back down in 0.4 seconds and stops the
			// flashing.
			if (_special_SkillUseOk[index]) {
				//ここにスライドアウト短く
				iTween.Stop(labels.gameObject);
				iTween.MoveTo(labels.gameObject, iTween.Hash("y", SKILL_NOT_POINT_Y, "time", 0.4f, "easeType", iTween.EaseType.linear, "islocal", true));
				FlashIcon flashIcon = labels.sprites[SPRITE_SP].GetComponent<FlashIcon>();
				flashIcon.isOffFlash = true;
				labels.objs[SKILL_FLASH].gameObject.SetActive(false);
			}
			_special_SkillUseOk[index] = false;
			OffSkillButton(index);
		}
	}

	public void SetPlayerSkill(int index, int skillIndex, int CharaIndex) {
		SkillSpOk[index] = true;
		skillSpIndex[index] = skillIndex;

		var skillFixing = PlayerManager.GetInstance().GetPlayer(index).skillFixingStatus;
		// Restores what SettingNotUseSpecialSkill blanked.
		playerStatusList[index].labels[SKILL_LABEL].text = skillFixing.getSkillName(skillIndex);
		playerStatusList[index].sprites[SPRITE_SP].gameObject.transform.localScale = new Vector3(1, 1, 1);
	}

	public void SettingNotUseSpecialSkill(int index) {
		SkillSpOk[index] = false;
		playerStatusList[index].labels[SKILL_LABEL].text = "----";
		// X scale 0 collapses the special gauge; SetPlayerSkill sets it back to 1.
		playerStatusList[index].sprites[SPRITE_SP].gameObject.transform.localScale = new Vector3(0, 1, 1);
		OffSkillButton(index);
	}

	private void OnSkillButton(int index) {
		playerStatusList[index].buttons[SKILL_LABEL].GetComponent<UISprite>().color = new Color(1, 1, 1);
		// Ready shows a white button with a red label; OffSkillButton only dims the label to
		// half-transparent black and leaves the button colour as it is.
		playerStatusList[index].labels[SKILL_LABEL].color = new Color(1, 0, 0);
	}

	private void OffSkillButton(int index) {
		playerStatusList[index].labels[SKILL_LABEL].color = new Color(0, 0, 0, 0.5f);
	}

	/// <summary>
	/// Scores accumulate per slot until ScoreInit zeroes them along with their labels.
	/// </summary>
	public void AddScore(int index, long score) {
		scores[index] += score;
		playerStatusList[index].labels[SCORE_LABEL].text = scores[index].ToString();
	}

	public void ScoreInit() {
		for (int count = 0; count < scores.Length; count++) {
			scores[count] = 0;
			playerStatusList[count].labels[SCORE_LABEL].text = "0";
		}
	}

}

/// <summary>
/// Shows cooldown progress for skills 1 to 4 of one party slot as four stacked icons, each filled
/// from 0 to 1.
/// </summary>
public class UI_Battle_SkillDelayViewer {
	const int MAX_SKILL = 4;
	const int SKILL_SPRITE_MAIN = 0;
	private int charaIndex;
	/// <summary>
	/// Looked up by slot in the constructor and again in IconInit; when it is null, IconInit and
	/// IconMove do nothing.
	/// </summary>
	private CharaBase _charaBase;
	private List<ViewLabels> skillIcons;

	//配列の0はステータス用の為 1を指定 3技を保持している
	const int SkillStartIndex = 1;

	public UI_Battle_SkillDelayViewer(int index, GameObject skillDelayBase, ViewLabels skillIcon) {
		charaIndex = index;
		_charaBase = PlayerManager.GetInstance().GetPlayer(charaIndex);
		skillIcons = new List<ViewLabels>();
		for (int count = 0; count < MAX_SKILL; count++) {
			skillIcons.Add(UnityEngine.Object.Instantiate<ViewLabels>(skillIcon));
			skillIcons[count].transform.parent = skillDelayBase.transform;
			skillIcons[count].transform.localScale = new Vector3(1f, 1f, 1f);
			Vector3 pos = Vector3.zero;
			pos.x = 0;
			// Icons stack downwards 26 units apart, at y = -13, -39, -65 and -91.
			pos.y = (-13) - count * 26;
			skillIcons[count].transform.localPosition = pos;
		}
		// The template is hidden so only the four clones show.
		skillIcon.gameObject.SetActive(false);
	}

	public void IconInit() {
		// The party may have changed since the HUD was built.
		_charaBase = PlayerManager.GetInstance().GetPlayer(charaIndex);
		if (_charaBase == null) return;
		for (int count = 0; count < MAX_SKILL; count++) {
			int baseIndex = SkillStartIndex + count;
			// Skills at level 0 hide their icon, and IconMove skips them too.
			if (_charaBase.getSkillLevel(baseIndex) == 0) {
				skillIcons[count].sprites[SKILL_SPRITE_MAIN].gameObject.SetActive(false);
			} else {
				skillIcons[count].sprites[SKILL_SPRITE_MAIN].gameObject.SetActive(true);
			}

		}
	}

	public void IconMove() {
		float rate = UnityEngine.Random.Range(1.2F, 2F);
		if (_charaBase == null) return;
		SkillFixingBase fix = _charaBase.skillFixingStatus;
		for (int count = 0; count < MAX_SKILL; count++) {
			int baseIndex = SkillStartIndex + count;
			if (_charaBase.getSkillLevel(baseIndex) == 0) continue;
			float nowDelay = _charaBase.status.SkillDelay[SkillStartIndex + count];
			if (nowDelay > 0) {//ディレイ追加
				float f = fix.getSkillFixingDelay(SkillStartIndex + count);
				// Fill is the share of the delay already elapsed: a fixed delay of 4 with 1
				// remaining gives 0.75.
				skillIcons[count].sprites[SKILL_SPRITE_MAIN].fillAmount = 1f - (nowDelay / f);
			} else {
				// With no delay left, the icon is full only when the skill can be selected;
				// otherwise it is empty.
				if (!_charaBase.status.SkillSelectOk(baseIndex)) {
					skillIcons[count].sprites[SKILL_SPRITE_MAIN].fillAmount = 0;
				} else {
					skillIcons[count].sprites[SKILL_SPRITE_MAIN].fillAmount = 1f;
				}
			}
		}
	}
}
