// Stand-in for NGUI's UIScrollView, UIPanel and UIInput (NGUI not available here).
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
	public string value = "";
}
