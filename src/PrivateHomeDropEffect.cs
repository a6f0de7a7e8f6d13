/*
 * Plays a staggered drop of treasure sprites from a pool of ten clones made once from a template,
 * which is then hidden. PlayAnimation is a coroutine. It first hides every clone, then for each
 * list entry it places a clone with random jitter, plays the clip picked by the entry and tweens
 * it down to its row. After a 0.2 s wait it plays a sound that depends on the entry value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 瑠璃の庭-PrivateHomeドロップエフェクト処理
/// </summary>
public class PrivateHomeDropEffect {
	
	List<tk2dSpriteAnimator> dropObjList;
	List<tk2dSpriteAnimationClip> animationClip;
	
	//------------------------------
	public PrivateHomeDropEffect (tk2dSpriteAnimator sprite, GameObject window){
		dropObjList = new List<tk2dSpriteAnimator> ();

		for (int i = 0; i < 10; i++) {
			tk2dSpriteAnimator clone = GameObject.Instantiate (sprite);
			clone.transform.parent = window.transform;
			clone.gameObject.SetActive (false);
			dropObjList.Add (clone);
		}

		sprite.gameObject.SetActive(false);
	}
	
	//---------------------------
	public IEnumerator PlayAnimation (List<int> treasureList, float defY) {
		var wait = new WaitForSeconds (0.2f);

		ClearAllTreasure ();

		string[] spriteNames = new string[]{
			"Treasure1",
			"Treasure2",
			"Treasure3",
			"Treasure4",
			"Treasure5",
			"Treasure6",
			"Treasure7",
			"Treasure8"
		};

		// The pool holds ten clones and the name table eight, so the list must have at most ten
		// entries, each from 0 to 7.
		for (int i = 0; i < treasureList.Count; i++) {

			float distance = 120;

			// Integer Random.Range excludes its maximum, so the jitter is -30 to 29; for i = 2 the
			// base is -250 + 240 = -10 before jitter.
			float baseX = -250 + i * distance + UnityEngine.Random.Range (-30, 30);
			float baseY = defY;

			// Entries 5 and up form a second row 100 lower. For example, i = 5 gives -250 + 600 -
			// 600 = -250.
			if (i >= 5) {
				baseX -= distance * 5;
				baseY -= 100;
			}

			var point = dropObjList [i].transform.localPosition;
			point.x = baseX;
			// The clone starts 50 to 99 units above its row and the tween drops it onto baseY.
			point.y = baseY + UnityEngine.Random.Range (50, 100);
			dropObjList [i].transform.localPosition = point;

			dropObjList [i].Play ( spriteNames[treasureList [i]] );
			dropObjList [i].gameObject.SetActive (true);

			iTween.MoveTo (dropObjList [i].gameObject, iTween.Hash ("y", baseY, "time", UnityEngine.Random.Range (0.25f, 0.5f), "easetype", iTween.EaseType.easeInOutBack, "islocal", true));

			// The sound plays after the wait, close to when the item lands.
			yield return wait;

			// Value 3 plays congratulations, 7 and up play victory, and every other value plays
			// treasureOpen1.
			if( treasureList[i] == 3 ){
				SoundManager.main.Play(SoundManager.SOUND_TYPE.congratulations, false, 1, 0.8f);
			}else if( treasureList[i] >= 7 ){
				SoundManager.main.Play(SoundManager.SOUND_TYPE.victory, false, 1, 0.8f);
			}else{
				
				SoundManager.main.Play(SoundManager.SOUND_TYPE.treasureOpen1, false, 1, 0.8f);
			}

		}

	}

	//-------------------------
	void ClearAllTreasure(){

		for (int i = 0; i < 10; i++) {
			dropObjList [i].gameObject.SetActive (false);
		}

	}


}
