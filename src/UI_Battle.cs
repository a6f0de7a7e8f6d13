/*
 * Drives the battle HUD: a digit-sprite counter, the main battle screen and a pair of life bars.
 * UI_Battle creates one UI_BattleLifeBar for the player and one for the enemy in OnStart. It then
 * routes each life, damage and visibility call to one of them by an isPlayer flag. OpenMove resets
 * both bars, the stage title and the touch prompt. Move runs per frame, draining the damage gauges
 * first and then, unless the game is stopped, advancing the skill icons and the touch prompt.
 */
using com.norriria.gameworks;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows a long as a row of pooled digit sprites, one clone of numOriginal per decimal place.
/// </summary>
public class number : MonoBehaviour {

	[SerializeField]
	UISprite numOriginal;
	/// <summary>
	/// Pool built once in Awake; index 0 holds the ones digit, index 1 the tens, and so on.
	/// </summary>
	private List<UISprite> numList;
	public const int MAX_NUMS = 20;

	/// <summary>
	/// Last value drawn; it starts at -1 so the setNumber(0) call in Awake is not skipped as
	/// unchanged.
	/// </summary>
	long oldNum = -1;

	void Awake() {
		numList = new List<UISprite>();
		numOriginal.gameObject.SetActive(false);
		int num = 1;
		// Each clone starts hidden, centred and unscaled under this object, and its name records
		// the place value of its slot (1, 10, 100, ...).
		for (int count = 0; count < MAX_NUMS; count++) {
			UISprite obj = Instantiate(numOriginal);
			obj.gameObject.SetActive(false);
			obj.transform.parent = this.transform;
			obj.transform.localPosition = new Vector3(0f, 0f, 0f);
			obj.transform.localScale = new Vector3(1f, 1f, 1f);
			numList.Add(obj);
			obj.name = "" + num;
			num *= 10;
		}
		setNumber(0);
	}

	public bool setNumber(long num) {
		// Returns false without touching any sprite when the value is unchanged, so callers can
		// call it every frame.
		if (num == oldNum) return false;
		oldNum = num;
		int max = 0;
		long nowVal = num;
		// Hide every digit first so a shorter number leaves no stale digits from a longer one.
		for (int count = 0; count < numList.Count; count++) {
			numList[count].gameObject.SetActive(false);
		}
		// Peels digits off the low end: for 305 the loop writes num_5, num_0 and num_3 into slots
		// 0 to 2 and stops once the remaining value is below 10; zero draws a single num_0.
		for (int count = 0; count < numList.Count; count++) {
			long val = nowVal % 10;
			max++;
			bool isEnd = false;
			if (nowVal >= 10) {
				nowVal = nowVal / 10;
			} else {
				isEnd = true;
			}
			numList[count].spriteName = "num_" + val;
			numList[count].gameObject.SetActive(true);
			if (isEnd) {
				break;
			}
		}
		// Places slot i at x = -25*i, so the number grows leftwards from the ones digit: 305 puts
		// 5 at 0, 0 at -25 and 3 at -50.
		for (int count = 0; count < max; count++) {
			Vector3 pos = numList[count].transform.localPosition;
			pos.x = -count * 25;
			numList[count].transform.localPosition = pos;
		}
		return true;
	}

}

public class UI_Battle : UIBase {
	/// <summary>
	/// Set in OnStart; other code reaches the live battle screen through it.
	/// </summary>
	public static UI_Battle main;

	//それぞれのボタン該当時の背景
	[SerializeField] GameObject underObjects;
	//速度変更ボタン
	[SerializeField] ViewLabels speedButton;
	//オートボタン
	[SerializeField] ViewLabels autoButton;

	//UI用
	[SerializeField] UILabel StageNameLabel;

	//画面タッチスタート用
	[SerializeField] GameObject touchStartObj;

	//早戦成功ボーナス用
	[SerializeField] GameObject fastBonusObj;

	[SerializeField] ViewLabels PlayerLifeViews;
	[SerializeField] ViewLabels EnemyLifeViews;

	UI_Battle_CharaStatus uI_Battle_CharaStatusClass;

	[SerializeField] ViewLabels originalPlayerSpecialSkill;
	[SerializeField] Transform playerBase;

	//UI
	[SerializeField] GameObject UnderPointObject;
	[SerializeField] List<UILabel> uiMsgs;

