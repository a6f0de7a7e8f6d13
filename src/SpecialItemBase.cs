/*
 * Holds one special item's master record, with per-language name and detail strings chosen by the
 * saved language setting, plus static tables for the places items belong to. SpecialItemDataBase
 * builds these objects from CSV rows. Each construction also appends localized place names to a
 * shared static list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 特攻アイテム情報
/// </summary>
public class SpecialItemBase{

    /// <summary>
    /// 特攻アイテム種類
    /// </summary>
    public enum SPECIAL_ITEM_TYPE
    {
        DAMAGE_ADD,
        ATTACK_UP,
        TIME_UP,
        MONEY_UP,
        EXP_UP,
        CRITICAL_UP,
        SLIP
    }

    /// <summary>
    /// 場所
    /// </summary>
    public enum SPECIAL_ITEM_PLACE
    {
        /// <summary>
        /// There are twenty places before NUM, and ItemPlaceNamePict lists one icon per place in
        /// this order. The character places run BREAVER, SENSHI, MAHOU, which is not the CHARA_KIND
        /// order.
        /// </summary>
        PRIVATE,//ミマモリ二人の武器
        BREAVER,
        SENSHI,
        MAHOU,
        BUDOUKA,
        SAMURAI,
        HIME,
        PICHAN,
        GRASS,
        CAVE,
        SEA,
        GRAVE,
        DARK_CASTLE,
        SLIME,
        METAL,
        GOLEM,
        KUZIRA,
        HONE,
        DRAGON,
        BROTH,
        NUM,
    };

    //テキスト
    public static List<string> ItemPlaceNameText = new List<string>();

    //アイコン
    public static string[] ItemPlaceNamePict =
    {
        "taru",
        "yusya",
        "senshi",
        "mahou",
        "budou",
        "samurai",
        "hime",
        "pichan",
        "ene_slime_g1",
        "ene_slime_g1",
        "ene_slime_g1",
        "ene_slime_g1",
        "ene_slime_g1",
        "KingSlime",
        "BossMetal",
        "BossGolem",
        "BossKuzira",
        "BossMukuro",
        "BossDragon",
        "BossDarkKingBroth",
    };

    public int id { get; private set; }
    public string itemIcon { get; private set; }
    public float power { get; private set; }
    public int Rank { get; private set; }
    public SPECIAL_ITEM_TYPE specialItemType { get; private set; }
    public SkillStatusFixingManager.CHARA_KIND charaKind { get; private set; }
    public SPECIAL_ITEM_PLACE Special_Item_Place { get; private set; }
    private string[] name;
    private string[] details;

    public SpecialItemBase(int idVal, string[] nameVal,float powerVal ,string itemIconVal,SPECIAL_ITEM_TYPE specialItemTypeVal, SkillStatusFixingManager.CHARA_KIND charaKindVal, string[] detailsVal, SPECIAL_ITEM_PLACE itemPlace,int RankVal)
    {
        id = idVal;
        name = nameVal;
        details = detailsVal;
        itemIcon = itemIconVal;
        power = powerVal;
        specialItemType = specialItemTypeVal;
        charaKind = charaKindVal;
        Special_Item_Place = itemPlace;
        Rank = RankVal;
        MsgDataManager LanguageDatas = GameManager.getInstance().GetMsgDataManager();
        // Every construction appends one localized name per place to the shared static
        // ItemPlaceNameText. With N items the list holds 20N entries, and index i holds place i's
        // name from the first pass.
        for (int i = 0; i < (int)SPECIAL_ITEM_PLACE.NUM; i++)
        {
            // The key number is the place value plus one. For example, GRASS (8) reads ItemKind9.
            ItemPlaceNameText.Add(LanguageDatas.GetMsgList("ItemKind" + (1 + i)));
        }

    }
    /// <summary>
    /// ランクごとのカラー取得
    /// </summary>
    /// <param name="rank"></param>
    /// <returns></returns>
    public static string MakeRankColor(int rank)
    {
        // Ranks outside 0 to 5 fall through the switch and return this empty string. For example,
        // rank 3 returns [ff44ff].
        string color="";

        switch (rank)
        {
            case 0:
                color = "[ffffff]";
                break;
            case 1:
                color = "[44ff44]";
                break;
            case 2:
                color = "[8888ff]";
                break;
            case 3:
                color = "[ff44ff]";
                break;
            case 4:
                color = "[ff0000]";
                break;
            case 5:
                color = "[ffff00]";
                break;
        }

        return color;
    }


    public string GetName()
    {
        // Indexes the name array by the saved language number, which must be within the array's
        // length.
        return name[SaveLoad.MySystemData.GetLanguage()];
    }
    public string GetDetail(SpecialItemBase itemDatas)
    {
        // Replaces every × in the detail text with the power of the item passed in, not this
        // item's own power. For example, power 20 turns × into 20.
        return details[SaveLoad.MySystemData.GetLanguage()].Replace  ("×",itemDatas.power + "");
    }

}
