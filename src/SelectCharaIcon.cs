/*
 * Builds three clickable chara icons in a scroll view, one for each party slot, from a template.
 * Clicking an icon highlights it and tells CustomChara the slot index. It then refreshes the skill
 * sprites and the status panel. CharaIconInit must run before UpdateCharaIcon or OffAllCharaIcon,
 * because it creates charaIconList.
 */
using System.Collections.Generic;
using UnityEngine;

public class SelectCharaIcon
{
    private CustomChara customChara;
    private CustomSkill customSkill;
    private SettingCharaStatus settingCharaStatus;

    //Ç±Ç±Ç©ÇÁóLå¯
    private List<ViewLabels> charaIconList;
    private UIScrollView charaIconScroll;
    private ViewLabels CharaIconOriginal;

    public SelectCharaIcon(CustomChara charaSelect, CustomSkill cusSkill,SettingCharaStatus charaStatus, UIScrollView scroll, ViewLabels iconOriginal)
    {
        customChara = charaSelect;
        customSkill = cusSkill;
        settingCharaStatus = charaStatus;
        charaIconScroll = scroll;
        CharaIconOriginal = iconOriginal;
    }
    public void CharaIconInit()
    {
        charaIconList = new List<ViewLabels>();

        const int _iconMax = 3;

        for (int i = 0; i < _iconMax; ++i)
        {
            // Each icon is a clone of the template, which is hidden once all three exist.
            ViewLabels tempIcon = GameObject.Instantiate(CharaIconOriginal);

            UIButton iconButton = tempIcon.buttons[0];
            // The button's name stores the slot index and is parsed back on click, so renaming the
            // object would break selection.
            iconButton.gameObject.name = "" + i;
            iconButton.onClick.Clear();

            iconButton.onClick.Add(new EventDelegate(delegate ()
            {
                // Clears every highlight first, so only the clicked icon ends up marked.
                OffAllCharaIcon();

                int index = int.Parse(iconButton.gameObject.name);
                charaIconList[index].sprites[0].gameObject.SetActive(true);
                // Passes the slot index 0 to 2, not the party chara id.
                customChara.SetNowSelectChara(index);
                customSkill.SpriteSkillUpdate();
                settingCharaStatus.CharaStatusUpdate();
                SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
            }));


            tempIcon.transform.parent = charaIconScroll.transform;
            // Icons sit 200 units apart: x = 0, 200 and 400.
            tempIcon.transform.localPosition = new Vector3(200 * i, 50, 1);
            tempIcon.transform.localScale = new Vector3(1f, 1f, 1f);
            tempIcon.sprites[0].gameObject.SetActive(false);

            charaIconList.Add(tempIcon);


        }
        // Resets the scroll view after all children are added so it fits the new content.
        charaIconScroll.ResetPosition();

        CharaIconOriginal.gameObject.SetActive(false);
        // í èÌèàóù
        OffAllCharaIcon();
        // Slot 0 starts out selected.
        charaIconList[0].sprites[0].gameObject.SetActive(true);

    }
    public void UpdateCharaIcon(bool isOpenStart)
    {
        for (int i = 0; i < charaIconList.Count; ++i)
        {
            // èåèÇîªíË
            int party_id = SaveLoad.Get_Party_List(i);

            // A party id of 100 marks an empty slot and stops the loop, so later slots are left
            // unchanged.
            if (party_id == 100)
            {
                break;
            }

            // Name and icon are written only when opening; later refreshes update only the
            // level-up marker.
            if (isOpenStart)
            {
                SkillFixingBase skill = SkillStatusFixingManager.getInstance().getSkillData((SkillStatusFixingManager.CHARA_KIND)party_id);

                string name = skill.player_name;
                charaIconList[i].labels[0].text = name;
                charaIconList[i].sprites[1].spriteName = skill.charaIcon;
            }

            // á@ÉAÉCÉRÉìó†ñ≥
            charaIconList[i].objs[0].SetActive(SaveLoad.IsOkSkillLevelUp(party_id));
        }
    }
    private void OffAllCharaIcon()
    {
        for (int i = 0; i < charaIconList.Count; ++i)
        {
            charaIconList[i].sprites[0].gameObject.SetActive(false);
        }
    }

}
