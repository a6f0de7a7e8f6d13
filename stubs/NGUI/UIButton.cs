// Stand-in for NGUI's UIButton; the host clicks it with Click() (NGUI not available here).
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour {
	public List<EventDelegate> onClick = new List<EventDelegate>();

	// A disabled button, or one whose object is inactive or destroyed, takes no click.
	public bool IsClickable {
		get { return this != null && enabled && gameObject.activeInHierarchy; }
	}

	// Runs each onClick delegate if the button is clickable; returns whether it ran.
	public bool Click() {
		if (!IsClickable) {
			return false;
		}
		foreach (EventDelegate d in onClick.ToArray()) {
			try {
				d.Execute();
			} catch (Exception e) {
				Engine.Report(e);
			}
		}
		return true;
	}
}
