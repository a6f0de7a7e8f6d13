/*
 * Runs everything that follows a won battle. StartVictory applies all rewards at once and saves:
 * stage level gain, crystals for a new record, drops, experience, a chance at a raid stage, score
 * and tutorial steps. VictoryMove then walks the victory_scene state machine. Its timers grow by
 * Time.deltaTime on each call, and its waits end only when a window or dialog callback calls
 * ChangeScene. In auto play, VictoryAutoSetting arms a closing gauge for each window. The flow
 * ends in EndVictory, QuestRetry or the raid stage select; the DarkKing subclass instead jumps to
 * another stage.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class VictoryManager
{
    /// <summary>
    /// 一戦闘終わった時
    /// </summary>
    public Action<StageDataBase> OnBattleVictory;

    GameManager _gameManager;
    StageDataSaveLoad _stageDataSaveLoad;
    protected float victory_timer;
    protected VictoryScene victory_scene;
    bool bossCheck;
    bool bossOk;
    ExpResultData expResultData;
    /// <summary>
    /// Stages opened by this win; when the list is empty, ADD_STAGE passes straight through.
    /// </summary>
    List<StageDataBase> _addStageList;
    DialogBase nowDialog;
    bool isRetry;
    /// <summary>
    /// Crystals earned for a new stage-level record; at 0, FIRST_CLEAR_BOUNUS passes through
    /// without a dialog.
    /// </summary>
    int _newRecordVal;
    UI_Auto_Result_Gage autoGageUI;
    bool _isMoneyEffect;
    /// <summary>
    /// Summed by AddScore during play; StartVictory banks it divided by 1500 and then clears it.
    /// </summary>
    long _scoreVal;
    bool isTutorialBattleEnd;
    bool isTutorialBossEnd;
    /// <summary>
    /// Counts wins across StartVictory calls for the interstitial ad and is not cleared at the
    /// start of a victory.
    /// </summary>
    int playcount;
    UI_ItemResult _itemResultUI;
    MsgDataManager msgMaster;
    /// <summary>
    /// Reset to false at the start of each StartVictory. It then drives the tripled level gain, the
    /// 1.5x experience, three drops instead of one, and the bonus banner.
    /// </summary>
    bool _fastClearBonus = true;

    public VictoryManager(GameManager game)
    {
        _gameManager = game;
        _stageDataSaveLoad = _gameManager.stageDataSaveLoad;

        msgMaster = GameManager.getInstance().GetMsgDataManager();
    }

    /// <summary>
    /// 勝利開始リクエスト
    /// </summary>
    public void StartVictory()
    {
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
        MakeSpecialItemParameterWindow.MemoryBeforeItemData();

        // Set again only when the retry dialog is offered; the RETRY auto gauge reads it to decide
        // whether to call QuestRetry.
        isRetry = false;

        //勝利時のタイムスケールがおかしいのでいったん戻しとく
        Library.timeScaleChange(1f);

        StageDataBaseManager stageData = StageDataBaseManager.getInstance();

        StageDataBase stageBase = stageData.getNowSelStage();
        _gameManager.GetBattleManager().GetBattleTimer().StopTimerMove();

        GameManager.getInstance().SetScene(GameManager.GAME_SCENE.VICTORY_SCENE);

        UI_Battle.main.CloseBattleDialog();


        _fastClearBonus = false;
        #region レベルアップ
        // NORMAL and RANDOM stages gain more as the level rises: below 30 gives 1, 30 to 99 gives
        // 2, 100 to 299 gives 4, 300 or more gives 5. Other ranks gain 1 and never get the bonus.
        int addStageLevel = 1;
        if (stageBase.rank == StageDataBase.STAGE_RANK.NORMAL || stageBase.rank == StageDataBase.STAGE_RANK.RANDOM)
        {
            if(_stageDataSaveLoad.GetNowStageLevel() >= 300)
            {
                addStageLevel = 5;
            }
            else if (_stageDataSaveLoad.GetNowStageLevel() >= 100)
            {
                addStageLevel = 4;
            }
            else if (_stageDataSaveLoad.GetNowStageLevel() >= 30)
            {
                addStageLevel = 2;
            }
            BattleTimer timer = _gameManager.GetBattleManager().GetBattleTimer();
            // The bonus applies when the timer value is at least two thirds of its maximum. With a
            // maximum of 90, a value of 60 qualifies, and at level 150 the gain becomes 4 * 3 =
            // 12.
            if (timer.GetTimer() >= timer.GetMaxTimer() / 3f * 2f)
            {
                _fastClearBonus = true;
                addStageLevel *= 3;
            }
        }

        _stageDataSaveLoad.AddClearStageNum(1);

        {
            // Every InstCounter-th win shows an interstitial and restarts the count; with
            // InstCounter 3, the third, sixth and ninth wins show one.
            playcount++;
            Debug.Log(GameAdManager.InstCounter);
            if (GameAdManager.InstCounter == playcount)
            {
                GameAdManager.Instance.ShowInterstitial();
                playcount = 0;
            }
            
        }


      
        // plusLevel is the level after this win. Newly opened stages are computed, from the old
        // level up to plusLevel, only when plusLevel reaches the level remembered for this stage.
        int plusLevel = _stageDataSaveLoad.GetNowStageLevel() + addStageLevel;
        _addStageList = new List<StageDataBase>();
        if (plusLevel >= _stageDataSaveLoad.GetStageLevelMemory(stageBase.stageId))
        {
            _addStageList = stageData.CalculationStageLevelToOpenStage(stageBase.stageId, _stageDataSaveLoad.GetNowStageLevel(), plusLevel);
        }
        // Adds the gain and returns the crystals for any new record. That amount is credited at
        // once and passed to SettingWaitMaterial; FIRST_CLEAR_BOUNUS later calls
        // CreateWaitMaterial for crystals.
        _newRecordVal = _stageDataSaveLoad.AddNowStageLevel_ReturnNewRecord(addStageLevel);
        SaveLoad.MaterialData.AddCristal(_newRecordVal);
        ItemManager.getInstance().SettingWaitMaterial(_newRecordVal, ItemMove.ITEM_TYPE.CRISTAL);

        if (stageBase.rank == StageDataBase.STAGE_RANK.RANDOM)
        {

            // The RETRY step later asks IsPlayRandomStage before it offers a retry of a RANDOM
            // stage.
            _stageDataSaveLoad.AddStagePlayNum();

        }

        #endregion レベルアップ

        // Restarts the state machine that VictoryMove walks.
        victory_timer = 0f;
        victory_scene = VictoryScene.FIRST;
        PlayerManager.GetInstance().SetStatus(CharaStatus.CHARA_ACT_STATUS.TURN);

        //クエストBGMフェードアウト
        if (stageBase.rank != StageDataBase.STAGE_RANK.BOSS && stageBase.rank != StageDataBase.STAGE_RANK.RAID)
        {
            SoundBgm.main.FadeOutBGM();
        }



        // Raid stage chance: NORMAL wins roll against 15, RANDOM against 30, and other ranks keep
        // 0. A roll at or below the value asks for a new raid stage. If GetNewRaidStage returns
        // -1, bossOk stays false and the BOSS step skips its dialog.
        bossOk = false;
        int luck = 0;
        switch (stageBase.rank)
        {
            case StageDataBase.STAGE_RANK.NORMAL: luck = 15; break;
            case StageDataBase.STAGE_RANK.RANDOM: luck = 30; break;
        }

        if (Library.getRandomInt(0, 100) <= luck)
        {
            //ボスステージでゲット！
            int getBossId = stageData.GetNewRaidStage();
            if (getBossId != -1)
            {
                bossOk = true;
                SaveLoad.addBossStage(getBossId);
            }
        }
        switch (stageBase.rank)
        {
            case StageDataBase.STAGE_RANK.RAID:
                // A cleared RAID stage is taken off the saved boss stage list.
                SaveLoad.removeBossStage(stageBase.stageId);
                break;
            case StageDataBase.STAGE_RANK.BOSS:
                break;
        }

        // Reads _fastClearBonus, so it must run after the level-up block has set it.
        ItemDropSetting();
        //経験値計算
        expResultData = PlayerManager.GetInstance().CreateExpResultData();
        if (_fastClearBonus)
        {
            for (int i = 0; i < expResultData.addExps.Length; i++)
            {
                // Fast clear multiplies each entry by 1.5 and truncates: 101 becomes 151. The extra
                // half is saved here; SaveAddExp below saves the base part.
                long bonusExp = (long)(expResultData.addExps[i] * 1.5f) - expResultData.addExps[i];
                expResultData.addExps[i] += bonusExp;
                if (bonusExp > 0) { _gameManager.charaStatusSaveData.Add_player_Exps(_gameManager.charaStatusSaveData.GetPartyCharaId(i), bonusExp); }
            }
        }
        PlayerManager.GetInstance().SaveAddExp();



        if (OnBattleVictory != null)
        {
            OnBattleVictory(stageBase);
        }

        // Integer division: an accumulated score of 4000 banks 2, and the remainder is lost when
        // _scoreVal is cleared.
        SaveLoad.MaterialData.AddScore(_scoreVal / 1500);
        _scoreVal = 0;
        if (stageBase.rank == StageDataBase.STAGE_RANK.BOSS)
        {
            SaveLoad.MySaveLoadRecode.AddBossKill(1);
        }

        _isMoneyEffect = false;

        /*          チュートリアルチェック            */
        isTutorialBattleEnd = false;
        isTutorialBossEnd = false;
        // Any win at help step 3 to 6 moves the tutorial to 7 and flags the battle-end dialog;
        // step 9 moves to 10 only on a BOSS win. QuestRetry turns 7 back to 3, and EndVictory
        // moves 7 to 9.
        if (SaveLoad.GetTutorialHelp() == 3 || SaveLoad.GetTutorialHelp() == 4 ||
            SaveLoad.GetTutorialHelp() == 5 || SaveLoad.GetTutorialHelp() == 6)
        {
            SaveLoad.SetTutorialFirstHelp(7);
            isTutorialBattleEnd = true;
        }
        else if (SaveLoad.GetTutorialHelp() == 9 && stageBase.rank == StageDataBase.STAGE_RANK.BOSS)
        {
            SaveLoad.SetTutorialFirstHelp(10);
            isTutorialBossEnd = true;
        }

        // Saves all rewards and tutorial steps before any result window opens.
        SaveLoad.SaveAll();
    }


    /// <summary>
    /// ドロップアイテムセット
    /// </summary>
    void ItemDropSetting()
    {

        //ドロップの抽選
        StageDataBase stageBase = StageDataBaseManager.getInstance().getNowSelStage();

        //ドロップアイテム処理
        UIManager.getInstance().ClearItemResultData();
        int dropNum = 1;
        if (_fastClearBonus)
        {
            dropNum = 3;
        }
        else
        {
            dropNum = 1;
        }

        for (int i = 0; i < dropNum; i++)
        {
            TreasureBoxManager.GetInstance().SettingGiveDropTreasure(stageBase.dropData.TreasureDataList, stageBase.dropData.fixednessTreasureDataList);
        }

    }

    protected enum VictoryScene
    {
        FIRST,
        POSE,
        POSE_WAIT,
        TREASURE,
        TREASURE_WAIT,
        ITEM_WAIT,
        EXP,
        EXP_WAIT,
        FIRST_CLEAR_BOUNUS,
        FIRST_CLEAR_BOUNUS_WAIT,
        ADD_STAGE,
        ADD_STAGE_WAIT,
        TUTORIAL,
        TUTORIAL_WAIT,
        BOSS,
        RETRY,
        RETRY_WAIT,
        DARK_KING_VICTORY_WAIT,
        DARK_KING_VICTORY_FADE_WAIT,
        MOVIE
    }

    /// <summary>
    /// VictoryScene中身
    /// </summary>
    public virtual void VictoryMove()
    {

        // The switch acts on the state at entry, so a ChangeScene inside a case takes effect on
        // the next call. The DarkKing override switches after this returns and sees the new state
        // in the same call.
        VictoryScene now = victory_scene;
        
        //あれ・・・戻ってる！
        Library.timeScaleChange(1f);
        switch (now)
        {
            // FIRST, POSE_WAIT and TREASURE each wait 1.2 seconds; POSE does its work in a single
            // call.
            case VictoryScene.FIRST:
                victory_timer += Time.deltaTime;
                if (victory_timer >= 1.2f)
                {
                    ChangeScene(VictoryScene.POSE);
                    victory_timer = 0f;

                }
                break;
            case VictoryScene.POSE:
                // Shows or hides the fast clear banner; TREASURE_WAIT hides it again when the item
                // window opens.
                UI_Battle.main.FastBonusDisp(_fastClearBonus);
                SoundManager.main.Play(SoundManager.SOUND_TYPE.victory, false, 1f, 0.8f);
                ChangeScene(VictoryScene.POSE_WAIT);
                victory_timer = 0f;
                PlayerManager.GetInstance().setPlayerAnimes(animeBase.AnimeType.victory);
                break;
            case VictoryScene.POSE_WAIT:
                victory_timer += Time.deltaTime;
                if (victory_timer >= 1.2f)
                {
                    victory_timer = 0f;
                    ChangeScene(VictoryScene.TREASURE);
                    PlayerManager.GetInstance().setPlayerAnimes(animeBase.AnimeType.victory_loop);
                }

                break;
            case VictoryScene.TREASURE:
                victory_timer += Time.deltaTime;
                if (victory_timer >= 1.2f)
                {
                    ChangeScene(VictoryScene.TREASURE_WAIT);
                    victory_timer = 0;
                    // The box is created as the state changes, so TREASURE_WAIT's timer starts
                    // from 0 at creation.
                    TreasureBoxManager.GetInstance().createTreasure(_fastClearBonus);

                }
                break;
            case VictoryScene.TREASURE_WAIT:
                victory_timer += Time.deltaTime;
                // _isMoneyEffect stops the gold effect from spawning on every frame between 1 and
                // 2 seconds.
                if (victory_timer >= 1.0f && !_isMoneyEffect)
                {

                    ItemManager.getInstance().CreateWaitMaterial(ItemMove.ITEM_TYPE.GOLD);
                    _isMoneyEffect = true;
                }

                // At 2 seconds the item result window opens. ITEM_WAIT is set before
                // VictoryAutoSetting so that its ITEM_WAIT case arms the gauge, and bossCheck is
                // cleared here for the later BOSS step.
                if (victory_timer >= 2.0f)
                {
                    _itemResultUI = UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_ITEM_RESULT) as UI_ItemResult;
                    ChangeScene(VictoryScene.ITEM_WAIT);

                    VictoryAutoSetting();

                    victory_timer = 0;
                    bossCheck = false;

                    // Removing before adding keeps a single closeItemWindow subscription.
                    _itemResultUI.OnClose -= closeItemWindow;
                    _itemResultUI.OnClose += closeItemWindow;
                    UI_Battle.main.FastBonusDisp(false);
                }
                break;
            // This state is left only through closeItemWindow, which sets EXP.
            case VictoryScene.ITEM_WAIT:
                //UIの切り替え待ち
                break;
            case VictoryScene.EXP:
                // VictoryAutoSetting runs while the state is still EXP, which its switch expects;
                // closeExpWindow later moves on to FIRST_CLEAR_BOUNUS.
                UI_EXP_RESULT exp = UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_EXP_RESULT) as UI_EXP_RESULT;
                exp.OnClose += closeExpWindow;
                exp.SetExpResultData(expResultData);

                VictoryAutoSetting();

                ChangeScene(VictoryScene.EXP_WAIT);
                break;
            case VictoryScene.EXP_WAIT:
                //UIの切り替え待ち
                break;
            case VictoryScene.FIRST_CLEAR_BOUNUS:

                // Shows the record dialog only for a positive reward. The text gives crystals
                // before and after: with 12 earned and 112 held it reads 100→112.
                if (_newRecordVal >= 1)
                {
                    string msgPlus = msgMaster.GetMsgList("Victory1") + _newRecordVal + msgMaster.GetMsgList("Victory2")
                        + (SaveLoad.MaterialData.GetCristal() - _newRecordVal) + "→" + SaveLoad.MaterialData.GetCristal() + msgMaster.GetMsgList("Victory3");

                    DialogClose();
                    nowDialog = DialogManager.GetInstance().createDialog(null, msgMaster.GetMsgList("Victory4"), msgPlus, DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
                    nowDialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);
                    nowDialog.OnClose += closeClearBonus;
                    VictoryAutoSetting();

                    ItemManager.getInstance().CreateWaitMaterial(ItemMove.ITEM_TYPE.CRISTAL);

                }

                // Both branches go to the wait state. With a dialog, closeClearBonus leaves it;
                // with a reward of 0, the wait case leaves on the next call.
                ChangeScene(VictoryScene.FIRST_CLEAR_BOUNUS_WAIT);
                break;
            case VictoryScene.FIRST_CLEAR_BOUNUS_WAIT:
                if (_newRecordVal == 0)
                {
                    ChangeScene(VictoryScene.ADD_STAGE);
                }
                break;
            case VictoryScene.ADD_STAGE:

                // Lists each new stage after the Victory5 heading as its rank text in brackets
                // followed by its name, one per line.
                if (_addStageList.Count >= 1)
                {
                    string stageListMsg = msgMaster.GetMsgList("Victory5");
                    foreach (StageDataBase stage in _addStageList)
                    {
                        stageListMsg += "[" + StageDataBase.StageRankText[(int)stage.rank] + "]";
                        stageListMsg += stage.GetName() + "\n";
                    }

                    DialogClose();
                    nowDialog = DialogManager.GetInstance().createDialog(null, msgMaster.GetMsgList("Victory6"), stageListMsg, DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
                    nowDialog.OnClose += CloseAddStage;
                    nowDialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);
                    VictoryAutoSetting();
                }

                ChangeScene(VictoryScene.ADD_STAGE_WAIT);
                break;
            case VictoryScene.ADD_STAGE_WAIT:
                // Passes through only when no stage was opened; otherwise CloseAddStage moves to
                // TUTORIAL.
                if (_addStageList.Count == 0)
                {
                    ChangeScene(VictoryScene.TUTORIAL);
                }
                break;
            case VictoryScene.TUTORIAL:
                // Tutorial dialogs end the victory when closed and leave the state at
                // TUTORIAL_WAIT, so the BOSS and RETRY steps are skipped and no auto gauge is
                // armed.
                if (isTutorialBattleEnd)
                {
                    DialogBase dlg = DialogManager.GetInstance().createDialog(null, msgMaster.GetMsgList("Tutorial11"), 
                        msgMaster.GetMsgList("Tutorial12"), DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
                    dlg.OnClose += () => { EndVictory(); };

                    ChangeScene(VictoryScene.TUTORIAL_WAIT);
                }
                else if (isTutorialBossEnd)
                {

                    DialogBase dlg = DialogManager.GetInstance().createDialog(null, msgMaster.GetMsgList("Tutorial17"),
                           msgMaster.GetMsgList("Tutorial18"), DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
                    dlg.OnClose += () => { EndVictory(); };

                    ChangeScene(VictoryScene.TUTORIAL_WAIT);
                }
                else
                {
                    ChangeScene(VictoryScene.BOSS);
                }
                break;
            case VictoryScene.TUTORIAL_WAIT:

                break;
            case VictoryScene.BOSS:
                // bossCheck lets the raid offer be built once. The state stays BOSS until
                // NoBossWindow, the auto gauge, or a close of the stage select without a choice
                // moves it to RETRY.
                if (bossCheck == false)
                {
                    if (bossOk == true)
                    {
                        DialogClose();
                        nowDialog = DialogManager.GetInstance().createDialog(null, msgMaster.GetMsgList("Victory7"), msgMaster.GetMsgList("Victory8"), DialogBase.DIALOG_TYPE.YES_NO, DialogBase.SCREEN_SIZE.S);
                        nowDialog.OnYes += GotoRaid;
                        nowDialog.OnNo += NoBossWindow;
                        nowDialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);
                        VictoryAutoSetting();
                    }
                    else
                    {
                        ChangeScene(VictoryScene.RETRY);
                    }
                    bossCheck = true;
                }
                break;
            case VictoryScene.RETRY:
                {
                    // The next dialog depends on the rank. NORMAL and RANDOM offer a retry, except
                    // a RANDOM stage rejected by IsPlayRandomStage, which only ends. RAID offers a
                    // rewarded video when IsMovieShow allows. BOSS only ends.
                    StageDataBase stageData = StageDataBaseManager.getInstance().getNowSelStage();
                    //リトライチェック
                    if (stageData.rank == StageDataBase.STAGE_RANK.NORMAL || stageData.rank == StageDataBase.STAGE_RANK.RANDOM)
                    {
                        DialogClose();
                        if (stageData.rank == StageDataBase.STAGE_RANK.RANDOM && !_stageDataSaveLoad.IsPlayRandomStage(stageData.stageId))
                        {
                            nowDialog = DialogManager.GetInstance().createDialog(null, msgMaster.GetMsgList("Victory9"), msgMaster.GetMsgList("Victory10"), DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
                            nowDialog.OnClose += EndVictory;
                            nowDialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);
                        }
                        else
                        {
                            nowDialog = DialogManager.GetInstance().createDialog(null, msgMaster.GetMsgList("Victory9"), msgMaster.GetMsgList("Victory11"), DialogBase.DIALOG_TYPE.YES_NO, DialogBase.SCREEN_SIZE.S);
                            nowDialog.OnYes += QuestRetry;
                            nowDialog.OnNo += EndVictory;
                            nowDialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);
                            isRetry = true;
                        }
                    }
                    else if (stageData.rank == StageDataBase.STAGE_RANK.RAID)
                    {
                        DialogClose();
                        if (SaveLoad.MaterialData.IsMovieShow())
                        {
                            // MOVIE is set before VictoryAutoSetting runs below, so in auto mode
                            // the gauge is closed and nothing is armed. The ChangeScene at the end
                            // of the case then moves on to RETRY_WAIT.
                            victory_scene = VictoryScene.MOVIE;
                            nowDialog = DialogManager.GetInstance().createDialog(null, msgMaster.GetMsgList("Victory12"), msgMaster.GetMsgList("Victory13"), DialogBase.DIALOG_TYPE.YES_NO, DialogBase.SCREEN_SIZE.S);
                            // Plain assignment replaces any OnYes handlers with the video request.
                            // The video calls OkMovie on success and FailedMovie on failure.
                            nowDialog.OnYes = () => { GameAdManager.Instance.ShowVideo( () => OkMovie(), () => FailedMovie() ); };
                            nowDialog.OnNo += EndVictory;
                            nowDialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);
                        }
                        else
                        {

                            nowDialog = DialogManager.GetInstance().createDialog(null, msgMaster.GetMsgList("Victory14"), msgMaster.GetMsgList("Victory15"), DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
                            nowDialog.OnClose += EndVictory;
                            nowDialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);
                        }
                    }
                    else if (stageData.rank == StageDataBase.STAGE_RANK.BOSS)
                    {
                        //ダークキングの攻略
                        DialogClose();
                        nowDialog = DialogManager.GetInstance().createDialog(null, msgMaster.GetMsgList("Victory16"), msgMaster.GetMsgList("Victory17"), DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
                        nowDialog.OnClose += EndVictory;
                        nowDialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);
                    }
                    // Runs for every rank while the scene is still RETRY (or MOVIE), arming the
                    // gauge that closes the dialog and retries if isRetry is set.
                    VictoryAutoSetting();
                }
                ChangeScene(VictoryScene.RETRY_WAIT);
                break;
            case VictoryScene.RETRY_WAIT:
                break;
        }
    }

    /// <summary>
    /// Each step closes the previous tracked dialog before creating the next, so at most one is
    /// held in nowDialog.
    /// </summary>
    void DialogClose()
    {
        if (nowDialog != null)
        {
            nowDialog.close();
            nowDialog = null;
        }
    }

    /// <summary>
    /// Works only in auto play. It opens a 4 second gauge whose end action depends on the state at
    /// call time, so callers must set or keep the matching state first. In MOVIE it closes any open
    /// gauge instead, leaving the video choice to the player.
    /// </summary>
    void VictoryAutoSetting()
    {
        VictoryScene now = victory_scene;
        if (SaveLoad.MySystemData.GetGameAuto())
        {
            if (now == VictoryScene.MOVIE)
            {
                if (autoGageUI != null)
                {
                    autoGageUI.Close();
                }

                return;
            }
            autoGageUI = UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_AUTO_RESULT_GAGE) as UI_Auto_Result_Gage;
            float wait = 4;
            switch (now)
            {
                case VictoryScene.ITEM_WAIT:
                    autoGageUI.OnGageTimeEnd = () => { _itemResultUI.Close(); };
                    break;
                case VictoryScene.EXP:
                    autoGageUI.OnGageTimeEnd = () => { UI_EXP_RESULT.main.Close(); };
                    break;
                case VictoryScene.FIRST_CLEAR_BOUNUS:
                    autoGageUI.OnGageTimeEnd = () => { DialogClose(); };
                    break;
                case VictoryScene.ADD_STAGE:
                    autoGageUI.OnGageTimeEnd = () => { DialogClose(); };
                    break;
                case VictoryScene.BOSS:
                    // Auto play declines the raid offer and goes on to RETRY.
                    autoGageUI.OnGageTimeEnd = () => { DialogClose(); NoBossWindow(); };
                    break;
                case VictoryScene.RETRY:
                    autoGageUI.OnGageTimeEnd = () =>
                    {
                        // Closing an OK dialog already runs EndVictory through its OnClose.
                        DialogClose();
                        nowDialog = null;
                        // isRetry marks the YES_NO retry dialog; auto play answers it by calling
                        // QuestRetry.
                        if (isRetry == true)
                        {
                            QuestRetry();
                        }

                    };
                    break;
            }
            autoGageUI.SettingAutoGage(wait);
        }
    }


    void closeItemWindow()
    {
        ChangeScene(VictoryScene.EXP);
        // Unsubscribes itself so that the window's close advances the flow only once.
        _itemResultUI.OnClose -= closeItemWindow;
    }

    void closeExpWindow()
    {
        ChangeScene(VictoryScene.FIRST_CLEAR_BOUNUS);
        UI_EXP_RESULT.main.OnClose -= closeExpWindow;
    }

    void closeClearBonus()
    {
        ChangeScene(VictoryScene.ADD_STAGE);
    }

    void CloseAddStage()
    {
        ChangeScene(VictoryScene.TUTORIAL);
    }


    /// <summary>
    /// Serves both as the raid dialog's No answer and as the BOSS auto gauge action.
    /// </summary>
    void NoBossWindow()
    {
        ChangeScene(VictoryScene.RETRY);
    }

    /// <summary>
    /// Restarts the stage in place. StageFirstSetting(false) sets the stage up again, the enemy
    /// count, top message, touch and score displays are reset, and the player returns to NORMAL
    /// status. A tutorial at step 7 goes back to 3, so the next win shows the battle-end tutorial
    /// again.
    /// </summary>
    public void QuestRetry()
    {
        //チュートリアル
        if (SaveLoad.GetTutorialHelp() == 7)
        {
            SaveLoad.SetTutorialFirstHelp(3);
            UI_HOME.main.UpdateHelp();
        }

        _gameManager.StageFirstSetting(false);

        EnemyManager.getInstance().EnemyCountInit();
        UI_Battle.main.UpdateTopMsg();
        UI_Battle.main.TouchInit();
        UI_Battle_CharaStatus.main.ScoreInit();
        PlayerManager.GetInstance().SetStatus(CharaStatus.CHARA_ACT_STATUS.NORMAL);
    }

    /// <summary>
    /// Returns home. At tutorial step 7 it advances to 9, shows the next tutorial dialog and saves
    /// the step.
    /// </summary>
    void EndVictory()
    {
        _gameManager.InitMaterialAndGoHome();
        //チュートリアル
        if (SaveLoad.GetTutorialHelp() == 7)
        {
            SaveLoad.SetTutorialFirstHelp(9);
            MsgDataManager msgMaster = _gameManager.GetMsgDataManager();

            DialogManager.GetInstance().createDialog(null, msgMaster.GetMsgList("Tutorial13"), msgMaster.GetMsgList("Tutorial14"), DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
            SaveLoad.SaveAll();
        }
    }

    void ChangeScene(VictoryScene scene)
    {
        victory_scene = scene;
    }

   /// <summary>
   /// Game-over path: plays the sound, closes any tracked victory dialog and opens the game over
   /// screen, without touching victory_scene.
   /// </summary>
   public void NormalGameOver()
    {

        SoundManager.main.Play(SoundManager.SOUND_TYPE.ori_gameover, false, 1f, 0.8f);
        DialogClose();
        
        UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_GAMEOVER);
    }

    /// <summary>
    /// Opens the raid stage select. Both lambdas share isNotSkip: choosing a stage sets it, and a
    /// close without a choice sends the flow back to RETRY. After a choice the state stays BOSS,
    /// where bossCheck stops the offer from reappearing.
    /// </summary>
    void GotoRaid()
    {
        UI_STAGESEL sel = UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_STAGE_SEL) as UI_STAGESEL;
        sel.IsCloseOpenTopStageSelect = false;
        bool isNotSkip = false;

        sel.OnStageSelect = () =>
        {
            isNotSkip = true;
        };
        sel.OnClose = () =>
        {
            if (isNotSkip == false)
            {
                ChangeScene(VictoryScene.RETRY);
            }
        };

        UI_STAGESEL.main.SetUpList(UI_STAGESEL.STAGE_SELECT_TYPE.RAID);
    }


    /// <summary>
    /// Adds up during battle; StartVictory converts and clears the total.
    /// </summary>
    public void AddScore(long val)
    {
        _scoreVal += val;
    }
    
    /// <summary>
    /// 広告で救われた時
    /// </summary>
    void OkMovie()
    {
        // Clears the running totals before ItemDropSetting draws a new set of drops, using the
        // same _fastClearBonus count as the win.
        ItemManager.getInstance().AllCristal = 0;
        ItemManager.getInstance().AllMoney = 0;

        ItemDropSetting();

        _itemResultUI = (UI_ItemResult)UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_ITEM_RESULT);
        _itemResultUI.OnClose -= ItemCloseToEndVictory;
        _itemResultUI.OnClose += ItemCloseToEndVictory;
        // Crystal drops fly out as they are given; only the gold waits for this call.
        ItemManager.getInstance().CreateWaitMaterial(ItemMove.ITEM_TYPE.GOLD);

        // Records the viewing time and saves the new drops.
        SaveLoad.MaterialData.SetMovieShowTime();
        SaveLoad.SaveAll();

        // In C#, removing a handler that is not attached does nothing, so this runs whether or not
        // OkMovie and FailedMovie were subscribed to AdsManagerData.
        ReleaseMovieEvent();
    }
    /// <summary>
    /// 広告見れなかった
    /// </summary>
    void FailedMovie()
    {
        DialogBase dlg = DialogManager.GetInstance().createDialog(null, msgMaster.GetMsgList("Ads6"), msgMaster.GetMsgList("Victory18"), DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
        // Pressing OK ends the victory without a new drop draw.
        dlg.OnOk += EndVictory;
        ReleaseMovieEvent();
    }

    void ReleaseMovieEvent()
    {
        GameManager.getInstance().AdsManagerData.OnAdsOk -= OkMovie;
        GameManager.getInstance().AdsManagerData.OnAdsFailed -= FailedMovie;

    }

    void ItemCloseToEndVictory()
    {
        // Detaches itself first so that a later close of the same window does not end the victory
        // again.
        _itemResultUI.OnClose -= ItemCloseToEndVictory;

        EndVictory();

    }
}

