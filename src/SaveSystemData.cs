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

	private List<int> ir;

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

	public void addSaveData(SaveLoad.SAVE_KIND index, int val)
	{
		// Indexes saveDataVal by the enum's numeric value, so each SAVE_KIND value must stay below
		// the array length.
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
		return saveDataVal[4];
	}

	public void setRank(int rank)
	{
		saveDataVal[4] = rank;
	}

	public int GetGameSpeed()
	{
		return saveDataVal[10];
	}

	public bool GetGameAuto()
	{
		return saveDataVal[11] == 1;
	}

	public void SetGameSpeed(int num)
	{
		saveDataVal[10] = num;
	}

	public void SetGameAuto(int num)
	{
		saveDataVal[11] = num;
	}

	public int GetLanguage()
	{
		return saveDataVal[12];
	}

	public void SetLanguage(int num)
	{
		saveDataVal[12] = num;
	}

	public bool GetFirstLanguage()
	{
		return saveDataVal[57] == 1;
	}

	public void SetFirstLanguage()
	{
		saveDataVal[57] = 1;
	}

	public int getID()
	{
		return saveDataVal[3];
	}

	public void setID(int id)
	{
		saveDataVal[3] = id;
	}

	public long GetMaxUser()
	{
		return saveDataValLong[18];
	}

	public void SetMaxUser(long num)
	{
		saveDataValLong[18] = num;
	}

	public int getFirstLoad()
	{
		return saveDataVal[26];
	}

	public void setFirstLoad(int data)
	{
		saveDataVal[26] = data;
	}

	public bool isIosTrader()
	{
		return true;
	}

	public int getbgm()
	{
		return saveDataVal[22];
	}

	public void SetBGM(int bgm)
	{
		saveDataVal[22] = bgm;
	}

	public int getse()
	{
		return saveDataVal[23];
	}

	public void SetSE(int se)
	{
		saveDataVal[23] = se;
	}

	public int GetNotificationGacha()
	{
		return saveDataVal[41];
	}

	public void SetNotificationGacha(int val)
	{
		saveDataVal[41] = val;
	}

	public int GetNotificationShuffle()
	{
		return saveDataVal[42];
	}

	public void SetNotificationShuffle(int val)
	{
		saveDataVal[42] = val;
	}

	public int GetTutorialSlime()
	{
		return saveDataVal[43];
	}

	public void SetTutorialSlime(int val)
	{
		saveDataVal[43] = val;
	}

	public int GetKakinCristal()
	{
		return saveDataVal[44];
	}

	public void AddKakinCristal(int val)
	{
		saveDataVal[44] += val;
	}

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
		return saveDataVal[46];
	}

	public int GetCristalGachaAllNum()
	{
		return saveDataVal[47];
	}

	public void InitCristalGachaNum()
	{
		saveDataVal[46] = 0;
	}

	public void AddCristalGachaNum(int val)
	{
		saveDataVal[46] += val;
		saveDataVal[47] += val;
	}

	public void InitSpecialItemList()
	{
		specialItemIdList = new List<int>();
		specialItemLevelList = new List<int>();
		specialItemParList = new List<int>();
	}

	/// <summary>
	/// Progress carries over in steps of 100: adding 250 to an item at 30 leaves it at 80 and
	/// raises its level by 2.
	/// </summary>
	public void AddSpecialItem(int id, int val)
	{
		// Restores the lists when they were never created, so adding works before
		// InitSpecialItemList has been called.
		if (specialItemIdList == null || specialItemLevelList == null || specialItemParList == null)
		{
			InitSpecialItemList();
		}
		// A new id starts at level 0 with 0 progress, and each id appears only once in the list.
		if (!specialItemIdList.Exists((int x) => x == id))
		{
			specialItemIdList.Add(id);
			specialItemLevelList.Add(0);
			specialItemParList.Add(0);
		}
		int num = -1;
		num = specialItemIdList.FindIndex((int x) => x == id);
		specialItemParList[num] += val;
		// A negative val lowers progress without lowering the level, and progress can go below
		// zero.
		while (specialItemParList[num] >= 100)
		{
			specialItemParList[num] -= 100;
			specialItemLevelList[num]++;
		}
	}

	public Save_SpecialItemStatus GetSpecialItemToId(int id)
	{
		// Throws if the lists were never created; returns null only for an unknown id.
		if (!specialItemIdList.Exists((int x) => x == id))
		{
			return null;
		}
		int num = -1;
		num = specialItemIdList.FindIndex((int x) => x == id);
		return new Save_SpecialItemStatus(specialItemIdList[num], specialItemLevelList[num], specialItemParList[num]);
	}

	public Save_SpecialItemStatus GetSpecialItemToIndex(int index)
	{
		return new Save_SpecialItemStatus(specialItemIdList[index], specialItemLevelList[index], specialItemParList[index]);
	}

	public int GetSpecialItemDataMax()
	{
		// Reports no items when the lists were never created.
		if (specialItemIdList == null)
		{
			return 0;
		}
		return specialItemIdList.Count;
	}
}
