/*
 * Fills the status panel for the selected chara and wires its skill level-up button.
 * SelectCharaIdOfStatus sets the chara that CharaStatusUpdate and the button use; until then the
 * id is 0. The button raises the skill level, pays the cost and saves. It then refreshes the skill
 * sprites, this panel and the icon markers. CharaStatusUpdate disables the button when SaveLoad
 * reports no level-up possible, which is the only gate on the click.
 */
using UnityEngine;

public class SettingCharaStatus
{
    private CustomChara customChara;
    private CustomSkill customSkill;

    private int nowSelectCharaId;

    /// <summary>
    /// These name the label and sprite slots, but CharaStatusUpdate writes by literal index, so
    /// editing a constant does not move what it writes.
    /// </summary>
    private const int Label_PowerVal = 1;
    private const int Label_ExpVal = 2;
    private const int Label_ExpValPar = 4;
    private const int Label_ExpNextVal = 5;
    private const int Label_LifeVal = 6;

    private const int Label_SkillLevel = 7;
    private const int Label_SkillLevelCost = 8;

    private const int Sprite_ExpParGage = 1;
    private const int Sprite_OffButton = 2;


    private ViewLabels charaStatusBase;


	
    //Ç±Ç±Ç©ÇÁóLå¯
    private UIButton _skillLevelUpButton;

