/*
 * Crystal-paid gacha screen built on the free-gacha home. It reuses the base draw, animation and
 * result flow, and overrides the hooks for cost, draw count, treasure odds and dialogue. Each draw
 * costs 30 crystals. The run-all button is managed by UpdateButtonEnabled, and after a result
 * closes the screen may offer a review prompt once ten crystal draws have accumulated.
 */
using UnityEngine;

public class UI_CASTLE_GACHA : UI_PrivateHome {

	[SerializeField]
    private UIButton OneRunButton;

	[SerializeField]
    private UIButton DetailButton;

	[SerializeField]
	private UILabel RunOwnGachaCristalLabel;

	[SerializeField]
	private UILabel RunGachaNumLabel;

	[SerializeField]
	private UILabel RunGachaCristalLabel;

	/// <summary> 使用するクリスタル数 </summary>
	private int _useCristal = 0;

	public override void OnStart(UIManager manager) {
		// base.OnStart runs first, so the labels and type assigned below overwrite what the
		// free-gacha base set for msgs[0], msgs[1] and type.
		base.OnStart(manager);
		this.MsgMaster = GameManager.getInstance().GetMsgDataManager();
		this.msgs[0].text = this.MsgMaster.GetMsgList("Gacha1");
		this.msgs[1].text = this.MsgMaster.GetMsgList("Detail");
		this.msgs[2].text = this.MsgMaster.GetMsgList("Gacha") + "1" + this.MsgMaster.GetMsgList("Num");
		type = UIEnum.UI_TYPE.UI_CASTLE_GACHA;
        this.OneRunButton.onClick.Clear();
        this.OneRunButton.onClick.Add(new EventDelegate(() => {
			SoundManager.main.Play(SoundManager.SOUND_TYPE.button5, false, 1, 0.8f);
            this.GoRun(1);
        }));

		this.DetailButton.onClick.Clear();
        this.DetailButton.onClick.Add(new EventDelegate(() => {
			SoundManager.main.Play(SoundManager.SOUND_TYPE.button5, false, 1, 0.8f);
            DialogManager.GetInstance().createDialog(
				null,
				this.MsgMaster.GetMsgList("Gacha2"),
				"[ffff00]★6　"+this.MsgMaster.GetMsgList("Item")+"3%\n[ff0000]★5　"+this.MsgMaster.GetMsgList("Item")+"  7%\n[ff44ff]★4　"+this.MsgMaster.GetMsgList("Item")+" 15%\n[8888ff]★3　"+this.MsgMaster.GetMsgList("Item")+" 25%\n[44ff44]★2　"+this.MsgMaster.GetMsgList("Item")+" 50%",
				DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S
			);
        }));
        // ガチャに必要なクリスタル数
        this.RunOwnGachaCristalLabel.text = 30 + this.MsgMaster.GetMsgList("ItemNum");
	}

	/// <summary> キャラアニメーションセット（子クラスで任意に実装） </summary>
	protected override void SettingCharaAnime() {
		this.commentaryWindow.SettingCharaAnime("Home_Gacha2");
	}

	/// <summary> タイトル名（子クラスで任意に実装） </summary>
	protected override string TitleName() {
		return this.MsgMaster.GetMsgList("GachaTitle");
	}

	/// <summary> 入室時（子クラスで任意に実装） </summary>
	protected override string FirstMsg()
	{
		return this.MsgMaster.GetMsgList("GachaMsgFirst");
	}

	/// <summary> ランダムセリフ（子クラスで任意に実装） </summary>
	protected override string[] RandomMsg() {
		string[] msg = {
			this.MsgMaster.GetMsgList("GachaMsg1"),
			this.MsgMaster.GetMsgList("GachaMsg2"),
			this.MsgMaster.GetMsgList("GachaMsg3"),
			this.MsgMaster.GetMsgList("GachaMsg4"),
			this.MsgMaster.GetMsgList("GachaMsg5"),
			this.MsgMaster.GetMsgList("GachaMsg6"),
			this.MsgMaster.GetMsgList("GachaMsg7"),
			this.MsgMaster.GetMsgList("GachaMsg8")
		};
		return msg;
	}

	/// <summary> ランダムタイトル（子クラスで任意に実装） </summary>
	protected override string[] RandomTitle() {
		string[] title = {
			this.MsgMaster.GetMsgList("GachaMsgTitle1"),
			this.MsgMaster.GetMsgList("GachaMsgTitle2"),
			this.MsgMaster.GetMsgList("GachaMsgTitle3"),
			this.MsgMaster.GetMsgList("GachaMsgTitle4"),
			this.MsgMaster.GetMsgList("GachaMsgTitle5"),
			this.MsgMaster.GetMsgList("GachaMsgTitle6"),
			this.MsgMaster.GetMsgList("GachaMsgTitle7"),
			this.MsgMaster.GetMsgList("GachaMsgTitle8")
		};
		return title;
	}

	/// <summary> ランダムで宝箱の種類選択（子クラスで任意に実装） </summary>
	protected override int RandomTreasureKind() {
		// Random.Range with int bounds yields 0 to 99, so kinds 4, 5, 6 and 7 come out at 50, 25,
		// 22 and 3 percent. The kind indexes the drop master list in base GoRun.
		var per = Random.Range(0, 100);
		var kind = 0;
		if (per < 50) {
			kind = 4;
		}
		else if (per < 75) {
			kind = 5;
		}
		else if (per < 97) {
			kind = 6;
		}
		else {
			kind = 7;
		}
		return kind;
	}

