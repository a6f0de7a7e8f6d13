/*
 * A static instance is set in Awake that opens UIs by type and keeps a table of created instances
 * plus a list in opening order, whose last active entry is the front UI. Each frame the open UIs
 * get Move, and closed ones leave the order list. It also creates commentary windows and
 * characters and holds item results and a lazily created HomeManager.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// UIを種類ごとに一度だけResources/UI/から作り、以後は使い回す。
/// </summary>
public class UIManager : MonoBehaviour {
	static UIManager main;

	// 作ったUI (作った順)
	Dictionary<UIEnum.UI_TYPE, UIBase> _uiTable = new Dictionary<UIEnum.UI_TYPE, UIBase>();
	// 開いている順
	List<UIBase> _openOrder = new List<UIBase>();

	// 宝箱などの結果 (結果画面が表示する)
	StockItemResult _itemResult = new StockItemResult();
	HomeManager _homeManager;

	public System.Action<UIEnum.UI_TYPE, UIBase> OnOpen;

	void Awake() {
		main = this;
	}

	public static UIManager getInstance() {
		return main;
	}

	void Update() {
		// 古いUIから順に動かす
		foreach (UIBase ui in _openOrder.ToArray()) {
			if (ui != null && ui.gameObject.activeSelf) {
				ui.Move();
			}
		}
		// Closed or destroyed UIs are dropped only after every open UI has moved.
		_openOrder.RemoveAll(ui => ui == null || !ui.gameObject.activeSelf);
	}

	public UIBase UI_Open(UIEnum.UI_TYPE type) {
		UIBase ui = GetUI(type);
		if (ui == null) {
			GameObject original = Resources.Load("UI/" + type.ToString()) as GameObject;
			ui = Instantiate(original).GetComponent<UIBase>();
			ui.transform.parent = transform;
			ui.transform.localPosition = Vector3.zero;
			ui.transform.localScale = new Vector3(1, 1, 1);
			ui.gameObject.SetActive(true);
			ui.type = type;
			// OnStart runs only on this first creation, and reopening reuses the same instance.
			_uiTable[type] = ui;
			ui.OnStart(this);
		}
		ui.gameObject.SetActive(true);
		// Removing before adding keeps one entry per UI and moves a reopened UI to the front.
		_openOrder.Remove(ui);
		_openOrder.Add(ui);
		ui.OpenMove();
		if (OnOpen != null) {
			OnOpen(type, ui);
		}
		return ui;
	}

	/// <summary>
	/// 開いていなければ何もしない
	/// </summary>
	public void UI_Close(UIEnum.UI_TYPE type) {
		UIBase ui = GetUI(type);
		if (ui != null && ui.gameObject.activeSelf) {
			ui.Close();
		}
	}

	/// <summary>
	/// keep以外の開いているUIを閉じる。Numならすべて閉じる。
	/// </summary>
	public void UI_Clear(UIEnum.UI_TYPE keep) {
		// A copy is iterated because Close can run OnClose handlers that open UIs and add to the
		// table.
		foreach (KeyValuePair<UIEnum.UI_TYPE, UIBase> pair in new List<KeyValuePair<UIEnum.UI_TYPE, UIBase>>(_uiTable)) {
			if (pair.Key != keep && pair.Value.gameObject.activeSelf) {
				pair.Value.Close();
			}
		}
	}

	/// <summary>
	/// type以外のUIが開いているか
	/// </summary>
	public bool is_UI_OpenToOutside(UIEnum.UI_TYPE type) {
		foreach (KeyValuePair<UIEnum.UI_TYPE, UIBase> pair in _uiTable) {
			if (pair.Key != type && pair.Value.gameObject.activeSelf) {
				return true;
			}
		}
		return false;
	}

	public List<UIBase> GetUIs() {
		// Returns a new list, so changes to it do not touch the table.
		return new List<UIBase>(_uiTable.Values);
	}

	/// <summary>
	/// 最後に開いたUIか
	/// </summary>
	public bool IsFrontUI(UIBase ui) {
		for (int i = _openOrder.Count - 1; i >= 0; i--) {
			if (_openOrder[i] != null && _openOrder[i].gameObject.activeSelf) {
				// Null or inactive entries not yet cleaned up by Update are skipped, and with no
				// active UI the answer is false.
				return _openOrder[i] == ui;
			}
		}
		return false;
	}

	/// <summary>
	/// 解説ウィンドウをparentの下に作る
	/// </summary>
	public CommentaryWindow CreateCommentaryWindow(GameObject parent) {
		CommentaryWindow window = Instantiate(Resources.Load("UI/CommentaryWindow") as GameObject).GetComponent<CommentaryWindow>();
		window.transform.parent = parent.transform;
		window.transform.localPosition = Vector3.zero;
		window.transform.localScale = new Vector3(1, 1, 1);
		// The window is not tracked here; the caller owns it.
		return window;
	}

	/// <summary>
	/// 解説キャラを作る。無ければnull
	/// </summary>
	public GameObject CreateCommentChara(string name) {
		GameObject original = Resources.Load("CommentChara/" + name) as GameObject;
		if (original == null) {
			return null;
		}
		return Instantiate(original);
	}

	public void AddItemResultData(StockItemResult.ItemResultBase data) {
		_itemResult.AddResultData(data);
	}

	public void ClearItemResultData() {
		_itemResult.Clear();
	}

	public List<StockItemResult.ItemResultBase> GetItemResultData() {
		return _itemResult.GetResultList();
	}

	public HomeManager GetHomeManager() {
		if (_homeManager == null) {
			_homeManager = new HomeManager();
		}
		return _homeManager;
	}

	UIBase GetUI(UIEnum.UI_TYPE type) {
		UIBase ui;
		_uiTable.TryGetValue(type, out ui);
		return ui;
	}
}
