/*
 * Free gacha screen, and the base for the crystal gacha. OnStart wires up the commentary
 * character, buttons and labels; Move drives the free-draw timer each frame; GoRun performs the
 * draws. GoRun rolls a treasure kind for each draw through overridable hooks, queues the drops,
 * charges through DelMaterial, saves, and starts the drop animation. RunEffectEnd then opens the
 * result screen after a delay that scales with the draw count. Subclasses change cost, odds,
 * dialogue and post-result behaviour by overriding the virtual hooks.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_PrivateHome : UIBase {

    [SerializeField]
    private UIButton CloseButton;

    [SerializeField]
    protected UIButton RunButton;

	[SerializeField]
	private UILabel TimeLabel;

	/// <summary>最大ドロップ数</summary>
	public const int MAX_DROP = 10;

	[SerializeField]
	private tk2dSpriteAnimator originalTreasure;

	[SerializeField]
	private GameObject treasureEffectWindow;

	[SerializeField]
	private GameObject notTouchWindow;

	[SerializeField]
	private List<tk2dSpriteAnimationClip> animationClip;

	[SerializeField]
	private GameObject TutorialObject;

	private PrivateHomeDropEffect privateHomeDropEffect;

	protected CommentaryWindow commentaryWindow;

	/// <summary> ドロップ数 </summary>
	protected int GachaNum;

	/// <summary> リザルトがクローズしたかどうか </summary>
	private bool isResultClose = false;

	/// <summary> チュートリアル状態かどうか </summary>
	private bool isTutorial = false;

    [SerializeField]
    protected List<UILabel> msgs;
	
	public override void OnStart(UIManager manager) {
		base.OnStart(manager);
		this.notTouchWindow.gameObject.SetActive(false);
		this.privateHomeDropEffect = new PrivateHomeDropEffect (this.originalTreasure,  this.treasureEffectWindow);
		this.UpdateTutorial ();
		// 会話ウィンドウ生成
		commentaryWindow = manager.CreateCommentaryWindow(this.gameObject);
		var titleName = this.TitleName();
		commentaryWindow.SettingCommentary(titleName, this.FirstMsg());
		// The touch and timer handlers pick one random index for both arrays, so RandomTitle must
		// return at least as many entries as RandomMsg. Here each array has 10 entries; the
		// crystal overrides have 8.
		var randomText = this.RandomMsg();
		var randomTitle = this.RandomTitle();
		commentaryWindow.OnTouchEvent += () => {
			var num = Random.Range(0, randomText.Length);
			commentaryWindow.SettingCommentary(randomTitle[num], randomText[num]);
		};

		// 指定秒数立った時処理
		commentaryWindow.OnTimeEvent += () => {
			var num = Random.Range(0, randomText.Length);
			commentaryWindow.SettingCommentary(randomTitle[num], randomText[num]);
		};

		this.SettingCharaAnime();

        type = UIEnum.UI_TYPE.UI_PRIVATE_HOME;
        this.CloseButton.onClick.Clear();
        this.CloseButton.onClick.Add(new EventDelegate(() => {
            this.Close();
        }));

        this.RunButton.onClick.Clear();
        this.RunButton.onClick.Add(new EventDelegate(() => {
			SoundManager.main.Play(SoundManager.SOUND_TYPE.button5, false, 1, 0.8f);
			// Runs as many draws as GetMaxGachaNum allows: the free count here, or the affordable
			// crystal count in the crystal subclass.
			this.GoRun(this.GetMaxGachaNum());
        }));

        if (this.msgs != null && this.msgs.Count >= 2) {
            this.msgs[0].text = this.MsgMaster.GetMsgList("FreeGachaUI3");
            this.msgs[1].text = this.MsgMaster.GetMsgList("Gacha");
        }
	}

    /// <summary>
    /// 閉じるときの処理
    /// </summary>
    public override void Close() {
        base.Close();
        // Closing either gacha screen returns to the gacha selection screen.
        UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_TOP_GACHA_SEL);
    }

	/// <summary> キャラアニメーションセット（子クラスで任意に実装） </summary>
	protected virtual void SettingCharaAnime() {
		this.commentaryWindow.SettingCharaAnime("Home_Gacha1");
	}

	/// <summary> タイトル名（子クラスで任意に実装） </summary>
	protected virtual string TitleName() {
		return this.MsgMaster.GetMsgList("FreeGachaTitle");
	}

	/// <summary> 入室時（子クラスで任意に実装） </summary>
	protected virtual string FirstMsg()
	{
		return this.MsgMaster.GetMsgList("FreeGachaFirst");
	}

	/// <summary> ランダムセリフ（子クラスで任意に実装） </summary>
	protected virtual string[] RandomMsg() {
		string[] msg = {
			this.MsgMaster.GetMsgList("FreeGachaMsg1"),
			this.MsgMaster.GetMsgList("FreeGachaMsg2"),
			this.MsgMaster.GetMsgList("FreeGachaMsg3"),
			this.MsgMaster.GetMsgList("FreeGachaMsg4"),
			this.MsgMaster.GetMsgList("FreeGachaMsg5"),
			this.MsgMaster.GetMsgList("FreeGachaMsg6"),
			this.MsgMaster.GetMsgList("FreeGachaMsg7"),
			this.MsgMaster.GetMsgList("FreeGachaMsg8"),
			this.MsgMaster.GetMsgList("FreeGachaMsg9"),
			this.MsgMaster.GetMsgList("FreeGachaMsg10")
		};
		return msg;
	}

	/// <summary> ランダムタイトル（子クラスで任意に実装） </summary>
	protected virtual string[] RandomTitle() {
		string[] title = {
			this.MsgMaster.GetMsgList("FreeGachaTitle1"),
			this.MsgMaster.GetMsgList("FreeGachaTitle2"),
			this.MsgMaster.GetMsgList("FreeGachaTitle3"),
			this.MsgMaster.GetMsgList("FreeGachaTitle4"),
			this.MsgMaster.GetMsgList("FreeGachaTitle5"),
			this.MsgMaster.GetMsgList("FreeGachaTitle6"),
			this.MsgMaster.GetMsgList("FreeGachaTitle7"),
			this.MsgMaster.GetMsgList("FreeGachaTitle8"),
			this.MsgMaster.GetMsgList("FreeGachaTitle9"),
			this.MsgMaster.GetMsgList("FreeGachaTitle10")
		};
		return title;
	}

    #region Move
    /// <summary>
    /// 動いてるときの処理
    /// </summary>
    public override void Move() {
        base.Move();
		// The free count is refreshed every frame before it is checked, so the button is enabled
		// as soon as a draw becomes available.
		SaveLoad.GachaData.UpdateFreeGachaNUM();
        if (SaveLoad.GachaData.IsFreeGachaOk()) {
			this.TimeLabel.text = "[0033ff]" + SaveLoad.GachaData.GetFreeGachaNum() + MsgMaster.GetMsgList("FreeGachaUI1");
			this.RunButton.enabled = true;
			this.RunButton.GetComponent<UISprite>().color = new Color(1f, 1f, 1f);
		}else {
			var timeSpan = SaveLoad.getRestTimeSpan(12);
			var hour = 1 - timeSpan.Hours - 1;
			// Minutes and seconds are 59 minus the span's components, padded to two digits: a span
			// of 5 minutes 3 seconds shows 54:56.
			var se = 59 - timeSpan.Seconds;
			var mi = 59 - timeSpan.Minutes;
			var minuteText = mi.ToString().PadLeft(2, '0');
			var secondText = se.ToString().PadLeft(2, '0');
            this.TimeLabel.text = "[ff0000]" + MsgMaster.GetMsgList("FreeGachaUI2") + " " + hour + ":" + minuteText + ":" + secondText;
			this.RunButton.enabled = false;
            this.RunButton.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
		}
    }
    #endregion

	/// <summary> ガチャを引く処理 </summary>
	protected virtual void GoRun(int numRandom) {
		MakeSpecialItemParameterWindow.MemoryBeforeItemData ();
		var list = uiManager.GetHomeManager().HomeDropMasterData.GetPrivateHomeDrop();
		var kinds = new List<int>();
		UIManager.getInstance().ClearItemResultData();
		// Each draw rolls its own kind and queues that kind's random and fixed treasure lists. The
		// kinds are kept in draw order and handed to the drop animation.
		for (var i = 0; i < numRandom; i++) {
			var kind = this.RandomTreasureKind();
			TreasureBoxManager.GetInstance().SettingGiveDropTreasure(list[kind].TreasureDataList, list[kind].fixednessTreasureDataList);
			kinds.Add(kind);
		}
		// Charging happens after the drops are queued and before SaveAll, so the save holds both
		// the cost and the tutorial value set below.
		this.DelMaterial();
		// The first draw made while GetTutorialHelp returns 0 marks the tutorial as active, so
		// RunEffectEnd shows the tutorial dialog after the result.
		if (SaveLoad.GetTutorialHelp () == 0) {
			this.isTutorial = true;
			SaveLoad.SetTutorialFirstHelp (1);
		}
		SaveLoad.SaveAll();
		StartCoroutine(this.privateHomeDropEffect.PlayAnimation(kinds, GetBaseEffectYPoint()));
		// The touch-blocking window stays up until RunEffectEnd, which is scheduled 0.8 s plus 0.3
		// s per draw: 10 draws wait 3.8 s.
		this.notTouchWindow.gameObject.SetActive(true);
		this.Invoke("RunEffectEnd", 0.8f + (numRandom * 0.3f));
		this.GachaNum = numRandom;
		// Escape cannot close the screen until the result screen closes and clears this flag.
		this.notEscapeKeyCloseUI = true;
	}

	/// <summary> ガチャ時のマテリアル消費時処理 </summary>
	protected virtual void DelMaterial() {
		SaveLoad.GachaData.ResetFreeGachaNum();
	}

	/// <summary> 最大ガチャ回数 </summary>
	protected virtual int GetMaxGachaNum() {
		return SaveLoad.GachaData.GetFreeGachaNum();
	}

	/// <summary> 宝箱の種類 </summary>
	protected virtual int RandomTreasureKind() {
		// Int Random.Range gives 0 to 99 and the tests are inclusive, so kinds 0, 1, 2 and 3 come
		// out at 61, 25, 13 and 1 percent.
		var per = Random.Range(0, 100);
		var kind = 0;
		if (per <= 60) {
			kind = 0;
		}
		else if (per <= 85) {
			kind = 1;
		}
		else if (per <= 98){
			kind = 2;
		}else{
			kind = 3;
		}
		return kind;
	}

	protected virtual float GetBaseEffectYPoint() {
		return 80f;
	}

	/// <summary> ドロップ終了 </summary>
	private void RunEffectEnd() {
		this.commentaryWindow.OnOffCommentObject (false);
		this.notTouchWindow.gameObject.SetActive(false);
		var resultUI = UIManager.getInstance ().UI_Open (UIEnum.UI_TYPE.UI_ITEM_RESULT_GACHA);
		this.isResultClose = false;
		resultUI.OnClose += () => {
			this.notEscapeKeyCloseUI = false;
			this.commentaryWindow.OnOffCommentObject (true);
			if (this.isResultClose == false) {
				this.ResultCloseAction();
				this.isResultClose = true;
			}
			// チュートリアルの場合は最後に表示する
			if (this.isTutorial) {
				var dialog = DialogManager.GetInstance ().createDialog (null, MsgMaster.GetMsgList ("Tutorial3"), MsgMaster.GetMsgList ("Tutorial4"), DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
				// Time scale is set to 0 while the tutorial dialog is open and restored to 1 when
				// it closes, after which UpdateTutorial re-evaluates the overlay and the Close
				// button.
				Library.timeScaleChange (0);
				dialog.OnClose += () => {
					Library.timeScaleChange (1f);
					this.UpdateTutorial ();
				};
			}
		};
	}

	/// <summary>
	/// リザルト閉じた時に処理する内容
	/// </summary>
	protected virtual void ResultCloseAction () {		
	}

	/// <summary> チュートリアル有無更新 </summary>
	private void UpdateTutorial() {

		// Screens with no tutorial object skip this entirely and leave isTutorial and CloseButton
		// as they were.
		if (this.TutorialObject == null) {
			return;
		}

		var storyProgress = SaveLoad.GetStoryProgress ();

		this.TutorialObject.gameObject.SetActive (false);
		this.CloseButton.enabled = true;
		this.isTutorial = false;

		// The tutorial overlay shows only at story progress 4 while GetTutorialHelp returns 0, and
		// Close stays disabled for as long as it shows.
		if (storyProgress == 4 && SaveLoad.GetTutorialHelp () == 0) {
			this.TutorialObject.gameObject.SetActive (true);
			this.isTutorial = true;
			this.CloseButton.enabled = false;
		}
	
	}
}
