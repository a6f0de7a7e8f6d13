/*
 * Runs the ranking screen: it builds 30 reusable rows once, fills them from either the around-you
 * list or the top list, and shows the player's own row and rank. Each frame, Move enables or greys
 * out the reward button from the saved reward flag and shows the crystal amount that RankerUpdate
 * last computed through RankingPresentCalculation. Claiming the reward resets the reward timer,
 * grants that amount, and then offers an SNS share panel whose share buttons grant the amount once
 * more. UIRankMyData calls RankerUpdate back through main after a rename.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_RANK : UIBase
{
  
    public static UI_RANK main;

    // 閉じるボタン
    [SerializeField]
    private UIButton TurnButton;

    // ランキング報酬ボタン
    [SerializeField]
    private UIButton RankingPresentButton;

    // ランキング報酬ラベル
    [SerializeField]
    private UILabel RankingPresentLabel;

    // 周囲ランキング
    [SerializeField]
    private UIButton AroundRankingButton;

    // トップランキング
    [SerializeField]
    private UIButton TopRankingButton;
    
    [SerializeField]
    private GameObject PresentCristalIcon;

    [SerializeField]
    private UIRankMyData UIRankMyDataObject;

    [SerializeField]
    private UIScrollView RankerScrollObject;

    [SerializeField]
    private UIRankMyData UIRankersObjectOriginal;

    /// <summary>
    /// Thirty rows are cloned in OnStart; RankerUpdate reuses them in order and hides the ones it
    /// does not need.
    /// </summary>
    private List<UIRankMyData> UIRankersObjectList;

    [SerializeField]
    private UILabel MyRankLabel;

    [SerializeField]
    private PresentSnsButton SnsObject;

    [SerializeField]
    private List<UILabel> UIs;

    private UISprite RankingButtonSprite;

    private RankingPresentCalculation _rankingPresentCalculation;

    /// <summary>
    /// Holds the crystal reward last computed by RankingPresentCalculation; Move shows it and
    /// PresentCristal grants it.
    /// </summary>
    private int _presentCristal;

    /// <summary>
    /// Selects which list RankerUpdate shows; it starts as AROUND_RANK, the enum's default value.
    /// </summary>
    private RANK_KIND _rankKind;

    public enum RANK_KIND
    {
        AROUND_RANK,
        TOP_RANK,
    }

    /// <summary>
    /// 開始
    /// </summary>
    /// <param name="manager">Manager.</param>
    public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);

		main = this;
        type = UIEnum.UI_TYPE.UI_RANK;

        _rankingPresentCalculation = new RankingPresentCalculation();

        // 閉じるボタン
        TurnButton.onClick.Clear();
        TurnButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
            Close();
        }));

        // ランキング報酬ボタン
        RankingPresentButton.onClick.Clear();
        RankingPresentButton.onClick.Add(new EventDelegate(() =>
        {
            {
                string msg = MsgMaster.GetMsgList("RankingUI5");

                string rankingText;

                // The reward is recomputed on click so the dialog text and the amount granted on
                // Yes come from the same calculation.
                _rankingPresentCalculation.Calculation(out _presentCristal, out rankingText);

                msg = msg + MsgMaster.GetMsgList("RankingUI6") + rankingText + MsgMaster.GetMsgList("RankingUI7");

                DialogBase dialog = DialogManager.GetInstance().createDialog(this.gameObject, MsgMaster.GetMsgList("RankingUI8"), msg, DialogBase.DIALOG_TYPE.YES_NO, DialogBase.SCREEN_SIZE.LL);
                SoundManager.main.Play(SoundManager.SOUND_TYPE.select);

                dialog.OnYes += () =>
                {
                    // 報酬フラグOFF
                    SaveLoad.MaterialData.SettingRankingPresentTimer();

                    PresentCristal();

                    // The reward is granted before this share dialog appears, so closing the
                    // dialog still keeps the first grant.
                    DialogBase dialogSNS = DialogManager.GetInstance().createDialog(this.gameObject, MsgMaster.GetMsgList("RankingUI9"), MsgMaster.GetMsgList("RankingUI10"), DialogBase.DIALOG_TYPE.NO_BUTTON, DialogBase.SCREEN_SIZE.S);
                    // SnsObject stays a hidden template, and each claim clones a fresh panel and
                    // places it inside the dialog.
                    var snsPanel = PresentSnsButton.Instantiate(SnsObject);
                    snsPanel.gameObject.SetActive(true);
                    dialogSNS.setObject(snsPanel.gameObject);
                    snsPanel.transform.localPosition = new Vector3(0, 150, 0);

                    snsPanel.OnTwitter += () =>
                    {
                        dialogSNS.close();
                        Library.OpenTwitter(SaveLoad.MySystemData.getRanking(), PlayerManager.GetInstance().GetPlayer(0).charakind);
                        // Sharing grants the same amount a second time.
                        PresentCristal();
                        Tutorial();
                    };

                    snsPanel.OnFaceBook += () =>
                    {
                        dialogSNS.close();
                        Library.FacebookForWebPlayer();
                        PresentCristal();
                        Tutorial();
                    };

                    snsPanel.OnClose += () =>
                    {
                        dialogSNS.close();
                        Tutorial();
                    };
                };
            }
        }));
        // Cached so Move can grey the button out while no reward is due.
        RankingButtonSprite = RankingPresentButton.GetComponent<UISprite>();

        // 周囲ランキング
        AroundRankingButton.onClick.Clear();
        AroundRankingButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
            _rankKind = RANK_KIND.AROUND_RANK;
            RankerUpdate();
        }));

        // トップランキング
        TopRankingButton.onClick.Clear();
        TopRankingButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
            _rankKind = RANK_KIND.TOP_RANK;
            RankerUpdate();
        }));
        UIRankersObjectList = new List<UIRankMyData>();
        for (int i = 0; i < 30; i++)
        {
            UIRankMyData uiRankersObject = UIRankMyData.Instantiate(UIRankersObjectOriginal).GetComponent<UIRankMyData>();
            uiRankersObject.transform.parent = RankerScrollObject.transform;
            // Rows stack downward 200 units apart and keep the template's x; row 2 sits at y -400.
            uiRankersObject.transform.localPosition = new Vector3(UIRankersObjectOriginal.transform.localPosition.x, i * -200, 0);
            uiRankersObject.transform.localScale= new Vector3(1f, 1f, 1f);
            uiRankersObject.gameObject.SetActive(true);

            UIRankersObjectList.Add(uiRankersObject);
        }
        // The template is hidden after cloning so only the copies show in the scroll view.
        UIRankersObjectOriginal.gameObject.SetActive(false);

        RankerScrollObject.ResetPosition();

        SnsObject.gameObject.SetActive(false);

        UIs[0].text = MsgMaster.GetMsgList("RankingTitle");
        UIs[1].text = MsgMaster.GetMsgList("RankingUI2");
    }

    private void Tutorial()
    {
    }

    public override void Move()
    {
        base.Move();

        // Checked every frame, so the button turns on as soon as the saved flag says a reward is
        // due.
        if (SaveLoad.MaterialData.IsRankingPresent())
        {
            PresentCristalIcon.gameObject.SetActive(true);
            RankingPresentButton.enabled = true;
            RankingButtonSprite.color = new Color(1f, 1f, 1f);
            // _presentCristal holds the value from the most recent Calculation call, made either
            // in RankerUpdate or on click.
            RankingPresentLabel.text = MsgMaster.GetMsgList("RankingUI3") + " " + _presentCristal + MsgMaster.GetMsgList("ItemNum");
        }
        else
        {
            PresentCristalIcon.gameObject.SetActive(false);
            RankingPresentButton.enabled = false;
            RankingPresentLabel.text = MsgMaster.GetMsgList("RankingUI11");
            RankingButtonSprite.color = new Color(0.2f, 0.2f, 0.2f);
        }
    }

    public override void OpenMove()
    {
        base.OpenMove();

        UIRankMyDataObject.UpdateMyData();

        MyRankLabel.text = MsgMaster.GetMsgList("RankingUI1") + "\n" + SaveLoad.MySystemData.getRanking() + MsgMaster.GetMsgList("RankingUI12");

        // ランキング更新
        RankerUpdate();
    }

    public void RankerUpdate()
    {
        SaveLoad_Ranking.RankingData[] ranking = null;

        switch (_rankKind)
        {
            case RANK_KIND.AROUND_RANK:
                ranking = SaveLoad.RankingData.GetAroundRanking();
                break;

            case RANK_KIND.TOP_RANK:
                ranking = SaveLoad.RankingData.GetTopRanking();
                break;
        }

        // Every row is hidden first so a shorter list leaves no stale rows visible.
        foreach(var data in UIRankersObjectList)
        {
            data.gameObject.SetActive(false);
        }

        for (int i = 0; i < ranking.Length; i++)
        {
            // Each row is filled inside its own try, so a failing entry, or any entry past the
            // 30th row, is logged and skipped while the rest still show.
            try
            {
                UIRankersObjectList[i].UpdateData(ranking[i].Rank + ":" + ranking[i].Name, MsgMaster.GetMsgList("RankingUI13") + ":" + ranking[i].Score, MsgMaster.GetMsgList("battlePower") + ":" + ranking[i].BattlePower, SaveLoad_Ranking.ConvertRankingPartyTextToIdList(ranking[i].Party));
                // Highlights the row whose Rank equals the player's saved ranking.
                UIRankersObjectList[i].ChangeMyRankColor(SaveLoad.MySystemData.getRanking() == ranking[i].Rank ? true : false);
                UIRankersObjectList[i].gameObject.SetActive(true);
            }
            catch
            {
                Debug.LogError("RankerUpdate Error i " + i);
            }
        }

        // The reward is recomputed here so Move's label tracks the current data; the ranking text
        // is not used.
        string rankingText = "";

        // ランキング報酬計算
        _rankingPresentCalculation.Calculation(out _presentCristal, out rankingText);
    }

    // クリスタルをプレゼント
    private void PresentCristal()
    {


        // Adds the crystals, creates a crystal item at the origin through ItemManager, and saves
        // at once.
        SaveLoad.MaterialData.AddCristal(_presentCristal);

        ItemManager.getInstance().createItem(Vector3.zero, _presentCristal, ItemMove.ITEM_TYPE.CRISTAL,false);
        SaveLoad.SaveAll();
    }

    
}