	/// <summary>
	/// Player and enemy bars; each public life method below picks one by its isPlayer flag.
	/// </summary>
	private UI_BattleLifeBar _UI_BattleLifeBar;
	private UI_BattleLifeBar _UI_BattleLifeBarEnemy;

	BattleManager battleManager;
	DialogBase _escapeDialog;

	/// <summary>
	/// Seconds left before the tap-to-start prompt may appear; TouchInit resets it to one second.
	/// </summary>
	float touchWaitTimer = 1f;

	public override void OnStart(UIManager manager) {
		base.OnStart(manager);

		uiMsgs[0].text = MsgMaster.GetMsgList("BattleUI4");
		uiMsgs[1].text = MsgMaster.GetMsgList("BattleUI5");

		uI_Battle_CharaStatusClass = new UI_Battle_CharaStatus(this, originalPlayerSpecialSkill, playerBase);

		_UI_BattleLifeBar = new UI_BattleLifeBar(PlayerLifeViews, true);
		_UI_BattleLifeBarEnemy = new UI_BattleLifeBar(EnemyLifeViews, false);

		type = UIEnum.UI_TYPE.UI_BATTLE;
		main = this;
		// Builds one skill panel per party slot; updateDataChara and the skill setters index into
		// these panels, so they must run after this call.
		uI_Battle_CharaStatusClass.CreatePlayerData();
		// Clearing first keeps a repeated OnStart from stacking a second handler on the button.
		speedButton.buttons[0].onClick.Clear();
		speedButton.buttons[0].onClick.Add(new EventDelegate(() => {
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
			if (GameManager.getInstance().IsBattleScene()) {
				// Game speed is stored as 0 or 1; a press flips it, applies it to the battle time
				// scale and redraws the button.
				int val = SaveLoad.MySystemData.GetGameSpeed();
				if (val == 0) {
					SaveLoad.MySystemData.SetGameSpeed(1);
				} else {
					SaveLoad.MySystemData.SetGameSpeed(0);
				}
				Library.UpdateBattleTimeSpeed();
				SettingSpeedButton();
			}
		}));

		autoButton.buttons[0].onClick.Clear();
		autoButton.buttons[0].onClick.Add(new EventDelegate(() => {
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
			if (GameManager.getInstance().IsBattleScene()) {
				// Auto is read as a bool but written as 0 or 1; the button is then redrawn from
				// the saved value.
				if (SaveLoad.MySystemData.GetGameAuto()) {
					SaveLoad.MySystemData.SetGameAuto(0);
				} else {
					SaveLoad.MySystemData.SetGameAuto(1);
				}
				SettingAutoButton();
			}
		}));
		SettingAutoButton();
		notEscapeKeyCloseUI = true;
	}


	protected override void OnEscapeKey() {
		base.OnEscapeKey();
		EscapeOpen();
	}

