/*
 * Positions an enemy's shadow. While the enemy is alive, the shadow is its child and moves with
 * it. After deadShadow, it sits under the EnemyManager, and Update copies only the enemy's local
 * x, so the shadow keeps its own height.
 */
using UnityEngine;

public class EnemyShadow : MonoBehaviour {
	Transform oyaObj;

	float yHeight;
	float firstY;
	bool deadShadowFlag;

	void Start() {
	}

	void Update() {

		//影がupdateするか
		if (deadShadowFlag) {
			Vector3 tempVect = transform.localPosition;

			if (oyaObj != null) {
				tempVect.x = oyaObj.transform.localPosition.x;

				transform.localPosition = tempVect;
			}
		}
	}

	//影の設定
	public void initShadow(Transform oya, float y) {
		deadShadowFlag = false;
		oyaObj = oya;
		transform.parent = oyaObj.transform;
		transform.localScale = new Vector3(1, 1, 1);

		// Records the shadow's starting height in the owner's parent space; it is kept only for
		// getFirstY.
		firstY = y + oyaObj.transform.localPosition.y;
		Vector3 pos = Vector3.zero;
		pos.y = y;
		pos.z = pos.z + 4;
		transform.localPosition = pos;
	}

	//死亡で追尾をやめる
	public void deadShadow() {
		// Assigning parent keeps the world position, so the shadow stays in place until Update
		// starts copying x.
		transform.parent = EnemyManager.getInstance().transform;
		deadShadowFlag = true;
	}

	//大きさを変えられるように
	public void setHeight(float y) {
		Vector3 tempVect = transform.localPosition;
		tempVect.y = y;
		transform.localPosition = tempVect;
	}

	public void setFirstY(float y) {
		firstY = y;
	}

	public void setScale(float scale) {
		this.transform.localScale = new Vector3(scale, scale, scale);
	}

	public float getFirstY() { return firstY;}
}
