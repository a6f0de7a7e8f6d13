/*
 * Spawns the treasure box effect and turns treasure data into inventory changes and result
 * entries. SettingGiveDropTreasure gives every fixed entry plus one weighted pick from the random
 * list. SettingGiveBockTreasure gives a skill from a skill book and then spends that book. Both go
 * through GiveItemAndMakeResultMsg, which updates save data, records or spawns pieces in
 * ItemManager and adds a line to UIManager's item results. Gold is only recorded in ItemManager,
 * whereas crystal pieces are spawned at once.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

//宝箱ランダムによってドロップの数が増えるため宝箱を継承は致し方なしとさせて頂きます
public class TreasureBoxManager : TreasureBoxDataBase
{
	/// <summary>
	/// Set in Start, so GetInstance returns null until then.
	/// </summary>
	static TreasureBoxManager main;
	[SerializeField]
	private EffectTreasure originalTreasureObj;
	[SerializeField]
	private iTweenPath treasurePath;
	
	private EffectTreasure nowTreasure;
	private MsgDataManager msgMaster;

	void Start () {
		main = this;
	}
	
	//=================================
	//本体取得
	//=================================
	public static TreasureBoxManager GetInstance(){
		return main;
	}
	
	public void createTreasure(bool bonus){

		//すでに出現していたら----
		if (nowTreasure != null) {
			// Only one box exists at a time, so a new call destroys the current one first.
			Destroy( nowTreasure.gameObject );
			nowTreasure = null;
		}
		nowTreasure = Instantiate (originalTreasureObj);
		nowTreasure.transform.parent = transform;
		// A bonus box is drawn three times larger.
		if (bonus) {
			nowTreasure.transform.localScale = new Vector3(3, 3, 3);
		}else{
			nowTreasure.transform.localScale = new Vector3(1, 1, 1);
		}
	}
	
	#region ★ドロップ確定
	/// <summary>
	/// ドロップ
	/// </summary>
	public void SettingGiveDropTreasure(List<TreasureData> treasureList, List<TreasureData> fixednessTreasureList)
	{
		//======ドロップの実装======--------------------
		List<TreasureData> giveItemList = new List<TreasureData>();
		
		foreach(TreasureData it in fixednessTreasureList)
		{
			giveItemList.Add(it);
		}
		
		float allPar = treasureList.Select(d => d.itemPar).Sum();
		Library.LogNumber("====allPar " + allPar, (int)Library.DEBUGKIND.BUILD);
		float randomVal = UnityEngine.Random.Range(0, allPar);
		Library.LogNumber("====randomVal " + randomVal, (int)Library.DEBUGKIND.BUILD);
		float nowPar =0;
		// An empty treasureList or all-zero weights still yield the first entry when randomVal is
		// 0, and no entry when the list is empty; fixed items are always given.
		foreach(TreasureData it in treasureList)
		{
			// For example, weights 10, 30 and 60 sum to 100. A roll of 35 passes 10 and stops at
			// the running sum 40, giving the second entry.
			nowPar += it.itemPar;
			if( randomVal <= nowPar)
			{
				giveItemList.Add(it);
				break;
			}
		}
		Library.LogNumber("====giveItemList.count " + giveItemList.Count, (int)Library.DEBUGKIND.BUILD);
		
		foreach(TreasureData it in giveItemList)
		{
			GiveItemAndMakeResultMsg(it);

		}

		
		// Refreshed once, after the whole list has been given.
		GameManager.getInstance().specialItemDataBase.UpdateSpecialItemData();		
	}
	
	#endregion ★ドロップ確定
	
	#region ★スキルブックドロップ確定
	public int SettingGiveBockTreasure(SkillStatusFixingManager.CHARA_KIND charakind, int bockKind)
	{
		// Clears earlier results so the result list holds only this skill.
		UIManager.getInstance().ClearItemResultData();

		// Book kinds count from 0 while the skill id given is one higher; for example, kind 2
		// gives skill 3.
		int bockId = bockKind + 1;
		int bockVal = 0;

	
		TreasureData treasureData = new TreasureData(ITEM_KIND.ITEM_SKILL, bockId, 0.0f,bockVal,100,charakind);
		int awakeningVal = GiveItemAndMakeResultMsg(treasureData);
		treasureData =null;

		// One book of this kind is spent only after the skill has been given.
		SaveLoad.MaterialData.AddSkillBook(bockKind,-1);

		return awakeningVal;
	}
	#endregion ★スキルブックドロップ確定

	private int GiveItemAndMakeResultMsg(TreasureData treasure)
	{
		// Kinds with no case below, such as ITEM_CHARA or ITEM_NOEN, still add a result entry with
		// an empty title and message.
		ITEM_KIND kind = ITEM_KIND.ITEM_CHARA;
		string title = string.Empty;
		string mess = string.Empty;
		int beforeVal = 0;
		int afterVal = 0;
		string messTitle = string.Empty;
		string icon = string.Empty;
		bool newItem= false;
		int itemVal= treasure.itemVal;
		// Stays 0 for new items; only a repeat skill or special item returns the points it added.
		int awakeningVal = 0;
		switch(treasure.itemKind)
		{
		case ITEM_KIND.ITEM_GOLD:
			int gold = treasure.itemVal;
			//増殖スキルで増えた量はここで加算------------------------------------------
			gold = (int)SaveLoad.MaterialData.CalculationAddGold(gold, 1000, true);
			itemVal = gold;
			kind = ITEM_KIND.ITEM_GOLD;
			title = gold.ToString() + "G";
			mess = GetMsgDataManager().GetMsgList("Treasure1");
			// Before and after are read before addGold, so together they show the change.
			beforeVal = (int)SaveLoad.MaterialData.getGold();
			afterVal = (int)(SaveLoad.MaterialData.getGold() + gold);
			SaveLoad.MaterialData.addGold(gold);

			// Only recorded as pending; the coin pieces for this gold appear when
			// CreateWaitMaterial is called.
			ItemManager.getInstance().SettingWaitMaterial(gold, ItemMove.ITEM_TYPE.GOLD); //お金を特殊保存コマンドで保存

			icon = "money";
			break;
		case ITEM_KIND.ITEM_CRISTAL:

			int crystal = treasure.itemVal;
			SaveLoad.MaterialData.AddCristal(crystal);
			itemVal = crystal;

			kind = ITEM_KIND.ITEM_CRISTAL;
			title = crystal.ToString() + GetMsgDataManager().GetMsgList("ItemNum");
			mess = GetMsgDataManager().GetMsgList("Treasure2");
			beforeVal = (int)SaveLoad.MaterialData.GetCristal();
			afterVal = (int)(SaveLoad.MaterialData.GetCristal() + crystal);

			//クリスタル移動
			ItemManager.getInstance().createItem( Vector3.zero,crystal,ItemMove.ITEM_TYPE.CRISTAL,false );

			icon = "cristal";
			break;
		case ITEM_KIND.ITEM_KEY:
			int bockId = treasure.itemId;
			int bockVal = treasure.itemVal;
			kind = ITEM_KIND.ITEM_KEY;
			title = GetBockName(bockId) + bockVal + GetMsgDataManager().GetMsgList("ItemNum");
			mess = GetBockDetail(bockId);
			beforeVal = (int)SaveLoad.MaterialData.GetSkillBook(bockId);
			afterVal = (int)(SaveLoad.MaterialData.GetSkillBook(bockId) + bockVal);
			SaveLoad.MaterialData.AddSkillBook(bockId, bockVal);
			icon = "takara";
			break;
		case ITEM_KIND.ITEM_SKILL:
			int chara = (int)treasure.charaKind;

			if(treasure.charaKind == SkillStatusFixingManager.CHARA_KIND.CHARA_RANDOM)
			{
				// Integer Range excludes its maximum, so any id in the list can be chosen.
				var idList = SaveLoad.get_player_Id_List();
				chara = idList[UnityEngine.Random.Range(0, idList.Count)];
			}

			SkillFixingBase skillData = SkillStatusFixingManager.getInstance().getSkillData((SkillStatusFixingManager.CHARA_KIND)chara);
			int skillId = treasure.itemId;

			int addVal = 0;
			// A skill at level 0 or below is new and gets the full 100. A known skill gets
			// computed awakening points, which are also returned.
			if (SaveLoad.get_skill_Level(chara, skillId) <= 0) {
				addVal = 100;
				newItem = true;
			} else {
				addVal = SaveLoad.CalculationAddSkillAwakeningPoint (chara, skillId);
				awakeningVal = addVal;
			}
				
			int baseVal = SaveLoad.GetSkillAwakeningPar (chara, skillId);
			
			var awakeningResult = SaveLoad.AddSkillAwakeningPar (chara, skillId, addVal);
			var skillName = skillData.getSkillName(skillId);
			var playerName = skillData.player_name;
			var skillDetail = skillData.getSkillDetail(skillId);
			
			var sDetail = string.Empty;

			
			var bAwakeMsg = false;
			var bLearningMsg = false;
			
			// Result 1 shows the learning title and result 2 the awakening title, and either one
			// queues the skill for MakeSpecialItemParameterWindow. Any other result shows neither.
			switch (awakeningResult) {
				case 1:
					messTitle = GetMsgDataManager().GetMsgList("SkillLarningTitle");
					bLearningMsg = true;
					break;
				case 2:
					messTitle = GetMsgDataManager().GetMsgList("Skill") + GetMsgDataManager().GetMsgList("Awakening");
					bAwakeMsg = true;
					break;
			}
			
			if ( bAwakeMsg || bLearningMsg ) {
				MakeSpecialItemParameterWindow.AddSkillData((SkillStatusFixingManager.CHARA_KIND)chara, skillId, bAwakeMsg, bLearningMsg);		
			}
			
			kind = ITEM_KIND.ITEM_SKILL;
			title = "[" + playerName+"]" + skillName + " " + addVal + "%"; 
			mess = skillDetail + sDetail;
			beforeVal = baseVal;
			afterVal = (baseVal + addVal );
			icon = skillData.charaIcon;
			break;
		case ITEM_KIND.ITEM_SPECIAL:
			int itemId = treasure.itemId;
			Library.LogNumber ("itemId " + itemId, (int)Library.DEBUGKIND.BUILD);
			var itemData = GameManager.getInstance().specialItemDataBase.GetItemData(itemId);
			
			var baseItemVal =0;
			var saveItemData = SaveLoad.MySystemData.GetSpecialItemToId(itemId);	
			int currentLevel = 0;
			
			
			// With no saved entry, the item counts as level 0 and is treated as new.
			if( saveItemData != null )
			{
				baseItemVal = saveItemData.itemPar;
				currentLevel = saveItemData.itemLevel;
			}
			
			int addItemVal = 0;
			
			if( currentLevel == 0 )
			{
				addItemVal = 100;
				messTitle = GetMsgDataManager().GetMsgList("Treasure3");
				newItem = true;
			}
			else
			{
				// Later gains shrink with level. For example, level 3 gives 100 / 4 = 25 plus
				// Random.Range(0, 25), so 25 to 49 in total.
				addItemVal = 100 / (currentLevel + 1);
				addItemVal += UnityEngine.Random.Range(0, addItemVal);

				messTitle = GetMsgDataManager().GetMsgList("Treasure4");
				awakeningVal = addItemVal;
			}
			
			kind = ITEM_KIND.ITEM_SPECIAL;
			
			title = itemData.GetName() + " " + addItemVal + "%"; 
			mess =  itemData.GetDetail(itemData);
			beforeVal = baseItemVal;
			afterVal = (baseItemVal + addItemVal );
			icon = itemData.itemIcon;

			// The save is updated only after the before and after values were taken from it.
			SaveLoad.MySystemData.AddSpecialItem(itemId, addItemVal);	
			break;
		}
		
		UIManager.getInstance().AddItemResultData(new StockItemResult.ItemResultBase(kind, title, mess, itemVal, treasure.itemId, newItem,messTitle,icon));


		return awakeningVal;

	}


	private MsgDataManager GetMsgDataManager()
	{
		// Looked up on first use and kept, since Start does not set it.
		if (msgMaster == null) {
			msgMaster = GameManager.getInstance ().GetMsgDataManager ();
		}
		return msgMaster;
	}


}