	/// <summary>
	/// Freezes time with scale 0 and closes any earlier escape dialog before opening a new yes/no
	/// one. Yes leaves the stage via InitMaterialAndGoHome; closing the dialog restores the saved
	/// battle speed.
	/// </summary>
	public void EscapeOpen() {
		if (!GameManager.getInstance().IsBattleScene()) return;

		Library.timeScaleChange(0);
		CloseBattleDialog();
		_escapeDialog = DialogManager.GetInstance().createDialog(this.gameObject, MsgMaster.GetMsgList("BattleEscape1"), MsgMaster.GetMsgList("BattleEscape2"), DialogBase.DIALOG_TYPE.YES_NO, DialogBase.SCREEN_SIZE.S);
		_escapeDialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);
		_escapeDialog.OnYes = () => {
			stageOut();
		};
		_escapeDialog.OnClose = () => {
			Library.UpdateBattleTimeSpeed();
		};
	}

	/// <summary>
	/// When the app resumes during a battle, play is paused behind the escape dialog; nothing is
	/// done on the pause itself.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus) {

		} else {
			if (GameManager.getInstance() != null && GameManager.getInstance().IsBattleScene()) {
				EscapeOpen();
			}

		}
	}

	private void SettingSpeedButton() {
		//speed_button_off
		//speed_button_on
		UISprite button = speedButton.GetComponent<UISprite>();
		UILabel label = speedButton.labels[0];
		// Speed 1 shows the on sprite and a label built from the auto-battle speed value; speed 0
		// hides the label.
		if (SaveLoad.MySystemData.GetGameSpeed() == 1) {
			button.spriteName = "speed_button_on";
			label.gameObject.SetActive(true);
			label.text = Library.GetAutoBattleGameSpeed() + MsgMaster.GetMsgList("BattleUI1");
		} else {
			button.spriteName = "speed_button_off";
			label.gameObject.SetActive(false);
		}
	}

	private void SettingAutoButton() {
		UISprite button = autoButton.GetComponent<UISprite>();
		if (SaveLoad.MySystemData.GetGameAuto()) {
			button.spriteName = "auto_button_on";
			autoButton.labels[0].text = MsgMaster.GetMsgList("BattleUI2");
		} else {
			button.spriteName = "auto_button_off";
			autoButton.labels[0].text = MsgMaster.GetMsgList("BattleUI3");
		}
	}

	private void stageOut() {
		GameManager.getInstance().InitMaterialAndGoHome();
	}

	public void setBattleManager(BattleManager battleMgr) {
		this.battleManager = battleMgr;
	}

	/// <summary>
	/// Empty party slots are skipped, so their panels stay as they were.
	/// </summary>
	public void updateDataChara() {
		for (int count = 0; count < SaveLoad.PARTY_CHAR; count++) {
			CharaBase chara = PlayerManager.GetInstance().GetPlayer(count);
			if (chara == null) continue;
			uI_Battle_CharaStatusClass.SetPlayerIcon(count, chara.skillFixingStatus.charaIcon);
		}
	}

	/// <summary>
	/// Runs when the screen opens: clears both damage gauges, redraws the title and speed button
	/// and restarts the touch prompt delay.
	/// </summary>
	public override void OpenMove() {
		base.OpenMove();
		_UI_BattleLifeBar.Init();
		_UI_BattleLifeBarEnemy.Init();
		UpdateTopMsg();
		TouchInit();
		SettingSpeedButton();
	}

	public void TouchInit() {
		touchWaitTimer = 1f;
		touchStartObj.gameObject.SetActive(false);
		fastBonusObj.gameObject.SetActive(false);
	}

	//ボタンの背景のオンオフ
	public void ChangeUnderButtonOnOff(bool flag) {
		underObjects.gameObject.SetActive(flag);
	}

	public override void Move() {
		base.Move();
		// Damage gauges keep draining even while the game is stopped, because this call comes
		// before the stop check.
		UpdateLifeBar();

		if (GameManager.getInstance().isGameStop()) {
			return;
		}

		uI_Battle_CharaStatusClass.UpdateMove();

		// Once the delay has passed, a visible prompt is hidden by a tap or when auto battle is
		// on.
		if (touchWaitTimer <= 0) {
			if (touchStartObj.gameObject.activeSelf) {
				//その後押したら消す
				if (Library.IsTouchDown() || SaveLoad.MySystemData.GetGameAuto()) {
					touchStartObj.gameObject.SetActive(false);
				}
			}
		} else {
			touchWaitTimer -= Time.deltaTime;
			// The prompt can only be shown on the frame the delay runs out; if the battle timer
			// has already started then, it is not shown at all.
			if (touchWaitTimer <= 0) {

				// Until the timer starts (the first tap), the touch prompt is shown.
				if (GameManager.getInstance().GetBattleManager().GetBattleTimer().IsStartTimer()) {
				} else {
					touchStartObj.gameObject.SetActive(true);
				}
			}
		}
	}

	public void UpdateTopMsg() {
		StageDataBase stageData = StageDataBaseManager.getInstance().getNowSelStage();
		int nowLevel = GameManager.getInstance().stageDataSaveLoad.GetNowStageLevel();
		int stageLv = GameManager.getInstance().stageDataSaveLoad.GetNowStageLevelToStageTypeVal();
		//ステージ名にレベル追加

		string battlePowerColor = "[ffffff]";
		// Compares the stage's required power with the party's: for a party power of 1000, a
		// requirement of 1000 or more is red, 500 to 999 yellow and below 500 white; the half uses
		// integer division.
		long stageLvMaxNum = StageCalculate.CalcStageBattlePower(stageLv, stageData);
		long myTotalPower = SaveLoad.CalculationBattlePoint();

		//必要ステータスが自分のステータス以上の時赤表示にする
		//その次に自分のステータスの半分以上の時は黄色表示にする
		if (stageLvMaxNum >= myTotalPower) {
			battlePowerColor = "[ff0000]";
		} else if (stageLvMaxNum >= (myTotalPower / 2)) {
			battlePowerColor = "[ffff00]";
		}


		// The colour tag wraps only the power number, and [-] ends it.
		StageNameLabel.text = stageData.GetName() + " Lv" + nowLevel + " " + MsgMaster.GetMsgList("battlePower") + battlePowerColor + stageLvMaxNum + "[-]";
	}

	public override void Close() {
		base.Close();
		// The escape dialog is closed along with the screen.
		CloseBattleDialog();
		com.norriria.gameworks.SingletonMono<GameAdManager>.Instance.ShowBanner();
	}

	/// <summary>
	/// Closes the dialog last opened by EscapeOpen, if there is one.
	/// </summary>
	public void CloseBattleDialog() {
		if (_escapeDialog != null) {
			_escapeDialog.close();
		}
	}

	public void FastBonusDisp(bool disp) {
		fastBonusObj.gameObject.SetActive(disp);
	}

	public void SetTimeDamageDisplay(bool isPlayer) {
		if (isPlayer) {
			_UI_BattleLifeBar.SetDamageDisplay();
		} else {
			_UI_BattleLifeBarEnemy.SetDamageDisplay();
		}

	}


	/// <summary>
	/// timer is the life value to draw; enemyNum switches the enemy bar to a head-count label and
	/// is ignored for the player.
	/// </summary>
	public void UpdateLifePoint(float timer, bool isPlayer, bool enemyNum = false) {
		if (isPlayer) {
			_UI_BattleLifeBar.UpdateLife(timer, false);
		} else {
			_UI_BattleLifeBarEnemy.UpdateLife(timer, enemyNum);
		}

	}

	public void OnOffLifeBar(bool isPlayer, bool on) {
		if (isPlayer) {
			_UI_BattleLifeBar.OnOffLifeBar(on);
		} else {
			_UI_BattleLifeBarEnemy.OnOffLifeBar(on);
		}
	}

	/// <summary>
	/// Shows the chosen bar before storing its maximum, name and icon.
	/// </summary>
	public void SettingMaxLife(float max, string text, string iconText, bool isPlayer) {
		OnOffLifeBar(isPlayer, true);
		if (isPlayer) {
			_UI_BattleLifeBar.SettingLifeData(max, text, iconText);
		} else {
			_UI_BattleLifeBarEnemy.SettingLifeData(max, text, iconText);
		}
	}

	public Vector3 GetLifeBarCharaIconPoint() {
		return _UI_BattleLifeBar.GetCharaIconPoint();
	}

	private void UpdateLifeBar() {
		_UI_BattleLifeBar.DamageGageTimerMove();
		_UI_BattleLifeBarEnemy.DamageGageTimerMove();
	}

	public Vector3 GetUnderPoint() {
		return UnderPointObject.transform.localPosition;
	}


}

