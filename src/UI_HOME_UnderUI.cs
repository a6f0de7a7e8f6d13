/*
 * Builds and refreshes the home screen's bottom row of five buttons: battle, camp, gacha, shop and
 * rank. Start clones OriginalButton five times. Each clone's GameObject name is set to its index,
 * and every later switch recovers the button kind by parsing that name. A click clears the home UI
 * and walks the player to the matching town route point. UI_HOME calls UpdateUnderUI every half
 * second. It first applies the tutorial locks, then sets each button's notice badge and count
 * text.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_HOME_UnderUI : MonoBehaviour
{
    [SerializeField]
    private ViewLabels OriginalButton;
    [SerializeField]
    private GameObject TutorialObject;
    [SerializeField]
    private GameObject TutorialCutOut;

    private ViewLabels[] _underButtons;

    private const int MAX_BUTTON = 5;
    private const int BATTLE = 0;
    private const int CAMP = 1;
    private const int GACHA = 2;
    private const int SHOP = 3;
    private const int RANK = 4;

    private const int BUTTON_DISTANCE = 130;

    void Start()
    {
        TutorialObject.gameObject.SetActive(false);

        _underButtons = new ViewLabels[MAX_BUTTON];
        for (int i = 0; i < MAX_BUTTON; i++)
        {
            ViewLabels button = GameObject.Instantiate(OriginalButton);

            button.transform.parent = this.transform;

            button.transform.localScale = new Vector3(1, 1, 1);
            // Buttons sit 130 units apart from x -260, giving x -260, -130, 0, 130 and 260 for
            // indexes 0 to 4. The tutorial pointer positions reuse these values.
            button.transform.localPosition = new Vector3(-260 + (BUTTON_DISTANCE * i), 0, 0);

            // Setting the name to the index is what lets the click handler and the refresh code
            // tell buttons apart. Renaming a clone would make int.Parse fail or pick the wrong
            // kind.
            button.name = i.ToString();

            MsgDataManager msgdata = GameManager.getInstance().GetMsgDataManager();

            string label = string.Empty;
            switch (int.Parse(button.name))
            {
                case BATTLE:
                    label = msgdata.GetMsgList("HomeUnder1");
                    break;
                case CAMP:
                    label = msgdata.GetMsgList("HomeUnder2");
                    break;
                case GACHA:
                    label = msgdata.GetMsgList("HomeUnder3");
                    break;
                case SHOP:
                    label = msgdata.GetMsgList("HomeUnder4");
                    break;
                case RANK:
                    label = msgdata.GetMsgList("HomeUnder5");
                    break;
            }
            button.labels[0].text = label;

            button.labels[1].text = string.Empty;

            button.buttons[0].onClick.Clear();
            // The closure reads button.name when clicked rather than capturing i. The gacha button
            // walks to PointTutorial. An index outside the switch leaves the route name as None.
            button.buttons[0].onClick.Add(new EventDelegate(() =>
            {
                SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false);
                UIManager.getInstance().UI_Clear(UIEnum.UI_TYPE.UI_HOME);

                RouteManager.TownRouteNames name = RouteManager.TownRouteNames.None;
                switch (int.Parse(button.name))
                {
                    case BATTLE:
                        name = RouteManager.TownRouteNames.PointQuest;
                        break;
                    case CAMP:
                        name = RouteManager.TownRouteNames.PointCamp;
                        break;
                    case GACHA:
                        name = RouteManager.TownRouteNames.PointTutorial;
                        break;
                    case SHOP:
                        name = RouteManager.TownRouteNames.PointShop;
                        break;
                    case RANK:
                        name = RouteManager.TownRouteNames.PointRank;
                        break;
                }

                RouteObj routeObj = RouteManager.GetInstance().GetRouteObj(name.ToString());
                PlayerManagerMap.GetInstance().MoveTargetTownRoute(routeObj, false);
            }));

            _underButtons[i] = button;

            string spriteName = string.Empty;
            switch (int.Parse(button.name))
            {
                case BATTLE:
                    spriteName = "ene_slime_g1";
                    break;
                case CAMP:
                    spriteName = "sord";
                    break;
                case GACHA:
                    spriteName = "pot1";
                    break;
                case SHOP:
                    spriteName = "cristal";
                    break;
            }
            // RANK has no case, so its sprite name is set to an empty string.
            button.sprites[0].spriteName = spriteName;
        }

        // The template is hidden only after all clones exist, so the clones are created from an
        // active object.
        OriginalButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// The null check covers calls made before Start has built the buttons. Tutorial locks are
    /// applied before the per-button loop, so the RANK case below can override the enabled state
    /// set by UpdateTutorial.
    /// </summary>
    public void UpdateUnderUI()
    {
        if (_underButtons == null)
        {
            return;
        }

        UpdateTutorial();

        for (int i = 0; i < MAX_BUTTON; i++)
        {
            ViewLabels viewLabel = _underButtons[i];

            string label = string.Empty;
            bool enable_icon = false;
            switch (int.Parse(viewLabel.name))
            {
                case BATTLE:
                    // The battle badge lights for any boss stage, any raid stage, or an available
                    // special or random stage, checked in that order.
                    if (StageDataBaseManager.getInstance().GetBossStageIdList().Count >= 1)
                    {
                        enable_icon = true;
                    }
                    else if (SaveLoad.getRaidStageList().Count >= 1)
                    {
                        enable_icon = true;
                    }
                    else if (SaveLoad.IsOK_ResetSpecialShuffle() == true || GameManager.getInstance().stageDataSaveLoad.IsOkPlayRandomStage() == true)
                    {
                        enable_icon = true;
                    }
                    break;

                case CAMP:
                    if (SaveLoad.MaterialData.IsHaveSkillBook())
                    {
                        enable_icon = true;
                    }
                    else if (SaveLoad.IsOkCharaLevelUp() == true)
                    {
                        enable_icon = true;
                    }
                    break;

                // The gacha badge also shows the free draw count as text, for example "2".
                // Otherwise the count label is cleared.
                case GACHA:
                    int num = SaveLoad.GachaData.GetFreeGachaNum();
                    if (num >= 1)
                    {
                        label = num.ToString();
                        enable_icon = true;
                    }
                    break;

                case SHOP:
                    break;

                // From the SHOP help step onward, the rank button is enabled only when ranking
                // data was fetched successfully. This applies even while the tutorial lock would
                // allow it. Before that step, the rank button keeps the state UpdateTutorial gave
                // it.
                case RANK:
                    int tutorialHelpStep = SaveLoad.GetTutorialHelp();
                    if (tutorialHelpStep >= (int)GameEnum.Help_STEP.SHOP)
                    {
                        if (GameManager.getInstance().GetRankingSuccess() == true)
                        {
                            ActiveSwitchButton(_underButtons[RANK].buttons[0], true);
                        }
                        else
                        {
                            ActiveSwitchButton(_underButtons[RANK].buttons[0], false);
                        }
                    }

                    if (SaveLoad.MaterialData.IsRankingPresent())
                    {
                        enable_icon = true;
                    }
                    break;
            }
            // Every button's count text and badge are rewritten on each pass. SHOP therefore
            // always ends with an empty label and no badge.
            viewLabel.labels[1].text = label;

            viewLabel.objs[0].gameObject.SetActive(enable_icon);
        }
    }

    /// <summary>
    /// The tutorial applies only when the story progress is 4 and the help step is not 11. In that
    /// case it shows the pointer and enables only the buttons that step allows. Any other step that
    /// reaches the switch keeps every button enabled, with the pointer at x 0.
    /// </summary>
    private void UpdateTutorial()
    {
        int _story_num = SaveLoad.GetStoryProgress();
        // Every button is re-enabled first, so locks from an earlier step do not persist when the
        // tutorial ends or changes.
        OffButtonTargetOutSide(null, true);

        int tutorialHelpStep = SaveLoad.GetTutorialHelp();
        if (tutorialHelpStep != 11 && _story_num == 4)
        {
            TutorialObject.gameObject.SetActive(true);
            Vector3 position = new Vector3(0, 0, 0);
            switch (tutorialHelpStep)
            {
                case (int)GameEnum.Help_STEP.CAMP1:
                    OffButtonTargetOutSide(new List<int> { GACHA });
                    // The pointer's x matches the target button's position: GACHA at index 2 is at
                    // -260 + 2 * 130 = 0.
                    position.x = 0;
                    break;
                case (int)GameEnum.Help_STEP.CAMP2:
                    OffButtonTargetOutSide(new List<int> { CAMP });
                    position.x = -130;
                    break;
                case (int)GameEnum.Help_STEP.ISEKAI:
                case (int)GameEnum.Help_STEP.BATTLE_SKILL_UI:
                case (int)GameEnum.Help_STEP.BATTLE_SKILL:
                    OffButtonTargetOutSide(new List<int> { BATTLE });
                    position.x = -260;
                    break;
                case (int)GameEnum.Help_STEP.SHOP:
                    // The SHOP step locks only the shop button. The pointer keeps its default x of
                    // 0.
                    OffButtonTargetOutSide(new List<int> { BATTLE, CAMP, GACHA, RANK });
                    break;
            }

            TutorialObject.gameObject.transform.localPosition = position;
        }
        else
        {
            TutorialObject.gameObject.SetActive(false);
        }

        // The pointer is hidden whenever another UI covers home, even during a tutorial step.
        if (UIManager.getInstance().is_UI_OpenToOutside(UIEnum.UI_TYPE.UI_HOME))
        {
            OffUnderTutorial();
        }
    }

    public void OffUnderTutorial()
    {
        TutorialObject.gameObject.SetActive(false);
    }

    /// <summary>
    /// A button stays enabled if isAllOk is true or its index is in kindList. Otherwise it is
    /// disabled. A null kindList with isAllOk false disables every button. The early return covers
    /// calls made before Start.
    /// </summary>
    private void OffButtonTargetOutSide(List<int> kindList, bool isAllOk = false)
    {
        if (_underButtons == null)
        {
            return;
        }
        for (int i = 0; i < _underButtons.Length; i++)
        {
            ActiveSwitchButton(_underButtons[i].buttons[0],
                (isAllOk || (kindList != null && kindList.Contains(i))) );
        }
    }

    /// <summary>
    /// A disabled button ignores clicks and its background sprite is dimmed to 0.3 grey. The
    /// UISprite must sit on the same GameObject as the UIButton.
    /// </summary>
    private void ActiveSwitchButton(UIButton button, bool on)
    {
        UISprite bg = button.GetComponent<UISprite>();

        if (on == true)
        {
            button.enabled = true;
            bg.color = new Color(1, 1, 1);
        }
        else
        {
            button.enabled = false;
            bg.color = new Color(0.3f,0.3f,0.3f);
        }
    }
}
