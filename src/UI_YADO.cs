/*
 * Runs a menu screen with four buttons that each open another UI and then close this one. Help
 * buttons open dialogs describing each button. A commentary window shows random title and text
 * pairs when touched while idle or after its idle timer. On each open the party charas are placed
 * with random jitter and facing, readiness icons are refreshed and tutorial restrictions may
 * apply.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_YADO : UIBase
{
    /// <summary>
    /// Set to the latest instance when OnStart runs.
    /// </summary>
    public static UI_YADO main;

    // outlet
    [SerializeField] private UIButton CloseButton;
    [SerializeField] private UIButton PowerUpButton;
    [SerializeField] private UIButton SkillGetButton;
    [SerializeField] private UIButton PartyButton;
    [SerializeField] private UIButton ItemButton;

    //ÉwÉãÉvÉ{É^ÉìÇ≈Ç∑ÅB
    [SerializeField] private List<UIButton> HelpButtons;

    [SerializeField]
    private UICharacterAnimationMaker _uiCharacterAnimationMaker;

    private CommentaryWindow commentaryWindow;

    [SerializeField]
    private GameObject _powerupOkIcon;
    [SerializeField]
    private GameObject _skillGetOkIcon;
    [SerializeField]
    private GameObject _itemNewIcon;

    // Ç±Ç±Ç©ÇÁ

    [SerializeField]
    private GameObject TutorialObject;


    // ÉeÉLÉXÉg
    [SerializeField] private UILabel YadoButtonText1;
    [SerializeField] private UILabel YadoButtonText2;
    [SerializeField] private UILabel YadoButtonText3;
    [SerializeField] private UILabel YadoButtonText4;

    public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);

        _uiCharacterAnimationMaker.MakeCharacterData(SkillStatusFixingManager.CHARA_KIND.NONE);

        MsgMaster = GameManager.getInstance().GetMsgDataManager();

        // ã@âÔãÛÇÂÇÈÇ´Ç∂ÇÒÇ{
        string title = MsgMaster.GetMsgList("yadoTitle");
        // The commentary window is created under this screen's object and greets with the
        // first-visit text.
        commentaryWindow = manager.CreateCommentaryWindow(this.gameObject);
        commentaryWindow.SettingCommentary(title, MsgMaster.GetMsgList("yadoFirst"));
        commentaryWindow.SettingCharaAnime("Home_Azito");

        // ÉAÉCÉRÉìï∂éöê›íË
        YadoButtonText1.text = MsgMaster.GetMsgList("yadoUI1");
        YadoButtonText2.text = MsgMaster.GetMsgList("yadoUI2");
        YadoButtonText3.text = MsgMaster.GetMsgList("yadoUI3");
        YadoButtonText4.text = MsgMaster.GetMsgList("yadoUI4");

        // randomText and randomTitle are parallel, so one random index picks a matching title and
        // text; both must keep the same length.
        string[] randomText =
        {
            MsgMaster.GetMsgList("yado1"),
            MsgMaster.GetMsgList("yado2"),
            MsgMaster.GetMsgList("yado3"),
            MsgMaster.GetMsgList("yado4"),
            MsgMaster.GetMsgList("yado5"),
            MsgMaster.GetMsgList("yado6"),
            MsgMaster.GetMsgList("yado7"),
            MsgMaster.GetMsgList("yado8"),
            MsgMaster.GetMsgList("yado9"),
            MsgMaster.GetMsgList("yado10"),
        };

        string[] randomTitle =
        {
            MsgMaster.GetMsgList("yadoTitle1"),
            MsgMaster.GetMsgList("yadoTitle2"),
            MsgMaster.GetMsgList("yadoTitle3"),
            MsgMaster.GetMsgList("yadoTitle4"),
            MsgMaster.GetMsgList("yadoTitle5"),
            MsgMaster.GetMsgList("yadoTitle6"),
            MsgMaster.GetMsgList("yadoTitle7"),
            MsgMaster.GetMsgList("yadoTitle8"),
            MsgMaster.GetMsgList("yadoTitle9"),
            MsgMaster.GetMsgList("yadoTitle10"),
        };


        // ÉwÉãÉvÉ{É^Éìèàóù
        for (int i = 0; i < HelpButtons.Count; i++)
        {
            UIButton helpButton = HelpButtons[i];
            // The button name holds its list index and is parsed back on click; indexes above 3
            // leave both strings empty.
            helpButton.gameObject.name = "" + i;

            helpButton.onClick.Clear();
            helpButton.onClick.Add(new EventDelegate(delegate ()
            {
                SoundManager.main.Play(SoundManager.SOUND_TYPE.select );
                string helpText = string.Empty;
                string baseHelpText = string.Empty;

                int index = int.Parse(helpButton.gameObject.name);
                switch (index)
                {
                    case 0:     // POWR UP
                        baseHelpText = MsgMaster.GetMsgList("yadoUI1");
                        helpText = MsgMaster.GetMsgList("yadoHelp1");
                        break;
                    case 1:     // SKILL GET
                        baseHelpText = MsgMaster.GetMsgList("yadoUI2");
                        helpText = MsgMaster.GetMsgList("yadoHelp2");
                        break;
                    case 2:     // PARTY GET
                        baseHelpText = MsgMaster.GetMsgList("yadoUI3");
                        helpText = MsgMaster.GetMsgList("yadoHelp3");
                        break;
                    case 3:     // ITEM
                        baseHelpText = MsgMaster.GetMsgList("yadoUI4");
                        helpText = MsgMaster.GetMsgList("yadoHelp4");
                        break;
                }

                // ÉwÉãÉvÉ_ÉCÉAÉçÉOçÏê¨
                DialogBase _helpDialog = DialogManager.GetInstance().createDialog(this.gameObject,
                baseHelpText,
                helpText,
                DialogBase.DIALOG_TYPE.OK,
                DialogBase.SCREEN_SIZE.S);

                // éÊÇËñ⁄Ç»ÇÃÇ≈ÅAÉLÉÉÉâÉAÉjÉÅÇè¡Ç∑
                _uiCharacterAnimationMaker.gameObject.SetActive(false);

                _helpDialog.OnClose += () =>
                {
                    // ÉLÉÉÉâÉAÉjÉÅs
                    _uiCharacterAnimationMaker.gameObject.SetActive(true);
                };
            }));
        }

        // Fires only when the window is idle, so a touch during typing just completes the text and
        // a later touch picks a new pair.
        commentaryWindow.OnTouchEvent += () =>
        {
            int i = UnityEngine.Random.Range(0, randomText.Length);
            commentaryWindow.SettingCommentary(randomTitle[i],randomText[i]);
        };

        // Fires 10 seconds after typing finishes, keeping the window cycling on its own.
        commentaryWindow.OnTimeEvent += () =>
        {
            int i = UnityEngine.Random.Range(0, randomText.Length);
            commentaryWindow.SettingCommentary(randomTitle[i], randomText[i]);
        };

        main = this;

        // Sets the type that UIManager and other screens compare against.
        type = UIEnum.UI_TYPE.UI_YADO;

        CloseButton.onClick.Clear();
        CloseButton.onClick.Add(new EventDelegate(delegate () 
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select );
            Close();
        }));

        PowerUpButton.onClick.Clear();
        PowerUpButton.onClick.Add(new EventDelegate(delegate () 
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select );
            // Opens the target UI first, then closes this screen.
            UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_CHARA);
            Close();
        }));

        SkillGetButton.onClick.Clear();
        SkillGetButton.onClick.Add(new EventDelegate(delegate () 
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select );
            UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_SKILL_LEARNING);
            Close();
        }));

        PartyButton.onClick.Clear();
        PartyButton.onClick.Add(new EventDelegate(delegate () 
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select );
            UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_PARTY_SELECT);
            Close();
        }));

        ItemButton.onClick.Clear();
        ItemButton.onClick.Add(new EventDelegate(delegate () 
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select );
            UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_SPECIAL_ITEM);
            Close();
        }));

    }

    /// <summary>
    /// Resets every button to usable, which undoes any tutorial restriction from an earlier open,
    /// before UpdateTutorial may apply one again.
    /// </summary>
    public override void OpenMove()
    {
        base.OpenMove();

        CloseButton.gameObject.SetActive(true);

        PowerUpButton.enabled = true;
        SkillGetButton.enabled = true;
        PartyButton.enabled = true;
        ItemButton.enabled = true;
        BackButton.enabled = true;

        // Hides every chara animation, then shows only those in the party.
        for (int i = 0; i < _uiCharacterAnimationMaker.CharaAnimeList.Count; ++i)
        {
            _uiCharacterAnimationMaker.CharaAnimeList[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < 3; ++i)
        {
            // An empty slot (100) has no chara to show.
            if (SaveLoad.Get_Party_List(i) == 100)
            {
                continue;
            }
            // The party id is used directly as an index into CharaAnimeList.
            GameObject charaObject = _uiCharacterAnimationMaker.CharaAnimeList[SaveLoad.Get_Party_List(i)].gameObject;
            charaObject.SetActive(true);
            // Slots sit at x = -800, 0 and 800 with y = 300, each shifted by -30 to 29 units,
            // since the integer Range excludes its upper bound.
            charaObject.transform.localPosition = new Vector3(-800 + (i * 800) + UnityEngine.Random.Range(-30, 30), 300 + UnityEngine.Random.Range(-30, 30), 0);

            // Range(0, 2) returns 0 or 1, so about half of the charas are mirrored through a
            // negative x scale.
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                charaObject.transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                charaObject.transform.localScale = new Vector3(-1, 1, 1);
            }
        }


        UpdateOkIcon();

        UpdateTutorial();
    }

    private void UpdateOkIcon()
    {
        if (SaveLoad.IsOkCharaLevelUp())
        {
            _powerupOkIcon.gameObject.SetActive(true);
        }
        else
        {
            _powerupOkIcon.gameObject.SetActive(false);
        }

        if (SaveLoad.MaterialData.IsHaveSkillBook())
        {
            _skillGetOkIcon.gameObject.SetActive(true);
        }
        else
        {
            _skillGetOkIcon.gameObject.SetActive(false);
        }

        // The new-item icon is always hidden here.
        _itemNewIcon.gameObject.SetActive(false);
    }


    /// <summary>
    /// ÉXÉLÉãälå’ÇÃï‹éı
    /// </summary>
    public void SettingSkillGetStory()
    {
        // Story step that hides Close and leaves only Skill Get and Back usable.
        CloseButton.gameObject.SetActive(false);

        PowerUpButton.enabled = false;
        SkillGetButton.enabled = true;
        PartyButton.enabled = false;
        ItemButton.enabled = false;
        BackButton.enabled = true;
    }

    /// <summary>
    /// Story step that hides Close and leaves only Power Up and Back usable.
    /// </summary>
    public void SettingSkillPowerUpStory()
    {
        CloseButton.gameObject.SetActive(false);

        PowerUpButton.enabled = true;
        SkillGetButton.enabled = false;
        PartyButton.enabled = false;
        ItemButton.enabled = false;
        BackButton.enabled = true;
    }


    void UpdateTutorial()
    {
        int progress = SaveLoad.GetStoryProgress();

        TutorialObject.gameObject.SetActive(false);

        // Hidden object stays hidden if the restriction below applies, since
        // SettingSkillPowerUpStory hides CloseButton.
        CloseButton.enabled = true;

        // Only at story progress 4 with the help flag at 1: shows the tutorial object and limits
        // the screen to Power Up.
        if (progress == 4 && SaveLoad.GetTutorialHelp() == 1)
        {
            TutorialObject.gameObject.SetActive(true);

            SettingSkillPowerUpStory();
        }
    }
}
