/*
 * Shows or hides the HelpCommentarMove window. It is hidden at setup and shown when the slime
 * tutorial flag equals 1. Other checks show it only when no non-home UI is active, or only on the
 * stage select scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class HelpCommentManager : MonoBehaviour
{
    [SerializeField]
    HelpCommentarMove HelpComment;

    public void FirstSetting()
    {
        HelpComment.gameObject.SetActive(false);   // ê‚ë„îÒï\é¶
    }

    /// <summary>
    /// Visible only when the flag is exactly 1; any other value hides it.
    /// </summary>
    public void UpdateTutorial()
    {
        if (SaveLoad.MySystemData.GetTutorialSlime() == 1)
        {
            HelpComment.gameObject.SetActive(true);   // ê‚ë„ï\é¶

            // èÓïÒçXêV
            HelpComment.UpdateComment();
        }
        else
        {
            HelpComment.gameObject.SetActive(false);   // ê‚ë„îÒï\é¶
        }
    }

    #region UIäƒéãÇÃÉJÉ^ÉXÉçÅ[Ç≈ÇµÇƒÇ¢Ç»Ç¢Ç©Ç»ÉEÉFÉEÉ
    //- çXÇ…ÇƒÇ®
    void CheckHelpCommentView()
    {
        // Gathers every UI except the home one, then keeps the active ones; the help comment shows
        // only when that list is empty.
        List<UIBase> all = UIManager.getInstance().GetUIs().FindAll(x => x.type != UIEnum.UI_TYPE.UI_HOME);
        List<UIBase> openUI = all.FindAll(x=>x.gameObject.activeSelf);

        if ( openUI.Count == 0)
        {
            HelpComment.gameObject.SetActive(true);
        } else
        {
            HelpComment.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Matches a (type, UI) callback signature and ignores both arguments, running the full check
    /// again.
    /// </summary>
    void CheckHelpCommentView(UIEnum.UI_TYPE type, UIBase baseui)
    {
        CheckHelpCommentView();
    }

    /// <summary>
    /// Visible only on the stage select scene and hidden on every other scene.
    /// </summary>
    void SceneChange(GameManager.GAME_SCENE scene)
    {
        switch(scene)
        {
            case GameManager.GAME_SCENE.STAGE_SELECT:
                HelpComment.gameObject.SetActive(true);
                break;
            default:
                HelpComment.gameObject.SetActive(false);
                break;
        }

    }
    #endregion
}
