/*
 * Creates dialogs from prefab templates as children of this object and keeps a list of the open
 * ones. Each dialog's OnClose removes it from the list. dialogAllClose destroys them all, and
 * IsOpenDialog reports whether any still exist. The single instance is published in Start, so
 * GetInstance returns null until that has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class DialogManager : MonoBehaviour {
	[SerializeField] DialogBase originalDigalog;
	[SerializeField] NameDialog originalNameDigalog;
	List<DialogBase> _dialogList;

	static DialogManager main;

	void Start () {
		_dialogList = new List<DialogBase>();

		main = this;
	}

	public static DialogManager GetInstance() {
		return main;
	}

	// ダイアログ出現
	public DialogBase createDialog(GameObject baseObj, string title, string msg, DialogBase.DIALOG_TYPE diaType, DialogBase.SCREEN_SIZE size = DialogBase.SCREEN_SIZE.S) {
		// setData and SetScreenSize run right after Instantiate, before the dialog's own Start
		// wires its buttons.
		DialogBase data = Instantiate(originalDigalog);
		data.transform.parent = this.transform;
		data.transform.localPosition = new Vector3(0, 000, 0);
		data.transform.localScale = new Vector3(1, 1, 1);
		data.setData(diaType, baseObj, msg, title);
		data.SetScreenSize(size);
		_dialogList.Add(data);
		// Added with +=, so it runs alongside other OnClose handlers added the same way.
		data.OnClose += () => {
			_dialogList.Remove(data);
		};
		return data;
	}

	public NameDialog CreateNameDialog() {
		NameDialog data = Instantiate(originalNameDigalog);
		data.transform.parent = this.transform;
		data.transform.localPosition = new Vector3(0, 000, 0);
		data.transform.localScale = new Vector3(1, 1, 1);
		_dialogList.Add(data);
		data.OnClose += () => {
			_dialogList.Remove(data);
		};
		return data;
	}

	// ダイアログ出現
	public DialogBase CreateCrystalOkNoDialog() {
		DialogBase data = Instantiate(originalDigalog);
		data.transform.parent = this.transform;
		data.transform.localPosition = new Vector3(0, 000, 0);
		data.transform.localScale = new Vector3(1, 1, 1);
		data.setData(DialogBase.DIALOG_TYPE.YES_NO, this.gameObject, "宝珠可以通过看广告和氪金购入。要打开购买画面吗？", "宝珠不够哟");
		data.SetScreenSize(DialogBase.SCREEN_SIZE.S);
		_dialogList.Add(data);
		// Yes switches the UI from home to the shop selection screen; No only closes.
		data.OnYes = () => {
			UIManager.getInstance().UI_Clear(UIEnum.UI_TYPE.UI_HOME);
			UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_TOP_SHOP_SEL);
		};
		data.OnClose += () => {
			_dialogList.Remove(data);
		};
		return data;
	}

	/// すべてのダイアログを閉じる
	public void dialogAllClose() {
		// Destroys directly instead of calling close, so OnClose handlers do not run; the list is
		// then replaced wholesale.
		for (int i = 0; i < _dialogList.Count; i++) {
			if(_dialogList[i] != null) {
				Destroy(_dialogList[i].gameObject);
			}
		}

		_dialogList = new List<DialogBase>();;
	}

	public bool IsOpenDialog() {
		if (_dialogList.Count >= 1) {
			foreach(DialogBase dialog in _dialogList) {
				// Unity reports a destroyed object as null, so a list holding only destroyed
				// dialogs counts as none open and is cleared.
				if (dialog != null) {
					return true;
				}
			}

			dialogAllClose();
			return false;

		} else {
			return false;
		}
	}
}
