/*
 * Routes clicks on three share-panel buttons to callbacks that the caller supplies. In Start, each
 * button's onClick list is cleared and given one handler, which plays the select sound and then
 * invokes the matching public action.
 */
using UnityEngine;

public class PresentSnsButton : MonoBehaviour {

	[SerializeField]
	private UIButton TwitterButton;

	[SerializeField]
	private UIButton FaceBookButton;

	[SerializeField]
	private UIButton CloseButton;

	/// <summary>
	/// These actions are invoked without a null check, so OnTwitter, OnFaceBook and OnClose must
	/// each be assigned before their button can be clicked.
	/// </summary>
	public System.Action OnTwitter;

	public System.Action OnFaceBook;

	public System.Action OnClose;

	// Use this for initialization
	void Start () {
		this.TwitterButton.onClick.Clear();
        this.TwitterButton.onClick.Add(new EventDelegate(() => {
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false, 1, 0.8f);
            this.OnTwitter();
        }));

		this.FaceBookButton.onClick.Clear();
        this.FaceBookButton.onClick.Add(new EventDelegate(() => {
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false, 1, 0.8f);
            this.OnFaceBook();
        }));

		this.CloseButton.onClick.Clear();
        this.CloseButton.onClick.Add(new EventDelegate(() => {
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false, 1, 0.8f);
            this.OnClose();
        }));
	}

}
