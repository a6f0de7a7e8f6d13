/*
 * Runs the settings screen: OnStart localizes the labels and wires each control, and OpenMove and
 * each toggle call UpdateSetting to redraw the check boxes, sliders and percent labels from saved
 * system data. Toggles flip a stored 1/0 flag, sliders store a volume from 0 to 100, and Close
 * saves everything. The help and language buttons open their screen and close this one. Data
 * deletion runs through three yes/no confirmations before wiping saved data and reloading the game
 * scene.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 設定用UI
/// </summary>
public class UI_SETTING : UIBase
{
    [SerializeField]
    private UIButton NotificationGachaButton;

    [SerializeField]
    private UIButton NotificationShuffleButton;

    [SerializeField]
    private GameObject TutorialSlimeObject;

    [SerializeField]
    private UIButton TutorialSlimeButton;

    /// <summary>
    /// Check marks in order: gacha notification, shuffle notification and tutorial slime;
    /// UpdateSetting indexes all three.
    /// </summary>
    [SerializeField]
    private GameObject[] CheckBoxList = new GameObject[3];

    [SerializeField]
    private UISlider BGMSlider;

    [SerializeField]
    private UISlider SESlider;
    
    [SerializeField]
    private UILabel BGMParLabel;

    [SerializeField]
    private UILabel SEParLabel;

    [SerializeField]
    private UIButton HelpButton;

    [SerializeField]
    private UIButton CreditButton;

    [SerializeField]
    private UIButton LanguageButton;

    [SerializeField]
    private UIButton DataDeleteButton;

    [SerializeField]
    private UIScrollView scrollView;

    [SerializeField]
    private List<UILabel> uis;

     public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);

        // Sets eight localized labels, Setting1 to Setting8, so uis needs at least eight entries.
        uis[0].text = MsgMaster.GetMsgList("Setting1");
        uis[1].text = MsgMaster.GetMsgList("Setting2");
        uis[2].text = MsgMaster.GetMsgList("Setting3");
        uis[3].text = MsgMaster.GetMsgList("Setting4");
        uis[4].text = MsgMaster.GetMsgList("Setting5");
        uis[5].text = MsgMaster.GetMsgList("Setting6");
        uis[6].text = MsgMaster.GetMsgList("Setting7");
        uis[7].text = MsgMaster.GetMsgList("Setting8");

        // Puts the scroll view back at its starting position when the screen is built.
        scrollView.ResetPosition();

        type = UIEnum.UI_TYPE.UI_SETTING;

        

        NotificationGachaButton.onClick.Clear();
        NotificationGachaButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
            // Writes 0 when the stored flag is 1 and writes 1 for any other value, so an
            // unexpected value turns the option on.
            SaveLoad.MySystemData.SetNotificationGacha(SaveLoad.MySystemData.GetNotificationGacha() == 1 ? 0 : 1);
            UpdateSetting();
        }));
        NotificationShuffleButton.onClick.Clear();
        NotificationShuffleButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
            SaveLoad.MySystemData.SetNotificationShuffle(SaveLoad.MySystemData.GetNotificationShuffle() == 1 ? 0 : 1);
            UpdateSetting();
        }));
        TutorialSlimeButton.onClick.Clear();
        TutorialSlimeButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
            SaveLoad.MySystemData.SetTutorialSlime(SaveLoad.MySystemData.GetTutorialSlime() == 1 ? 0 : 1);
            UpdateSetting();
            // Also refreshes the home screen's help through UI_HOME.main, which must exist when
            // the button is clicked.
            UI_HOME.main.UpdateHelp();
        }));
        BGMSlider.onChange.Clear();
        BGMSlider.onChange.Add(new EventDelegate(() =>
        {
            // Slider 0 to 1 maps to a 0 to 100 volume, rounded; e.g. 0.756 stores 76, and a stored
            // 53 read back as 0.53 stays 53.
            float par = BGMSlider.value * 100;
            SaveLoad.MySystemData.SetBGM((int)System.Math.Round(par));

            UpdateSoundParLabel();
            // Pushes the new BGM volume to the playing music right away.
            SoundBgm.main.UpdateVolume();
        }));
        SESlider.onChange.Clear();
        SESlider.onChange.Add(new EventDelegate(() =>
        {
            float par = SESlider.value * 100;
            // Uses the same rounding as the BGM slider and stores the result as the SE volume.
            SaveLoad.MySystemData.SetSE((int)System.Math.Round(par));


            UpdateSoundParLabel();
        }));
        HelpButton.onClick.Clear();
        HelpButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
            UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_HELP);
            // Opens help before closing this screen, and Close also saves the settings.
            Close();

            
        }));
        CreditButton.onClick.Clear();
        CreditButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);

            DialogBase dialog = DialogManager.GetInstance().createDialog(null, "このゲームを作った人",
                "[ff0000]制作[-]\nサンプルスタジオ\n[ff0000]プログラム・企画他[-]\n開発者A\nDEVELOPER B\n[ff0000]プロデューサー[-]\n開発者C\nDEVELOPER D\n[ff0000]グラフィック[-]\n開発者E 開発者F\nDEVELOPER G\n[ff0000]使用音楽[-]\n音源提供者様\n[ff0000]クラウドファンディング[-]\n支援者01\n支援者02\n支援者03\n支援者04\n支援者05\n支援者06\n支援者07\n支援者08\n支援者09\n支援者10\n支援者11\n支援者12\n支援者13\n支援者14\n支援者15\n支援者16\n支援者17\n支援者18[ff0000]",
                DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.L
                );
            // The credits text is long, so the dialog is switched to scrolling after it is
            // created.
            dialog.OnScroll();
        }));

        LanguageButton.onClick.Clear();
        LanguageButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
            var ui = (UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_LANGUAGE) as UI_LANGUAGE);
            // The language screen is opened through UI_Open and set up with SettingOpen before
            // this screen closes.
            ui.SettingOpen();
            Close();
        }));

 

        DataDeleteButton.onClick.Clear();
        DataDeleteButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);

            // Deletion needs three yes answers in a row, and a no at any step stops it with
            // nothing erased.
            DialogBase dialog1 = DialogManager.GetInstance().createDialog(this.gameObject,MsgMaster.GetMsgList ("SettingMsg1"), MsgMaster.GetMsgList ("SettingMsg2"),DialogBase.DIALOG_TYPE.YES_NO,DialogBase.SCREEN_SIZE.S);

            dialog1.OnYes = () =>
            {
                    DialogBase dialog2 = DialogManager.GetInstance().createDialog(this.gameObject, MsgMaster.GetMsgList ("SettingMsg3"), MsgMaster.GetMsgList ("SettingMsg4"), DialogBase.DIALOG_TYPE.YES_NO,DialogBase.SCREEN_SIZE.S);

                    dialog2.OnYes = () =>
                    {
                        DialogBase dialog = DialogManager.GetInstance().createDialog(this.gameObject, MsgMaster.GetMsgList ("SettingMsg5"), MsgMaster.GetMsgList ("SettingMsg6"), DialogBase.DIALOG_TYPE.YES_NO,DialogBase.SCREEN_SIZE.S);

                        dialog.OnYes = () =>
                        {
                            DialogBase d = DialogManager.GetInstance().createDialog(this.gameObject, MsgMaster.GetMsgList ("SettingMsg7"), MsgMaster.GetMsgList ("SettingMsg8"), DialogBase.DIALOG_TYPE.OK,DialogBase.SCREEN_SIZE.S);

                            // The wipe runs only when the final OK dialog closes.
                            d.OnClose =()=>
                            {
                                // 初期化処理
                                PlayerPrefs.DeleteAll();
                                // PlayerPrefs.DeleteAll removes every stored key; initialization
                                // then rebuilds the default save data, the language is set to
                                // CHINA_S, and the result is saved.
                                SaveLoad._InitializeSaveData();
                                SaveLoad.MySystemData.SetLanguage(Language.CHINA_S);
                                SaveLoad.SaveAll();
                                // 再読込
                                UnityEngine.SceneManagement.SceneManager.LoadScene("game");
                                // LoadScene completes on the next frame, so this key is still
                                // written after the wipe and is present in the reloaded scene.
                                PlayerPrefs.SetInt("bisfirst", 1);
                            };
                        };
                    };
            };
        }));

       
    }

    public override void OpenMove()
    {
        // Redraws the controls from saved data every time the screen opens.
        base.OpenMove();
        UpdateSetting();
    }

    public override void Close()
    {
        // Saves before closing so toggle and volume changes persist, whichever button closes the
        // screen.
        SaveLoad.SaveAll();
        base.Close();
    }

    private void UpdateSetting()
    {
        // Each check mark is visible only while its flag is exactly 1.
        CheckBoxList[0].gameObject.SetActive(SaveLoad.MySystemData.GetNotificationGacha() == 1 ? true : false);
        CheckBoxList[1].gameObject.SetActive(SaveLoad.MySystemData.GetNotificationShuffle() == 1 ? true : false);
        CheckBoxList[2].gameObject.SetActive(SaveLoad.MySystemData.GetTutorialSlime() == 1 ? true : false);

        BGMSlider.value = (float)SaveLoad.MySystemData.getbgm() / 100f;
        SESlider.value = (float)SaveLoad.MySystemData.getse() / 100f;

        UpdateSoundParLabel();

        var tutorialHelp = SaveLoad.GetTutorialHelp();

        // The tutorial slime toggle appears only once the tutorial help value reaches 11.
        if (tutorialHelp >= 11)
        {
            TutorialSlimeObject.gameObject.SetActive(true);
        }
        else
        {
            TutorialSlimeObject.gameObject.SetActive(false);
        }
    }

    private void UpdateSoundParLabel()
    {
        // Labels show the rounded percent, so a slider value of 0.204 shows 20%.
        BGMParLabel.text = ((int)System.Math.Round(BGMSlider.value*100)) + "%";
        SEParLabel.text = ((int)System.Math.Round(SESlider.value*100)) + "%";
    }
}
