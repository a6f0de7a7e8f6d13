/*
 * Collects item results in one list that a result screen can read back: AddResultData appends an
 * entry, GetResultList hands out the list itself, and Clear empties it.
 */
using System.Collections.Generic;
using UnityEngine;

public class StockItemResult
{
    private List<ItemResultBase> ResultList = new List<ItemResultBase>();
    /// <summary>
    /// Plain data for one obtained item: its kind, display texts, amount or id, whether it is new,
    /// and the character icon sprite name.
    /// </summary>
    public class ItemResultBase
    {
        public TreasureBoxDataBase.ITEM_KIND kind;
        public string nameMsg;
        public string detailMsg;
        public int itemVal;
        public int itemId;
        public bool isNewDrop;
        public string levelUpMsg;
        public string charaIconName;
        public ItemResultBase(TreasureBoxDataBase.ITEM_KIND Kind,string name,string detail,int itemVal,int itemId, bool isNewDrop, string skillLevelMsg,string iconName)
        {
            this.kind = Kind;
            this.nameMsg= name;
            this.detailMsg = detail;
            this.itemVal= itemVal;
            this.itemId = itemId;
            this.isNewDrop = isNewDrop;
            this.levelUpMsg = skillLevelMsg;
            this.charaIconName = iconName;


        }
    }


    public void AddResultData(ItemResultBase itemResultBase)
    {
        ResultList.Add(itemResultBase);
    }
    public void Clear()
    {
        ResultList.Clear();
    }
    /// <summary>
    /// Returns the stored list, not a copy, so a later Clear also empties the list that callers
    /// hold.
    /// </summary>
    public List<ItemResultBase> GetResultList()
    {
        return ResultList;
    }
}
