/*
 * Plays a one-shot treasure-box animation as a coroutine. The box follows the iTween path named
 * "TreasureMove", opens its lid with a sound, then shrinks to nothing. Meanwhile Update makes a
 * separate shadow object track it each frame. Start moves the shadow under the TreasureBoxManager,
 * so the box's transform no longer carries it, and the coroutine destroys it explicitly at the
 * end.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;

public class EffectTreasure : MonoBehaviour {
	[SerializeField]
	GameObject TreasureBoxMain;

	[SerializeField]
	GameObject FutaObj;

	[SerializeField]
	GameObject Shadow;

	int scene;
	int gold;

	void Start() {
		transform.localPosition = new Vector3(0, 0, -500);
		FutaObj.transform.localEulerAngles = new Vector3(0, 0, 0);

		StartCoroutine(boxMove());
		Shadow.transform.parent = TreasureBoxManager.GetInstance().transform;
	}

	void Update() {
		ShadowMove();
	}

	void ShadowMove() {
		if (Shadow != null) {
			Vector3 shadowPos = Shadow.transform.localPosition;
			// The shadow copies only the box's x, offset by 9, and keeps its own y, so the
			// distance measured next grows as the box rises above it.
			shadowPos.x = transform.localPosition.x + 9;
			Shadow.transform.localPosition = shadowPos;

			float len = Vector2.Distance(transform.localPosition, shadowPos);
			// Scale is inverse to that distance and clamped at 1: at distance 80, par is 0.5 and
			// the scale is 1.9 by 6.5 by 0.5; at 40 or closer the shadow is full size. At distance
			// 0, float division gives infinity, which the clamp also turns into 1.
			float par = 40 / len;
			if (par >= 1) par = 1;
			Shadow.transform.localScale = new Vector3(par * 3.8f, par * 13, par);
		}
	}

	public void setGold(int goldVal) { 
		this.gold = goldVal;
	}

	IEnumerator boxMove() {
		Vector3[] Points;

		Points = iTweenPath.GetPath("TreasureMove");
		gameObject.transform.localPosition = Points[0];

		yield return new WaitForSeconds(0.2f);

		iTween.MoveTo(gameObject, iTween.Hash(
				"path", Points,
				"time", 0.8f,
				"islocal", true,
				"easetype", iTween.EaseType.linear));

		// This wait matches the 0.8 s path tween, so the lid sound and rotation start only once
		// the box has arrived.
		yield return new WaitForSeconds(0.8f);
		SoundManager.main.Play(SoundManager.SOUND_TYPE.treasureOpen1, false, 1, 0.8f);
		iTween.RotateTo(FutaObj, iTween.Hash(
				"x", -45,
				"time", 0.1f,
				"islocal", true,
				"easetype", iTween.EaseType.easeOutElastic));

		yield return new WaitForSeconds(1.5f);

		iTween.ScaleTo(gameObject, iTween.Hash(
				"x", 0,
				"y", 0,
				"time", 0.5f,
				"islocal", true,
				"easetype", iTween.EaseType.linear));

		//宝箱は勝手に消してくれないので
		yield return new WaitForSeconds(0.6f);

		// The shadow is no longer a child of the box, so it would not go away with it; it is
		// destroyed here, just after the 0.5 s shrink has finished.
		Destroy(Shadow.gameObject);
	}
}
