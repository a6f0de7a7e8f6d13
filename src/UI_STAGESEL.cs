/*
 * Builds and refreshes a stage selection window that lists normal, random, raid or boss stages in
 * a pool of reusable row views. OnStart caches the stage save data, seeds random stages when none
 * are saved, and wires the close and shuffle buttons. SetUpList then sets the list type, creates
 * the row pool once, rebuilds stageIdList, redraws the rows and writes item completion text. A
 * row's play button stores nowSelectStageId and opens a confirm dialog whose yes callback,
 * goStage, hands that ID to the battle manager. Its reset button leads to ResetStage the same way.
 * OpenMove starts a one-second timer coroutine in random mode, and Close stops it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ステージの選択
/// </summary>
public class UI_STAGESEL : UIBase {

    //ステージセレクト種類
    public enum STAGE_SELECT_TYPE
    {
        NORMAL,//ノーマル
        RANDOM,//ランダム
        RAID,  //レイド
        BOSS,  //ボス
    }

    /// <summary>
    /// Static handle that OnStart sets to the instance that started most recently.
    /// </summary>
    public static UI_STAGESEL main;

    [SerializeField]
    private ViewLabels StageOriginal;

    [SerializeField]
    private UIScrollView StageScroll;

    [SerializeField]
    private UIButton CloseButton_Random;

    [SerializeField]
    private UIButton RandomButton_Random;

    /// <summary>
    /// Shows either the shuffle-available message or a minutes:seconds countdown, both written by
    /// updateRandomOk.
    /// </summary>
    [SerializeField]
    private UILabel RandomTimerLabel;

    [SerializeField]
    private UIButton CloseButton;

    /// <summary>
    /// Both button groups are hidden in OpenMove, and SetUpList shows one of them again depending
    /// on the list type.
    /// </summary>
    [SerializeField]
    private GameObject NormalButtons;

    [SerializeField]
    private GameObject RandomButtons;

    /// <summary>
    /// Shown by UpdateStageWindow when the list is empty; only OpenMove hides it again.
    /// </summary>
    [SerializeField]
    private GameObject NotStageMsg;

    [SerializeField]
    private UILabel TitleText;

    [SerializeField]
    private UILabel ResetNumText;

    /// <summary>
    /// Shown only by UpdateTutorial, for a specific story progress and tutorial step.
    /// </summary>
    [SerializeField]
    GameObject TutorialObjectBase;

    /// <summary>
    /// Pooled rows: row i always displays stageIdList[i].
    /// </summary>
    List<ViewLabels> _stageViewList;

    //ランダムボタンアクションマネージャー
    [SerializeField]
    UIStageSelShuffleActionManager _uIStageSelShuffleActionManager;

    /// <summary>
    /// Only element 0 is written, in OnStart.
    /// </summary>
    [SerializeField]
    private List<UILabel> UI_Parts;

    /// <summary>
    /// Stage IDs in display order. UpdateStageIdList replaces it, and row click handlers index into
    /// it at click time, so a click uses the current list rather than the one present when the row
    /// was drawn.
    /// </summary>
    private List<int> stageIdList = new List<int>();

    /// <summary>
    /// Set by the row button handlers before a dialog opens, and read later by the dialog callbacks
    /// goStage and ResetStage.
    /// </summary>
    private int nowSelectStageId;

    /// <summary>
    /// Refreshed by updateRandomOk on each Move. It decides whether the shuffle button shuffles or
    /// plays a buzzer.
    /// </summary>
    bool ShuffleOk;

    /// <summary>
    /// Indexes into ViewLabels.labels. Index 3, the reset text, is used as a literal in
    /// UpdateStageWindow.
    /// </summary>
    const int Label_StageName = 0;
    const int Label_BattlePower = 1;
    const int Label_UnderVal = 2;

	//ステージ選択したら呼ばれるデリゲート先
	public System.Action OnStageSelect;

	//UITopStageSelからステージセレクトを開いたか？
	public bool IsCloseOpenTopStageSelect = true;

    /// <summary>
    /// 初期化
    /// </summary>
    public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);
        main = this;
        //Text修正
        UI_Parts[0].text = MsgMaster.GetMsgList("stageSelectUI3");
        type = UIEnum.UI_TYPE.UI_STAGE_SEL;

        _stageViewList = new List<ViewLabels>();

        // Must be cached before ShuffleRandomStage below, because that call and SetUpList read
        // _stageDataSaveLoad.
        _stageDataSaveLoad = GameManager.getInstance().stageDataSaveLoad;
        saveloadMaterial = SaveLoad.MaterialData;
        StageOriginal.gameObject.SetActive(false);
        // With no saved random stages, a first-time shuffle runs. ShuffleRandomStage also calls
        // SetUpList with the current _selectStageType, which is still NORMAL (the enum default) at
        // this point, so the row pool gets created and NormalButtons is shown.
        if (_stageDataSaveLoad.GetRandomStage().Count == 0)
        {
            ShuffleRandomStage(true);
            stageIdList = SaveLoad.getRaidStageList();
        }

        // Each onClick list is cleared before the handler is added, so calling OnStart again does
        // not stack duplicate handlers.
        CloseButton_Random.onClick.Clear();
        CloseButton_Random.onClick.Add(new EventDelegate(() =>
        {
            EscapeClose();
        }));
        CloseButton.onClick.Clear();
        CloseButton.onClick.Add(new EventDelegate(() =>
        {
            EscapeClose();
        }));

        RandomButton_Random.onClick.Clear();
        RandomButton_Random.onClick.Add(new EventDelegate(() =>
        {
            if (ShuffleOk)
            {
                SoundManager.main.Play(SoundManager.SOUND_TYPE.button5);
                // The shuffle is recorded only when the special shuffle reset is available and a
                // random stage cannot currently be played.
                if (SaveLoad.IsOK_ResetSpecialShuffle() && !GameManager.getInstance().stageDataSaveLoad.IsOkPlayRandomStage())
                {
                    SaveLoad.MySaveLoadRecode.AddQuestShuffle();
                }
                // After the shuffle, the list for the current type is rebuilt and the rows
                // redrawn, then everything is saved.
                ShuffleRandomStage(false);
                stageIdList = SaveLoad.getRaidStageList();
                UpdateStageIdList();
                UpdateStageWindow();
                _uIStageSelShuffleActionManager.TutorialReset();
                SaveLoad.SaveAll();
            }
            else
            {
                SoundManager.main.Play(SoundManager.SOUND_TYPE.Buzzer);
            }
        }));
    }

    public override void EscapeClose()
    {
        base.EscapeClose();
        // IsCloseOpenTopStageSelect defaults to true, so closing normally returns to the top stage
        // select screen.
        if (IsCloseOpenTopStageSelect)
        {
            UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_TOP_STAGE_SEL);
        }
    }

    //ステージの設置時にScrollViewを最初の位置に戻す
    public override void OpenMove()
    {
        //スクロールビューを先頭に
        StageScroll.ResetPosition();
        //ステージリセットのチェック
        _stageDataSaveLoad.CheckStageReset();
        //最初の位置に戻す
        transform.localPosition = new Vector3(0f, 0f, 0f);

        // These three stay hidden until SetUpList or UpdateStageWindow shows them again.
        RandomButtons.gameObject.SetActive(false);
        NormalButtons.gameObject.SetActive(false);
        NotStageMsg.gameObject.SetActive(false);
        base.OpenMove();

        // Any running timer is stopped first, so at most one timer coroutine exists at a time.
        StopUpdateTimer();
        // Reads the type left by the last SetUpList call; only random lists need the per-second
        // countdown.
        if (_selectStageType == STAGE_SELECT_TYPE.RANDOM)
        {
            timerUpdateCoroutine = StartCoroutine(UpdateTimer());
        }
        //チュートリアルの更新
        UpdateTutorial();
    }
    /// <summary>
    /// Loops without end, refreshing the timers once per second. It stops only when StopUpdateTimer
    /// calls StopCoroutine.
    /// </summary>
    private System.Collections.IEnumerator UpdateTimer()
    {
        // A single WaitForSeconds instance is reused on every iteration.
        var wait = new WaitForSeconds(1f);
        while (true)
        {
            UpdateStageTimer();
            yield return wait;
        }
    }
    private void StopUpdateTimer()
    {
        if (timerUpdateCoroutine != null)
        {
            StopCoroutine(timerUpdateCoroutine);
            timerUpdateCoroutine = null;
        }
    }

    //ステージ種類に応じてリストを構築
    public void SetUpList(STAGE_SELECT_TYPE type)
    {
        // NORMAL, RAID and BOSS share the normal button group; RANDOM uses its own.
        _selectStageType = type;
        switch (_selectStageType)
        {
            case STAGE_SELECT_TYPE.NORMAL:
            case STAGE_SELECT_TYPE.RAID:
            case STAGE_SELECT_TYPE.BOSS:
                NormalButtons.gameObject.SetActive(true);
                break;
            case STAGE_SELECT_TYPE.RANDOM:
                RandomButtons.gameObject.SetActive(true);
                break;
            default:
                break;
        }

        // Order matters: the pool must exist before the list is rebuilt and the rows, which index
        // the pool, are drawn. Completion text goes last, only for NORMAL and RAID, and
        // UpdateStageTimer writes the same label only for RANDOM and BOSS, so the two never
        // overwrite each other.
        WindowObjCreate();
        UpdateStageIdList();
        UpdateStageWindow();

        UnderItemCompletePar();
    }

    /// <summary>
    /// ウインドウ作成
    /// </summary>
    private void WindowObjCreate()
    {
        //Stage表示用のインスタンスを１０個作る
        if (_stageViewList.Count == 0)
        {
            // Rows sit 160 units apart at x -270: row 0 at y 0 and row 9 at y -1440.
            for (int i = 0; i < 10; i++)
            {
                var newObj = Instantiate(StageOriginal).GetComponent<ViewLabels>();
                newObj.transform.parent = StageScroll.transform;
                newObj.transform.localPosition = new Vector3(-270f, i * -160.0f, 0f);
                newObj.transform.localScale = new Vector3(1f, 1f, 1f);
                // Clones stay hidden until UpdateStageWindow activates the rows it needs.
                newObj.gameObject.SetActive(false);
                _stageViewList.Add(newObj);
            }
        }   
    }

    /// <summary>
    /// 最新のステージＩＤリスト
    /// </summary>
    void UpdateStageIdList()
    {
        // Each case also sets the window title.
        switch (_selectStageType)
        {
            case STAGE_SELECT_TYPE.NORMAL:
                // Maps the stage records of the rank to their IDs.
                stageIdList = StageDataBaseManager.getInstance().GetStageList(StageDataBase.STAGE_RANK.NORMAL).ConvertAll((x) => x.stageId);
                TitleText.text = MsgMaster.GetMsgList("StageSelectKind1");
                break;
            case STAGE_SELECT_TYPE.RANDOM:
                stageIdList = _stageDataSaveLoad.GetRandomStage();
                TitleText.text = MsgMaster.GetMsgList("StageSelectKind2");
                break;
            case STAGE_SELECT_TYPE.RAID:
                stageIdList = SaveLoad.getRaidStageList();
                TitleText.text = MsgMaster.GetMsgList("StageSelectKind3");
                break;
            case STAGE_SELECT_TYPE.BOSS:
                // クリアしていないものを上に詰める
                stageIdList = StageDataBaseManager.getInstance().GetStageList(StageDataBase.STAGE_RANK.BOSS).ConvertAll((x) => x.stageId);
                // Moves cleared boss stages to the end while keeping relative order. Example:
                // [A,B,C] with A and C cleared. A moves to give [B,C,A], B stays, C moves to give
                // [B,A,C], and then the loop ends because i has shrunk to 1.
                List<int> endList = new List<int>(); 
                // i counts the unmoved part; it shrinks with each move so that moved IDs at the
                // tail are not visited again.
                for (int i = stageIdList.Count, count = 0; count < i; count++) {
                    // Listの最後まで到達していたらおしまい
                    if (endList.Contains(stageIdList[count])) {
                        break;
                    }
                    // クリアしていたら
                    if (!StageDataBaseManager.getInstance().IsBossStageNotClear(stageIdList[count])) {
                        // 一時保存変数作っていIdを取る
                        int topId = stageIdList[count];
                        stageIdList.Remove(topId);
                        stageIdList.Add(topId);
                        endList.Add(topId);
                        // The next element has shifted into this slot, so count steps back to
                        // examine it.
                        count--;
                        i--;
                    }
                }
                TitleText.text = MsgMaster.GetMsgList("StageSelectKind4");
                break;
        }
    }

    public override void Close()
    {
        // The timer is stopped before the base close so it does not keep updating a hidden window.
        StopUpdateTimer();
        base.Close();
    }

    public override void Move()
    {
        // Shuffle availability and timer labels are refreshed on every Move call, in addition to
        // the coroutine.
        updateRandomOk();
        UpdateStageTimer();
        base.Move();
    }

    /// <summary>
    /// ウインドウ内容を更新
    /// </summary>
    void UpdateStageWindow()
    {
        // The empty-list message is only ever turned on here.
        if (stageIdList.Count == 0)
        {
            NotStageMsg.gameObject.SetActive(true);
        }

        //すべてのステージページを一旦非表示
        for (int i = 0; i < _stageViewList.Count; i++)
        {
            // Every pooled row is hidden first, so rows left over from a longer earlier list
            // disappear.
            _stageViewList[i].gameObject.SetActive(false);
        }

        //グレーアウトの時のカラー
        Color grayOutColor = new Color(0.3f, 0.3f, 0.3f);
        //表示するステージの数だけオブジェクトを操る
        for (int i = 0; i < stageIdList.Count; i++)
        {
            _stageViewList[i].gameObject.SetActive(true);
            var thisObj = _stageViewList[i];
            //オブジェクト表示
            bool isShow = false;

            //NEWのスプライト
            var spriteNew = thisObj.sprites[0];
            // The NEW sprite is always hidden when a row is drawn.
            spriteNew.gameObject.SetActive(false);

            //リセット情報表示用のテキストラベル
            var uiLabelReset = thisObj.labels[3];
           
            //表示するステージ
            var showStage = StageDataBaseManager.getInstance().GetStage(stageIdList[i]);
            if (showStage == null) {
                Library.LogError ("stageidError "+ stageIdList[i]);
            }
            string underStr = string.Empty;
            //ランダムの場合のみ
            if (_selectStageType == STAGE_SELECT_TYPE.RANDOM)
            {
                //プレイ回数を規定のを参照
                int nowPlayNum = _stageDataSaveLoad.GetStagePlayNum(showStage.stageId);
                // Remaining plays are 3 minus those played, shown in red once 3 is reached. For
                // example, 1 play shows 2 in black, and 3 plays show 0 in red.
                string color = "000000";
                if (nowPlayNum >= 3)
                {
                    color = "ff0000";
                }
                underStr = "[" + color + "]" + MsgMaster.GetMsgList("stageSelectUI7") + (3 - nowPlayNum) + "　";
            }

            //ステージ条件達成してない場合
            StageDataBaseManager.StageCheckResult ableRes = StageDataBaseManager.getInstance().IsPlayOkStage(showStage.stageId, false);
            // A locked stage shows its unlock requirement and "??????" instead of a power value;
            // isShow stays false, so its buttons are hidden.
            if (ableRes != StageDataBaseManager.StageCheckResult.OK)
            {
                string openTxt = string.Empty;
                switch (ableRes)
                {
                    //ステージレベルが足りない
                    case StageDataBaseManager.StageCheckResult.NOT_STAGE_LEVEL:
                        {
                            // Names the stage whose level unlocks this one, followed by the
                            // required level.
                            string stageName = StageDataBaseManager.getInstance().GetStage(showStage.StageLvOpen.StageId).GetName();
                            openTxt = "[444444]" + MsgMaster.GetMsgList("stageSelectUI8") + ":"
                            + stageName + "Lv" + showStage.StageLvOpen.StageLevel;
                        }
                        break;
                    //アイテムが足りない
                    case StageDataBaseManager.StageCheckResult.NOT_ITEM:
                        openTxt = "[ff2222]" + MsgMaster.GetMsgList("stageSelectUI8") + ":";
                        // Each required special item is listed in brackets.
                        foreach (int id in showStage.StageItemOpen)
                        { openTxt = openTxt + "[" + GameManager.getInstance().specialItemDataBase.GetItemData(id).GetName() + "]"; }
                        openTxt += MsgMaster.GetMsgList("stageSelectUI9");
                        break;
                    default:
                        break;
                }
                thisObj.labels[Label_StageName].text = openTxt;
                thisObj.labels[Label_BattlePower].text = "??????";
            } else if (_selectStageType == STAGE_SELECT_TYPE.BOSS && !StageDataBaseManager.getInstance().IsBossStageNotClear(showStage.stageId)) {
                // クリアしていたら
                thisObj.labels[Label_StageName].text = "[444444]" + showStage.GetName() + MsgMaster.GetMsgList("stageSelectUI10");
                // A cleared boss gets a grey name with a suffix and no power; isShow stays false,
                // so it cannot be selected.
                thisObj.labels[Label_BattlePower].text = string.Empty;
            } else {
                //ステージレベル
                var stageLevel = _stageDataSaveLoad.GetStageLevel(showStage.stageId);
                //モンスターの強さ計算する為に必要なのが、ステージタイプの数値
                var stageTypeVal = _stageDataSaveLoad.GetStageLevelToStageTypeVal(showStage.stageId);
                //テキスト
                thisObj.labels[Label_StageName].text = "[000000]" + showStage.GetName() + "[ff00ff]Lv" + stageLevel;
                // Red if the stage power is at least the player's, yellow if it is at least half,
                // white otherwise. With player 1000, a stage of 1200 is red, 600 is yellow and 400
                // is white; halving uses integer division, so 999 gives 499.
                string powerColor = "[ffffff]";
                long power = StageCalculate.CalcStageBattlePower(stageTypeVal, showStage);
                long playerbp = SaveLoad.CalculationBattlePoint();
                if (power >= playerbp)
                {
                    powerColor = "[ff0000]";
                }
                else if (power >= playerbp / 2L)
                {
                    powerColor = "[ffff00]";
                }
                underStr += "[000000]" + MsgMaster.GetMsgList("battlePower") + powerColor + StageCalculate.CalcStageBattlePower(stageTypeVal, showStage) + "[-]";
                thisObj.labels[Label_BattlePower].text = underStr;
                // Only this branch makes a row selectable.
                isShow = true;
            }

            if (isShow)
            {
                var Pushbutton = thisObj.buttons[0];
                // The row index is stored in the button name because the lambdas share the single
                // for-loop variable i. Parsing the name at click time gives this row's index
                // instead of the loop's final value.
                Pushbutton.name = i + string.Empty;
                thisObj.buttons[0].gameObject.SetActive(true);
                thisObj.buttons[0].onClick.Clear();
                thisObj.buttons[0].onClick.Add(new EventDelegate(() =>
                {
                    int cnt = int.Parse(Pushbutton.name);
                    StageDataBase stageNow = StageDataBaseManager.getInstance().GetStage(
                        stageIdList[cnt]);
                    //プレイ出来ないステージ
                    if (_selectStageType == STAGE_SELECT_TYPE.RANDOM
                        && !_stageDataSaveLoad.IsPlayRandomStage(stageNow.stageId))
                    {
                        var dialog = DialogManager.GetInstance().createDialog(this.gameObject,
                            stageNow.GetName(), stageNow.GetDetail() + "\n\n" +
                            MsgMaster.GetMsgList("stageSelectMsg1"), DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);

                        dialog.SetScreenSize(DialogBase.SCREEN_SIZE.S);

                        return;
                    }
                    // Stored before the dialog opens, so goStage reads this stage if the player
                    // confirms.
                    nowSelectStageId = stageNow.stageId;
                    int memoryStageLevel = _stageDataSaveLoad.GetStageLevelMemory(stageNow.stageId);
                    var dialog2 = DialogManager.GetInstance().createDialog(this.gameObject, stageNow.GetName(),
                        stageNow.GetDetail() + "\n[" + MsgMaster.GetMsgList("stageSelectMsg2")
                        + memoryStageLevel + "]\n" + MsgMaster.GetMsgList("stageSelectMsg3"), DialogBase.DIALOG_TYPE.YES_NO, DialogBase.SCREEN_SIZE.S);
                    // Yes enters the stage; No only moves the window back on screen.
                    dialog2.OnYes += goStage;
                    dialog2.OnNo += DialogEnd;
                    dialog2.SetScreenSize(DialogBase.SCREEN_SIZE.M);
                    //スクロールバーを外にやる
                    transform.localPosition = new Vector3(2000f, 0f, 0f);
                }));
                // NORMAL, RANDOM and RAID rows get a reset button; any other type hides it.
                switch (_selectStageType)
                {
                    //プレイ回数復活
                    case STAGE_SELECT_TYPE.NORMAL:
                    case STAGE_SELECT_TYPE.RANDOM:
                    case STAGE_SELECT_TYPE.RAID:
                        {
                            thisObj.buttons[1].gameObject.SetActive(true);
                            thisObj.buttons[1].onClick.Clear();
                            var spriteButton = thisObj.buttons[1].GetComponent<UISprite>();
                            //ステージレベルがnormalステージじゃないと選択不可
                            if (_stageDataSaveLoad.GetStageLevel(stageIdList[i]) >= 2)
                            {
                                spriteButton.color = new Color(1f, 1f, 1f);
                                thisObj.buttons[1].enabled = true;
                                thisObj.buttons[1].onClick.Add(new EventDelegate(() =>
                                {
                                    int cnt = int.Parse(Pushbutton.name);
                                    StageDataBase stageNow = StageDataBaseManager.getInstance().GetStage(
                                        stageIdList[cnt]);
                                    nowSelectStageId = stageNow.stageId;

                                    string detailMsg = string.Empty;
                                    // Free reset is checked again at click time. Yes and No
                                    // handlers are attached only when it is available.
                                    var canFree = _stageDataSaveLoad.IsFreeReset();
                                    if (canFree)
                                    {
                                        //日付変更時リセットできた場合
                                        detailMsg = MsgMaster.GetMsgList("stageSelectMsg4");
                                    }
                                    var dialog2 = DialogManager.GetInstance().createDialog(this.gameObject, stageNow.GetName(),
                                        detailMsg, DialogBase.DIALOG_TYPE.YES_NO, DialogBase.SCREEN_SIZE.S);
                                    if (canFree)
                                    {
                                        dialog2.OnYes += ResetStage;
                                        dialog2.OnNo += DialogEnd;
                                    }
                                    dialog2.SetScreenSize(DialogBase.SCREEN_SIZE.S);

                                    //スクロールバーを外にやる
                                    transform.localPosition = new Vector3(2000f, 0f, 0f);
                                }));

                                //日付変更時リセットできた場合
                                if (_stageDataSaveLoad.IsFreeReset())
                                {
                                    // Shows the free-reset notice on the row.
                                    uiLabelReset.text = MsgMaster.GetMsgList("stageSelectMsg5");
                                    spriteNew.gameObject.SetActive(false);
                                }
                                else
                                {
                                    // No free reset left: the button is greyed and disabled, and
                                    // the reset text is cleared.
                                    spriteButton.color = grayOutColor;
                                    thisObj.buttons[1].enabled = false;
                                    uiLabelReset.text = string.Empty;
                                }
                            }
                            else
                            {
                                spriteButton.color = grayOutColor;
                                uiLabelReset.text = string.Empty;
                                spriteNew.gameObject.SetActive(false);
                                thisObj.buttons[1].enabled = false;
                            }
                            break;
                        }
                    default:
                        thisObj.buttons[1].gameObject.SetActive(false);
                        break;
                }
            }
            else
            {   //オブジェクトが表示しない条件
                // Locked and cleared-boss rows show neither button.
                thisObj.buttons[0].gameObject.SetActive(false);
                thisObj.buttons[1].gameObject.SetActive(false);
            }
            //オブジェクト表示
            thisObj.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Set in OnStart from GameManager; every list, timer and reset call goes through it.
    /// </summary>
    private StageDataSaveLoad _stageDataSaveLoad;

    private SaveLoadMaterial saveloadMaterial;

    //ステージタイマー更新
    private void UpdateStageTimer()
    {
        // In random mode, rows at level 2 or more with a nonzero play time show a countdown; other
        // random rows and boss rows get empty text. Normal and raid rows keep their completion
        // text.
        for (int i = 0; i < stageIdList.Count; i++)
        {
            ViewLabels thisObj = _stageViewList[i];
            if (_selectStageType == STAGE_SELECT_TYPE.RANDOM && _stageDataSaveLoad.GetStageLevel(stageIdList[i]) >=
                2 && _stageDataSaveLoad.GetStagePlayTime(stageIdList[i]) != 0L)
            {
                thisObj.labels[Label_UnderVal].text = MsgMaster.GetMsgList("stageSelectMsg6") + _stageDataSaveLoad.GetStageTimeSpanMsg(stageIdList[i]);
            }
            else if (_selectStageType == STAGE_SELECT_TYPE.RANDOM || _selectStageType == STAGE_SELECT_TYPE.BOSS)
            {
                thisObj.labels[Label_UnderVal].text = string.Empty;
            }
        }
        // In random mode the stage reset check runs on every call, which is once per second
        // through the coroutine.
        if (_selectStageType == STAGE_SELECT_TYPE.RANDOM)
        {
            //ステージのリセットチェック
            _stageDataSaveLoad.CheckStageReset();
        }
        //現在の残りのリセット数
        ResetNumText.text = "[000000]" + MsgMaster.GetMsgList("stageSelectMsg7") + "  [0000ff]"
            + _stageDataSaveLoad.GetFreeResetNum() + MsgMaster.GetMsgList("Num");
    }

    /// <summary>
    //ゲッター　のアイテム取得率
    /// </summary>
    private void UnderItemCompletePar()
    {
        // Only special-item drops count; an item counts as obtained when its saved status exists
        // with level 1 or more.
        for (int i = 0; i < stageIdList.Count; i++)
        {
            ViewLabels thisObj = _stageViewList[i];
            if (_selectStageType == STAGE_SELECT_TYPE.NORMAL ||
                _selectStageType == STAGE_SELECT_TYPE.RAID)
            {
                StageDataBase stage = StageDataBaseManager.getInstance().GetStage(stageIdList[i]);
                int totalItemNum = 0;
                int getItemNum = 0;
                foreach (TreasureBoxDataBase.TreasureData tdata in stage.dropData.TreasureDataList)
                {
                    if (tdata.itemKind == TreasureBoxDataBase.ITEM_KIND.ITEM_SPECIAL)
                    {
                        Save_SpecialItemStatus sitem = SaveLoad.MySystemData.GetSpecialItemToId(tdata.itemId);
                        if (sitem != null && sitem.itemLevel >= 1)
                        {
                            getItemNum++;
                        }
                        totalItemNum++;
                    }
                }
                // A stage with no special-item drops shows 0%.
                int percentageNum = 0;
                if (totalItemNum > 0)
                {
                    // The percentage is truncated, so 2 of 3 items gives 66.
                    percentageNum = (int)((getItemNum * 100f) / totalItemNum);
                }
                //ステージ入手した確率読み込みの所
                string compColor = string.Empty;
                // Bands: 0 white, 1 to 30 green, 31 to 70 blue, 71 to 99 magenta, 100 red. For
                // example, 66 falls in the blue band.
                if (percentageNum == 0)
                {
                    compColor = "[ffffff]";
                }
                else if (percentageNum <= 30)
                {
                    compColor = "[44ff44]";
                }
                else if (percentageNum <= 70)
                {
                    compColor = "[8888ff]";
                }
                else if (percentageNum <= 99)
                {
                    compColor = "[ff44ff]";
                }
                else if (percentageNum >= 100)
                {
                    compColor = "[ff0000]";
                }
                thisObj.labels[Label_UnderVal].text = compColor + MsgMaster.GetMsgList("stageSelectMsg8") + percentageNum + "%";
            }
        }
    }

    /// <summary>
    /// ステージをリセットしてＯＫ出す
    /// </summary>
    void ResetStage()
    {
        // Resets the stage chosen in the reset dialog, then redraws the rows before saving; OK
        // returns the window to its normal position.
        _stageDataSaveLoad.ResetStage(nowSelectStageId, true);
        var dialog = DialogManager.GetInstance().createDialog(this.gameObject, MsgMaster.GetMsgList("stageSelectMsg9"),
            MsgMaster.GetMsgList("stageSelectMsg10"), DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
        UpdateStageWindow();
        dialog.OnOk += DialogEnd;
        SaveLoad.SaveAll();
    }

    /// <summary>
    /// ステージへ行く
    /// </summary>
    void goStage()
    {
        // The callback runs before the stage ID is handed over and the fade starts.
        if (OnStageSelect != null)
        {
            OnStageSelect();
        }

        //情報保存
        GameManager.getInstance().GetBattleManager().NowStageId = nowSelectStageId;
        // Starts the fade, clears the UI back to home, and registers the GameManager object with
        // the GoToStageSetting name on the fade.
        FadeMove.main.StartFade();
        UIManager.getInstance().UI_Clear(UIEnum.UI_TYPE.UI_HOME);
        FadeMove.main.setReturnMsgObj(GameManager.getInstance().gameObject, "GoToStageSetting");
    }

    /// <summary>
    /// ショップを開く
    /// </summary>
    private void OpenShop()
    {
        // Close also stops the timer coroutine before the shop opens.
        Close();
        UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_TOP_SHOP_SEL);
    }

    //ダイアログが消えるときとか、ステージが消え去るときの場所セット
    private void DialogEnd()
    {
        // Undoes the x 2000 offset the row handlers apply while a dialog is open.
        transform.localPosition = new Vector3(0f, 0f, 0f);
    }

    private void updateRandomOk()
    {
        if (SaveLoad.IsOK_ResetSpecialShuffle())
        {
            RandomTimerLabel.text = MsgMaster.GetMsgList("stageSelectMsg11");
            ShuffleOk = true;
        }
        else
        {
            // Countdown from getRestTimeSpan(14): minutes are 29 minus its Minutes part, and
            // seconds are 59 minus its Seconds part. With 10 min 15 s it shows 19:44, padded to
            // two digits each.
            System.TimeSpan res = SaveLoad.getRestTimeSpan(14);
            int setMin = (((30 - res.Minutes) - 1));
            int setSec = (59 - res.Seconds);
            string rMin = setMin.ToString().PadLeft(2, '0');
            string rSec = setSec.ToString().PadLeft(2, '0');
            RandomTimerLabel.text = MsgMaster.GetMsgList("stageSelectMsg12") + rMin + ":" + rSec;
            ShuffleOk = false;

        }
    }

    /// <summary>
    /// The first flag is passed through to the save data, and then the list for the current type is
    /// rebuilt.
    /// </summary>
    void ShuffleRandomStage(bool first)
    {
        _stageDataSaveLoad.ShuffleRandomStage(first);
        SetUpList(_selectStageType);
    }

    //ランダムステージセレクトのチュートリアル
    void UpdateTutorial() {
        //　ストーリーが特定の場面だった場合のみ
        int progress = SaveLoad.GetStoryProgress();

        // The tutorial overlay is hidden and the close button re-enabled each time the window
        // opens; they change only under the condition below.
        TutorialObjectBase.gameObject.SetActive(false);
        CloseButton.enabled = true;

        // The tutorial shows only at story progress 4 with tutorial help step 2 or 9.
        if (progress == 4) {
            if (SaveLoad.GetTutorialHelp() == 2 || SaveLoad.GetTutorialHelp() == 9)
            {
                TutorialObjectBase.gameObject.SetActive(true);
            }
        }
    }

    //選択リストの種類   
    STAGE_SELECT_TYPE _selectStageType;
    //ステージタイマー用コルーチン
    private Coroutine timerUpdateCoroutine;
}
