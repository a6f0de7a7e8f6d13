/*
 * Loads the special item master from a CSV resource into SpecialItemBase objects. It then answers
 * lookups by id and by place, ownership checks and collection percentages against the save data.
 * Per-character and total bonus values come from a SpecialItemStatus built with this object, and
 * the getters pass them through. The constructor fills the item list before creating
 * SpecialItemStatus and calls UpdateSpecialItemData once at the end. Calling UpdateSpecialItemData
 * again re-runs that computation over the same list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SpecialItemDataBase
{
    public List<SpecialItemBase> itemDatas { get; private set; }

    SpecialItemStatus specialItemStatus;

    /// <summary>
    /// The same token that SpecialItemBase.GetDetail replaces with an item's power.
    /// </summary>
    public const string replaceText = "×";

    public SpecialItemDataBase()
    {
        itemDatas = new List<SpecialItemBase>();

        //CSV読み込み
        TextAsset object_file = Resources.Load(string.Format("Master/{0}", "specialItem_master")) as TextAsset;
        // Each CSV row becomes one item, in file order. If the resource is missing, the cast
        // yields null and ToString throws.
        System.Collections.ArrayList specialItemCsvDatas = Library.ConvertCSV(object_file.ToString());

        foreach (System.Collections.ArrayList col in specialItemCsvDatas)
        {
            //文字コードをstring配列に変換
            string[] array = (string[])col.ToArray(typeof(string));

            // Columns 1 to 4 hold the names and columns 9 to 12 the details, one per language at
            // indices 0 to 3. LANGUAGE_NUM must be at least 4 for these writes.
            string[] nameDatas = new string[(int)MsgDataManager.LANGUAGE_TYPE.LANGUAGE_NUM];
            nameDatas[0] = array[1];//日本語
            nameDatas[1] = array[2];//英語
            nameDatas[2] = array[3];//中国語簡体
            nameDatas[3] = array[4];//中国語繁体

            string[] detailDatas = new string[(int)MsgDataManager.LANGUAGE_TYPE.LANGUAGE_NUM];
            detailDatas[0] = array[9];//日本語
            detailDatas[1] = array[10];//英語
            detailDatas[2] = array[11];//中国語簡体
            detailDatas[3] = array[12];//中国語繁体

            // Remaining columns: 0 id, 5 power, 6 icon, 7 item type, 8 character kind, 13 place,
            // 14 rank. Enum names match case-insensitively. A bad number or an unknown name throws
            // and stops the load.
            itemDatas.Add(new SpecialItemBase(
                    int.Parse(array[0]),
                    nameDatas,
                    float.Parse(array[5]),
                    array[6],
                    (SpecialItemBase.SPECIAL_ITEM_TYPE)Enum.Parse(typeof(SpecialItemBase.SPECIAL_ITEM_TYPE), array[7], true),
                    (SkillStatusFixingManager.CHARA_KIND)Enum.Parse(typeof(SkillStatusFixingManager.CHARA_KIND), array[8], true),
                    detailDatas,
                    (SpecialItemBase.SPECIAL_ITEM_PLACE)Enum.Parse(typeof(SpecialItemBase.SPECIAL_ITEM_PLACE), array[13], true),
                    (int.Parse(array[14]))                    ));
        }
        object_file = null;

		// Created only after every row is loaded, because UpdateSpecialItemData on the next line
		// passes the finished list to it.
		specialItemStatus = new SpecialItemStatus(this);
        UpdateSpecialItemData();
    }
    public float GetSpecialItemPower(int id)
    {
        SpecialItemBase masterItemData = GetItemData(id);
        Save_SpecialItemStatus itemData = SaveLoad.MySystemData.GetSpecialItemToId(id);

        //所持していないとき０
        float power = 0;
        // An item with no save record yields 0. An owned id must also exist in the master list, or
        // masterItemData is null.
        if (itemData != null)
        {
            // Starts from the base power. The next step adds one fifth of it for each level above
            // 1. For example, base 10 at level 3 gives 10 + 2 * 10 / 5 = 14.
            power = masterItemData.power;

            //プラス値の計算
            power += (itemData.itemLevel-1) * power / 5f;
            
            return power;
        }
        else
        {
            return power;
        }


    }
    public SpecialItemBase GetItemData(int id)
    {
        // Returns the first item with a matching id, or null if there is none.
        return itemDatas.Find(
            delegate(SpecialItemBase x)
            {
                return x.id == id;
            }
        );
    }
    /// <summary>
    /// リスト取得
    /// </summary>
    /// <param name="selectItemPlace"></param>
    /// <returns></returns>
    public List<SpecialItemBase> GetItemDataToPlace(SpecialItemBase.SPECIAL_ITEM_PLACE selectItemPlace)
    {
        // Keeps master-list order, and returns an empty list if no item has this place.
        return itemDatas.FindAll(
            delegate(SpecialItemBase x)
            {
                return x.Special_Item_Place == selectItemPlace;
            }
        );
    }
	/// <summary>
	/// パーセントの取得
	/// </summary>
	/// <param name="selectItemPlace"></param>
	/// <returns></returns>
	public float GetItemPlacePercent(SpecialItemBase.SPECIAL_ITEM_PLACE selectItemPlace)
	{
		List<SpecialItemBase>specialDatas = GetItemDataToPlace(selectItemPlace);
        int size = 0;

        for (int i = 0; i < specialDatas.Count; i++)
        {
            //持っていたら
            if (IsHaveItem(specialDatas[i].id))
            {
                size++;
            }
        }

        // This also covers a place with no items, where 100f * 0 / 0 would otherwise give NaN.
        if (size == 0)
        {
            return 0;
        }

		// Returns the share of owned items from 0 to 100. For example, 3 owned out of 4 gives 75.
		return 100f*size/ specialDatas.Count;
	}
    
    /// <summary>
    /// 全部のパーセントの取得
    /// </summary>
    /// <returns></returns>
    public float GetAllItemPercent()
    {
        int size = 0;
        for (int i = 0; i < itemDatas.Count; i++)
        {//持っていたら
            if (IsHaveItem(itemDatas[i].id))
            {
                size++;
            }
        }
        // The same guard, for an empty master list.
        if( size == 0)
        {
            return 0;
        }

        return 100f*size/ itemDatas.Count;
    }

    /// <summary>
    /// 所持しているかを調べる
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool IsHaveItem(int id)
    {
        // An item counts as owned only if a save record exists and its level is at least 1. A
        // record at level 0 or below returns false.
        Save_SpecialItemStatus itemData = SaveLoad.MySystemData.GetSpecialItemToId(id);

        //持っているなら
        if (itemData != null)
        {
            //レベル１以上
            if (itemData.itemLevel >= 1)
            {
                return true;
            }
        }

        return false;
    }

    public void UpdateSpecialItemData()
    {
        specialItemStatus.UpdateSpecialItemData(itemDatas);
    }

    /// <summary>
    /// 攻撃力を加算する固定値
    /// </summary>
    /// <returns></returns>
    public float[] GetAddPower()
    {
        return specialItemStatus.Powers;
    }

    /// <summary>
    /// 攻撃力を加算する固定値
    /// </summary>
    /// <returns></returns>
    public float GetAddPower(int charaKind)
    {
        // charaKind indexes the array directly. SpecialItemStatus decides how long the array is.
        return specialItemStatus.Powers[charaKind];
    }

    /// <summary>
    /// 攻撃力を加算する合計の固定値
    /// </summary>
    /// <returns></returns>
    public float GetAllAddPower()
    {
        return specialItemStatus.AllPower;
    }

    /// <summary>
    /// 体力を加算する固定値
    /// </summary>
    /// <returns></returns>
    public float[] GetAddHp()
    {
        return specialItemStatus.HPs;
    }

    /// <summary>
    /// 体力を加算する固定値
    /// </summary>
    /// <returns></returns>
    public float GetAddHp(int charaKind)
    {
        return specialItemStatus.HPs[charaKind];
    }

    /// <summary>
    /// 体力を加算する合計の固定値
    /// </summary>
    /// <returns></returns>
    public float GetAllAddHP()
    {
        return specialItemStatus.AllHP;
    }

    /// <summary>
    /// 攻撃に加算する値
    /// </summary>
    /// <returns></returns>
    public long[] GetAddDamage()
    {
        return specialItemStatus.AddDamages;
    }

    /// <summary>
    /// 攻撃に加算する値
    /// </summary>
    /// <returns></returns>
    public long GetAddDamage(int charaKind)
    {
        return specialItemStatus.AddDamages[charaKind];
    }

    /// <summary>
    /// 攻撃に加算する値の合計
    /// </summary>
    /// <returns></returns>
    public long GetAllAddDamage()
    {
        return specialItemStatus.AllAddDamage;
    }

    /// <summary>
    /// スリップダメージ威力アップ
    /// </summary>
    /// <returns></returns>
    public float[] GetSlips()
    {
        return specialItemStatus.Slips;
    }

    /// <summary>
    /// スリップダメージ威力アップ
    /// </summary>
    /// <returns></returns>
    public float GetSlip(int charaKind)
    {
        return specialItemStatus.Slips[charaKind];
    }
    /// <summary>
    /// 経験値アップ
    /// </summary>
    /// <returns></returns>
    public float[] GetExps()
    {
        return specialItemStatus.Exps;
    }

    /// <summary>
    /// 経験値アップ
    /// </summary>
    /// <returns></returns>
    public float GetExp(int charaKind)
    {
        return specialItemStatus.Exps[charaKind];
    }

    /// <summary>
    /// スリップダメージ威力アップの合計
    /// </summary>
    /// <returns></returns>
    public float GetAllSlip()
    {
        return specialItemStatus.AllSlip;
    }
    
    

    /// <summary>
    /// パーティー体力の取得(固定値を取得)
    /// </summary>
    /// <returns></returns>
    public float GetPlayerHp()
    {
        float hp = 0;
        // An empty party slot counts as 10 HP, and a filled slot uses the saved HP for its
        // character kind. Unlike the getters around it, this method reads the party and save data
        // directly instead of SpecialItemStatus.
        foreach (CharaBase charaBase in PlayerManager.GetInstance().getPlayers())
        {
            if (charaBase == null)
            {
                hp += 10;
            }
            else
            {
                hp += SaveLoad.GetPlayerHP(charaBase.charakind);

            }
        }

        //debugモードで強化
        if (Library.DEBUG)
        {
            // In debug mode this value replaces the computed sum instead of adding to it.
            hp = 9999999;
        }

        return hp;
    }
    /// <summary>
    /// ゴールドアップ
    /// </summary>
    /// <returns></returns>
    public float GetMoneyUp()
    {
        return specialItemStatus.moneyUp;
    }

    /// <summary>
    /// 経験値アップ(全体の合計)
    /// </summary>
    /// <returns></returns>
    public float GetAllExpUp()
    {
        return specialItemStatus.expAllUp;
    }

    public static Color GetItemRankColor(int rank)
    {
        // Ignores rank and returns opaque white for every value. Per-rank colour codes as text
        // come from SpecialItemBase.MakeRankColor.
        return new Color(1, 1, 1);
    }
}