    public SettingCharaStatus(CustomChara cusChara,CustomSkill cusSkill, ViewLabels statusBase)
    {
        customChara = cusChara;
        customSkill = cusSkill;
        charaStatusBase = statusBase;
        charaStatusBase.labels[9].text = cusChara.MsgMaster.GetMsgList("SkillLv");


        _skillLevelUpButton = charaStatusBase.buttons[0];

        _skillLevelUpButton.onClick.Clear();
        _skillLevelUpButton.onClick.Add(new EventDelegate(delegate () 
        {
            // Counts level-up presses; from the third press on, tutorial handling runs on every
            // click.
            SaveLoad.MySaveLoadRecode.AddCharaPowerUp(1);

            if(SaveLoad.MySaveLoadRecode.GetCharaPowerUp() >= 3)
            {
                // Only when the help tutorial flag is 1, it is set to 2 and the
                // Tutorial5/Tutorial6 dialog is shown, so this happens once.
                if(SaveLoad.GetTutorialHelp() == 1)
                {
                    SaveLoad.SetTutorialFirstHelp(2);
                    {
                        MsgDataManager msgMaster = GameManager.getInstance().GetMsgDataManager();
                        //  ÉÅÉbÉZÅ[ÉW
                        DialogBase dialog = DialogManager.GetInstance().createDialog(null,
                            msgMaster.GetMsgList("Tutorial5"),
                            msgMaster.GetMsgList("Tutorial6"),
                            DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
                    }
                }

                //ÅöÇ±ÇÍÅH
                customChara.UpdateTutorial();
            }

            // ÇÊÇ±Ç≥ÉåÉxÉãÇå´Ç…ÅAÉXÉLÉãÉåÉxÉãÇè„Ç∞ÇÈ
            /// ÉåÉxÉãèÀñÇäeÉLÉÉÉâÇÃê›íËÉÇÉhÉÖÇ©ÇÁéÊìæÇ≈Ç´ÇÈÇÊÇ§Ç…ÇµÇÊÇ§Ç©
            /// ÇøÇ·ÇÒÇ∆ÉLÉÉÉâÇÊÇ§Ç∆Ç™Ç¡ÇƒÇ¢ÇﬂÇ∆
            int nowLevel= SaveLoad.get_skill_Level(nowSelectCharaId, 0);
            // The cost is read before add_skill_Levels raises the level.
            int myCost = SaveLoad.getSkillLevelUpMoney( nowSelectCharaId, 0 );
            int maxLv = SaveLoad.GetSkillMaxLevel(nowSelectCharaId, 0);

            SoundManager.main.Play(SoundManager.SOUND_TYPE.coin05);
            SaveLoad.add_skill_Levels(nowSelectCharaId, 0);
            SaveLoad.MaterialData.delGold(myCost);
            // Persists the new level and the lower gold together.
            SaveLoad.SaveAll();



            customSkill.SpriteSkillUpdate();
            CharaStatusUpdate();
            // Passing false refreshes only the level-up markers on the icons, not their names.
            customChara.CharaIconClass.UpdateCharaIcon(false);

        }));
    }


    public void SelectCharaIdOfStatus(int id)
    {
        nowSelectCharaId = id;
    }

    public void CharaStatusUpdate()
    {
        // Reads the id from the last SelectCharaIdOfStatus call.
        SkillFixingBase skill = SkillStatusFixingManager.getInstance().getSkillData((SkillStatusFixingManager.CHARA_KIND)nowSelectCharaId);

        string name = skill.player_name;
        // Displayed power is the stored level power plus 100.
        int power = SaveLoad.GetPlayerLevelPower((SkillStatusFixingManager.CHARA_KIND)nowSelectCharaId) + 100;
        float addPower = GameManager.getInstance().specialItemDataBase.GetAddPower(nowSelectCharaId);
        float life = SaveLoad.GetPlayerHP((SkillStatusFixingManager.CHARA_KIND)nowSelectCharaId);

        float addLife = GameManager.getInstance().specialItemDataBase.GetAddHp(nowSelectCharaId);
        // The bonus is taken off the stored HP so the label shows base life followed by the bonus
        // in red.
        life -= addLife;

        // ÉåÉxÉãå≥
        int lv = GameManager.getInstance().charaStatusSaveData.Get_player_Levels(nowSelectCharaId);
        // åªç›EXP
        long nowExp = GameManager.getInstance().charaStatusSaveData.Get_player_Exps(nowSelectCharaId);
        // BeforeEXP
        long nowBeforeExp = GameManager.getInstance().charaStatusSaveData.GetBeforePlayerNextExp(nowSelectCharaId);
        // ÇYÇÁÇµExp
        long subExp = nowExp - nowBeforeExp;
        // NowEXPÇµÇÒÇ©Ç‹
        long nextExp = GameManager.getInstance().charaStatusSaveData.GetPlayerNextExp(nowSelectCharaId) - nowBeforeExp;
        // åªç›ÇÃExpå¸
        int expPer = (int)((float)(nowExp - nowBeforeExp) / (float)(nextExp) * 100f);

        charaStatusBase.labels[0].text = name;
        // Black base value, then the bonus in red; "[-]" ends the colour tag it follows.
        charaStatusBase.labels[1].text = "[000000]" + power + "[-][ff0000]+"+addPower.ToString("F1")+"%[-]";
        charaStatusBase.labels[6].text = "[000000]" +  life.ToString("F1") + "[-][ff0000]+"+addLife.ToString("F1")+"[-]";

        charaStatusBase.labels[3].text = lv.ToString();
        charaStatusBase.labels[2].text = subExp.ToString();
        charaStatusBase.labels[4].text = expPer.ToString() + "%";
        charaStatusBase.labels[5].text = nextExp.ToString();

        // Scales the gauge width by the percentage, so 25% gives x scale 0.25.
        charaStatusBase.sprites[Sprite_ExpParGage].gameObject.transform.localScale = new Vector3(expPer / 100f, 1, 1);

        int nowLevel = SaveLoad.get_skill_Level(nowSelectCharaId, 0);
        int myCost = SaveLoad.getSkillLevelUpMoney(nowSelectCharaId, 0);
        int maxLv = SaveLoad.GetSkillMaxLevel(nowSelectCharaId, 0);

        // ÇøÇ·ÇÒÇ∆çXêV
        charaStatusBase.labels[7].text = nowLevel + "/" + maxLv;
        string myColor = "[ffffff]";
        // When a level-up is not possible, the button is disabled, objs[0] hidden, the sprites[2]
        // overlay darkened and the cost shown in red; otherwise the overlay turns fully
        // transparent.
        if (!SaveLoad.IsOkSkillLevelUp(nowSelectCharaId))
        {
            _skillLevelUpButton.enabled = false;

            charaStatusBase.objs[0].gameObject.SetActive(false);
            charaStatusBase.sprites[2].color = new Color(0.2f, 0.2f, 0.2f, 0.6f);
            myColor = "[ff0000]";
        }
        else
        {
            _skillLevelUpButton.enabled = true;
            charaStatusBase.objs[0].gameObject.SetActive(true);
            charaStatusBase.sprites[2].color = new Color(1f, 1f, 1f, 0f);
        }
        charaStatusBase.labels[8].text = myColor + myCost.ToString() + "G";
    }
}
