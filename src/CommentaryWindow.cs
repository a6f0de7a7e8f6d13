/*
 * Types text into a label a little at a time, with a touch button and an idle timer.
 * SettingCommentary loads the text and starts typing. Update shows one more character per step and
 * passes over whole bracketed tags in one step. When typing ends it shows the full text and starts
 * a coroutine that raises OnTimeEvent after 10 seconds. A touch while typing completes the text at
 * once, and a touch while idle raises OnTouchEvent. Subclasses hook in through FirstSetting,
 * called from Start, and OnMove, called every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ç¢ÇÎÇ¢ÇÎÇ¢Ç∆Ç›ÇçÏÇ¡ÇƒÇÈÉXÉNÉäÉvÉg
/// </summary>
public class CommentaryWindow : MonoBehaviour
{
    [SerializeField]
    private UILabel commentaryText;
    [SerializeField]
    private UILabel titleText;
    [SerializeField]
    private UIButton TalkButton;
    [SerializeField]
    private bool isSound;
    [SerializeField]
    private UILabel tolkLabel;
    
    //commentChara
    private GameObject _commentObject;

    /// <summary>
    /// Position of the next character to reveal; the label shows stackText.Substring(0,
    /// stackTextIndex), so the character at this index is not yet visible.
    /// </summary>
    private int stackTextIndex;
    /// <summary>
    /// Full text being typed, including the "[000000]" prefix that SettingCommentary adds.
    /// </summary>
    private string stackText = string.Empty;
    private float timer;
    /// <summary>
    /// Handle of the pending 10-second timer, kept so stopNextCommentary can cancel it before a new
    /// one starts or new text arrives.
    /// </summary>
    IEnumerator coroutineNextCommentary = null;

    /// <summary>
    /// True only while characters are still being revealed; Update does nothing else and
    /// TouchWindow_SkipMsg raises OnTouchEvent when it is false.
    /// </summary>
    private bool isTalking = false;


    // ÉåÉXÉ|ÉìÉXó 01
    public event System.Action OnTouchEvent;
    // ÉåÉXÉ|ÉìÉXó02
    public event System.Action OnTimeEvent;


    // Start is called before the first frame update
    void Start()
    {
        if(TalkButton != null)
        {
            // Clearing first means a repeated Start cannot stack a second skip handler on the same
            // button.
            TalkButton.onClick.Clear();
            TalkButton.onClick.Add(new EventDelegate(delegate () 
            {
                TouchWindow_SkipMsg();
            }));
        }

        // Runs the subclass hook before the talk label is filled, so a subclass's setup happens
        // first.
        FirstSetting();

        if(tolkLabel != null)
        {
            tolkLabel.text = GameManager.getInstance().GetMsgDataManager().GetMsgList("talk");
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Called before the isTalking check, so subclass per-frame logic runs even when no text is
        // being typed.
        OnMove();

        if (isTalking == false)
        {
            return;
        }

        timer += Time.deltaTime;

        // One step at most every 0.02 seconds, and the leftover time is dropped; at 60 fps (about
        // 0.0167 s a frame) the timer passes 0.02 on every second frame, giving about 30 steps a
        // second.
        if ( timer >= 0.02f)
        {
            // ÉTÉEÉìÉhà–Ç∆
            timer = 0;

            // End of text: show everything, leave typing mode and start the idle timer that later
            // raises OnTimeEvent.
            if ( stackTextIndex >= stackText.Length)
            {
                commentaryText.text = stackText;
                isTalking = false;
                startNextCommentary();
                return;
            }

            // ÉTÉEÉìÉhà–Ç∆
            if (isSound && stackTextIndex % 4 == 0)
            {
                // Plays the typing sound on indexes 0, 4, 8 and so on, so one tick for every four
                // steps.
                SoundManager.main.Play(SoundManager.SOUND_TYPE.comment);
            }

            // [ê¸]çwÇ¡ÇƒÇ¢ÇÈèÍçá
            if (stackText[stackTextIndex].ToString() == "[")
            {
                // Moves past the whole tag through its closing "]" in a single step, without
                // updating the label, so a half-written tag is never shown. For "[000000]Hi" this
                // step jumps from 0 to 8; the next step shows "[000000]", then "[000000]H". With
                // no "]" the index runs to Length and the next step ends typing.
                while (stackTextIndex < stackText.Length)
                {
                    if (stackText[stackTextIndex].ToString() == "]")
                    {
                        //ÅúÉAÉXÉ^ÉäÉXÉNÇÕìÀîjÇµÇƒÇ≠ÇóòÇµÇƒÇ›ÇÈ
                        ++stackTextIndex;
                        break;
                    }
                    ++stackTextIndex;
                }
                return;
            }

            // ê¸Ç™êÆÇ¡ÇƒÇ¢ÇÈèÍçáÇÕÅAÇªÇÃÇ‹Ç‹
            commentaryText.text = stackText.Substring(0, stackTextIndex);
            ++stackTextIndex;
        }

    }

    /// <summary>
    /// Empty per-frame hook for subclasses, called from Update.
    /// </summary>
    protected virtual void OnMove()
    {

    }

    /// <summary>
    /// Empty setup hook for subclasses, called from Start.
    /// </summary>
    protected virtual void FirstSetting()
    {

    }

    /// <summary>
    /// Loads new text and restarts typing from the beginning. It also cancels any pending idle
    /// timer, so an older OnTimeEvent cannot fire over the new text.
    /// </summary>
    public virtual void SettingCommentary(string title,string text)
    {   
        //÷ÅcÇ∆Ç©ÅAÉIÉuÉWÉFÉNÉgïœçXÇ≈ÇÃÇ‚ÇË2âÒñ⁄Ç…óËÇ¶Ç‹Ç∑ÅB
        // stackText ÇÁÇ¨ÇÎÇ ÅH

        //Ç±ÇÒÇ»Ç©ÇÃÇ±Ç¡Ç©ÇÁÉtÉHÉìÉgêÿÇË
        stackText = "[000000]" +  text;
        stackTextIndex = 0;
        commentaryText.text = string.Empty;

        if (titleText != null)
        {
            titleText.text = title;
        }

        // ÉOÉçÅ[ÉoÉãÇöåå
        isTalking = true;
        // åƒå_
        stopNextCommentary();
    }

    public void SettingCharaAnime(string commentChara)
    {
        // An empty name means no chara is created and the previous _commentObject stays as it was.
        if (commentChara != string.Empty)
        {
            //CommentCharaÇÃã¨óÕÇ»èÛë‘ÇºÇÈÇ’ÇÒÇ
            _commentObject = UIManager.getInstance().CreateCommentChara(commentChara);
            // A failed creation is logged and leaves the window without a chara.
            if (_commentObject == null)
            {
                Library.LogError("commentCharaError " + commentChara);
                return;
            }
            // èÓïÒÇäiî[ÅAåªèÍÇ≈èàóùÇâ¬î\Ç»ÇÁÇ‚ç~ÇÈ
            _commentObject.transform.parent = transform;
            _commentObject.transform.localScale = new Vector3(1, 1, 1);
            _commentObject.transform.localPosition = new Vector3(275, 310, 0);
        }
    }

    /// <summary>
    /// Depends on SettingCharaAnime having created _commentObject first.
    /// </summary>
    public void OnOffCommentObject(bool on)
    {
        _commentObject.gameObject.SetActive(on);
    }

    #region ì˙ïãåÍÇ≈Ç∑
    /// <summary>
    /// TouchWindow_SkipMsg
    /// </summary>
    public void TouchWindow_SkipMsg()
    {
        // When idle, the touch is passed on to listeners, which may load new text.
        if (isTalking == false)
        {
            if (OnTouchEvent != null) OnTouchEvent();
            return;
        }

        // Completes the text immediately. This path does not start the idle timer; only typing to
        // the end does.
        isTalking = false;
        commentaryText.text = stackText;
    }

    void stopNextCommentary()
    {
        if (coroutineNextCommentary != null)
        {
            StopCoroutine(coroutineNextCommentary);
            coroutineNextCommentary = null;
        }
    }

    /// <summary>
    /// Stops any running timer first, so at most one 10-second countdown is pending.
    /// </summary>
    void startNextCommentary()
    {
        stopNextCommentary();
        coroutineNextCommentary = CoroutineNextCommentary();
        StartCoroutine(coroutineNextCommentary);
    }

	/// <summary>
	/// Waits 10 seconds, then raises OnTimeEvent if anyone listens.
	/// </summary>
	IEnumerator CoroutineNextCommentary()
	{
		yield return new WaitForSeconds(10);

		if (OnTimeEvent != null) OnTimeEvent ();

	}

    /// <summary>
    /// Hides the talk button, which removes the way to skip or touch.
    /// </summary>
    public void EraseTalkButton()
    {
        TalkButton.gameObject.SetActive(false);

    }

}
#endregion
