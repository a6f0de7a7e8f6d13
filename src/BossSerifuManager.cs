/*
 * Plays a boss's dialogue as timed speech bubbles. It picks the first entry whose level and rank
 * match the current stage and shows that entry's lines one at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossSerifuManager {

	private List<BossObj.SerifuData> _serifuDataList;

	public BossSerifuManager (List<BossObj.SerifuData> serifuData) {
		_serifuDataList = serifuData;
	}

	public IEnumerator BossSerifuUpdater(){
		var stage = StageDataBaseManager.getInstance().getNowSelStage();

		var rank = stage.rank;
		int level = GameManager.getInstance().stageDataSaveLoad.GetNowStageLevel();
		var serifu = _serifuDataList.Find (x => ( x.Level == level) && (x.Rank == rank));

		if (serifu == null) {
			yield break;
		}

		var serifuIndex = 0;

		var SerifuTimer = 0f;
		while (true) {
			SerifuTimer -= Time.deltaTime;
			if (SerifuTimer <= 0f) {
				BossSerihu effect = EffectManager.main.EffectCreate (EffectConst.EFFECT_TYPE.BossSerihu) as BossSerihu;
				effect.SettingSerihu (serifu.SerifuList [serifuIndex]);

				var serifuPoint = serifu.SerifuPoint;
				serifuPoint.z = -200f;
				effect.transform.localPosition = serifuPoint;

				var serifuLength = serifu.SerifuList [serifuIndex].Length;
				// Each line stays for 0.1 s per character plus 4 s, so a 20-character line holds
				// for 6 s before the next one appears.
				SerifuTimer = ((float)serifuLength * 0.1f) + 3f + 1f;

				serifuIndex++;
				// The loop ends right after the last bubble is created, without waiting out its
				// time.
				if (serifuIndex >= serifu.SerifuList.Length) {
					break;
				}
			}
			yield return null;
		}

	}
}