/// <summary>
/// One life bar built from a ViewLabels holder: sprites 0 to 2 are the life fill, damage fill and
/// character icon, labels 0 and 1 are the HP and name text, and an optional label 2 holds the enemy
/// count text.
/// </summary>
public class UI_BattleLifeBar {

	//UI
	ViewLabels _lifeBarObjects;
	UISprite timeGageValObj;
	UISprite damageGageValObj;
	UISprite characterIcon;
	FlashIcon characterIcon_flashIcon;
	UILabel timeLabel;
	/// <summary>
	/// Stays null unless the holder has a third label; GageTimerMove with enemyNum true needs it.
	/// </summary>
	UILabel timeLabel2 = null;
	UILabel nameLabel;

	/// <summary>
	/// Life last passed to UpdateLife; SetDamageDisplay copies it into the damage gauge.
	/// </summary>
	float nowLife;
	float maxLife;
	float damageNowTimer;
	float nowScaleVal = 1.0f;
	/// <summary>
	/// Seconds the damage gauge stays frozen before draining. It keeps counting below zero, which
	/// is what lets the next hit restart the gauge.
	/// </summary>
	float _damageDisplayTimer;

	bool _isPlayer;

	public UI_BattleLifeBar(ViewLabels timerLabels, bool isPlayer) {
		_lifeBarObjects = timerLabels;
		_isPlayer = isPlayer;
		timeGageValObj = _lifeBarObjects.sprites[0];
		damageGageValObj = _lifeBarObjects.sprites[1];
		characterIcon = _lifeBarObjects.sprites[2];
		characterIcon_flashIcon = characterIcon.GetComponent<FlashIcon>();
		timeLabel = _lifeBarObjects.labels[0];
		nameLabel = _lifeBarObjects.labels[1];
		if (_lifeBarObjects.labels.Length >= 3) {
			timeLabel2 = _lifeBarObjects.labels[2];
		}
	}

