/*
 * Defines the drop table entry type and the treasure content kinds that TreasureBoxManager works
 * with. It also holds lazily built lists of skill book names and descriptions, read from the
 * message data.
 */
using UnityEngine;
using System.Collections.Generic;

public class TreasureBoxDataBase : MonoBehaviour 
{
	/// <summary>
	/// Filled on the first GetBockName call and kept for the rest of the run.
	/// </summary>
	static List<string>SKILL_BOCK_NAMES = null;
	public class TreasureData
	{
		public ITEM_KIND itemKind;
		public int itemId;
		/// <summary>
		/// Weight of this entry in the weighted drop pick. It is relative to the sum over the whole
		/// list, not a share of 100.
		/// </summary>
		public float itemPar;
		public int itemVal;
		public int itemMaxVal;
		public SkillStatusFixingManager.CHARA_KIND charaKind;

		public TreasureData(ITEM_KIND item, int id, float par, int val = 0,int maxVal =0, SkillStatusFixingManager.CHARA_KIND chara = SkillStatusFixingManager.CHARA_KIND.NONE)
		{
			itemKind = item;
			itemId = id;
			itemPar = par;
			itemVal = val;
			Library.LogNumber ("TreasureData itemVal " + itemVal, (int)Library.DEBUGKIND.COMPENSATION);
			itemMaxVal = maxVal;
			charaKind = chara;
		}
	}

	public static string GetBockName(int index)
	{
		if (SKILL_BOCK_NAMES == null) {
			MsgDataManager msgMaster = GameManager.getInstance().GetMsgDataManager();
			SKILL_BOCK_NAMES = new List<string>();
			SKILL_BOCK_NAMES.Add(msgMaster.GetMsgList("skillBock1"));
			SKILL_BOCK_NAMES.Add(msgMaster.GetMsgList("skillBock2"));
			SKILL_BOCK_NAMES.Add(msgMaster.GetMsgList("skillBock3"));
			SKILL_BOCK_NAMES.Add(msgMaster.GetMsgList("skillBock4"));
			SKILL_BOCK_NAMES.Add(msgMaster.GetMsgList("skillBock5"));
		}
		// Five entries, so valid indexes are 0 to 4; any other index makes the List indexer throw.
		return SKILL_BOCK_NAMES[index];
	}

	static List<string>TREASURE_DETAILS = null;
	public static string GetBockDetail (int index)
	{
		// Built on first use like the name list, with the same five-entry index range.
		if (TREASURE_DETAILS == null) {
			MsgDataManager msgMaster = GameManager.getInstance().GetMsgDataManager();
			TREASURE_DETAILS = new List<string> ();
			TREASURE_DETAILS.Add (msgMaster.GetMsgList ("skillBockDetail1"));
			TREASURE_DETAILS.Add (msgMaster.GetMsgList ("skillBockDetail2"));
			TREASURE_DETAILS.Add (msgMaster.GetMsgList ("skillBockDetail3"));
			TREASURE_DETAILS.Add (msgMaster.GetMsgList ("skillBockDetail4"));
			TREASURE_DETAILS.Add (msgMaster.GetMsgList ("skillBockDetail5"));
		}
		return TREASURE_DETAILS[index];
	}

	/**
	 * 宝箱の中身の種類------------------------------
	 */
	public enum ITEM_KIND{
		ITEM_NOEN = 0,
		ITEM_SKILL ,
		ITEM_CHARA ,
		ITEM_GOLD  ,
		ITEM_KEY  ,
		ITEM_EVOL_STONE, //進化石
		ITEM_SPECIAL,
		ITEM_CRISTAL,
	}
	
	//宝箱の数
	public const int TREASURE_KIND_MAX = 3;
}
