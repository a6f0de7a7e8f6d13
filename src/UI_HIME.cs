/*
 * Shows the character screen with its animation and a close button, and steps through a list of
 * lines in its commentary window, one line per touch.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_HIME : UIBase {
    [SerializeField]
    private UICharacterAnimationMaker _uiCharacterAnimationMaker;
    [SerializeField]
    private CommentaryWindow _himeCommentaryWindow;
    [SerializeField]
    private UIButton _closeButton;
    private List<string> _msgList = new List<string>();

    private int _msgIndex;

    public override void OnStart(UIManager manager) {

        base.OnStart(manager);

        //キャラのアニメーション設定
        _uiCharacterAnimationMaker.MakeCharacterData(SkillStatusFixingManager.CHARA_KIND.CHARA_HIME);
        _uiCharacterAnimationMaker.CharaAnimeList[0].gameObject.SetActive(true);
        _closeButton.onClick.Clear();

        //ボタンに処理追加
        _closeButton.onClick.Add(new EventDelegate(delegate () {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
            Close();
        }));

    }

    public override void Move() {
        base.Move();
    }

    public void SettingMsg(List<string> msgList) {
        _msgList = msgList;
        // Removing MsgNext before adding it keeps a single subscription however often SettingMsg
        // is called.
        _himeCommentaryWindow.OnTouchEvent -= MsgNext;
        _himeCommentaryWindow.OnTouchEvent += MsgNext;
        // Nothing is shown here; the first touch advances straight to entry 1.
        _msgIndex = 0;
    }

    private void MsgNext() {
        if (_msgIndex + 1 >= _msgList.Count) {
            _closeButton.gameObject.SetActive(true);
            return;
        }
        _msgIndex++;
        // Empty entries are skipped by recursion. With "a", "", "b", a touch at index 0 shows "b",
        // and the next touch shows the close button because 2 + 1 reaches the count of 3.
        if (_msgList[_msgIndex] == string.Empty) {
            MsgNext();
        } else {
            _himeCommentaryWindow.SettingCommentary(string.Empty, _msgList[_msgIndex]);
        }
    }
}
