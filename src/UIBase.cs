/*
 * Base for screen UIs. The back button and the Escape key both go through OnEscapeKey, so
 * notEscapeKeyCloseUI stops either from closing the UI, and subclasses can override EscapeClose or
 * Close.
 */
using UnityEngine;

/// <summary>
/// 画面UIの基底。UIManagerが一度だけOnStartを呼び、開くたびにOpenMove、開いている間は毎フレームMoveを呼ぶ。
/// </summary>
public class UIBase : MonoBehaviour {
	public UIEnum.UI_TYPE type;
	public MsgDataManager MsgMaster;
	public System.Action OnClose;

	protected UIManager uiManager;
	// trueの時、戻るキーでこのUIを閉じない
	protected bool notEscapeKeyCloseUI;

	[SerializeField]
	protected UIButton BackButton;

	public virtual void OnStart(UIManager manager) {
		uiManager = manager;
		MsgMaster = GameManager.getInstance().GetMsgDataManager();

		if (BackButton != null) {
			// Clearing first keeps a single handler on the button even if OnStart runs again.
			BackButton.onClick.Clear();
			BackButton.onClick.Add(new EventDelegate(() => {
				OnEscapeKey();
			}));
		}
	}

	public virtual void OpenMove() {
	}

	/// <summary>
	/// 戻るキーは一番手前のUIだけが受け取る。ダイアログが出ている時はダイアログが受け取る。
	/// </summary>
	public virtual void Move() {
		if (Input.GetKeyDown(KeyCode.Escape) && !DialogManager.GetInstance().IsOpenDialog() && uiManager.IsFrontUI(this)) {
			OnEscapeKey();
		}
	}

	protected virtual void OnEscapeKey() {
		if (!notEscapeKeyCloseUI) {
			EscapeClose();
		}
	}

	public virtual void EscapeClose() {
		Close();
	}

	public virtual void Close() {
		// Deactivating here is what makes UIManager drop this UI from its open order on the next
		// Update.
		gameObject.SetActive(false);
		if (OnClose != null) {
			OnClose();
		}
	}
}
