/*
 * A serializable struct that holds a player's save state: ranking rows, stage, player and skill
 * progress, and two indexed value stores. The int store `saveDataVal` is addressed by the ordinal
 * of a `SaveLoad.SAVE_KIND` member, and `saveDataValLong` by a `SAVE_LONG_KIND` member. Most
 * methods are thin getters and setters over those arrays, so the arrays must be allocated before
 * any accessor runs. The special-item methods keep three private lists aligned by position, so
 * index i in each list describes the same item.
 */
using System;
using System.Collections.Generic;

[Serializable]
public struct SaveSystemData
{
	public long[] Ranking_Top_Id;

	public string[] Ranking_Top_Name;

	public long[] Ranking_Top_Score;

	public long[] Ranking_Top_BattlePower;

	public string[] Ranking_Top_Party;

	public long[] Ranking_Top_Rank;

	public long[] Ranking_Around_Id;

	public string[] Ranking_Around_Name;

	public long[] Ranking_Around_Score;

	public long[] Ranking_Around_BattlePower;

	public string[] Ranking_Around_Party;

	public long[] Ranking_Around_Rank;

	public const string THIS_TAG = "SSD_MUSOU";

	public const int MAX_SAVE_VAL = 100;

	public const int NOW_VERSION = 0;

	public int varsion;

	public const int MAX_SAVE_MSG_VAL = 20;

	public int[] save_stage_level;

	public int[] save_stage_levelMemory;

	public int[] save_stage_PlayNum;

	public List<int> save_RaidStage;

	public List<int> save_RandomStage;

	public long[] saveStageTimer;

	public int[] player_Levels;

	public long[] player_Exps;

	public int[,] skill_Levels;

	public int[,] skill_levelsOver;

	public int[,] skill_levelsOverPar;

	/// <summary>
	/// Backing field for `party_List`; the getter hands out this same list reference, so edits the
	/// caller makes to the list change the saved party.
	/// </summary>
	private List<int> ir;

	/// <summary>
	/// `specialItemIdList`, `specialItemLevelList` and `specialItemParList` grow together in
	/// `AddSpecialItem` and must stay the same length.
	/// </summary>
	private List<int> specialItemIdList;

	private List<int> specialItemLevelList;

	private List<int> specialItemParList;

	public int[] saveDataVal;

	public string name;

	public string[] msgVal;

	public long[] saveDataValLong;

	public List<int> party_List
	{
		get
		{
			return ir;
		}
		set
		{
			ir = value;
		}
	}

	/// <summary>
	/// The enum value cast to int is the array index, with no range check; adding to an int slot
	/// wraps on overflow in the default unchecked context.
	/// </summary>
	public void addSaveData(SaveLoad.SAVE_KIND index, int val)
	{
		saveDataVal[(int)index] += val;
	}

	public void setSaveData(SaveLoad.SAVE_KIND index, int val)
	{
		saveDataVal[(int)index] = val;
	}

	public int getSaveData(SaveLoad.SAVE_KIND index)
	{
		return saveDataVal[(int)index];
	}

