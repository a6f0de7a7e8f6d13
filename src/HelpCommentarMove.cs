/*
 * Commentary window that cycles random help lines chosen by the current game scene. FirstSetting
 * loads 22 home, 20 battle and 5 boss lines by numbered message keys. OnMove counts UpdateTimer
 * down each frame, and at zero SettingRandomText picks a line. The SettingCommentary override
 * resets the countdown to 10 seconds, so a new line follows about every 10 seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ç¢ÇÎÇ¢ÇÎÇ¢Ç∆Ç›Ç™Ç†ÇÈÇÁÇ≥ÅB
/// </summary>
public class HelpCommentarMove : CommentaryWindow
{
    public enum Tutorial_Scene
    {
        Gacha,
        Chara,
        Quest,
        BattleAttack,
        BattleAttackAuto,
        BattleSpecial,
        BattleSpecialEnd,
        BattleVictory,
        Ranking,
        Boss,
        BossEnd,
        Free,
    }

    List<string> _homeMsgs;
    List<string> _battleMsgs;
    List<string> _bossMsgs;

    /// <summary>
    /// Seconds until the next random line; counts down while text is typing too.
    /// </summary>
    float UpdateTimer;

    protected override void FirstSetting()
    {
        base.FirstSetting();

        // The override sets UpdateTimer to 10 here, so the next line must set it to 1 afterwards
        // to make the first line appear after about one second.
        SettingCommentary(string.Empty, string.Empty);
        UpdateTimer = 1;

        var msg = GameManager.getInstance().GetMsgDataManager();

        _homeMsgs = new List<string>();
        // Loads keys HomeHelp1 through HomeHelp22.
        for ( int i = 0; i < 22; ++i)
        {
            _homeMsgs.Add(msg.GetMsgList("HomeHelp" + (1 + i)));
        }

        _battleMsgs = new List<string>();
        for (int i = 0; i < 20; ++i)
        {
            _battleMsgs.Add(msg.GetMsgList("HomeBattle" + (1 + i)));
        }

        _bossMsgs = new List<string>();
        for (int i = 0; i < 5; ++i)
        {
            _bossMsgs.Add(msg.GetMsgList("HomeBoss" + (1 + i)));
        }
    }

    protected override void OnMove()
    {
        base.OnMove();

        UpdateTimer -= Time.deltaTime;
        // Checked on every frame, so while SettingRandomText returns early the timer stays at or
        // below zero and the check repeats.
        if (UpdateTimer <= 0)
        {
            SettingRandomText();
        }

    }

    /// <summary>
    /// Empty, so the call from HelpCommentManager changes nothing here.
    /// </summary>
    public void UpdateComment()
    {
    }

    public override void SettingCommentary(string title, string text)
    {
        base.SettingCommentary(title, text);
        UpdateTimer = 10;
    }

    void SettingRandomText()
    {
        // ñ‚âÛ
        GameManager.GAME_SCENE scene = GameManager.getInstance().getScene();
        string msg = string.Empty;

        switch ( scene )
        {
            case GameManager.GAME_SCENE.STAGE_SELECT:
                // çÏÇ¡ÇΩê®ÇÕÅAUIMenuÇí®Ç◊ÇƒÅAÉzÅ[ÉÄÇæÇØÇæÇ¡ÇΩÇÁÉZÉbÉgÇ∑ÇÈÅB
                if (UIManager.getInstance().is_UI_OpenToOutside(UIEnum.UI_TYPE.UI_HOME) )
                {
                    return;
                }
                // Random.Range with integer bounds excludes the upper bound, so the index is 0 to
                // Count - 1.
                msg = _homeMsgs[ UnityEngine.Random.Range(0,_homeMsgs.Count )];
                break;
            case GameManager.GAME_SCENE.BATTLE_SCENE:
                msg = _battleMsgs[UnityEngine.Random.Range(0, _battleMsgs.Count)];
                break;
            case GameManager.GAME_SCENE.BOSS_SCENE:
                msg = _bossMsgs[UnityEngine.Random.Range(0, _bossMsgs.Count)];
                break;
            // Other scenes set empty text, which still resets the 10-second countdown.
            default:
                msg = string.Empty;
                break;
        }
        // The base adds "[000000]" in front, so the label receives "[000000][ffffff]" followed by
        // the line, and the white tag overrides the black one.
        SettingCommentary(string.Empty, "[ffffff]" + msg);
    }
}
