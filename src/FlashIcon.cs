/*
 * Makes a UI sprite, label or sprite renderer pulse by moving its alpha back and forth between 0.5
 * and 1 every frame. In red mode it instead stays opaque and pulses toward red. Start picks which
 * of the three components to drive, and SettingColor writes to that same one.
 */
using UnityEngine;

public class FlashIcon : MonoBehaviour {

	public bool flashFirst;
	private float nowAlpha;
	private bool flash;

	private UISprite _uiSpriteBase;
	private UILabel _labelBase;
	private SpriteRenderer _spriteBase;

    //赤
	public bool isRed;

	//点滅をストップするかどうか
	public bool isOffFlash;

	// Use this for initialization
	void Start () {

		// Only the first component found, in this order, is driven.
		_uiSpriteBase = GetComponent<UISprite>();
		if(_uiSpriteBase == null){
			_labelBase = GetComponent<UILabel>();
			if (_labelBase == null) {
				_spriteBase = GetComponent<SpriteRenderer>();
			}
		}

	}
	
	// Update is called once per frame
	void Update () {

		if (isOffFlash) {
			SettingColor (new Color (1,1,1,1));
			return;
		}

		Color col;
		if (_uiSpriteBase != null) {
			col = _uiSpriteBase.color;
		} else if (_labelBase != null) {
			col = _labelBase.color;
		} else {
			col = _spriteBase.color;
		}

		if(flash){
			// With flashFirst the alpha moves 1 per second, so a rise from 0.5 to 1 takes 0.5 s;
			// otherwise it moves 0.5 per second and the rise takes 1 s.
			if (flashFirst) {
				nowAlpha += Time.deltaTime;
			} else {
				nowAlpha += Time.deltaTime/2;
			}
			if(nowAlpha >= 1){
				nowAlpha = 1;
				flash = false;
			}
		}else{
			if (flashFirst) {
				nowAlpha -= Time.deltaTime;
			} else {
				nowAlpha -= Time.deltaTime/2;
			}
			// nowAlpha starts at 0 and flash at false, so the first frame clamps it straight to
			// 0.5 and turns the rise on.
			if(nowAlpha <= 0.5f){
				nowAlpha = 0.5f;
				flash = true;
			}
		}
	
		col.a = nowAlpha;

		// Red mode keeps the icon opaque and fades it from white toward red, e.g. nowAlpha 0.5
		// gives (1, 0.5, 0.5).
		if (isRed) {

			col.r = 1;
			col.g = 1 - nowAlpha;
			col.b = 1 - nowAlpha;
			col.a = 1;
		}


		SettingColor (col);

	}

	private void SettingColor(Color col){
		if (_uiSpriteBase != null) {
			_uiSpriteBase.color = col;
		} else if (_labelBase != null) {
			_labelBase.color = col;
		} else {
			_spriteBase.color = col;
		}
	}
}
