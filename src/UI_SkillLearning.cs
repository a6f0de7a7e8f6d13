/*
 * Runs the skill-learning screen as two views on one object. One is a key select, driven by
 * UI_SkillLearningLevelSelect; the other is a character list, driven by
 * UI_LearningCharacterSelectWindow on a copy of a prefab. The selected key index is stored here
 * and read by the character list for every save lookup. isOpenCharaSelectWindow records which view
 * is up, so Close acts as a back step. From the character list it returns to the key select, and
 * only from the key select does it leave the screen and open UI_YADO.
 */
using System;
using UnityEngine;

public class UI_SkillLearning : UIBase
{

	/// <summary>
	/// Set in OnStart to the most recently started instance.
	/// </summary>
	public static UI_SkillLearning main;
	
	//key
	[SerializeField]
	private UILabel titleLabel;
	[SerializeField]
	private UIButton CloseButton;
	[SerializeField]
	private GameObject keyWindow;
	
	
	[SerializeField]
	private GameObject charaWindowOriginal;
	private GameObject charaWindow;
	
	//key--
	
	private UI_SkillLearningLevelSelect _skillLearningLevelSelect;

	//character
	private UI_LearningCharacterSelectWindow _charaSelectWindow;
	
	//-----
	private int selectKeyIndex;
	
	private CommentaryWindow commentaryWindow;

	private bool isOpenCharaSelectWindow;

	[SerializeField]
	private GameObject skillLearningObject; //キャラ表示する場所
	[SerializeField]
	private ViewLabels keyButtonOriginal;

	[SerializeField]
	private UIButton turnButton;


	[SerializeField]
	private UILabel learningLabel;//learn label
	


	
	
	public override void OnStart( UIManager manager )
	{
		base.OnStart(manager);
		// The character window is a fresh copy, parented to this screen with unit scale and placed
		// 15 units below the centre.
		charaWindow = UnityEngine.Object.Instantiate(charaWindowOriginal);
		charaWindow.transform.parent = this.transform;
		charaWindow.transform.localScale = new Vector3(1,1,1);
		charaWindow.transform.localPosition = new Vector3(0,-15,0);
		
		
		
		//キャラのコメント表示
		
		string title = MsgMaster.GetMsgList("SkillLarningTitle");
		commentaryWindow = manager.CreateCommentaryWindow(this.gameObject);
		commentaryWindow.SettingCharaAnime ("Home_Azito");
		commentaryWindow.SettingCommentary (title, MsgMaster.GetMsgList("SkillLarningFirst"));
		
		
		// Touch and timer pick a random line but keep the title.
		string[] randomText = new string[] { MsgMaster.GetMsgList("SkillLarningMsg1"),
			MsgMaster.GetMsgList("SkillLarningMsg2"),
			MsgMaster.GetMsgList("SkillLarningMsg3"),
			MsgMaster.GetMsgList("SkillLarningMsg4"),
			MsgMaster.GetMsgList("SkillLarningMsg5")};
		
		commentaryWindow.OnTouchEvent += ()    => {
			commentaryWindow.SettingCommentary (
				title,randomText[UnityEngine.Random.Range(0,randomText.Length)]);
		};
		commentaryWindow.OnTimeEvent += ()     => {
			commentaryWindow.SettingCommentary (
				title,randomText[UnityEngine.Random.Range(0,randomText.Length)]);
		};
		
		
		
		_skillLearningLevelSelect = new UI_SkillLearningLevelSelect(this,keyButtonOriginal,keyWindow);
		// The character list gets this screen so it can read the key index and call Close and
		// OpenKeySelect back.
		_charaSelectWindow = new UI_LearningCharacterSelectWindow(charaWindow,skillLearningObject,turnButton,this,learningLabel);
		// Supplies the MonoBehaviour that the list's delayed refresh coroutine runs on.
		_charaSelectWindow.SetMono (this);
		
		main = this;
		type = UIEnum.UI_TYPE.UI_SKILL_LEARNING;
		
		
		CloseButton.onClick.Clear ();
		CloseButton.onClick.Add (new EventDelegate(()=>{
			Close();
		}));
		
		
		
	}
	
	
	

	
	public override void Close()
	{
		SoundManager.main.Play (SoundManager.SOUND_TYPE.select,false,1,0.8f);
		
		// Only the character list closes here; its OffWindow reopens the key select.
		if(isOpenCharaSelectWindow)
		{
			_charaSelectWindow.OffWindow();
			isOpenCharaSelectWindow = false;

		}else{
			
			base.Close();
			UIManager.getInstance().UI_Open (UIEnum.UI_TYPE.UI_YADO);
		}
	}
	
	public override void OpenMove()
	{
		base.OpenMove ();
		
		
			
		// Each opening starts on the key select with the character list hidden.
		_skillLearningLevelSelect.OnKeySelect ();
		_skillLearningLevelSelect.UpdateKeyWindow ();
		
		_charaSelectWindow.OffWindow();	
			isOpenCharaSelectWindow = false;
		
		
		
	}


	public void OpenCharaSelect()
	{
		_charaSelectWindow.OnWindow ();
		
		// The flag makes the next Close step back to the key select instead of leaving the screen.
		isOpenCharaSelectWindow = true;
	}
	
	public void OpenKeySelect()
	{
		
		_skillLearningLevelSelect.OnKeySelect ();
		_skillLearningLevelSelect.UpdateKeyWindow ();
		
		
	}
	
	public void SetTitleLabel(string text)
	{
		titleLabel.text = text;
	}
	
	public void SetKeyIndex(int index)
	{
		selectKeyIndex = index;
	}
	
	/// <summary>
	/// Returns the index stored by SetKeyIndex. This can differ from GetSelectKeyIndex, which is
	/// read live from the key select.
	/// </summary>
	public int GetKeyIndex()
	{
		return selectKeyIndex;
	}
	
	public int GetSelectKeyIndex()
	{
		return _skillLearningLevelSelect.GetSelectKeyIndex();
	}
	
}
