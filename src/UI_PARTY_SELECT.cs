/*
 * Party select screen that holds the working party as three character ids, with 100 marking an
 * empty slot, and saves it when confirmed. OnStart wires the buttons manager, labels, commentary
 * window and buttons. OpenMove resets every slot to 100 and hides OK. The buttons manager and
 * PartyMemberList change slots through SetNowPartyList, which shows OK only when no slot is empty.
 * StoryPartySelect hides the back buttons and blocks escape close. It also asks for a name before
 * saving and makes Close skip opening UI_YADO.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_PARTY_SELECT : UIBase {

	static public UI_PARTY_SELECT main;


	[SerializeField]
	UILabel titleLabel;

	[SerializeField]
	UIButton CloseButton;

	[SerializeField]
	UIButton turnButton;

	[SerializeField]
	UIButton okButton;

	[SerializeField]
	PartyMemberList partyMemberListManager;

	[SerializeField]
	PartySelectButtonsManager partySelectButtonsManager;

	[SerializeField]
	UILabel[] UILabels;

	GameObject charaWindow;

	List<int> nowPartyList;

	CommentaryWindow commentaryWindow;
	int nowSelect = -1;
	string titleName = string.Empty;

	bool _storyPartySelectFlag = false;


	//-------------------------
	public override void OnStart(UIManager manager){

		base.OnStart(manager);

		titleName = MsgMaster.GetMsgList("partyTitle");

		// Passes this screen and the member list to the buttons manager, whose click handlers read
		// both.
		partySelectButtonsManager.FirstSetting( this, partyMemberListManager );

		// UILabels needs at least four entries, filled from the keys partyUI1 to partyUI4.
		for(int i = 0; i < 4; i++ ){
			UILabels[i].text = MsgMaster.GetMsgList("partyUI" + (1+i) );
		}

		commentaryWindow = manager.CreateCommentaryWindow(this.gameObject);
		commentaryWindow.SettingCharaAnime("Home_Azito");
		commentaryWindow.EraseTalkButton();

		partySelectButtonsManager.OnCharaSelect +=
			index => {

				// The commentary is only rebuilt when a different button is pressed. The button
				// index is mapped through the saved player id list to a character kind. OpenMove
				// resets nowSelect so the first press after opening always updates.
				if( nowSelect != index ){
					var playerList = SaveLoad.get_player_Id_List();
					var data = SkillStatusFixingManager.getInstance().getSkillData( (SkillStatusFixingManager.CHARA_KIND)playerList[index] );
					commentaryWindow.SettingCommentary( data.player_name + MsgMaster.GetMsgList("partyMsg1"), data.detail );
					nowSelect = index;
				}

			};

		main = this;
		type = UIEnum.UI_TYPE.UI_PARTY_SELECT;

		turnButton.onClick.Clear();
		turnButton.onClick.Add( new EventDelegate( ()=>{
			Close();
		}));

		okButton.onClick.Clear();
		okButton.onClick.Add( new EventDelegate( ()=>{

			//-----------------
			//パーティーの中に１つでも空きスロットがあれば決定出来ない
			var isNonePlayer = nowPartyList.Exists( x => x == 100 );
			if( isNonePlayer ){

				SoundManager.main.Play(SoundManager.SOUND_TYPE.Buzzer, false, 1, 0.8f);
				return;

			}
			//-----------------

			SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false, 1, 0.8f);

			if( _storyPartySelectFlag ){

				// In story mode the save only happens if the player answers yes in the name
				// dialog.
				var nameDialog = DialogManager.GetInstance().CreateNameDialog();

				nameDialog.OnYes = ()=>{
					SaveAndClose();
				};
			}
			else{
				SaveAndClose();
			}


		}));

		CloseButton.onClick.Clear();
		CloseButton.onClick.Add( new EventDelegate( ()=>{

			Close();

		}));
	}

	void SaveAndClose(){

		// Slot i is saved in order before SaveAll writes everything out.
		for(int i = 0; i < nowPartyList.Count; i++ ){
			SaveLoad.set_party_List(i, nowPartyList[i]);
		}

		SaveLoad.SaveAll();

		//セーブを終えたから反映！
		PlayerManager.GetInstance().playerStatusLoad();

		//自宅以外から来てるならアジトに来る
		if( !_storyPartySelectFlag ){
			PlayerManagerMap.First_Point_Type = PlayerManagerMap.FIRST_POINT_TYPE.AZITO;
		}else{
			PlayerManagerMap.First_Point_Type = PlayerManagerMap.FIRST_POINT_TYPE.TOWN;
		}

		// The start point type must be set before SettingFirstMap reads it.
		PlayerManagerMap.GetInstance().SettingFirstMap();

		//　キャラの切り替えでHPやMPが変わるので更新する
		GameManager.getInstance().UpdateRankingData();

		UI_HOME.main.SettingBattlePoint();

		Close();
	}

	//-------------------------
	public override void OpenMove(){
		base.OpenMove();

		nowSelect = -1;

		okButton.gameObject.SetActive(false);

		partySelectButtonsManager.SettingClear();

		commentaryWindow.SettingCommentary(titleName, MsgMaster.GetMsgList("partyMsg2"));

		// A fresh list is made on each open, so no earlier selection survives.
		nowPartyList = new List<int>();

		for(int i = 0; i < 3; i++){
			nowPartyList.Add(100);
		}

		UpdateDispNowMember();
	}

	//-------------------------
	public override void Close(){

		// The story flag is cleared below, so every story selection needs its own StoryPartySelect
		// call.
		if( !_storyPartySelectFlag ){
			UIManager.getInstance().UI_Open( UIEnum.UI_TYPE.UI_YADO );
		}

		SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false, 1, 0.8f);

		turnButton.gameObject.SetActive(true);
		CloseButton.gameObject.SetActive(true);

		_storyPartySelectFlag = false;

		notEscapeKeyCloseUI = false;

		base.Close();
	}

	//-------------------------
	public void SetTitleLabel(string text){
		titleLabel.text = text;
	}

	//-------------------------
	void UpdateDispNowMember(){

		for(int i = 0; i < nowPartyList.Count; i++){

			partyMemberListManager.UpdateMemberDisp( i, nowPartyList[i]);

		}
	}

	//-------------------------
	public List<int> GetNowPartyList(){
		// Returns the live list; slot changes should go through SetNowPartyList so the OK button
		// stays in step.
		return nowPartyList;
	}

	public void SetNowPartyList(int index, int id){
		// index must be 0 to 2. After each change, the OK button is shown only when no slot holds
		// 100.
		nowPartyList[index] = id;

		var isNone = nowPartyList.Exists( x => x == 100 );

		if( isNone ){
			okButton.gameObject.SetActive(false);
		}else{
			okButton.gameObject.SetActive(true);
		}

	}

	//-------------------------
	public void StoryPartySelect(){

		// Meant to be called alongside opening, since OpenMove does not touch these buttons or the
		// flag.
		turnButton.gameObject.SetActive(false);
		CloseButton.gameObject.SetActive(false);
		_storyPartySelectFlag = true;

		notEscapeKeyCloseUI = true;

	}


	//-------------------------
	public PartySelectButtonsManager GetPartySelectButtonsManager(){
		return partySelectButtonsManager;
	}
}
