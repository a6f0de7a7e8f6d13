/*
 * Language picker screen. OnStart labels the screen and wires four buttons. Each button stores a
 * language in the system data, plays the select sound and closes the screen. OpenMove records the
 * language that was active when the screen opened. Close saves, then either asks to restart when
 * the language changed, or returns to the settings screen if SettingOpen was called beforehand.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class UI_LANGUAGE : UIBase
{
	[SerializeField]
	private UIButton JapanButton;
	[SerializeField]
	private UIButton ChinaButton;
	[SerializeField]
	private UIButton EngButton;
	[SerializeField]
	private UIButton KoreButton;
    [SerializeField]
    private List<UILabel> uis;
    [SerializeField]
    private GameObject[] CheckBoxList = new GameObject[4];

    /// <summary>
    /// Language in effect when the screen opened. Close compares against it to detect a change.
    /// </summary>
    private int _oldLanguage;
    private bool isSettingOpen;

	public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);
        // uis must hold at least five labels.
        uis[0].text = MsgMaster.GetMsgList("Langage1");
        uis[1].text = MsgMaster.GetMsgList("Langage2");
        uis[2].text = MsgMaster.GetMsgList("Langage3");
        uis[3].text = MsgMaster.GetMsgList("Langage4");
        uis[4].text = MsgMaster.GetMsgList("Langage5");
        type = UIEnum.UI_TYPE.UI_LANGUAGE;

        // Clearing before adding leaves exactly one handler on the button, even if OnStart runs
        // again.
        JapanButton.onClick.Clear();
        JapanButton.onClick.Add(new EventDelegate(() =>
        {
            SaveLoad.MySystemData.SetLanguage(Language.JAPAN);
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false);
            UpdateSetting();
            Close();
        }));
		ChinaButton.onClick.Clear();
        ChinaButton.onClick.Add(new EventDelegate(() =>
        {
            SaveLoad.MySystemData.SetLanguage(Language.CHINA_S);
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false);
            UpdateSetting();
            Close();
        }));

        EngButton.onClick.Clear();
        EngButton.onClick.Add(new EventDelegate(() =>
        {
            SaveLoad.MySystemData.SetLanguage(1);
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false);
            UpdateSetting();
            Close();
        }));

        KoreButton.onClick.Clear();
        KoreButton.onClick.Add(new EventDelegate(() =>
        {
            SaveLoad.MySystemData.SetLanguage(3);
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false);
            UpdateSetting();
            Close();
        }));
	}
    public override void OpenMove()
    {
        base.OpenMove();
        _oldLanguage = SaveLoad.MySystemData.GetLanguage();
        UpdateSetting();
    }
    public override void Close()
    {
        // Saving happens before the comparison, so the new language is stored even if the game is
        // then reloaded.
        SaveLoad.SaveAll();
        if(_oldLanguage != SaveLoad.MySystemData.GetLanguage())
        {
            var dialog = DialogManager.GetInstance().createDialog(this.gameObject,MsgMaster.GetMsgList("LangageMsg1"), MsgMaster.GetMsgList("LangageMsg2"), DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
            // On confirmation, the "game" scene is reloaded so every screen is rebuilt with the
            // new language.
            dialog.OnOk += ResetGame;
        }
        else if(isSettingOpen)
        {
            // The flag is cleared so that a later close does not reopen settings again.
            isSettingOpen = false;
            uiManager.UI_Open(UIEnum.UI_TYPE.UI_SETTING);
        }
        base.Close();
    }


    void ResetGame()
    {
        SceneManager.LoadScene("game");
    }

    void UpdateSetting()
    {
    }

    public void SettingOpen()
    {
        isSettingOpen = true;
    }
}
