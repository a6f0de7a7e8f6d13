using UnityEngine;

/// <summary>
/// Runs the game-over screen. On open it hides the home button, stops all sounds, flashes, plays
/// the game-over sound and drops a message in. After 3.5 s it clears enemies, resets the boss and
/// shows a dialog chosen by the saved lose count. Lose counts 0 to 3 each get a one-button dialog,
/// and some of them grant skill books, gold or crystals when closed; higher counts offer three
/// choices. The count is raised right after the dialog is built, so the next game over takes the
/// next case. Close clears effects before the base close.
/// </summary>
public class UI_GAMEOVER : UIBase {

	static public UI_GAMEOVER main;

	[SerializeField]
	GameObject msgObj;

	//-------------------------
	public override void OnStart(UIManager manager){

		base.OnStart(manager);

		type = UIEnum.UI_TYPE.UI_GAMEOVER;

		main = this;

	}	

	//-------------------------
	public override void OpenMove(){

		base.OpenMove();

		UI_HOME.main.OffLeftUpperButton();

		SoundManager.main.allStop();

		var flash = EffectManager.main.EffectCreate (EffectConst.EFFECT_TYPE.Flash) as Flash;
		flash.FlashSetting (Flash.FLASH_TYPE.Fade);
		flash.SetEffectPattern (4);

		SoundManager.main.Play (SoundManager.SOUND_TYPE.ori_gameover, false, 1.0f, 0.8f);

		iTween.Stop (msgObj);

		// The message is reset to y = 450 each time, then falls to 300 over 2 s.
		msgObj.transform.localPosition = new Vector3 (0, 450, 0);

		iTween.MoveTo (msgObj, iTween.Hash ("y", 300, "time", 2.0f, "easetype", iTween.EaseType.easeInOutBack, "islocal", true));

		// end runs by name 3.5 s after opening, which is 1.5 s after the message tween finishes.
		Invoke ("end", 3.5f);

	}

	//-------------------------
	private void end(){

		iTween.Stop (msgObj);
		EnemyManager.getInstance().EnemyClear();

		BossManager.getInstance().InitBoss();

		DialogCreate ();
	}

	//-------------------------
	private void DialogCreate(){

		switch ( SaveLoad.GetLose() ) {

		case 0:

			var dialog = DialogManager.GetInstance ().createDialog (
				this.gameObject,
				MsgMaster.GetMsgList ("GameOverMsg1"),
				MsgMaster.GetMsgList("GameOverMsg2"),
				DialogBase.DIALOG_TYPE.OK, 
				DialogBase.SCREEN_SIZE.S
			);
			dialog.SetScreenSize (DialogBase.SCREEN_SIZE.S);

			// Rewards are granted only when the player closes the dialog, not when it appears.
			dialog.OnClose += ()=>{
				SaveLoad.MaterialData.AddSkillBook(0,3);
				SaveLoad.MaterialData.AddSkillBook(1,3);
				GoHome();
			};

			break;
		case 1:

			var dialog2 = DialogManager.GetInstance ().createDialog (
				this.gameObject,
				MsgMaster.GetMsgList ("GameOverMsg1"),
				MsgMaster.GetMsgList("GameOverMsg3"),
				DialogBase.DIALOG_TYPE.OK,
				DialogBase.SCREEN_SIZE.S
			);
			dialog2.SetScreenSize (DialogBase.SCREEN_SIZE.S);

			dialog2.OnClose += ()=>{
				SaveLoad.MaterialData.addGold (100000);
				// The item is created at the origin with the same amount that was just added to
				// the save.
				ItemManager.getInstance().createItem(new Vector3(0, 0, 0), 100000, ItemMove.ITEM_TYPE.GOLD);
				GoHome();
			};

			break;
		case 2:

			var dialog3 = DialogManager.GetInstance ().createDialog (
				this.gameObject,
				MsgMaster.GetMsgList ("GameOverMsg1"),
				MsgMaster.GetMsgList("GameOverMsg4"),
				DialogBase.DIALOG_TYPE.OK,
				DialogBase.SCREEN_SIZE.S
			);
			dialog3.SetScreenSize (DialogBase.SCREEN_SIZE.S);

			dialog3.OnClose += ()=>{
				GoHome();
			};

			break;
		case 3:

			var dialog4 = DialogManager.GetInstance ().createDialog (
				this.gameObject,
				MsgMaster.GetMsgList ("GameOverMsg1"),
				MsgMaster.GetMsgList ("GameOverMsg5"),
				DialogBase.DIALOG_TYPE.OK,
				DialogBase.SCREEN_SIZE.S
			);

			dialog4.SetScreenSize (DialogBase.SCREEN_SIZE.S);

			dialog4.OnClose += ()=>{
				SaveLoad.MaterialData.AddCristal (120);
				ItemManager.getInstance().createItem(new Vector3(0, 0, 0), 120, ItemMove.ITEM_TYPE.CRISTAL);
				GoHome();
			};

			break;
		default:

			var dialog5 = DialogManager.GetInstance ().createDialog (
				this.gameObject,
				MsgMaster.GetMsgList ("GameOverMsg1"),
				MsgMaster.GetMsgList("GameOverMsg6"),
				DialogBase.DIALOG_TYPE.THREE,
				DialogBase.SCREEN_SIZE.S
			);
			dialog5.SetThreeButtonLabel (MsgMaster.GetMsgList ("GameOverMsg7"), MsgMaster.GetMsgList ("GameOverMsg8"), MsgMaster.GetMsgList("GameOverMsg9"));

			// Button one goes home. Button two closes and goes to stage setting without going
			// home. Button three goes home and then opens stage select.
			dialog5.OnOneButton = ()=>{
				GoHome();
			};

			dialog5.OnTwoButton = ()=>{
				Close();
				GameManager.getInstance().GoToStageSetting();
			};

			dialog5.OnThreeButton = ()=>{
				GoHome();
				UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_TOP_STAGE_SEL);
			};

			dialog5.SetScreenSize (DialogBase.SCREEN_SIZE.S);

			break;
		}

		// Runs as soon as the dialog is shown, before the player answers it.
		SaveLoad.AddLose ();

	}

	//-------------------------
	void GoHome(){

		Close ();

		GameManager.getInstance ().InitMaterialAndGoHome ();
	}

	//-------------------------
	public override void Close(){

		// Effects such as the opening flash are cleared before the screen itself closes.
		EffectManager.main.EffectClear ();

		base.Close ();
	}


}
