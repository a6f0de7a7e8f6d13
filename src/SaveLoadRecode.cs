/*
 * Keeps the boss kill, character power-up and quest shuffle counters as ints in the static
 * SaveLoad.MySystemData.saveDataVal array, indexed by SaveLoad.SAVE_KIND. It holds no state of its
 * own, so every instance reads and changes the same counters.
 */
using UnityEngine;

public class SaveLoadRecode
{
	public SaveLoadRecode ()
	{

	}

	public int GetBossKill(){
		return SaveLoad.MySystemData.saveDataVal [(int)SaveLoad.SAVE_KIND.KIND_BOSS_KILL];
	}
		
	public void AddBossKill( int val){
		SaveLoad.MySystemData.saveDataVal [(int)SaveLoad.SAVE_KIND.KIND_BOSS_KILL] += val;
	}

	public int GetCharaPowerUp(){
		return SaveLoad.MySystemData.saveDataVal [(int)SaveLoad.SAVE_KIND.KIND_CHARA_POWERUP];
	}

	public void AddCharaPowerUp( int val){
		SaveLoad.MySystemData.saveDataVal [(int)SaveLoad.SAVE_KIND.KIND_CHARA_POWERUP] += val;
	}

	public void AddQuestShuffle(){
		SaveLoad.MySystemData.saveDataVal [(int)SaveLoad.SAVE_KIND.KIND_QUEST_SHUFFLE] ++;
	}

	public int GetQuestShuffle(){
		return SaveLoad.MySystemData.saveDataVal [(int)SaveLoad.SAVE_KIND.KIND_QUEST_SHUFFLE];
	}

}
