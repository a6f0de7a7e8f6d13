using UnityEngine;

/// <summary>
/// Counters live in the static SaveLoad.MySystemData, and nothing stops a negative val from
/// lowering them.
/// </summary>
public class SaveLoadRecode
{
	public SaveLoadRecode ()
	{

	}

	public int GetBossKill(){
		return SaveLoad.MySystemData.saveDataVal [(int)SaveLoad.SAVE_INT_KIND.KIND_INT_BOSS_KILL];
	}
		
	public void AddBossKill( int val){
		SaveLoad.MySystemData.saveDataVal [(int)SaveLoad.SAVE_INT_KIND.KIND_INT_BOSS_KILL] += val;
	}

	public int GetCharaPowerUp(){
		return SaveLoad.MySystemData.saveDataVal [(int)SaveLoad.SAVE_INT_KIND.KIND_INT_CHARA_POWER_UP];
	}

	public void AddCharaPowerUp( int val){
		SaveLoad.MySystemData.saveDataVal [(int)SaveLoad.SAVE_INT_KIND.KIND_INT_CHARA_POWER_UP] += val;
	}

	public void AddQuestShuffle(){
		SaveLoad.MySystemData.saveDataVal [(int)SaveLoad.SAVE_INT_KIND.KIND_INT_QUEST_SHUFFLE_COUNT] ++;
	}

	public int GetQuestShuffle(){
		return SaveLoad.MySystemData.saveDataVal [(int)SaveLoad.SAVE_INT_KIND.KIND_INT_QUEST_SHUFFLE_COUNT];
	}

}
