/*
 * Shows the experience gained after play, one row per party slot, and animates the gain counting
 * into each total. SetExpResultData stores the arrays and draws the rows. OpenMove hides the
 * level-up labels and starts ResultMove. ResultMove moves experience from addExps into allExps a
 * step per frame, recomputes levels and redraws until nothing remains. Close stops that coroutine
 * before closing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Parallel arrays indexed by party slot: remaining gain, running total and current level.
/// ResultMove changes them in place, so the caller's addExps ends at zero.
/// </summary>
public class ExpResultData {
	public long[] addExps = null;
	public long[] allExps = null;
	public int[] levels = null;
}

public class UI_EXP_RESULT : UIBase {
	public static UI_EXP_RESULT main { get; private set; }

	[SerializeField] GameObject expWindoBase;
	[SerializeField] ViewLabels expCharaWindowOriginal;
	[SerializeField] UIButton closeButton;
	[SerializeField] List<UILabel> uis;
	//キャラ無し
	List<ViewLabels> expCharaWindowList;
	//キャラクター領域のラベル
	const int Label_Name = 0;
	const int Label_Level = 1;
	const int Label_GetExp = 2;
	const int Label_ExpAll = 3;
	const int Label_ExpNextPar = 4;
	const int Label_LevelUp = 5;
	//キャラクター領域スプライト
	const int Sprite_CharaIcon = 0;
	const int Sprite_ExpGage = 1;

	//追加経験値と全部の経験値
	ExpResultData expResultData;

	// 帰りたいときに使っとけ
	protected Coroutine coroutine = null;

	public override void OnStart(UIManager manager) {
		closeButton.onClick.Clear();
		closeButton.onClick.Add(new EventDelegate(() => {
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
			Close();
		}));

		base.OnStart(manager);

		main = this;

		this.expCharaWindowList = new List<ViewLabels>();
		for (int i = 0; i < SaveLoad.PARTY_CHAR; ++i) {
			ViewLabels expView = Instantiate(expCharaWindowOriginal);
			expView.transform.parent = expWindoBase.transform;
			expView.transform.localScale = new Vector3(1, 1, 1);
			// Rows are stacked downward 160 apart: y is 110, -50 and -210 for slots 0, 1 and 2.
			expView.transform.localPosition = new Vector3(0, 110 - i * 160, 0);
			this.expCharaWindowList.Add(expView);
		}
			
		Destroy(expCharaWindowOriginal.gameObject);

		uis[0].text = MsgMaster.GetMsgList("ExpResultTitle");
		uis[1].text = MsgMaster.GetMsgList("ExpResultUI1");
	}

	public override void OpenMove() {
		base.OpenMove();

		for (int i = 0; i < SaveLoad.PARTY_CHAR; i++) {
			expCharaWindowList[i].labels[Label_LevelUp].gameObject.SetActive(false);
		}


		coroutine = StartCoroutine(ResultMove());
	}

	public void SetExpResultData(ExpResultData data) {
		expResultData = data;
		UpdateExpList();
	}

	/// <summary>
	/// Stops the count-up before the base close so it no longer advances or plays sounds.
	/// </summary>
	public override void Close() {
		if (coroutine != null) {
			StopCoroutine(coroutine);
			coroutine = null;
		}
		base.Close();
	}

	IEnumerator ResultMove() {
		// expResultData must be set by the time this wait ends, because the loop reads it right
		// after.
		yield return new WaitForSeconds(1.0f);

		int soundVal = 0;
		while (true) {
			//スキップ内
			bool speed = false;
			if (Library.IsTouch()) {
				speed = true;
			}

			// The point sound plays on every third pass of the loop: the 1st, 4th, 7th and so on.
			if (soundVal % 3 == 0) {
				SoundManager.main.Play(SoundManager.SOUND_TYPE.point);
			}
			soundVal += 1;
			
			//加算が終わっているかどうか
			bool isAddExp = false;

			for (int i = 0; i < expResultData.addExps.Length; i++) {
				if (expResultData.addExps[i] <= 0) {
					continue;
				}

				isAddExp = true;

				//足す経験値を計算
				long exp = 100 + expResultData.addExps[i] / 500;
				// The step is 100 plus 1/500 of what remains, and while touched another 1000 plus
				// 1/10. With 10000 remaining that is 120, or 2120 when touched. The step is then
				// capped at the remainder, so 50 remaining moves exactly 50.
				if (speed) {
					exp += 1000 + expResultData.addExps[i] / 10;
				}

				//最後超えたら
				if (exp >= expResultData.addExps[i]) {
					exp = expResultData.addExps[i];
				}

				expResultData.addExps[i] -= exp;
				expResultData.allExps[i] += exp;

				// A level rise plays the level-up sound and shows the row's label, which stays
				// shown until the next OpenMove.
				int levelBefore = expResultData.levels[i];
				//レベル再計算
				expResultData.levels[i] = GameManager.getInstance().charaStatusSaveData.GetExpToLevel(expResultData.allExps[i]);

				//レベルアップ演出
				if (expResultData.levels[i] > levelBefore) {
					SoundManager.main.Play(SoundManager.SOUND_TYPE.lvUp);
					expCharaWindowList[i].labels[Label_LevelUp].gameObject.SetActive(true);
				}
			}

			//もう増えてないので終了
			if (!isAddExp) {
				// The loop ends on the first pass with no positive gain left. That pass skips the
				// redraw, since the previous pass already drew the final values.
				break;
			}

			UpdateExpList();

			yield return null;
		}
	}

	private void UpdateExpList() {
		CharaStatusSaveData saveData = GameManager.getInstance().charaStatusSaveData;
		for (int i = 0; i < expCharaWindowList.Count; i++) {
			ViewLabels expChara = expCharaWindowList[i];

			SkillStatusFixingManager.CHARA_KIND kind = (SkillStatusFixingManager.CHARA_KIND)saveData.GetPartyCharaId(i);
			// A slot with no character hides its row, and its array entries are not read.
			if (kind == SkillStatusFixingManager.CHARA_KIND.NONE) {
				expChara.gameObject.SetActive(false);
				continue;
			}

			expChara.gameObject.SetActive(true);
			// The gauge treats GetNextExp(level) as the total at which the level starts and the
			// gap to GetNextExp(level + 1) as its span. For example, 1000 and 1500 with a total of
			// 1250 gives 50% and a 0.5 x scale; the percent is truncated toward zero.
			SkillFixingBase skillFixing = SkillStatusFixingManager.getInstance().getSkillData(kind);
			//次のレベルまでの必要経験値
			long toNextLevelExp = saveData.GetNextExp(expResultData.levels[i]);
			//次のレベルまでの必要経験値
			long toNextLevelMaxExp = saveData.GetNextExp(expResultData.levels[i] + 1) - toNextLevelExp;
			//経験値ゲージ
			int expPercent = (int)(((float)(expResultData.allExps[i] - toNextLevelExp)/(float)toNextLevelMaxExp) * 100);

			expChara.labels[Label_Name].text = skillFixing.player_name;
			expChara.labels[Label_Level].text = expResultData.levels[i].ToString();
			expChara.labels[Label_GetExp].text = expResultData.addExps[i].ToString();
			expChara.labels[Label_ExpAll].text = expResultData.allExps[i].ToString(); 
			expChara.labels[Label_ExpNextPar].text = expPercent + "%";
			expChara.sprites[Sprite_CharaIcon].spriteName = skillFixing.charaIcon;

			//経験値ゲージ
			expChara.sprites[Sprite_ExpGage].transform.localScale = new Vector3(1.0f * expPercent / 100, 1, 1);
		}
	}
}
