/*
 * Moves the saved story progress along a fixed chain of story windows and one party selection,
 * saving each step through SaveLoad. Every home entry runs HomeIn, which opens the window that
 * matches the saved step. Boss steps open only once that boss's save_stage_levelMemory entry
 * reaches 2. Closing a story window runs StoryWindowClose, which moves progress one step forward.
 * Closing the party select sets PARTY_SETTING_NEXT and opens another story window, and closing
 * that one returns home with the rewards.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StoryManager {
	GameManager _gameManager;
	private const int FIRST_BOSS_ID = 200;
	/// <summary>
	/// Set in OpenStoryPartySelect and cleared in StoryPartySelectClose, so it is non-null only
	/// while the story party select is open.
	/// </summary>
	private UI_PARTY_SELECT _storyPartySelectUI;
/// <summary>
/// These subscriptions make HomeIn run on every home entry for the life of this object.
/// </summary>
public StoryManager(GameManager gameManager) {
		this._gameManager = gameManager;
		this._gameManager.OnHomeIn += HomeIn;
		this._gameManager.VictoryManagerBase.OnBattleVictory += BattleVictory;
		UIManager.getInstance().OnOpen += UI_OpenTiming;
}

	public void StoryBattleSetting() {
        BossManager.getInstance().OnBossStart += this.OnBossStart;
	}

	void HomeIn() {
		int pro = SaveLoad.GetStoryProgress();
		// A progress below 1 counts as a fresh save: it is stored as OPENING_END and read back so
		// the switch sees the stored value.
		if (pro < 1) {
			SaveLoad.SetStoryProgress(SaveStoryTool.STORY_PROGRESS.OPENING_END);
			pro = SaveLoad.GetStoryProgress();
		}
		// Help values 4 to 7 become 9; if progress is also at least 5, the write of 11 below
		// replaces it, and each write is saved at once.
		if(SaveLoad.GetTutorialHelp() == 4 || SaveLoad.GetTutorialHelp() == 5 || SaveLoad.GetTutorialHelp() == 6||SaveLoad.GetTutorialHelp() == 7) {
			SaveLoad.SetTutorialFirstHelp(9);
			SaveLoad.SaveAll();
		}
		if (pro>=5) {
			SaveLoad.SetTutorialFirstHelp(11);
			SaveLoad.SaveAll();
		}
		UI_HOME.main.HelpCommentManagerBaseHome.UpdateTutorial();
		// A value with no case here, such as ALL_BOSS_END, leaves home as it is.
		SaveStoryTool.STORY_PROGRESS progress = (SaveStoryTool.STORY_PROGRESS)pro;
		switch (progress) {
			case SaveStoryTool.STORY_PROGRESS.OPENING_END:
			case SaveStoryTool.STORY_PROGRESS.PARTY_SETTING_NEXT:
				// The opening story opens 1 second after home is closed and map events stop; at
				// PARTY_SETTING_NEXT the window opens the same way, and its close then finishes
				// that step.
				PlayerManagerMap.GetInstance().OnEventStop();
				UIManager.getInstance().UI_Close(UIEnum.UI_TYPE.UI_HOME);
				this._gameManager.StartCoroutine(StartEvent(1));
				break;
			case SaveStoryTool.STORY_PROGRESS.FIRST_PARTY_SETTING:
				_gameManager.StartCoroutine(OpenStoryPartySelect(1));
				break;
			case SaveStoryTool.STORY_PROGRESS.SLIME_KING_END_CHECK:
				// A boss story plays only when that entry is at least 2; otherwise nothing happens
				// until a later home entry.
				if (SaveLoad.MySystemData.save_stage_levelMemory[FIRST_BOSS_ID] >= 2) {
					this._gameManager.StartCoroutine(StartEvent(0));
				}
				break;
			case SaveStoryTool.STORY_PROGRESS.GOLEM_END_CHECK:
				if (SaveLoad.MySystemData.save_stage_levelMemory[201] >= 2) {
					this._gameManager.StartCoroutine(StartEvent(0));
				}
				break;
			case SaveStoryTool.STORY_PROGRESS.KUZIRA_END_CHECK:
				if (SaveLoad.MySystemData.save_stage_levelMemory[202] >= 2) {
					this._gameManager.StartCoroutine(StartEvent(0));
				}
				break;
			case SaveStoryTool.STORY_PROGRESS.MUKURO_END_CHECK:
				if (SaveLoad.MySystemData.save_stage_levelMemory[203] >= 2) {
					this._gameManager.StartCoroutine(StartEvent(0));
				}
				break;
			case SaveStoryTool.STORY_PROGRESS.MAOU_END_CHECK:
				if (SaveLoad.MySystemData.save_stage_levelMemory[204] >= 2) {
				// If index 205 is also at least 2, progress jumps to DRAGON_END_CHECK first, so
				// closing this story moves straight to ALL_BOSS_END.
				if(SaveLoad.MySystemData.save_stage_levelMemory[205] >= 2){
						SaveLoad.SetStoryProgress(SaveStoryTool.STORY_PROGRESS.DRAGON_END_CHECK);
						SaveLoad.SaveAll();
					}
					this._gameManager.StartCoroutine(StartEvent(0));
				}
				break;
			case SaveStoryTool.STORY_PROGRESS.DRAGON_END_CHECK:
				if (SaveLoad.MySystemData.save_stage_levelMemory[205] >= 2) {
					this._gameManager.StartCoroutine(StartEvent(0));
				}
				break;

		}
	}

	void BattleVictory(StageDataBase stage) {
	}

	void StoryWindowClose() {
		int pro = SaveLoad.GetStoryProgress();
		SaveStoryTool.STORY_PROGRESS progress = (SaveStoryTool.STORY_PROGRESS)pro;
		switch (progress) {
			case SaveStoryTool.STORY_PROGRESS.OPENING_END:
				// Saved by the SaveAll at the end, so a restart at FIRST_PARTY_SETTING reopens
				// party selection from HomeIn.
				SaveLoad.SetStoryProgress(SaveStoryTool.STORY_PROGRESS.FIRST_PARTY_SETTING);
				//パーティ設定
				_gameManager.StartCoroutine(OpenStoryPartySelect(0));
				break;
			case SaveStoryTool.STORY_PROGRESS.PARTY_SETTING_NEXT:
				SaveLoad.SetStoryProgress(SaveStoryTool.STORY_PROGRESS.SLIME_KING_END_CHECK);
				UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_HOME);
				PlayerManagerMap.GetInstance().SettingFirstMap();
				PlayerManagerMap.GetInstance().OffEventStop();
                UI_HOME.main.HelpCommentManagerBaseHome.UpdateTutorial();
                // Each reward is added to save data and paired with a createItem call of the same
                // type and amount: 90 cristal, 30000 gold.
                SaveLoad.MaterialData.AddCristal(90);
                ItemManager.getInstance().createItem(Vector3.zero,90,ItemMove.ITEM_TYPE.CRISTAL,false);
                SaveLoad.MaterialData.addGold(30000);
                ItemManager.getInstance().createItem(Vector3.zero,30000,ItemMove.ITEM_TYPE.GOLD,false);
				MsgDataManager msg = GameManager.getInstance().GetMsgDataManager();
                DialogManager.GetInstance().createDialog(null, msg.GetMsgList("Tutorial1"), msg.GetMsgList("Tutorial2"), DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.M);

                 break;
			case SaveStoryTool.STORY_PROGRESS.SLIME_KING_END_CHECK:
				SaveLoad.SetStoryProgress(SaveStoryTool.STORY_PROGRESS.GOLEM_END_CHECK);
				SaveLoad.SetTutorialFirstHelp(11);
				break;
			case SaveStoryTool.STORY_PROGRESS.GOLEM_END_CHECK:
				SaveLoad.SetStoryProgress(SaveStoryTool.STORY_PROGRESS.KUZIRA_END_CHECK);
				break;
			case SaveStoryTool.STORY_PROGRESS.KUZIRA_END_CHECK:
				SaveLoad.SetStoryProgress(SaveStoryTool.STORY_PROGRESS.MUKURO_END_CHECK);
				break;
			case SaveStoryTool.STORY_PROGRESS.MUKURO_END_CHECK:
				SaveLoad.SetStoryProgress(SaveStoryTool.STORY_PROGRESS.MAOU_END_CHECK);
				break;
			case SaveStoryTool.STORY_PROGRESS.MAOU_END_CHECK:
				SaveLoad.SetStoryProgress(SaveStoryTool.STORY_PROGRESS.DRAGON_END_CHECK);
				break;
			case SaveStoryTool.STORY_PROGRESS.DRAGON_END_CHECK:
				SaveLoad.SetStoryProgress(SaveStoryTool.STORY_PROGRESS.ALL_BOSS_END);
				break;
			case SaveStoryTool.STORY_PROGRESS.ALL_BOSS_END:
				break;

		}
		// One save covers every branch; ALL_BOSS_END leaves progress unchanged.
		SaveLoad.SaveAll();
	}

	void StoryPartySelectClose() {
		// The handler is detached and the reference dropped before progress advances.
		_storyPartySelectUI.OnClose -= StoryPartySelectClose;
		_storyPartySelectUI = null;
		SaveLoad.SetStoryProgress(SaveStoryTool.STORY_PROGRESS.PARTY_SETTING_NEXT);
		SaveLoad.SaveAll();
		_gameManager.StartCoroutine(StartEvent(0));
	}

	#region UI操作
	void UI_OpenTiming(UIEnum.UI_TYPE type, UIBase uiObj) {
	}
	#endregion

	void OnBossStart() {
	}

	/// <summary>
	/// Removing StoryWindowClose before adding it keeps a single subscription if the same UI object
	/// comes back.
	/// </summary>
	IEnumerator StartEvent(float timer) {
		yield return new WaitForSeconds(timer);
		var storyUI = UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_STORY);
		storyUI.OnClose -= StoryWindowClose;
		storyUI.OnClose += StoryWindowClose;
	}

	IEnumerator OpenStoryPartySelect(float timer) {
		yield return new WaitForSeconds(timer);
		UIManager.getInstance().UI_Close(UIEnum.UI_TYPE.UI_HOME);
		_storyPartySelectUI = UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_PARTY_SELECT).GetComponent<UI_PARTY_SELECT>();
		_storyPartySelectUI.StoryPartySelect();
		// Closing this UI is what moves FIRST_PARTY_SETTING on to PARTY_SETTING_NEXT.
		_storyPartySelectUI.OnClose -= StoryPartySelectClose;
		_storyPartySelectUI.OnClose += StoryPartySelectClose;
	}

	/// <summary>
	/// Each route helper asks RouteManager for a story route and then reopens home; this one also
	/// resumes map events first.
	/// </summary>
	void YadoGoStory() {
		PlayerManagerMap.GetInstance().OffEventStop();
		RouteManager.GetInstance().StoryYadoGo();//ルート
		UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_HOME);
	}

	void BattleGo() {
		RouteManager.GetInstance().StoryBattleGo();//ルート
		UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_HOME);
	}
	void BossGo() {
		RouteManager.GetInstance().StoryBossBattleGo();//ルート
		UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_HOME);
	}
	void TutorialEnd() {
		RouteManager.GetInstance().TutorialEnd();//ルート
		UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_HOME);
	}
}
