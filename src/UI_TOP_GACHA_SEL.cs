/*
 * Gacha selection screen that routes to the free and crystal gacha screens; each button opens its
 * target UI and then closes this one. OpenMove refreshes the tutorial state and the badges showing
 * how many free and crystal draws are available. OnStart publishes the instance through the static
 * main field.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_TOP_GACHA_SEL : UIBase {
    // ***** UIを判別するもの *****
    public static UI_TOP_GACHA_SEL main;
    // ***** 変数 *****
    [SerializeField]
    private UIButton CloseButton;
    [SerializeField]
    private UIButton PrivateHomeButton;
    [SerializeField]
    private UIButton CastleButton;
	[SerializeField]
	private ViewLabels normalGachaNum;
	[SerializeField]
	private ViewLabels crsitalGachaNum;

	[SerializeField]
	private GameObject TutorialObject;

	/// <summary>チュートリアル中かどうか</summary>
	private bool isTutorial = false;

	[SerializeField]
	private List<UILabel> msgs;

    public override void OnStart(UIManager manager) {
        base.OnStart(manager);

        this.msgs[0].text = this.MsgMaster.GetMsgList("TopGacha");
        this.msgs[1].text = this.MsgMaster.GetMsgList("FreeGachaTitle");
        this.msgs[2].text = this.MsgMaster.GetMsgList("GachaTitle");

        // ***** UIの判別する記述 *****
        main = this;

        type = UIEnum.UI_TYPE.UI_TOP_GACHA_SEL;
        
		/// チュートリアルの画像は最初は消しておく
		this.TutorialObject.gameObject.SetActive (false);

        CloseButton.onClick.Clear();
        CloseButton.onClick.Add(
            new EventDelegate(() => {
				SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false, 1, 0.8f);
                this.Close();
            })
        );

        // プライベートホーム
        this.PrivateHomeButton.onClick.Clear();
        this.PrivateHomeButton.onClick.Add(
            new EventDelegate(() => {
                // UI遷移
                UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_PRIVATE_HOME);
                this.Close();
            })
        );

        // お城ガチャ
        this.CastleButton.onClick.Clear();
        this.CastleButton.onClick.Add(
            new EventDelegate(() => {
                // UI遷移
				UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_CASTLE_GACHA);
                this.Close();
            })
        );
    }

	/// <summary>
	/// 開くときの処理
	/// </summary>
	public override void OpenMove() {
		base.OpenMove ();
		this.UpdateTutorial ();
		if (SaveLoad.GachaData.IsFreeGachaOk ()) {
			this.normalGachaNum.gameObject.SetActive (true);
			this.normalGachaNum.labels[0].text = "" + SaveLoad.GachaData.GetFreeGachaNum ();
		} else {
			this.normalGachaNum.gameObject.SetActive (false);
		}

		if (SaveLoad.MaterialData.GetCristal () >= 30) {
			this.crsitalGachaNum.gameObject.SetActive (true);
			// The badge counts affordable draws at 30 crystals each with no cap: 95 crystals shows
			// 3, and 400 shows 13, even though one crystal run is limited to 10.
			this.crsitalGachaNum.labels[0].text = "" + SaveLoad.MaterialData.GetCristal () / 30;
		} else {
			this.crsitalGachaNum.gameObject.SetActive (false);
		}
		UI_HOME.main.OffUnderTutorial ();
	}

	/// <summary> チュートリアル有無更新 </summary>
	private void UpdateTutorial() {
		
		var storyProgress = SaveLoad.GetStoryProgress ();
		
		// Everything is first reset to the normal state, so once the tutorial condition no longer
		// holds, Close and the castle button are enabled again on the next open.
		this.TutorialObject.gameObject.SetActive (false);
		this.CastleButton.gameObject.SetActive (true);
		this.CloseButton.enabled = true;
		this.CastleButton.enabled = true;
		this.isTutorial = false;
		
		// At story progress 4 with GetTutorialHelp still 0, Close and the castle button are
		// disabled. The free gacha button is left as the only way forward from this screen.
		if (storyProgress == 4 && SaveLoad.GetTutorialHelp () == 0) {
			this.TutorialObject.gameObject.SetActive (true);
			this.isTutorial = true;
			this.CloseButton.enabled = false;
			this.CastleButton.enabled = false;
		}
		
	}

}
