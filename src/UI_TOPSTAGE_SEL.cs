/*
 * Runs the top stage-select screen, the hub for four quest kinds: normal, boss, random and raid.
 * Each kind button opens UI_STAGESEL with its list type, sets that screen's
 * IsCloseOpenTopStageSelect flag, and closes this screen. Every opening recomputes the action
 * marks, the enabled buttons and the all-stage level label from save data, then shows the tutorial
 * hints for the current step. The all-reset button resets every stage level for 50 crystals after
 * a yes/no dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class  UI_TOPSTAGE_SEL : UIBase
{
	//通常ステージ
	//イベントステージ:ある程度ランダムのステージ
	//レイドステージ:通常クエストをクリアしたステージにドロップを落として、それを集めて戦う。いうなればリベンジステージ

	public static UI_TOPSTAGE_SEL main;


	[SerializeField]
	private UIButton CloseButton;
	private CommentaryWindow commentaryWindow;
	[SerializeField]
	private UIButton NormalButton;
	[SerializeField]
	private UIButton BossButton;
	[SerializeField]
	private UIButton SpecialButton;
	[SerializeField]
	private UIButton RevengeButton;
	[SerializeField]
	private UIButton AllResetButton;
	[SerializeField]
	private List<UIButton> HelpButtons;
	[SerializeField]
	private UILabel AllStageLevelLabel;

	[SerializeField]
	private List<GameObject> ActionMarks;

	[SerializeField]
	private GameObject TutorialObjectBase;
	[SerializeField]
	private GameObject TutorialObjectStory;
	[SerializeField]
	private GameObject TutorialObjectBoss;
	[SerializeField]
	private List<UILabel> uis;

	/// <summary>
	/// Raised only by the close button, not when a quest kind is picked.
	/// </summary>
	public Action OnNotSelectQuest;

	private StageDataSaveLoad _stageDataSaveLoad;
	override public void OnStart( UIManager manager )
	{
		base.OnStart(manager);

		_stageDataSaveLoad = GameManager.getInstance().stageDataSaveLoad;
		string StageSelectTopTitle = MsgMaster.GetMsgList("stageSelectTopTitle1");
		commentaryWindow = manager.CreateCommentaryWindow( this.gameObject );
		commentaryWindow.SettingCommentary( StageSelectTopTitle, MsgMaster.GetMsgList("stageSelectTopFirstMsg1") );
		commentaryWindow.SettingCharaAnime( "Home_Quest" );

		string[] randomText = new string[] { MsgMaster.GetMsgList("stageSelectTop1"),
											    MsgMaster.GetMsgList("stageSelectTop2"),
											    MsgMaster.GetMsgList("stageSelectTop3"),
											    MsgMaster.GetMsgList("stageSelectTop4"),
											   MsgMaster.GetMsgList("stageSelectTop5"),
											   MsgMaster.GetMsgList("stageSelectTop6"),
											   MsgMaster.GetMsgList("stageSelectTop7") };
		// Titles pair with texts by index, so both arrays must keep the same length; the random
		// index is drawn from the length of the text array.
		string[] randomTitle = new string[]{MsgMaster.GetMsgList("stageSelectTopTitle1"),
											MsgMaster.GetMsgList("stageSelectTopTitle2"),
											MsgMaster.GetMsgList("stageSelectTopTitle3"),
											MsgMaster.GetMsgList("stageSelectTopTitle4"),
											MsgMaster.GetMsgList("stageSelectTopTitle5"),
											MsgMaster.GetMsgList("stageSelectTopTitle6"),
											MsgMaster.GetMsgList("stageSelectTopTitle7")};
		commentaryWindow.OnTouchEvent += ()		=> {
			int rand = UnityEngine.Random.Range(0,randomText.Length);
			commentaryWindow.SettingCommentary(
				randomTitle[rand],
				randomText[rand] );
				
		};
		commentaryWindow.OnTimeEvent += 	()		=> {
			int rand = UnityEngine.Random.Range(0,randomText.Length);
			commentaryWindow.SettingCommentary(
				randomTitle[rand],
				randomText[rand] );
				
		};

		main = this;
		type = UIEnum.UI_TYPE.UI_TOP_STAGE_SEL;


		for(int i=0;i<HelpButtons.Count;i++)
		{
			// Copied on each iteration, so each closure holds its own button.
			var helpButton = HelpButtons[i];
			// The index is stored in the button name and parsed back on click to pick the help
			// text.
			helpButton.name = string.Empty + i;
			helpButton.onClick.Clear();
			helpButton.onClick.Add(new EventDelegate(()=>{
				SoundManager.main.Play (SoundManager.SOUND_TYPE.select,false,1,0.8f);
				
				string msg = string.Empty;
				string title = string.Empty;
				DialogBase.SCREEN_SIZE size = DialogBase.SCREEN_SIZE.S;
				// Indexes above 4 leave the title and message empty, with size S.
				switch(int.Parse(helpButton.name))
				{
				case 0:
					msg = MsgMaster.GetMsgList("stageSelectTopHelp1");
					title = MsgMaster.GetMsgList("stageSelectTopHelpTitle1");
					size = DialogBase.SCREEN_SIZE.M;
					break;
				case 1:
					msg = MsgMaster.GetMsgList("stageSelectTopHelp2");
					title = MsgMaster.GetMsgList("stageSelectTopHelpTitle2");
					size = DialogBase.SCREEN_SIZE.S;
					break;
				case 2:
					msg = MsgMaster.GetMsgList("stageSelectTopHelp3");
					title = MsgMaster.GetMsgList("stageSelectTopHelpTitle3");
					size = DialogBase.SCREEN_SIZE.M;
					break;
				case 3:
					msg = MsgMaster.GetMsgList("stageSelectTopHelp4");
					title = MsgMaster.GetMsgList("stageSelectTopHelpTitle4");
					size = DialogBase.SCREEN_SIZE.S;
					break;
				case 4:
					msg = MsgMaster.GetMsgList("stageSelectTopHelp5");
					title = MsgMaster.GetMsgList("stageSelectTopHelpTitle5");
					size = DialogBase.SCREEN_SIZE.S;
					break;
				}
				// Created with size S and then resized to the chosen size, which is M for entries
				// 0 and 2.
				DialogBase dialog = DialogManager.GetInstance().createDialog(gameObject,title,msg,DialogBase.DIALOG_TYPE.OK,DialogBase.SCREEN_SIZE.S);
				dialog.SetScreenSize(size);
			}));
		}
		
		CloseButton.onClick.Clear();
		CloseButton.onClick.Add (new EventDelegate(()=>{
			SoundManager.main.Play (SoundManager.SOUND_TYPE.select,false,1,0.8f);
			// Tells callers the screen closed without a quest kind being chosen.
			if(OnNotSelectQuest != null)
			{
				OnNotSelectQuest();
			}
			Close();
		}));
		
		NormalButton.onClick.Clear();
		NormalButton.onClick.Add (new EventDelegate(()=>{
			
			OpenStageSelectUI();
			UI_STAGESEL.main.SetUpList(UI_STAGESEL.STAGE_SELECT_TYPE.NORMAL);
			

			Close();
		}));
		
		BossButton.onClick.Clear();
		BossButton.onClick.Add (new EventDelegate(()=>{
			
			OpenStageSelectUI();
			UI_STAGESEL.main.SetUpList(UI_STAGESEL.STAGE_SELECT_TYPE.BOSS);
			

			Close();
		}));
		
		SpecialButton.onClick.Clear();
		SpecialButton.onClick.Add (new EventDelegate(()=>{
			OpenStageSelectUI();
			UI_STAGESEL.main.SetUpList(UI_STAGESEL.STAGE_SELECT_TYPE.RANDOM);
			
			Close();
			
		}));

		RevengeButton.onClick.Clear();
		RevengeButton.onClick.Add (new EventDelegate(()=>{
			OpenStageSelectUI();
			UI_STAGESEL.main.SetUpList(UI_STAGESEL.STAGE_SELECT_TYPE.RAID);
			
			Close();
			
		}));

		AllResetButton.onClick.Clear();
		AllResetButton.onClick.Add (new EventDelegate(()=>{
			
			DialogBase dialog = DialogManager.GetInstance().createDialog(this.gameObject,MsgMaster.GetMsgList("StageSelectMsg1"),
			                                                             MsgMaster.GetMsgList("stageSelectMsg4"),DialogBase.DIALOG_TYPE.YES_NO, DialogBase.SCREEN_SIZE.S);
			dialog.OnYes = ()=>{
				
				SaveLoadMaterial data = SaveLoad.MaterialData;
				
				// With fewer than 50 crystals nothing is spent, and the DialogManager crystal
				// dialog opens instead. Example: 120 crystals become 70 after a reset.
				if(data.GetCristal () >= 50)
				{
					data.AddCristal (-50);
					
					_stageDataSaveLoad.AllStageLevelReset();
					SaveLoad.SaveAll();
					
					DialogManager.GetInstance().createDialog(gameObject,MsgMaster.GetMsgList("stageSelectTopTitle5"),
					                                         MsgMaster.GetMsgList("stageSelectTopHelp5"),DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
					
					// Refreshes the label and buttons, so the reset button greys out once no stage
					// level is left.
					UpdateOpenData ();
					
				}
				else{
					DialogManager.GetInstance().CreateCrystalOkNoDialog();
				}
			};
			
		}));

		uis[0].text = MsgMaster.GetMsgList("StageSelectKind1");
		uis[1].text = MsgMaster.GetMsgList("StageSelectKind4");
		uis[2].text = MsgMaster.GetMsgList("StageSelectKind5");
		uis[3].text = MsgMaster.GetMsgList("StageSelectKind3");
		uis[4].text = MsgMaster.GetMsgList("stageSelectUI12");

	}
	
	private void OpenStageSelectUI()
	{
		UI_STAGESEL stageSelect = UIManager.getInstance().UI_Open (UIEnum.UI_TYPE.UI_STAGE_SEL) as UI_STAGESEL;
		stageSelect.IsCloseOpenTopStageSelect = true;
	}
	
	public override void OpenMove()
	{
		base.OpenMove();
		
		UpdateOpenData ();
		
		UpdateTutorial ();

	}
	
	private void UpdateOpenData()
	{
		NormalButton.enabled = true;
		if (GameManager.getInstance().stageDataSaveLoad.IsExistenceNewStage(StageDataBase.STAGE_RANK.NORMAL))
		{
			ActionMarks [0].gameObject.SetActive (true);
		}
		else
		{
			ActionMarks [0].gameObject.SetActive (false);
		}

		// The boss mark shows whenever at least one boss stage id exists.
		if (StageDataBaseManager.getInstance().GetBossStageIdList().Count >= 1)
		{
			ActionMarks [1].gameObject.SetActive (true);
		}
		else
		{
			ActionMarks [1].gameObject.SetActive (false);
		}

		// The random mark shows if either a shuffle reset or a random stage play is available.
		if (SaveLoad.IsOK_ResetSpecialShuffle () || _stageDataSaveLoad.IsOkPlayRandomStage())
		{
			ActionMarks [2].gameObject.SetActive (true);
		}
		else
		{
			ActionMarks [2].gameObject.SetActive (false);
		}

		// Raid needs at least one stored raid stage; with none, the button is greyed out.
		if (SaveLoad.getRaidStageList().Count >= 1)
		{
			ButtonEnabledChange(RevengeButton,true);
			ActionMarks [3].gameObject.SetActive (true);
		}
		else
		{
			
			ButtonEnabledChange(RevengeButton,false);
			ActionMarks [3].gameObject.SetActive (false);
		}

		int stageLevelNum = _stageDataSaveLoad.GetAllStageLevelNum();

		if(stageLevelNum >= 1)
		{
			AllStageLevelLabel.text = MsgMaster.GetMsgList("stageSelectUI11") + stageLevelNum;
			ButtonEnabledChange(AllResetButton,true);
		}
		else
		{
			AllStageLevelLabel.text = string.Empty;
			ButtonEnabledChange(AllResetButton,false);
		}

		// Tutorial help steps gate the buttons. Up to 7, only Normal is enabled; at 8 and 9, Boss
		// is added; from 10, Boss and Special are both on. Example: step 9 enables Normal and Boss
		// only. In the last branch, Revenge and AllReset keep the state set above.
		if (SaveLoad.GetTutorialHelp () <= 7)
		{
			ButtonEnabledChange(NormalButton,true);
			ButtonEnabledChange(BossButton,false);
			ButtonEnabledChange(SpecialButton,false);
			ButtonEnabledChange(RevengeButton,false);
			ButtonEnabledChange(AllResetButton,false);
		}
		else if (SaveLoad.GetTutorialHelp () <= 9)
		{
			ButtonEnabledChange(NormalButton,true);
			ButtonEnabledChange(BossButton,true);
			ButtonEnabledChange(SpecialButton,false);
			ButtonEnabledChange(RevengeButton,false);
			ButtonEnabledChange(AllResetButton,false);
		}
		else
		{
			ButtonEnabledChange(NormalButton,true);
			ButtonEnabledChange(BossButton,true);
			ButtonEnabledChange(SpecialButton,true);
		}
	}
	
	/// <summary>
	/// Disabled buttons are tinted half grey, and enabled ones get plain white back.
	/// </summary>
	private void ButtonEnabledChange(UIButton button, bool flag)
	{
		if (flag)
		{
			button.enabled = true;
			button.GetComponent <UISprite> ().color = new Color (1, 1, 1);
		}
		else
		{
			
			button.enabled = false;
			button.GetComponent <UISprite> ().color = new Color (0.5f, 0.5f, 0.5f);
		}

	}


	/// <summary>
	/// Hints show only at story progress 4. Help step 2 shows the base and story hints, and step 9
	/// the base and boss hints; in both cases the close button is disabled.
	/// </summary>
	private void UpdateTutorial()
	{
		int storyProgress = SaveLoad.GetStoryProgress();
		
		TutorialObjectBase.gameObject.SetActive(false);
		TutorialObjectStory.gameObject.SetActive(false);
		TutorialObjectBoss.gameObject.SetActive(false);
		// All hints are hidden and Close is re-enabled first, so any other step leaves no hint
		// showing.
		this.CloseButton.enabled = true;
		
		if (storyProgress == 4)
		{
			if (SaveLoad.GetTutorialHelp() == 2)
			{
				TutorialObjectBase.gameObject.SetActive(true);
				TutorialObjectStory.gameObject.SetActive(true);
				this.CloseButton.enabled = false;
			}
			else if (SaveLoad.GetTutorialHelp() == 9)
			{
				TutorialObjectBase.gameObject.SetActive(true);
				TutorialObjectBoss.gameObject.SetActive(true);
				this.CloseButton.enabled = false;
			}
		}
	}


}