	public void SettingLifeData(float max, string text, string icon) {
		maxLife = max;
		nameLabel.text = text;
		// An empty icon name keeps the current sprite.
		if (icon != string.Empty) {
			characterIcon.spriteName = icon;
		}
		// The player's icon starts without flashing; GageTimerMove turns flashing on at a quarter
		// of max life or less, and only this method turns it off again.
		if (_isPlayer) {
			characterIcon_flashIcon.isOffFlash = true;
		}
	}

	public void Init() {
		InitDamageDisplay();
	}

	public void UpdateLife(float second, bool num = false) {
		GageTimerMove(second, num);
	}

	public void SetDamageDisplay() {
		if (_isPlayer) {
			SoundManager.main.Play(SoundManager.SOUND_TYPE.damage);
			Flash flash = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.Flash) as Flash;
			flash.SetEffectPattern(1);
			flash.FlashSetting(Flash.FLASH_TYPE.Flash);
			ShackManager.getInstance().shake(15);
		}
		// Hits during the 1.5 second hold only replay the effects; the gauge snapshot is taken
		// only on the first hit after the hold has expired.
		if (_damageDisplayTimer <= 0) {
			_damageDisplayTimer = 1.5f;
			damageNowTimer = nowLife;
			damageGageValObj.fillAmount = (damageNowTimer / maxLife);
			damageGageValObj.gameObject.SetActive(true);
		}
	}

	private void InitDamageDisplay() {
		damageNowTimer = 0f;
		damageGageValObj.gameObject.SetActive(false);
	}

	private void GageTimerMove(float life, bool enemyNum) {
		nowLife = life;
		// Clamped only at 1, so life above the maximum still draws a full bar.
		nowScaleVal = (life / maxLife);
		if (nowScaleVal >= 1.0f) {
			nowScaleVal = 1.0f;
		}
		timeGageValObj.fillAmount = nowScaleVal;

		UILabel label = timeLabel;
		// Count mode swaps to the second label, which must exist.
		if (enemyNum) {
			label = timeLabel2;
			timeLabel2.gameObject.SetActive(true);
			timeLabel.gameObject.SetActive(false);
		} else {
			if (timeLabel2 != null) {
				timeLabel2.gameObject.SetActive(false);
			}
			timeLabel.gameObject.SetActive(true);
		}
		string val = string.Empty;
		if (enemyNum) {
			val = ((long)life) + "体";
		} else {
			string color = "[ffffff]";
			// For a max of 200, life of 50 or less is red and also starts the player's icon
			// flashing, life up to 100 is yellow, and anything above that is white.
			if (life <= maxLife / 4) {
				color = "[ff0000]";
				if (_isPlayer) {
					characterIcon_flashIcon.isOffFlash = false;
				}
			} else if (life <= maxLife / 2) {
				color = "[ffff00]";
			}
			// Life and max are truncated to whole numbers for display.
			val = "[ffffff]" + color + "HP" + ((long)life) + "/" + ((long)maxLife);
		}
		label.text = val;
	}

	/// <summary>
	/// Called every frame: after the hold runs out, the damage fill drops by half a unit per
	/// second, so a full gauge empties in two seconds and is hidden at zero.
	/// </summary>
	public void DamageGageTimerMove() {
		_damageDisplayTimer -= Time.deltaTime;
		if (_damageDisplayTimer <= 0) {
			float time = damageGageValObj.fillAmount;
			time -= Time.deltaTime / 2f;
			damageGageValObj.fillAmount = time;
			if (time <= 0) {
				InitDamageDisplay();
			}
		}
	}

	public Vector3 GetCharaIconPoint() {
		return characterIcon.transform.localPosition;
	}

	public void OnOffLifeBar(bool flag) {
		_lifeBarObjects.gameObject.SetActive(flag);
	}

}
