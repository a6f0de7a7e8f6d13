// Stand-in for 2D Toolkit's sprites: they keep the sprite name and colour; nothing is drawn.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour {
	public Color color = new Color(1, 1, 1, 1);
	public string spriteName = "";

	public bool SetSprite(string newSpriteName) {
		spriteName = newSpriteName;
		return true;
	}
}

public class tk2dSprite : tk2dBaseSprite {
}

public class tk2dClippedSprite : tk2dBaseSprite {
	public Rect ClipRect = new Rect(0, 0, 1, 1);
}
