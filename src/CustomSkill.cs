/*
 * Builds a six-row skill panel inside a scroll view for the selected character, handles the
 * level-up and detail clicks on each row, and redraws the rows. SelectCharaIdOfSkill has to run
 * first, because it sets the character id and skill table that the click handlers and
 * SpriteSkillUpdate read. FirstSkillWindowCreate clones the template row six times, only once, and
 * stores each row's index in its button names so the handlers can read it back. SpriteSkillUpdate
 * refills every row from the saved level, gold and awakening data. A successful level-up spends
 * gold, saves, then calls SpriteSkillUpdate and the character status update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CustomSkill
{
	/// <summary>
	/// Indexes into a row's buttons array: the level-up button sits at slot 0 and the detail button
	/// at slot 1.
	/// </summary>
	private const int LEVEL_UP_BUTTON = 0;

	private const int DETAIL_BUTTON = 1;

	private SkillFixingBase _skillDataBase;

	private CustomChara customChara;

	/// <summary>
	/// Holds -1 until SelectCharaIdOfSkill runs; every save lookup and every CHARA_KIND cast reads
	/// this value.
	/// </summary>
	private int nowSelectCharaId = -1;

	/// <summary>
	/// Set from the clicked button's name on each click, so it always holds the row that was
	/// clicked last.
	/// </summary>
	private int nowSelectSkill;

	private List<ViewLabels> skillButtonList;

	private UIScrollView skillListWindow;

	private ViewLabels skillButtonOriginal;

	private ViewLabels _skillDetailObject;

	/// <summary>
	/// Makes FirstSkillWindowCreate run once; later calls return at once and leave the six rows as
	/// they are.
	/// </summary>
	private bool firstSkillFlag;

	/// <summary>
	/// These constants index the detail view's labels array, one slot for each text the detail
	/// handler fills.
	/// </summary>
	private const int SKILL_DETAIL_MSG = 0;

	private const int SKILL_DETAIL_ATTACK = 1;

	private const int SKILL_DETAIL_AREA = 2;

	private const int SKILL_DETAIL_AWAKENING_NAME = 3;

	private const int SKILL_DETAIL_AWAKENING_MSG = 4;

	private const int SKILL_DETAIL_TITLE = 5;

	private const int SKILL_PARAMETER_TITLE = 6;

	public CustomSkill(CustomChara charaStatus, UIScrollView skillList, ViewLabels skillButton, ViewLabels skillDetailObject)
	{
		customChara = charaStatus;
		skillListWindow = skillList;
		skillButtonOriginal = skillButton;
		_skillDetailObject = skillDetailObject;
	}

	public void SelectCharaIdOfSkill(int id)
	{
		nowSelectCharaId = id;
		// The skill table is cached here, so a change of character means calling this again before
		// anything is redrawn.
		_skillDataBase = SkillStatusFixingManager.getInstance().getSkillData((SkillStatusFixingManager.CHARA_KIND)nowSelectCharaId);
	}

	public void FirstSkillWindowCreate()
	{
		if (firstSkillFlag)
		{
			return;
		}
		skillButtonList = new List<ViewLabels>();
		// The row count of 6 matches the loop in SpriteSkillUpdate, which indexes skillButtonList
		// from 0 to 5.
		for (int i = 0; i < 6; i++)
		{
			ViewLabels viewLabels = UnityEngine.Object.Instantiate(skillButtonOriginal);
			UIButton levelUpButton = viewLabels.buttons[LEVEL_UP_BUTTON];
			// The row index goes into the button name, and the handler gets it back with
			// int.Parse, so it does not rely on the loop variable.
			levelUpButton.name = string.Empty + i;
			levelUpButton.onClick.Clear();
			levelUpButton.onClick.Add(new EventDelegate(delegate
			{
				nowSelectSkill = int.Parse(levelUpButton.name);
				int skillLevelUpMoney = SaveLoad.getSkillLevelUpMoney(nowSelectCharaId, nowSelectSkill);
				int skill_Level = SaveLoad.get_skill_Level(nowSelectCharaId, nowSelectSkill);
				int skillMaxLevel = SaveLoad.GetSkillMaxLevel(nowSelectCharaId, nowSelectSkill);
				// The buzzer plays and nothing changes if the skill is unlearned (level 0 or
				// below), gold is short of the cost, or the level is at its maximum.
				if (skill_Level <= 0 || SaveLoad.MaterialData.getGold() < skillLevelUpMoney || skill_Level >= skillMaxLevel)
				{
					SoundManager.main.Play(SoundManager.SOUND_TYPE.Buzzer, false, 1f, 0.8f);
					return;
				}
				SoundManager.main.Play(SoundManager.SOUND_TYPE.coin05, false, 1f, 0.8f);
				// Level and gold change before SaveAll so both land in the same save; the list and the
				// status panel are redrawn afterwards to show the new cost and colors.
				SaveLoad.add_skill_Levels(nowSelectCharaId, nowSelectSkill);
				SaveLoad.MaterialData.delGold(skillLevelUpMoney);
				SaveLoad.SaveAll();
				SpriteSkillUpdate();
				customChara.settingCharaStatus.CharaStatusUpdate();
			}));
			UIButton detailButton = viewLabels.buttons[DETAIL_BUTTON];
			detailButton.name = string.Empty + i;
			detailButton.onClick.Clear();
			detailButton.onClick.Add(new EventDelegate(delegate
			{
				nowSelectSkill = int.Parse(detailButton.name);
				// Each click clones a new detail view and hands it to a new dialog, so the
				// template itself is never changed.
				ViewLabels detailView = UnityEngine.Object.Instantiate(_skillDetailObject).GetComponent<ViewLabels>();
				detailView.gameObject.SetActive(true);
				SkillFixingBase.SkillData skillData = _skillDataBase.GetSkillData(nowSelectSkill);
				detailView.labels[SKILL_DETAIL_MSG].text = skillData.skill_details;
				SkillStatusFixingManager.CHARA_KIND nowCharaID = (SkillStatusFixingManager.CHARA_KIND)nowSelectCharaId;
				long skillDamage = SaveLoad.GetSkillUIDamage(nowSelectSkill, nowCharaID);
				long skillLevelPower = SaveLoad.GetSkillLevelPower(skillData.skillPower, nowCharaID);
				long awakeningPower = SaveLoad.GetAwakeningPower(skillLevelPower, nowCharaID, nowSelectSkill);
				// The attack share is the base power times the player's attack ratio, cut down to
				// an int: a base of 100 at 1.5 gives 150.
				int attackPower = (int)((float)skillData.skillPower * SaveLoad.GetPlayerAttackPar(nowCharaID));
				// The remainder is whatever part of the total is not covered by the other four
				// parts. For example, a total of 500 with base 100, level 50, awakening 30 and
				// attack 20 leaves 300, and the label lists each part on its own line with the
				// total under a blank line.
				long remainder = skillDamage - skillData.skillPower - skillLevelPower - awakeningPower - attackPower;
				detailView.labels[SKILL_DETAIL_ATTACK].text = string.Concat(skillData.skillPower, "\n+", skillLevelPower, "\n+", awakeningPower, "\n+", attackPower, "\n+", remainder, "\n\n", skillDamage);
				detailView.labels[SKILL_DETAIL_AREA].text = "[0000ff]" + customChara.MsgMaster.GetMsgList("Attacks") + ":[-][000000]" + skillData.skill_Area + customChara.MsgMaster.GetMsgList("AttackNum");
				int skillAwakening = SaveLoad.GetSkillAwakening(nowSelectCharaId, nowSelectSkill);
				// With an awakening level below 1, the name and description are hidden behind
				// question-mark placeholders.
				if (skillAwakening < 1)
				{
					detailView.labels[SKILL_DETAIL_AWAKENING_NAME].text = "[ffff33]" + customChara.MsgMaster.GetMsgList("AwakeingSkill") + "　[ffffff]?????";
					detailView.labels[SKILL_DETAIL_AWAKENING_MSG].text = "?????????";
				}
				else
				{
					string levelColor = "000000";
					// Levels of 10 or more show as 10 in red, so a stored 12 appears as "Lv 10 /
					// 10".
					if (skillAwakening >= 10)
					{
						skillAwakening = 10;
						levelColor = "ff0000";
					}
					SkillFixingBase.Awakening_Skill skill_Awakening = skillData.skill_Awakening;
					SkillFixingBase.AWAKENING_SKILL_KIND kind = skill_Awakening.kind;
					detailView.labels[SKILL_DETAIL_AWAKENING_NAME].text = "[ffff33]" + customChara.MsgMaster.GetMsgList("AwakeingSkill") + "　[" + levelColor + "]" + SkillStatusFixingManager.AWAKENING_SKILL_NAME[(int)kind] + " Lv " + skillAwakening + " / " + 10;
					detailView.labels[SKILL_DETAIL_AWAKENING_MSG].text = SkillStatusFixingManager.AWAKENING_SKILL_DETAIL[(int)kind];
				}
				detailView.labels[SKILL_DETAIL_TITLE].text = customChara.MsgMaster.GetMsgList("yadoUI5");
				detailView.labels[SKILL_PARAMETER_TITLE].text = customChara.MsgMaster.GetMsgList("yadoUI6");
				// The dialog is created at size S and switched to M only after the detail object
				// has been attached.
				DialogBase dialogBase = DialogManager.GetInstance().createDialog(null, _skillDataBase.getSkillName(nowSelectSkill), string.Empty, DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
				dialogBase.setObject(detailView.gameObject);
				dialogBase.SetScreenSize(DialogBase.SCREEN_SIZE.M);
			}));
			viewLabels.transform.parent = skillListWindow.transform;
			// Rows stack downward 155 units apart, so row 2 sits at y = -310.
			viewLabels.transform.localPosition = new Vector3(-325f, i * -155, 1f);
			viewLabels.transform.localScale = new Vector3(1f, 1f, 1f);
			viewLabels.name = string.Empty + i;
			skillButtonList.Add(viewLabels);
		}
		// The template is hidden once cloning is done, so only the six clones stay visible.
		skillButtonOriginal.gameObject.SetActive(false);
		firstSkillFlag = true;
	}

	public void SpriteSkillUpdate()
	{
		for (int i = 0; i < 6; i++)
		{
			SkillFixingBase.SkillData skillData = _skillDataBase.GetSkillData(i);
			int skill_Level = SaveLoad.get_skill_Level(nowSelectCharaId, i);
			int skillMaxLevel = SaveLoad.GetSkillMaxLevel(nowSelectCharaId, i);
			int skillAwakening = SaveLoad.GetSkillAwakening(nowSelectCharaId, i);
			int skillAwakeningPar = SaveLoad.GetSkillAwakeningPar(nowSelectCharaId, i);
			int skillLevelUpMoney = SaveLoad.getSkillLevelUpMoney(nowSelectCharaId, i);
			// A level of 1 or more counts as learned. Unlearned rows are greyed out, show "????"
			// placeholders, and have no detail button.
			if (skill_Level >= 1)
			{
				skillButtonList[i].sprites[0].color = new Color(1f, 1f, 1f);
			}
			else
			{
				skillButtonList[i].sprites[0].color = new Color(0.5f, 0.5f, 0.5f);
			}
			if (skill_Level >= 1)
			{
				skillButtonList[i].labels[0].text = string.Empty;
				// Row 5 gets the special-skill tag in front of its name.
				if (i == 5)
				{
					UILabel uILabel = skillButtonList[i].labels[0];
					uILabel.text = uILabel.text + "[" + customChara.MsgMaster.GetMsgList("specialSkill") + "]";
				}
				UILabel uILabel2 = skillButtonList[i].labels[0];
				string text = uILabel2.text;
				uILabel2.text = text + _skillDataBase.getSkillName(i) + "+" + skillAwakening;
			}
			else
			{
				skillButtonList[i].labels[0].text = "????";
			}
			if (skill_Level >= 1)
			{
				long skillDamage = SaveLoad.GetSkillUIDamage(i, (SkillStatusFixingManager.CHARA_KIND)nowSelectCharaId);
				skillButtonList[i].labels[1].text = string.Empty + skillDamage;
			}
			else
			{
				skillButtonList[i].labels[1].text = "????";
			}
			if (skill_Level >= 1)
			{
				skillButtonList[i].labels[3].text = skill_Level + "/" + skillMaxLevel;
			}
			else
			{
				skillButtonList[i].labels[3].text = "????";
			}
			if (skill_Level >= 1)
			{
				skillButtonList[i].labels[4].text = skillLevelUpMoney + "G\nLvアップ";
			}
			else
			{
				skillButtonList[i].labels[4].text = string.Empty;
			}
			// The level-up tint checks the same refusals as the click handler, in the same order:
			// unlearned, then maxed, then short of gold. A maxed skill therefore never shows the
			// gold-short red.
			if (skill_Level <= 0)
			{
				skillButtonList[i].sprites[1].color = new Color(0.5f, 0.5f, 0.5f);
				skillButtonList[i].labels[4].color = new Color(1f, 0.1f, 0.1f);
			}
			else if (skill_Level >= skillMaxLevel)
			{
				skillButtonList[i].sprites[1].color = new Color(1f, 0.5f, 0.5f);
				skillButtonList[i].labels[4].color = new Color(0f, 0f, 0f);
			}
			else if (SaveLoad.MaterialData.getGold() < skillLevelUpMoney)
			{
				skillButtonList[i].sprites[1].color = new Color(0.75f, 0.75f, 0.75f);
				skillButtonList[i].labels[4].color = new Color(1f, 0.1f, 0.1f);
			}
			else
			{
				skillButtonList[i].sprites[1].color = new Color(1f, 1f, 1f);
				skillButtonList[i].labels[4].color = new Color(0f, 0f, 0f);
			}
			if (skill_Level >= 1)
			{
				skillButtonList[i].buttons[DETAIL_BUTTON].gameObject.SetActive(true);
			}
			else
			{
				skillButtonList[i].buttons[DETAIL_BUTTON].gameObject.SetActive(false);
			}
			// The awakening percentage sets the bar's width, so 50 draws it at half width.
			skillButtonList[i].sprites[2].transform.localScale = new Vector3((float)skillAwakeningPar / 100f, 1f, 1f);
			skillButtonList[i].labels[6].text = skillAwakeningPar + "%";
			// Rows 0 and 5 hide the delay display; the other rows show their fixed delay from the
			// skill table.
			if (i == 0 || i == 5)
			{
				skillButtonList[i].objs[0].gameObject.SetActive(false);
			}
			else
			{
				skillButtonList[i].labels[7].text = _skillDataBase.getSkillFixingDelay(i).ToString();
				skillButtonList[i].objs[0].gameObject.SetActive(true);
			}
			int skillAwakening2 = SaveLoad.GetSkillAwakening(nowSelectCharaId, i);
			// When the awakening level is below 1, the row shows a grey placeholder and the loop
			// moves on to the next row without looking up the awakening name.
			if (skillAwakening2 < 1)
			{
				skillButtonList[i].labels[8].text = "[444444]?????";
				continue;
			}
			SkillFixingBase.Awakening_Skill skill_Awakening = skillData.skill_Awakening;
			SkillFixingBase.AWAKENING_SKILL_KIND kind = skill_Awakening.kind;
			skillButtonList[i].labels[8].text = "[ffff00]" + SkillStatusFixingManager.AWAKENING_SKILL_NAME[(int)kind];
		}
	}
}
