/*
 * Owns a fixed pool of 40 HitMain objects, created by HitFirstSetting. hitAdd hands them out in
 * turn, reinitialising the next slot even if it is still active. NearHotHit scans the active hits
 * for HOT ones near a point. HitClear destroys all 40, so HitFirstSetting must run again before
 * hitAdd.
 */
using System.Collections.Generic;

using UnityEngine;

public class HitManager : BattleObj {
	[SerializeField]
	HitMain originalHit;

	static HitManager Instance;

	int createIndex;

	AddHitDataBase _awakeningHitDataBase;

	List<HitMain> HitData;

	void Awake() {
		// The last HitManager to run Awake becomes the one GetInstance returns.
		Instance = this;

	}

	public static HitManager GetInstance() {
		return Instance;
	}

	//スピードソート側でHit生成が必要なのでローカルで作る
	public void HitFirstSetting() {
		HitData = new List<HitMain>();

		createIndex = 0;
		for (int i = 0; i < 40; i++) {
			HitMain main = Instantiate(originalHit);
			HitData.Add(main);
		}
	}

	public void HitClear() {
		// A failed Destroy is logged, and the slot is set to null anyway.
		for (int i = 0; i < 40; i++) {
			try {
			Destroy(HitData[i].gameObject);
			} catch {
				Library.LogError("HitClear f" + i);
			}
			HitData[i] = null;

		}
	}

	public HitMain hitAdd(CharaBase chara , Vector3 point, long damage, Vector2 size, bool dead, EnemyStatus.DEAD_TYPE deadType, Vector3 holdVect, Vector3 holdRandom, int numHit, float hitTimer, bool slipDamage = false) {
		// The index advances before it is used, so the first call after setup gets slot 1; slot 0
		// is reached only after wrapping.
		createIndex++;
		if (createIndex >= HitData.Count) {
			createIndex = 0;
		}
		try {
			HitData[createIndex].InitHit();
		} catch {
			Library.LogError("HitINitErro createIndex " + createIndex);
		}
		// InitHit has just deactivated the object, so it is switched back on before HitStart loads
		// it.
		HitData[createIndex].gameObject.SetActive(true);

		HitData[createIndex].HitStart(damage, point, size, dead, deadType,  holdVect, holdRandom, chara, numHit,  hitTimer, slipDamage);
		return HitData[createIndex];
	}

	public void HitDataDel(int index) {
		HitData[index].gameObject.SetActive(false);
	}

	/// <summary>
	/// ヒットデータの中で近くに列火のがないか
	/// </summary>
	/// <returns><c>true</c>, if hot hit was neared, <c>false</c> otherwise.</returns>
	/// <param name="point">Point.</param>
	/// <param name="width">Width.</param>
	public bool NearHotHit(Vector3 point, float width) {
		foreach (var hit in HitData) {
			if (!(hit.gameObject.activeSelf)) {
				continue;
			}
			if (hit.DeadType != EnemyStatus.DEAD_TYPE.HOT) {
				continue;
			}
			// Vector2.Distance uses only x and y, so depth is ignored when comparing with width.
			float leng = Vector2.Distance(hit.transform.position, point);

			if (leng <= width) {
				return true;
			}
		}
		return false;
	}

}
