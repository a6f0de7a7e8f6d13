/*
 * Drives the character list of the skill-learning screen. Pushing a character checks the stock of
 * the selected skill book, builds a message for either a first learning or an awakening gain, and
 * saves. It shares the selected key index with the owning UI_SkillLearning, which supplies the
 * book kind and, plus one, the skill slot used in every save lookup. SetMono must be called before
 * any push, because the delayed refresh runs as a coroutine on that MonoBehaviour. OnWindow and
 * OffWindow swap this list with the key select.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_LearningCharacterSelectWindow : PlayerSelectUIBase
{
	private GameObject _skillLearningBaseObject;
	private UI_SkillLearning _skillLearning;
	private UIButton _turnButton;
	private UILabel _learningLabel;
	/// <summary>
	/// Owner of the coroutine started after each push; it is null until SetMono is called.
	/// </summary>
	private MonoBehaviour _mono;
	private Coroutine _coroutine;
	private MsgDataManager _msgManager;
	
	/// <summary>
	/// Clears the button's old handlers first; the turn button goes back to the key select through
	/// the screen's Close, which also clears its open flag.
	/// </summary>
	public UI_LearningCharacterSelectWindow (GameObject window,GameObject baseObject,UIButton button,UI_SkillLearning skillLearning, UILabel label) : base(window)
	{
		this._skillLearning = skillLearning;
		this._turnButton = button;
		this._turnButton.onClick.Clear ();
		this._skillLearningBaseObject = baseObject;
		this._learningLabel = label;
		this._turnButton.onClick.Add (new EventDelegate(()=>{
			_skillLearning.Close();
		}));
		
		_msgManager = GameManager.getInstance().GetMsgDataManager();
	}

	public void SetMono(MonoBehaviour mono)
	{
		_mono = mono;
	}
	
	protected override void CharaButtonPush(int charaID)
	{
		base.CharaButtonPush (charaID);
		
		//学ばせるしょう
		if (SaveLoad.MaterialData.GetSkillBook(_skillLearning.GetKeyIndex ()) <= 0)
		{
			// With no book of the selected kind, the push only plays the buzzer; nothing is
			// changed or saved.
			SoundManager.main.Play (SoundManager.SOUND_TYPE.Buzzer,false,1,0.8f);
			return;
		}

		string msg = string.Empty;
		string learningMsg = string.Empty;

		// Save data numbers skills from 1 while key indexes start at 0, so key index 0 is skill
		// kind 1.
		int skillKind = _skillLearning.GetKeyIndex() + 1;

		SkillFixingBase chara = SkillStatusFixingManager.getInstance().getSkillData ((SkillStatusFixingManager.CHARA_KIND)charaID);
		
		msg += chara.player_name;
		string skillName = chara.getSkillName(skillKind);

		bool openMessageFlag = false;

		// Read before the gain is requested, so the sum below can tell whether this push crosses
		// 100.
		int beforeRate = SaveLoad.GetSkillAwakeningPar(charaID,_skillLearning.GetKeyIndex () + 1);

		// A level of zero or less means the character has not learned this skill yet. This push
		// then counts as a first learning, and the rate messages below are skipped.
		if(SaveLoad.get_skill_Level(charaID,_skillLearning.GetKeyIndex () + 1) <= 0)
		{
			SoundManager.main.Play (SoundManager.SOUND_TYPE.congratulations,false,1,0.8f);
			
			msg += _msgManager.GetMsgList ("SkillLarningUI8");
			msg += skillName;
			msg +=_msgManager.GetMsgList ("SkillLarningUI2");

			learningMsg = _msgManager.GetMsgList ("learning");

			
			openMessageFlag = true;
		}
		
		List<int> playerKindList = SaveLoad.get_player_Id_List();
		// charaID is mapped through the player id list here, while the save lookups above use
		// charaID directly; the list holds each kind at its own index, so both are the same
		// character.
		int newRate = TreasureBoxManager.GetInstance().SettingGiveBockTreasure((SkillStatusFixingManager.CHARA_KIND)playerKindList[charaID],_skillLearning.GetKeyIndex ());

		// The gain is requested even for a first learning, but it is only reported otherwise.
		// Example: beforeRate 80 and newRate 25 sum to 105, so the awakening message plays; 80 and
		// 15 give 95, so the text reads 15%UP！.
		if(!openMessageFlag)
		{
			if((newRate + beforeRate) >= 100)
			{
				msg += _msgManager.GetMsgList ("SkillLarningUI6");
				msg += skillName;
				msg += _msgManager.GetMsgList ("SkillLarningUI7");

				learningMsg = _msgManager.GetMsgList ("Awakening");
				SoundManager.main.Play (SoundManager.SOUND_TYPE.congratulations,false,1,0.8f);
			}
			else{
				msg += _msgManager.GetMsgList ("SkillLarningUI6");
				msg += skillName;
				msg +=_msgManager.GetMsgList ("SkillLarningUI3");
				msg += newRate + "%UP！";

				learningMsg = newRate + "%UP！";

				SoundManager.main.Play (SoundManager.SOUND_TYPE.lvUp,false,1,0.8f);
			}

		}

		msg += "\n";
		// Each result goes in front of the existing label text, so the newest line is on top.
		this._learningLabel.text  = this._learningLabel.text.Insert(0,msg);
		SkillLearning(charaID,learningMsg);

		// The display refresh waits 0.5 s in IconMoveCoroutine before it runs.
		this._coroutine = _mono.StartCoroutine(IconMoveCoroutine());

		SaveLoad.SaveAll();
	}

	IEnumerator IconMoveCoroutine()
	{
		yield return new WaitForSeconds (0.5f);
		UpdateDisplays();
	}

	/// <summary>
	/// Rebuilds the title from the book name and the remaining stock for the key index, then
	/// refreshes the character list.
	/// </summary>
	void UpdateDisplays()
	{
		//スキル情報の更新
		
		int index = _skillLearning.GetKeyIndex ();
		string name = TreasureBoxDataBase.GetBockName(index);

		int haveBock = (int)SaveLoad.MaterialData.GetSkillBook (index);
		_skillLearning.SetTitleLabel (name + " " + haveBock + _msgManager.GetMsgList ("ItemNum") + "\n" + _msgManager.GetMsgList("SkillLarningUI4"));
	
		//charaのstatus表示
		UpdateCharaWindow();

	}
	
	public override void OnWindow()
	{
		base.OnWindow ();

		UpdateDisplays();

		//並び替え
		SortPartyMember();

		_skillLearningBaseObject.SetActive (true);
		// Clears the log of earlier pushes each time the list opens.
		this._learningLabel.text = " ";

	}
	
	public override void OffWindow()
	{
		base.OffWindow ();
		
		// Closing the list hands control back to the key select, which is reopened and refreshed.
		_skillLearning.OpenKeySelect ();

		_skillLearningBaseObject.SetActive (false);
	}
	
	/// <summary>
	/// Returns the not-learned message when the level is zero or less, and otherwise the awakening
	/// level and rate, such as Lv2 40%. It returns an empty string when no screen is attached.
	/// </summary>
	protected override string SettingStatusText (int charaId)
	{
		if( this._skillLearning == null)
		{
			return string.Empty;
		}
		if(SaveLoad.get_skill_Level(charaId ,_skillLearning.GetKeyIndex () + 1) <= 0)
		{
			return _msgManager.GetMsgList ("SkillLarningUI5");
		}
		
		int level = SaveLoad.GetSkillAwakening (charaId,_skillLearning.GetKeyIndex () + 1);
		
		int rate = SaveLoad.GetSkillAwakeningPar (charaId,_skillLearning.GetKeyIndex () + 1);
		
		return _msgManager.GetMsgList ("Awakening") +  "Lv" + level + " " + rate + "%";
	}
	
	protected override void SettingActionMark (int index)
	{
		if( this._skillLearning == null)
		{
			return;
		}
		if(SaveLoad.MaterialData.GetSkillBook (_skillLearning.GetKeyIndex ()) >= 1)
		{
			List<int> playerKindList = SaveLoad.get_player_Id_List();
			// The mark appears only if a book is in stock and the character at this list index has
			// not learned the skill.
			if(SaveLoad.get_skill_Level(playerKindList[index],_skillLearning.GetKeyIndex () + 1) <= 0)
			{
				this.charaButtonIconList[index].objs[0].gameObject.SetActive(true);
			}
			else
			{
				this.charaButtonIconList[index].objs[0].gameObject.SetActive(false);
			}
		}
		else
		{
			this.charaButtonIconList[index].objs[0].gameObject.SetActive(false);
			
		}
	}

}