	/// <summary> 移動時処理 </summary>
	public override void OpenMove() {
		base.OpenMove();
		this.UpdateButtonEnabled();
	}

	/// <summary> 更新処理 </summary>
	public override void Move() {
	}

	/// <summary> ガチャを引く処理 </summary>
	protected override void GoRun(int numRandom) {
		this._useCristal = 30 * numRandom;
		// If there are not enough crystals, the crystal dialog opens and the method returns before
		// anything is drawn or deducted.
		if (SaveLoad.MaterialData.GetCristal() < this._useCristal) {
			DialogManager.GetInstance().CreateCrystalOkNoDialog();
			return;
		}
		base.GoRun(numRandom);
		// Refreshes RunButton against the balance left after the base draw deducted the cost.
		// GachaNum, set by the base, then adds this run's draws to the saved crystal draw counter.
		this.UpdateButtonEnabled();
		SaveLoad.MySystemData.AddCristalGachaNum(GachaNum);
	}

	/// <summary> ガチャ時のマテリアル消費時処理 </summary>
	protected override void DelMaterial() {
		SaveLoad.MaterialData.AddCristal(-_useCristal);
	}

	/// <summary> 最大ガチャ回数 </summary>
	protected override int GetMaxGachaNum() {
		// Returns the draws affordable at 30 crystals each, capped at 10: 95 crystals gives 3, and
		// 400 gives 13, which is capped to 10.
		var num = (int)SaveLoad.MaterialData.GetCristal() / 30;
		if (num >= 10) {
			num = 10;
		}
		return num;
	}

	/// <summary> 宝箱エフェクト座標基本位置 </summary>
	protected override float GetBaseEffectYPoint() {
		return 120f;
	}

	/// <summary> ボタンの状態更新 </summary>
	private void UpdateButtonEnabled() {
		// The run-all button is enabled only for two or more affordable draws, since a single draw
		// has its own button. When disabled, it is greyed and its labels show a dash.
		if (this.GetMaxGachaNum() >= 2) {
			this.RunButton.enabled = true;
			this.RunButton.GetComponent<UISprite>().color = new Color(1f, 1f, 1f);
			this.RunGachaNumLabel.text = this.MsgMaster.GetMsgList("Gacha") + this.GetMaxGachaNum().ToString() + this.MsgMaster.GetMsgList("Num");
			this.RunGachaCristalLabel.text = (this.GetMaxGachaNum() * 30) + this.MsgMaster.GetMsgList("ItemNum");
		} else {
			this.RunButton.enabled = false;
			this.RunButton.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
			this.RunGachaNumLabel.text = this.MsgMaster.GetMsgList("Gacha") + "-" + this.MsgMaster.GetMsgList("Num");
			this.RunGachaCristalLabel.text = "-" + this.MsgMaster.GetMsgList("ItemNum");
		}		
	}

	/// <summary>
	/// リザルト閉じた時に処理する内容
	/// </summary>
	protected override void ResultCloseAction ()
	{
		base.ResultCloseAction ();
		// Considered only after ten or more crystal draws since the counter was last reset.
		if (SaveLoad.MySystemData.GetCristalGachaNum () >= 10) {
			// The chance of prompting falls as lifetime crystal draws grow. With 25 in total, num
			// is 2 and Random.Range(0, 2) hits 0 half the time. From 50 in total, the cap of 5
			// leaves a one-in-five chance.
			var num = SaveLoad.MySystemData.GetCristalGachaAllNum () / 10;
			if (num >= 5) {
				num = 5;
			}
			if (Random.Range (0, num) == 0) {
				var reviewDialog = DialogManager.GetInstance ().createDialog (null, MsgMaster.GetMsgList ("GachaDialog1"), MsgMaster.GetMsgList ("GachaDialog2"), DialogBase.DIALOG_TYPE.YES_NO, DialogBase.SCREEN_SIZE.M);
				// Accepting opens the review page, grants 100 crystals with a pickup effect,
				// saves, and shows a thank-you dialog before closing the prompt.
				reviewDialog.OnYes += () => {
					Library.openReview();
					SaveLoad.MaterialData.AddCristal(100);
					ItemManager.getInstance ().createItem (Vector3.zero, 100, ItemMove.ITEM_TYPE.CRISTAL, false);
					SaveLoad.SaveAll ();
					DialogManager.GetInstance ().createDialog (null, MsgMaster.GetMsgList ("GachaDialog3"), MsgMaster.GetMsgList ("GachaDialog4"), DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
					reviewDialog.close ();
				};
				reviewDialog.OnNo += () => {
					reviewDialog.close ();
				};
				// The counter is reset when the prompt closes, just as when the prompt is skipped,
				// so the next chance needs another ten draws.
				reviewDialog.OnClose += () => {
					SaveLoad.MySystemData.InitCristalGachaNum ();
					SaveLoad.SaveAll ();
				};
			} else {
				SaveLoad.MySystemData.InitCristalGachaNum ();
				SaveLoad.SaveAll ();
			}
		}
	}
}
