/*
 * Runs the top shop screen: OnStart fills the offer labels, sets up a commentary window that shows
 * a random title and talk on touch or on a timer, and wires the close, crystal purchase and
 * rewarded-video buttons. A purchase button records its tier in _selectIndex, shows a wait dialog
 * and asks StoreManager to buy. The OnSuccess callback reads that index to grant crystals, and
 * OnFailure shows an error; both close the wait dialog and refresh the first-bonus badges. The
 * video button saves the current time in seconds, and OnEnable compares that time with the present
 * to keep the button hidden behind a countdown until the wait ends.
 */
using com.norriria.gameworks;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_TOP_SHOP_SEL : UIBase
{

    [SerializeField]
    private UIButton CloseButton;

    [SerializeField]
    private List<GameObject> firstBonusObjectList;

    private CommentaryWindow commentaryWindow;

    [SerializeField]
    private List<UIButton> CristalButtonList;

    /// <summary>
    /// Base crystals per purchase tier, indexed by _selectIndex; kept parallel to obuAddGetList and
    /// to the amounts written into the labels in OnStart.
    /// </summary>
    public int[] obuBasicGetList = new int[] { 100, 300, 1000, 3300 };
    /// <summary>
    /// Bonus crystals per tier, added to the base amount; tier 1 gives 300 + 60 = 360 before any
    /// first-purchase doubling.
    /// </summary>
    public int[] obuAddGetList = new int[] { 0, 60, 333, 1650 };

    private StoreManager _storeManager;

    [SerializeField]
    private List<UILabel> uis;

    public static UI_TOP_SHOP_SEL main;

    private enum SELECT_PART_JOB
    {
        MOVIE,
    }
    private SELECT_PART_JOB selectPartJob;

    /// <summary>
    /// Dialog shown while a purchase is pending; WaitDialogClose closes and clears it so the next
    /// purchase can create a new one.
    /// </summary>
    private DialogBase _waitDialog;

    void OnEnable()
    {
        CheckCrystalMovieButton();
    }
    /// <summary>
    /// Hides the video button holder, then reads the saved timestamp; with none saved the holder is
    /// shown at once, otherwise the elapsed seconds go to CountDown, which shows the holder again
    /// when the wait ends.
    /// </summary>
    void CheckCrystalMovieButton()
    {

        obj.SetActive(false);

        oldTime = PlayerPrefs.GetString("time111");

        newTime = GetTimeStamp();

        if (oldTime != "")
        {
            Debug.Log("hahahahahhaha");
            // Both strings come from GetTimeStamp, so they parse as whole seconds; e.g. saved 1000
            // and now 1300 gives time = 300.
            long oldtime = long.Parse(oldTime);

            long newtime = long.Parse(newTime);

            time = newtime - oldtime;
            Debug.Log(oldtime);
            Debug.Log(newtime);
            Debug.Log(time);
            StartCoroutine(CountDown(time));
        }
        else
        {
            obj.SetActive(true);
        }
    }
    /// <summary>
    /// Splits a second count into minutes and seconds for the countdown label; e.g. 754 gives mm =
    /// 12 and ss = 34, returned as remaining minutes and seconds text.
    /// </summary>
    public static string SecondToHour(long time)
    {
        string timeText = "";
        // 时
        int hh = 0;
        // 分
        int mm = 0;
        // 秒
        int ss = 0;
        // 得到秒
        ss = System.Convert.ToInt32(time);
        // >60转为分
        if (ss >= 60)
        {
            mm = ss / 60;
            ss = ss % 60;
        }
        // >60 转为时
        if (mm >= 60)
        {
            hh = mm / 60;
            mm = mm % 60;
        }
        return "剩余" + mm + "分钟" + ss + "秒";
    }
    private IEnumerator CountDown(long time)
    {
        // Remaining seconds of an 1800-second wait; with time = 300 the label counts down from
        // 1500. If 1800 or more seconds have passed, count starts negative, the loop is skipped
        // and the holder is shown at once.
        long count = 1800 - time;

        Debug.Log(count);
        while (count >= 0)
        {
            // Waiting before each update means the first label change comes one second after the
            // coroutine starts.
            yield return new WaitForSeconds(1f);
            infotext.text = SecondToHour(count);
            count--;
        }
        // Clearing the label and showing the holder marks the end of the wait.
        infotext.text = "";
        obj.SetActive(true);
    }
    public string GetTimeStamp()
    {
        // Whole seconds since the epoch given in the code, measured from local DateTime.Now, as a
        // decimal string; this is the format saved under the time key and parsed back in
        // CheckCrystalMovieButton.
        return Convert.ToInt64((DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds).ToString();
    }
    /// <summary>
    /// Re-runs the button check first, so the holder is hidden and the countdown starts from the
    /// timestamp saved when the video was requested, then adds 10 crystals to both totals, spawns
    /// the item and saves.
    /// </summary>
    public void CrystalReward()
    {
        CheckCrystalMovieButton();
        SaveLoad.MaterialData.AddCristal(10);
        SaveLoad.MySystemData.AddKakinCristal(10);
        ItemManager.getInstance().createItem(Vector3.zero, 10, ItemMove.ITEM_TYPE.CRISTAL, false);
        SaveLoad.SaveAll();
    }
    public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);
        // uis holds three labels per tier in order: bonus tag, crystal amount, and a count
        // followed by the ShopUI1 text; the amounts here repeat obuBasicGetList and obuAddGetList
        // and must change with them.
        uis[0].text = MsgMaster.GetMsgList("ShopMsg4");
        uis[1].text = MsgMaster.GetMsgList("Orb") + 100 + MsgMaster.GetMsgList("ItemNum");
        uis[2].text = 3 + MsgMaster.GetMsgList("ShopUI1");
        uis[3].text = MsgMaster.GetMsgList("ShopMsg4");
        uis[4].text = MsgMaster.GetMsgList("Orb") + 300 + MsgMaster.GetMsgList("ItemNum") + " + " + MsgMaster.GetMsgList("ShopUI2") +
            60 + MsgMaster.GetMsgList("ItemNum");
        uis[5].text = 8 + MsgMaster.GetMsgList("ShopUI1");
        uis[6].text = MsgMaster.GetMsgList("ShopMsg4");
        uis[7].text = MsgMaster.GetMsgList("Orb") + 1000 + MsgMaster.GetMsgList("ItemNum") + " + " + MsgMaster.GetMsgList("ShopUI2") +
            333 + MsgMaster.GetMsgList("ItemNum");
        uis[8].text = 30 + MsgMaster.GetMsgList("ShopUI1");
        uis[9].text = MsgMaster.GetMsgList("ShopMsg4");
        uis[10].text = MsgMaster.GetMsgList("Orb") + 3300 + MsgMaster.GetMsgList("ItemNum") + " + " + MsgMaster.GetMsgList("ShopUI2") +
            1650 + MsgMaster.GetMsgList("ItemNum");
        uis[11].text = 108 + MsgMaster.GetMsgList("ShopUI1");
        var maintitle = MsgMaster.GetMsgList("ShopTitle");
        commentaryWindow = manager.CreateCommentaryWindow(this.gameObject);
        commentaryWindow.SettingCommentary(maintitle, MsgMaster.GetMsgList("ShopFirstMsg"));

        commentaryWindow.SettingCharaAnime("Home_Shop");
        var randomText = new[] {
            MsgMaster.GetMsgList("ShopTalk1"),
              MsgMaster.GetMsgList("ShopTalk2"),
               MsgMaster.GetMsgList("ShopTalk3"),
                MsgMaster.GetMsgList("ShopTalk4"),
                 MsgMaster.GetMsgList("ShopTalk5"),
                  MsgMaster.GetMsgList("ShopTalk6"),
                   MsgMaster.GetMsgList("ShopTalk7"),
                    MsgMaster.GetMsgList("ShopTalk8"),
                     MsgMaster.GetMsgList("ShopTalk9")};
        var randomTitle = new[] {
            MsgMaster.GetMsgList("ShopTalkTitle1"),
              MsgMaster.GetMsgList("ShopTalkTitle2"),
               MsgMaster.GetMsgList("ShopTalkTitle3"),
                MsgMaster.GetMsgList("ShopTalkTitle4"),
                 MsgMaster.GetMsgList("ShopTalkTitle5"),
                  MsgMaster.GetMsgList("ShopTalkTitle6"),
                   MsgMaster.GetMsgList("ShopTalkTitle7"),
                    MsgMaster.GetMsgList("ShopTalkTitle8"),
                     MsgMaster.GetMsgList("ShopTalkTitle9") };
        // Title and talk arrays are indexed together, so both must keep the same length;
        // Random.Range with int bounds excludes the upper bound, giving 0 to 8.
        commentaryWindow.OnTouchEvent += () => {
            var randomIndex = UnityEngine.Random.Range(0, randomText.Length);

            commentaryWindow.SettingCommentary(randomTitle[randomIndex], randomText[randomIndex]);
        };
        commentaryWindow.OnTimeEvent += () => {
            var randomIndex = UnityEngine.Random.Range(0, randomText.Length);

            commentaryWindow.SettingCommentary(randomTitle[randomIndex], randomText[randomIndex]);
        };
        
        main = this;

        type = UIEnum.UI_TYPE.UI_TOP_SHOP_SEL;
        btn.onClick.Clear();
        btn.onClick.Add(new EventDelegate(() =>
        {
            // The timestamp is saved before the video plays, so the wait is measured from the
            // request whether or not the video succeeds.
            PlayerPrefs.SetString("time111",GetTimeStamp());
            SingletonMono<GameAdManager>.Instance.ShowVideo(() =>
            {
                Debug.Log("播放视频广告成功");

                CrystalReward();
            }, () =>
            {
                Debug.Log("播放视频广告失败");
            });
                            
        }));
        CloseButton.onClick.Clear();
        CloseButton.onClick.Add(new EventDelegate(() => {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false, 1.0f, 0.8f);
            Close();
        }));
      
        //4バリエーション
        for (int i = 0; i < CristalButtonList.Count; i++)
        {
            UIButton button = CristalButtonList[i];
            // The index is stored in the button name and parsed back in the handler, because all
            // lambdas share the one for-loop variable and capturing i would give every button the
            // final count.
            button.name = i.ToString();
            button.onClick.Clear();
            button.onClick.Add(new EventDelegate(() =>
            {
                // Must be set before BuyCristal, because OnSuccess reads _selectIndex to pick the
                // amounts.
                _selectIndex = int.Parse(button.name);

                // Only one wait dialog is created even if purchase buttons are pressed again while
                // one is open.
                if (_waitDialog == null)
                    _waitDialog = DialogManager.GetInstance().createDialog(gameObject, MsgMaster.GetMsgList("ShopMsg9"), MsgMaster.GetMsgList("ShopMsg10"), DialogBase.DIALOG_TYPE.NO_BUTTON, DialogBase.SCREEN_SIZE.S);

                _storeManager.BuyCristal(StoreManager.Cristal_ID_NUM[int.Parse(button.name)]);
            }));
        }

        // The handlers above use _storeManager only when clicked, by which time this assignment
        // has run.
        _storeManager = new StoreManager();
        _storeManager.InitializePurchasing();
        _storeManager.OnSuccess = (string id) => {
            // 実体付与
            int getOrb = obuBasicGetList[_selectIndex];
            int bonusOrb = obuAddGetList[_selectIndex];
            int totalOrb = getOrb + bonusOrb;

            bool isFirstBonus = false;
            // A tier's first purchase doubles base plus bonus and marks the tier as used; e.g.
            // tier 2 gives (1000 + 333) * 2 = 2666.
            if (SaveLoad.MySystemData.IsObuFirstBonuse(_selectIndex))
            {
                totalOrb *= 2;
                SaveLoad.MySystemData.SetObuFirstBonus(_selectIndex);
                isFirstBonus = true;
            }

            SaveLoad.MaterialData.AddCristal(totalOrb);
            SaveLoad.MySystemData.AddKakinCristal(totalOrb);
            ItemManager.getInstance().createItem(Vector3.zero, totalOrb, ItemMove.ITEM_TYPE.CRISTAL, false);
            SaveLoad.SaveAll();

            // The message shows the doubled total but the undoubled bonus amount.
            string msgText = MsgMaster.GetMsgList("ShopMsg1") + totalOrb + MsgMaster.GetMsgList("ShopMsg2") + bonusOrb + MsgMaster.GetMsgList("ShopMsg3");
            if (isFirstBonus)
            {
                msgText += "(" + MsgMaster.GetMsgList("ShopMsg4") + ")";
            }
            msgText += MsgMaster.GetMsgList("ShopMsg5");
            DialogManager.GetInstance().createDialog(null, MsgMaster.GetMsgList("ShopMsg6"), msgText, DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
            WaitDialogClose();

            UpdateFirstBonusObject();
        };
        _storeManager.OnFailure = () => {
            DialogManager.GetInstance().createDialog(null, MsgMaster.GetMsgList("ShopMsg7"), MsgMaster.GetMsgList("ShopMsg8"), DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
            WaitDialogClose();

            UpdateFirstBonusObject();
        };
    }

    private void WaitDialogClose()
    {
        if (_waitDialog != null)
        {
            _waitDialog.close();
            _waitDialog = null;
        }
    }

    public override void OpenMove()
    {
        base.OpenMove();
        UpdateFirstBonusObject();
    }

    private int _selectIndex;

    /// <summary>
    /// Enables or disables a button and tints its sprite white or half grey to match.
    /// </summary>
    private void ButtonEnabledChange(UIButton button, bool flag)
    {
        if (flag)
        {
            button.enabled = true;
            button.GetComponent<UISprite>().color = new Color(1.0f, 1.0f, 1.0f);
        }
        else
        {
            button.enabled = false;
            button.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
        }
    }

    /// <summary>
    /// Badge i maps to tier i and stays visible while that tier still has its first-purchase bonus.
    /// </summary>
    private void UpdateFirstBonusObject()
    {
        for (int i = 0; i < firstBonusObjectList.Count; i++)
        {
            firstBonusObjectList[i].gameObject.SetActive(SaveLoad.MySystemData.IsObuFirstBonuse(i));
        }
    }

    /// <summary>
    /// Countdown label, video button holder and video button, assigned in the scene.
    /// </summary>
    public UILabel infotext;
    private string oldTime;
    private string newTime;
    private long time;
    public GameObject obj;
    public UIButton btn;
}
