/*
 * A popup dialog driven by NGUI buttons. The creator calls setData to pick which button group
 * shows and SetScreenSize to size the window. Start then wires each button to a handler that
 * invokes the matching public callback, plays the select sound and calls close. close fires
 * OnClose and destroys the dialog's GameObject. Update maps the Escape key onto the Ok or No path
 * according to the stored dialog type. Subclasses hook in through OnStart, OnYesAction and
 * OnNoAction.
 */
using UnityEngine;
using System;

public class DialogBase : MonoBehaviour {
	[SerializeField] UILabel msgLabel;
	[SerializeField] UILabel msgTitleLabel;
	[SerializeField] UIButton YesButton;
	[SerializeField] UIButton NoButton;
	[SerializeField] UIButton OkButton;
	[SerializeField] UIButton OneButton;
	[SerializeField] UIButton TwoButton;
	[SerializeField] UIButton ThreeButton;
	[SerializeField] GameObject YesNoObj;
	[SerializeField] GameObject OkObj;
	[SerializeField] GameObject ThreeButtonObj;
	[SerializeField] UISprite WindowObj;
	[SerializeField] UIPanel panelObj;
	[SerializeField] UILabel[] threeButtonLabels;
	[SerializeField] UIScrollView ScrollObject;
	[SerializeField] GameObject ScrollBar;

	public System.Action OnYes;
	public System.Action OnNo;
	public System.Action OnClose;
	public System.Action OnOk;
	public System.Action OnEscape;
	public System.Action OnOneButton;
	public System.Action OnTwoButton;
	public System.Action OnThreeButton;
	/// <summary>
	/// Set by setData and read by Update to decide what Escape does; it stays NO_BUTTON if setData
	/// is never called.
	/// </summary>
	DIALOG_TYPE DialogButtonType = DIALOG_TYPE.NO_BUTTON;

	private GameObject baseObj;

	// ダイアログサイズ
	public enum SCREEN_SIZE {
		S,
		M,
		L,
		LL,
	};

	// ダイアログボタンの種類
	public enum DIALOG_TYPE {
		NO_BUTTON,
		YES_NO,
		OK,
		THREE,
	};

	/// <summary>
	/// Yes and No are always wired. The Ok and numbered buttons are wired only when OkButton is
	/// set, and in that case One, Two and Three are used too. Each onClick is cleared first so that
	/// only this handler remains, and OnStart runs after all the wiring.
	/// </summary>
	void Start () {
		YesButton.onClick.Clear();
		YesButton.onClick.Add(new EventDelegate(() => {
			OnYesAction();
		}));

		NoButton.onClick.Clear();
		NoButton.onClick.Add(new EventDelegate(() => {
			OnNoAction();
		}));

		if (OkButton != null) {
			OkButton.onClick.Clear();
			OkButton.onClick.Add(new EventDelegate(() => {
				OnOkButtonAction();
			}));

			OneButton.onClick.Clear();
			OneButton.onClick.Add(new EventDelegate(() => {
				SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
				OnOneButton();
				close();
			}));

			TwoButton.onClick.Clear();
			TwoButton.onClick.Add(new EventDelegate(() => {
				SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
				OnTwoButton();
				close();
			}));

			ThreeButton.onClick.Clear();
			ThreeButton.onClick.Add(new EventDelegate(() => {
				SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
				OnThreeButton();
				close();
			}));
		}

		OnStart();
	}

	/// <summary>
	/// Escape runs the Ok path for OK dialogs and the No path for YES_NO dialogs; NO_BUTTON and
	/// THREE dialogs ignore it.
	/// </summary>
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			switch (DialogButtonType) {
				case DIALOG_TYPE.OK:
					OnOkButtonAction();
					break;

				case DIALOG_TYPE.YES_NO:
					OnNoAction();
					break;
			}
		}
	}

	protected virtual void OnStart() {

	}

	private void OnOkButtonAction() {
		if (OnOk != null) {
			OnOk();
		}

		SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
		close();
	}

	// YESボタンを押した時の処理
	protected virtual void OnYesAction() {
		if (OnYes != null) {
			OnYes();
		}
		
		SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
		close();
	}

	// NOボタンを押した時の処理
	protected virtual void OnNoAction() {
		// OnEscape runs before OnNo on both a No click and an Escape press.
		if (OnEscape != null) {
			OnEscape();
		}

		if (OnNo != null) {
			OnNo();
		}
		
		SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
		close();
	}

	// ダイアログの内容を決める
	public void setData(DIALOG_TYPE type, GameObject obj, string msg, string title) {
		DialogButtonType = type;

		// All groups are hidden first so only the one matching the type is shown; NO_BUTTON leaves
		// all three hidden.
		YesNoObj.gameObject.SetActive(false);
		OkObj.gameObject.SetActive(false);
		ThreeButtonObj.gameObject.SetActive(false);

		switch (DialogButtonType) {
			case DIALOG_TYPE.NO_BUTTON:
				break;
			case DIALOG_TYPE.YES_NO:
				YesNoObj.gameObject.SetActive(true);
				break;
			case DIALOG_TYPE.OK:
				OkObj.gameObject.SetActive(true);
				break;
			case DIALOG_TYPE.THREE:
				ThreeButtonObj.gameObject.SetActive(true);
				break;
		}

		baseObj = obj;

		msgLabel.text = "[000000]" + msg;
		msgTitleLabel.text = title;
		// Scrolling stays off until OnScroll turns it on.
		ScrollObject.enabled = false;
		ScrollBar.SetActive(false);
	}

	// ダイアログ閉じる
	public void close() {
		// OnClose runs before Destroy is requested, so DialogManager's list removal happens on
		// every normal close.
		if (OnClose != null) {
			OnClose();
		}

		Destroy(this.gameObject);
	}

	/// <summary>
	/// Width is fixed at 650 and the height comes from the size, so M gives 650 x 720. A value
	/// outside the four cases leaves the height at 0.
	/// </summary>
	public void SetScreenSize(SCREEN_SIZE size) {
		const int defaultX = 650;
		int Y = 0;

		switch (size) {
			case SCREEN_SIZE.S:
				Y = 550;
				break;

			case SCREEN_SIZE.M:
				Y = 720;
				break;

			case SCREEN_SIZE.L:
				Y = 900;
				break;

			case SCREEN_SIZE.LL:
				Y = 1205;
				break;
		}

		WindowObj.SetDimensions(defaultX, Y);
	}

	public void setObject(GameObject obj) {
		obj.transform.parent = panelObj.transform;
		obj.transform.localPosition = new Vector3(0, 000, 0);
		obj.transform.localScale = new Vector3(1, 1, 1);
	}

	public void SetThreeButtonLabel(string msg1, string msg2, string msg3) {
		threeButtonLabels[0].text = msg1;
		threeButtonLabels[1].text = msg2;
		threeButtonLabels[2].text = msg3;
	}

	public void OnScroll() {
		ScrollObject.enabled = true;
		ScrollObject.ResetPosition();
		ScrollBar.SetActive(true);
	}
}
