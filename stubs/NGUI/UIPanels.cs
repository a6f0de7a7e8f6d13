// Stand-in for NGUI's UIScrollView, UIPanel and UIInput; the host types into an input by its value (NGUI not available here).
using UnityEngine;

public class UIScrollView : MonoBehaviour {
	// Nothing scrolls here, so the content is always at its start.
	public void ResetPosition() {
	}
}

public class UIPanel : MonoBehaviour {
	public int depth;
}

public class UIInput : MonoBehaviour {
	public string defaultText = "";
	public UILabel label;
	[SerializeField] string mValue = "";

	// The typed text, shown in its label as NGUI does.
	public string value {
		get { return mValue; }
		set {
			mValue = value;
			label.text = value;
		}
	}
}
