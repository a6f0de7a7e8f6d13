// Stand-in for NGUI's UISlider; the host moves it with Change(v) (NGUI not available here).
using System;
using System.Collections.Generic;
using UnityEngine;

public class UISlider : MonoBehaviour {
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] float mValue = 1f;

	// Setting the value from code does not run onChange.
	public float value {
		get { return mValue; }
		set { mValue = value < 0 ? 0 : value > 1 ? 1 : value; }
	}

	// The player moving the slider: sets the value, then runs onChange.
	public void Change(float v) {
		value = v;
		foreach (EventDelegate d in onChange.ToArray()) {
			try {
				d.Execute();
			} catch (Exception e) {
				Engine.Report(e);
			}
		}
	}
}