/// <summary>
/// Variant that follows the shared pose steps with an earthquake sequence instead of treasure and
/// result windows, then sets up another stage.
/// </summary>
public class VictoryManager_DarkKing : VictoryManager
{

    public VictoryManager_DarkKing(GameManager game) : base(game)
    {
    }


    float shakeTimer;
    int shakeNum;
    public override void VictoryMove()
    {
        // The base runs first and may move the state. This switch then sees TREASURE in the same
        // call in which POSE_WAIT set it, so the base TREASURE case and every step after it never
        // run.
        base.VictoryMove();
        switch (victory_scene)
        {
            case VictoryScene.TREASURE:
                victory_scene = VictoryScene.DARK_KING_VICTORY_WAIT;
                victory_timer = 0;
                SoundManager.main.Play(SoundManager.SOUND_TYPE.Zisin, false, 1f, 0.8f);
                ShackManager.getInstance().shake(15f);
                break;
            case VictoryScene.DARK_KING_VICTORY_WAIT:
                victory_timer += Time.deltaTime;
                // ShakeAnime fires about every 0.5 seconds over the 5 second wait and the 1 second
                // fade.
                ShakeAnime();
                if (victory_timer >= 5f)
                {
                    victory_timer = 0f;
                    FadeMove.getInstance().StartFade();
                    victory_scene = VictoryScene.DARK_KING_VICTORY_FADE_WAIT;
                }

                break;
            case VictoryScene.DARK_KING_VICTORY_FADE_WAIT:
                victory_timer += Time.deltaTime;
                ShakeAnime();
                if (victory_timer >= 1f)
                {
                    // Sets the battle's stage id directly and starts stage setup, leaving the
                    // victory flow.
                    GameManager.getInstance().GetBattleManager().NowStageId = 205;
                    GameManager.getInstance().GoToStageSetting();
                }
                break;
        }
    }

    /// <summary>
    /// Every 0.5 seconds plays the quake sound with a stronger shake: 10, then 15, 20 and so on,
    /// rising by 5 each time because shakeNum only grows.
    /// </summary>
    void ShakeAnime()
    {
        shakeTimer += Time.deltaTime;

        if (shakeTimer >= 0.5f)
        {
            shakeTimer = 0f;
            SoundManager.main.Play(SoundManager.SOUND_TYPE.Zisin, false, 1f, 0.8f);
            ShackManager.getInstance().shake(10 + (5 * shakeNum));
            shakeNum++;
        }
    }
}
