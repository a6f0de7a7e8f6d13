// Stand-in for 2D Toolkit's sprite animator: Play keeps the clip name; nothing is drawn.
using System;
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour {
	public string CurrentClipName { get; private set; }

	// The sprite it animates, on the same object (added if missing, as the toolkit requires one).
	public tk2dBaseSprite Sprite {
		get {
			tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
			return sprite != null ? sprite : gameObject.AddComponent<tk2dSprite>();
		}
	}

	public void Play(string name) {
		CurrentClipName = name;
	}
}

[Serializable]
public class tk2dSpriteAnimationClip {
	public string name = "";
}