	public int getRanking()
	{
		return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_RANKING];
	}

	public void setRank(int rank)
	{
		saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_RANKING] = rank;
	}

	public int GetGameSpeed()
	{
		return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_SAVE_SPEED];
	}

	/// <summary>
	/// Only a stored 1 counts as on; 0, 2 or any other value reads as false.
	/// </summary>
	public bool GetGameAuto()
	{
		return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_SAVE_AUTO] == 1;
	}

	public void SetGameSpeed(int num)
	{
		saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_SAVE_SPEED] = num;
	}

	public void SetGameAuto(int num)
	{
		saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_SAVE_AUTO] = num;
	}

	public int GetLanguage()
	{
		return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_SETTING_LANGUAGE];
	}

	public void SetLanguage(int num)
	{
		saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_SETTING_LANGUAGE] = num;
	}

	public bool GetFirstLanguage()
	{
		return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_FIRST_LANGAGE] == 1;
	}

	public void SetFirstLanguage()
	{
		saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_FIRST_LANGAGE] = 1;
	}

	public int getID()
	{
		return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_ID];
	}

	public void setID(int id)
	{
		saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_ID] = id;
	}

	public long GetMaxUser()
	{
		return saveDataValLong[(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_RANKING_MAXUSER];
	}

	public void SetMaxUser(long num)
	{
		saveDataValLong[(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_RANKING_MAXUSER] = num;
	}

	public int getFirstLoad()
	{
		return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_FIRST_LOAD_OK];
	}

	public void setFirstLoad(int data)
	{
		saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_FIRST_LOAD_OK] = data;
	}

	/// <summary>
	/// Returns true whatever the saved data holds.
	/// </summary>
	public bool isIosTrader()
	{
		return true;
	}

	public int getbgm()
	{
		return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_BGM];
	}

	public void SetBGM(int bgm)
	{
		saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_BGM] = bgm;
	}

	public int getse()
	{
		return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_SE];
	}

	public void SetSE(int se)
	{
		saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_SE] = se;
	}

	public int GetNotificationGacha()
	{
		return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_NOTIFICATION_GACHA];
	}

	public void SetNotificationGacha(int val)
	{
		saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_NOTIFICATION_GACHA] = val;
	}

	public int GetNotificationShuffle()
	{
		return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_NOTIFICATION_SHUFFLE];
	}

	public void SetNotificationShuffle(int val)
	{
		saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_NOTIFICATION_SHUFFLE] = val;
	}

	public int GetTutorialSlime()
	{
		return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_TUTORIAL_SLIME];
	}

	public void SetTutorialSlime(int val)
	{
		saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_TUTORIAL_SLIME] = val;
	}

	/// <summary>
	/// Reads fixed slot 44 directly, not through a `SAVE_KIND` member.
	/// </summary>
	public int GetKakinCristal()
	{
		return saveDataVal[44];
	}

	public void AddKakinCristal(int val)
	{
		saveDataVal[44] += val;
	}

	/// <summary>
	/// Slot is 50 + index, so index 0 uses slot 50 and index 3 uses slot 53. It returns true while
	/// the slot is still 0; any nonzero value, such as the 1 from `SetObuFirstBonus`, counts as
	/// already claimed.
	/// </summary>
	public bool IsObuFirstBonuse(int index)
	{
		if (saveDataVal[50 + index] == 0)
		{
			return true;
		}
		return false;
	}

	public void SetObuFirstBonus(int index)
	{
		saveDataVal[50 + index] = 1;
	}

	public int GetCristalGachaNum()
	{
		return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_CRISTAL_GACHA_NUM];
	}

	public int GetCristalGachaAllNum()
	{
		return saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_CRISTAL_GACHA_ALL_NUM];
	}

	/// <summary>
	/// Resets only the per-period count; the all-time total stays. Example: two calls of
	/// `AddCristalGachaNum(3)` then this call leave NUM at 0 and ALL_NUM at 6.
	/// </summary>
	public void InitCristalGachaNum()
	{
		saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_CRISTAL_GACHA_NUM] = 0;
	}

	public void AddCristalGachaNum(int val)
	{
		saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_CRISTAL_GACHA_NUM] += val;
		saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_CRISTAL_GACHA_ALL_NUM] += val;
	}

	/// <summary>
	/// Replaces all three lists with empty ones, discarding any items already recorded.
	/// </summary>
	public void InitSpecialItemList()
	{
		specialItemIdList = new List<int>();
		specialItemLevelList = new List<int>();
		specialItemParList = new List<int>();
	}

	/// <summary>
	/// Lists are created lazily if any one is null, so this can be the first special-item call.
	/// </summary>
	public void AddSpecialItem(int id, int val)
	{
		if (specialItemIdList == null || specialItemLevelList == null || specialItemParList == null)
		{
			InitSpecialItemList();
		}
		// A new id starts at level 0 with progress 0, so each id has exactly one entry.
		if (!specialItemIdList.Exists((int x) => x == id))
		{
			specialItemIdList.Add(id);
			specialItemLevelList.Add(0);
			specialItemParList.Add(0);
		}
		int num = specialItemIdList.FindIndex((int x) => x == id);
		specialItemParList[num] += val;
		// Progress rolls over every 100 points. Example: par 40 plus val 250 gives 290, two passes
		// leave par 90 and raise the level by 2. A negative val lowers par without lowering the
		// level.
		while (specialItemParList[num] >= 100)
		{
			specialItemParList[num] -= 100;
			specialItemLevelList[num]++;
		}
	}

	/// <summary>
	/// Returns null when the id is absent; otherwise builds a status from the three values at the
	/// id's position.
	/// </summary>
	public Save_SpecialItemStatus GetSpecialItemToId(int id)
	{
		if (!specialItemIdList.Exists((int x) => x == id))
		{
			return null;
		}
		int num = specialItemIdList.FindIndex((int x) => x == id);
		return new Save_SpecialItemStatus(specialItemIdList[num], specialItemLevelList[num], specialItemParList[num]);
	}

	/// <summary>
	/// Index is the list position, from 0 to `GetSpecialItemDataMax()` - 1, not the item id; a
	/// position outside that range throws.
	/// </summary>
	public Save_SpecialItemStatus GetSpecialItemToIndex(int index)
	{
		return new Save_SpecialItemStatus(specialItemIdList[index], specialItemLevelList[index], specialItemParList[index]);
	}

	/// <summary>
	/// Returns 0 when the lists were never created, so index loops bounded by this value run zero
	/// times.
	/// </summary>
	public int GetSpecialItemDataMax()
	{
		if (specialItemIdList == null)
		{
			return 0;
		}
		return specialItemIdList.Count;
	}
}
