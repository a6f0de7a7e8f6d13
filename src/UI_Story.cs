/*
 * Plays the story text for the saved story progress. OpenMove loads the lines for that progress
 * and resets state, the first Move shows the first line, and each touch on the commentary window
 * advances one line. Empty lines are skipped, and after the last line the Skip and Next buttons
 * give way to Close. Next forwards to the window's TouchWindow_SkipMsg.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class  UI_STORY : UIBase
{
	[SerializeField]
	CommentaryWindow StoryCommentaryWindow;
	[SerializeField]
	UIButton CloseButton;
	[SerializeField]
	UIButton SkipButton;
	[SerializeField]
	UIButton NextButton;

	[SerializeField]
	List<UILabel> UIs;

	StoryDataBase _storyDataBase;

	private int _msgIndex;
	private List<string> _storyMsgList;
	private STORY_SCENE _scene;
	private float _timer = 0f;
	
	enum STORY_SCENE
	{
		FADE_WAIT,
		NORMAL,
	}
	
	override public void OnStart(UIManager manager)
	{
		base.OnStart(manager);
		type = UIEnum.UI_TYPE.UI_STORY;

		StoryCommentaryWindow.SettingCommentary (string.Empty, string.Empty);
		_storyDataBase = new StoryDataBase ();
		_storyDataBase.StartLoad ();
		
		UIs[0].text = MsgMaster.GetMsgList("Story1");
		UIs[1].text = MsgMaster.GetMsgList("Story2");
		UIs[2].text = MsgMaster.GetMsgList("Story3");

		SkipButton.onClick.Clear ();
		SkipButton.onClick.Add (new EventDelegate (()=>{
			SoundManager.main.Play (SoundManager.SOUND_TYPE.select,false,1,0.8f);
			Close();
		}));
		
		NextButton.onClick.Clear ();
		NextButton.onClick.Add (new EventDelegate (()=>{
			SoundManager.main.Play (SoundManager.SOUND_TYPE.select,false,1,0.8f);
			this.StoryCommentaryWindow.TouchWindow_SkipMsg();
		}));

		CloseButton.onClick.Clear ();
		CloseButton.onClick.Add (new EventDelegate(()=>{

			SoundManager.main.Play (SoundManager.SOUND_TYPE.select,false,1,0.8f);
			Close();
		}));
	}
	
	public override void OpenMove ()
	{
		base.OpenMove ();
		
		_timer = 0f;
		_scene = STORY_SCENE.FADE_WAIT;
		_msgIndex = 0;
		_storyMsgList = _storyDataBase.GetStoryMsgList (SaveLoad.GetStoryProgress ());

		this.CloseButton.gameObject.SetActive(false);
		this.SkipButton.gameObject.SetActive(true);
		this.NextButton.gameObject.SetActive(true);
	}

	public override void Move ()
	{
		base.Move ();
		
		switch(_scene)
		{
		case STORY_SCENE.FADE_WAIT:
			_timer += Time.deltaTime;
			// The timer cannot be negative after adding frame time, so the story starts on the
			// first Move after OpenMove.
			if (_timer >= 0f)
			{
				_timer = 0f;
				StartStory ();
			}
			break;
		case STORY_SCENE.NORMAL:
			break;
		}
	}

	private void StartStory ()
	{
		// Removing before adding keeps a single MsgNext subscription across repeated openings; two
		// subscriptions would advance two lines per touch.
		StoryCommentaryWindow.OnTouchEvent -= MsgNext;
		StoryCommentaryWindow.OnTouchEvent += MsgNext;
		// Needs at least one line in the list; index 0 is shown even if it is empty.
		StoryCommentaryWindow.SettingCommentary ("故事",_storyMsgList [_msgIndex]);
		_scene = STORY_SCENE.NORMAL;
	}
	
	private void MsgNext()
	{
		// At the last index no line is shown; only the buttons switch.
		if ((_msgIndex + 1) >= _storyMsgList.Count)
		{
			this.CloseButton.gameObject.SetActive(true);
			this.SkipButton.gameObject.SetActive(false);
			this.NextButton.gameObject.SetActive(false);
			
		}
		else
		{
			_msgIndex++;
			// Empty lines are skipped by recursing. Example: with lines A, empty, B and index 0,
			// the index moves to 1, recurses, and B is shown at index 2. If only empty lines
			// remain, the recursion reaches the end and shows Close.
			if (_storyMsgList [_msgIndex] == string.Empty)
			{
				MsgNext();
			}
			else
			{
				StoryCommentaryWindow.SettingCommentary (string.Empty, _storyMsgList [_msgIndex]);
			}
		}
	}
}
