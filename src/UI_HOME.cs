/*
 * Runs the home screen layer of the UI manager: the top status bar, the bottom button row, and the
 * settings buttons for town and battle. OnStart wires the buttons, sets up both help comment
 * managers and publishes the instance through the static main. OpenMove resets the battle power
 * display and restarts a half-second loop that refreshes the bottom row. Move runs each tick,
 * hiding the settings button while another UI covers home and offering a quit dialog on Escape.
 * Map route points call ActionMapRoutePoint to clear home and open the screen linked to that
 * point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_HOME : UIBase
{
    public static UI_HOME main;

    [SerializeField] UIButton SettingButton;
    [SerializeField] UIButton SettingButtonBattle;

    [SerializeField] GameObject EventIconYado;
    [SerializeField] GameObject EventIconExit;
    [SerializeField] GameObject EventIconNormalDungeon;
    [SerializeField] GameObject EventIconStoryDungeon;

    [SerializeField] UITopStatus uITopStatus;

    [SerializeField] public UI_HOME_UnderUI underUI;
    [SerializeField] HelpCommentManager HelpCommentManagerObject;

    [SerializeField] HelpCommentManager HelpCommentManagerObjectBattle;
    public HelpCommentManager HelpCommentManagerBaseHome { get; private set; }
    public HelpCommentManager HelpCommentManagerBaseBattle { get; private set; }

    public enum ACTION_KIND_MAPROUTE
    {
        NONE,
        CAMP,
        SHOP,
        PRIVATE,
        RANK,
        QUEST,
    }

    /// <summary>
    /// Both help managers must be assigned in the inspector, since FirstSetting is called on each
    /// without a check. Clearing onClick before adding keeps a repeated OnStart from stacking
    /// handlers.
    /// </summary>
    public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);
        type = UIEnum.UI_TYPE.UI_HOME;

        HelpCommentManagerBaseHome = HelpCommentManagerObject;
        HelpCommentManagerBaseHome.FirstSetting();
        HelpCommentManagerBaseBattle = HelpCommentManagerObjectBattle;
        HelpCommentManagerBaseBattle.FirstSetting();

        SettingButton.onClick.Clear();
        SettingButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false);
            UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_SETTING);
        }));

        SettingButtonBattle.onClick.Clear();
        SettingButtonBattle.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false);
            UI_Battle.main.EscapeOpen();
        }));

        // main is assigned before ChangeBattleMode, so the screen starts in town mode with the
        // battle settings button hidden.
        main = this;

        main.ChangeBattleMode(false);

        notEscapeKeyCloseUI = true;
    }

    /// <summary>
    /// Passing true to SettingLabelTrueBattlePower shows the current power without a "+" animation
    /// for changes made while home was closed. Input is blocked for 1.4 seconds. The stage select
    /// music starts only in the STAGE_SELECT scene.
    /// </summary>
    public override void OpenMove()
    {
        SettingBattlePoint();
        RouteManager.GetInstance().SetInputStopTimer(1.4f);

        if (GameManager.getInstance().getScene() == GameManager.GAME_SCENE.STAGE_SELECT)
        {
            SoundBgm.main.playBgm(GameEnum.SOUND_TYPE_BGM.stageSelect, true);
        }

        // StopAllCoroutines ensures that reopening home leaves only one PeriodicUpdateStatus loop
        // running.
        StopAllCoroutines();
        StartCoroutine(PeriodicUpdateStatus());

        GameManager.getInstance().UpdateRankingData();

        base.OpenMove();
    }

    public override void Move()
    {
        base.Move();

        // This runs every tick, so it overrides the settings button state set by ChangeBattleMode
        // or OffLeftUpperButton whenever Move is running.
        if (uiManager.is_UI_OpenToOutside(UIEnum.UI_TYPE.UI_HOME))
        {
            SettingButton.gameObject.SetActive(false);
        }
        else
        {
            SettingButton.gameObject.SetActive(true);
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The quit confirmation opens only when no UI is over home and no dialog is already
            // open, so repeated Escape presses do not stack dialogs. Application.Quit runs only on
            // Yes.
            if (UIManager.getInstance().is_UI_OpenToOutside(UIEnum.UI_TYPE.UI_HOME) == false && DialogManager.GetInstance().IsOpenDialog() == false)
            {
                DialogBase dialog = DialogManager.GetInstance().createDialog(null, "ゲーム終了", "ゲームをやめるのか？"
                    , DialogBase.DIALOG_TYPE.YES_NO, DialogBase.SCREEN_SIZE.S);
                dialog.OnYes += () =>
                {
                    Application.Quit();
                };
            }
        }

    }

    public override void Close()
    {
        base.Close();
    }

    public void SettingBattlePoint()
    {
        uITopStatus.SettingLabelTrueBattlePower(true);
    }

    /// <summary>
    /// Battle mode hides the bottom row and swaps the settings button for the one that opens the
    /// battle escape menu.
    /// </summary>
    public void ChangeBattleMode(bool battleMode)
    {
        if (battleMode)
        {
            this.underUI.gameObject.SetActive(false);
            this.SettingButton.gameObject.SetActive(false);
            this.SettingButtonBattle.gameObject.SetActive(true);
        }
        else
        {
            this.underUI.gameObject.SetActive(true);
            this.SettingButton.gameObject.SetActive(true);
            this.SettingButtonBattle.gameObject.SetActive(false);
        }
    }

    public void OffLeftUpperButton()
    {
        this.SettingButton.gameObject.SetActive(false);
        this.SettingButtonBattle.gameObject.SetActive(false);
    }

    public void UpdateHelp()
    {
        HelpCommentManagerBaseHome.UpdateTutorial();
        HelpCommentManagerBaseBattle.UpdateTutorial();
    }

    /// <summary>
    /// The first refresh comes 0.2 seconds after opening, and later ones come every 0.5 seconds.
    /// UpdateUnderUI returns early until its buttons exist.
    /// </summary>
    IEnumerator PeriodicUpdateStatus()
    {
        WaitForSeconds wait = new WaitForSeconds(0.5f);

        yield return new WaitForSeconds(0.2f);
        while (true)
        {
            underUI.UpdateUnderUI();
            yield return wait;
        }
    }

    public void ActionMapRoutePoint(UI_HOME.ACTION_KIND_MAPROUTE dispType)
    {
        // Home UIs are cleared before any switch case, so NONE leaves only the cleared state.
        // PRIVATE opens the gacha selection.
        UIManager.getInstance().UI_Clear(UIEnum.UI_TYPE.UI_HOME);
        switch (dispType)
        {
            case UI_HOME.ACTION_KIND_MAPROUTE.SHOP:
                UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_TOP_SHOP_SEL);
                break;
            case UI_HOME.ACTION_KIND_MAPROUTE.CAMP:
                UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_YADO);
                break;
            case UI_HOME.ACTION_KIND_MAPROUTE.PRIVATE:
                UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_TOP_GACHA_SEL);
                break;
            case UI_HOME.ACTION_KIND_MAPROUTE.QUEST:
                UI_TOPSTAGE_SEL uiTopstageSel = UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_TOP_STAGE_SEL) as UI_TOPSTAGE_SEL;
                // Clearing the callback means a quest screen opened from the map runs no handler
                // set by an earlier opener.
                uiTopstageSel.OnNotSelectQuest = null;
                break;
            case UI_HOME.ACTION_KIND_MAPROUTE.RANK:
                UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_RANK);
                break;
        }
    }

    public void OffUnderTutorial()
    {
        underUI.OffUnderTutorial();
    }
}
