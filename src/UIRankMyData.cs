/*
 * Fills one ranking row, used both for the player's own entry and as the template for other
 * rankers. UpdateData writes the name, score, battle power and party icons, and ChangeMyRankColor
 * tints the row red and restores the saved user name when the row belongs to the player.
 * UpdateMyData pulls every value from SaveLoad, and the name-edit button runs that path again
 * after a rename.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIRankMyData : MonoBehaviour {

    [SerializeField]
    private UILabel MyNameLabel;

    [SerializeField]
    private UILabel MyScoreLabel;

    [SerializeField]
    private UILabel MyBattlePointLabel;

    [SerializeField]
    private UIButton NameEditButton;

    [SerializeField]
    private List<UISprite> CharaIconSpriteList;

    void Start()
    {
        if (NameEditButton != null)
        {
            // Clearing first leaves exactly one handler on the button.
            NameEditButton.onClick.Clear();
            NameEditButton.onClick.Add(new EventDelegate(() =>
            {
                var dialog =DialogManager.GetInstance().CreateNameDialog();
                // After a rename this refreshes the row, saves, then rebuilds the ranking list
                // through UI_RANK.main, which must already be set by that screen's OnStart.
                dialog.OnYes = () =>
                {
                    UpdateMyData();
                    SaveLoad.SaveAll();
                    UI_RANK.main.RankerUpdate();
                };
            }));
        }
    }

    public void UpdateMyData()
    {
        UpdateData(SaveLoad.GetUserName(), SaveLoad.MaterialData.GetScore().ToString(), SaveLoad.CalculationBattlePoint().ToString(), SaveLoad_Ranking.ConvertRankingPartyTextToIdList(SaveLoad.RankingData.MakeRankingPartyText()));
    }

    public void UpdateData(string name, string score, string battlePoint, List<int> charaIdList)
    {
        MyNameLabel.text = name;
        MyScoreLabel.text = score;
        MyBattlePointLabel.text = battlePoint;

        // The loop walks the sprite slots, so charaIdList must hold at least as many ids as there
        // are sprites.
        for(int i=0;i<CharaIconSpriteList.Count;i++)
        {
            UISprite uiSprite = CharaIconSpriteList[i];
            // An empty slot (100) has no icon.
            if (charaIdList[i] == 100)
            {
                uiSprite.spriteName = string.Empty;
                continue;
            }

            var charaIconData = SkillStatusFixingManager.getInstance().getSkillData((SkillStatusFixingManager.CHARA_KIND)charaIdList[i]);

            uiSprite.spriteName = charaIconData.charaIcon;
        }
    }

    public void ChangeMyRankColor(bool isPlayer)
    {
        var color = new Color(0f, 0f, 0f);
        if(isPlayer)
        {
            color = new Color(1f, 0f, 0f);
            // For the player's row this replaces the name text set by UpdateData, so "3:Name"
            // becomes the saved user name alone.
            MyNameLabel.text = SaveLoad.GetUserName();
        }

        MyNameLabel.color = color;
        MyScoreLabel.color = color;
        MyBattlePointLabel.color = color;
    }
}
