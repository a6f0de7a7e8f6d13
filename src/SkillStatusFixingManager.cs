/*
 * Builds the fixed skill table for the seven playable characters and the localized names and
 * descriptions of the awakening skills, then hands out entries by character kind. The constructor
 * takes every display string from the message manager reached through GameManager, so that manager
 * must exist before this object is created. Each character gets its own SkillFixingBase, filled in
 * a fixed order and appended to SkillDatas, so a character's list position equals its CHARA_KIND
 * value. The newest instance is kept in a static field and returned by getInstance, and the two
 * static string lists are rebuilt on each construction.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// スキルのステータスを設定管理
/// </summary>


public class SkillStatusFixingManager
{
    /// <summary>
    /// One entry per character, in CHARA_KIND order. getSkillData indexes it directly by the enum
    /// value, so the append order in the constructor must not change.
    /// </summary>
    private List<SkillFixingBase> SkillDatas;
    

    //覚醒スキルの名前
    public static List<string> AWAKENING_SKILL_NAME = new List<string>();
    //覚醒スキルの詳細
    public static List<string> AWAKENING_SKILL_DETAIL = new List<string>();
    
    /// <summary>
    /// キャラ種類
    /// </summary>
    public enum CHARA_KIND
    {
        /// <summary>
        /// Values 0 through 6 match the positions of the seven entries in SkillDatas. A new
        /// character needs its entry appended at the matching position.
        /// </summary>
        CHARA_BRAVER = 0,
        CHARA_MAHOU,
        CHARA_SENSHI,
        CHARA_BUDOUKA,
        CHARA_SAMURAI,
        CHARA_HIME,
        CHARA_PICHAN,

        /// <summary>
        /// CHARA_MAX equals the number of real characters (7). It, CHARA_RANDOM and NONE have no
        /// entry in SkillDatas, so passing any of them to getSkillData throws from the List
        /// indexer.
        /// </summary>
        CHARA_MAX,
        CHARA_RANDOM,
        
        NONE=100,
    }

    /// <summary>
    /// Holds whichever instance was constructed last, and stays null until the first construction.
    /// </summary>
    private static SkillStatusFixingManager main;
    public const float MAX_PAR = 1000;
    

    public SkillStatusFixingManager()
    {
        // Registered before the table is filled, so getInstance already returns this object while
        // the constructor is still running.
        main = this;
        // Throws a null reference exception here if GameManager has no instance yet or returns no
        // message manager.
        MsgDataManager LanguageDatas = GameManager.getInstance().GetMsgDataManager();

        //覚醒スキルの名前
        AWAKENING_SKILL_NAME = new List<string>();
        // The name and detail lists are static and replaced on every construction, so readers see
        // the strings of the most recent instance. Slot 0 holds an empty string so that the five
        // message entries sit at indices 1 to 5. The detail list below uses the same layout, and
        // the two lists must stay in step index by index.
        AWAKENING_SKILL_NAME.Add("");
        AWAKENING_SKILL_NAME.Add(LanguageDatas.GetMsgList("Stan"));
        AWAKENING_SKILL_NAME.Add(LanguageDatas.GetMsgList("Critical"));
        AWAKENING_SKILL_NAME.Add(LanguageDatas.GetMsgList("AtkDown"));
        AWAKENING_SKILL_NAME.Add(LanguageDatas.GetMsgList("DefDown"));
        AWAKENING_SKILL_NAME.Add(LanguageDatas.GetMsgList("Slip"));

        //覚醒スキルの詳細
        AWAKENING_SKILL_DETAIL = new List<string>();
        AWAKENING_SKILL_DETAIL.Add("");
        AWAKENING_SKILL_DETAIL.Add(LanguageDatas.GetMsgList("StanMsg"));
        AWAKENING_SKILL_DETAIL.Add(LanguageDatas.GetMsgList("CriticalMsg"));
        AWAKENING_SKILL_DETAIL.Add(LanguageDatas.GetMsgList("AtkDownMsg"));
        AWAKENING_SKILL_DETAIL.Add(LanguageDatas.GetMsgList("DefDownMsg"));
        AWAKENING_SKILL_DETAIL.Add(LanguageDatas.GetMsgList("SlipMsg"));

        //スキルデータ準備
        SkillFixingBase Skill = new SkillFixingBase();

        // A fresh list on each construction, so a second instance does not inherit the first one's
        // entries.
        SkillDatas = new List<SkillFixingBase>();

        //勇者のスキル
        Skill = new SkillFixingBase();
        // skillInit runs before any field is set or skill is added, so whatever it resets cannot
        // wipe the values assigned afterwards.
        Skill.skillInit();
        // Message keys follow a numbered scheme: character N reads playerNameN, playerDetailN,
        // playerNSkillK and playerNSkillDetailK for K from 1 to 6. Here N is 1.
        Skill.player_name = LanguageDatas.GetMsgList("playerName1");
        // A plain icon key, not localized. The same strings appear in
        // SpecialItemBase.ItemPlaceNamePict for the character places.
        Skill.charaIcon = "yusya";
        Skill.detail = LanguageDatas.GetMsgList("playerDetail1");

        //初期スキル1
        Skill.AddSkillData(1000, 0   , 100 , 2, LanguageDatas.GetMsgList("player1Skill1"), LanguageDatas.GetMsgList("player1SkillDetail1"), new SkillFixingBase.Awakening_Skill(10, 1, 200, 5, SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL));
        // Each AddSkillData call adds one skill, in call order. For every character the first five
        // calls pass 1000 as the first argument and give no target or flag. Each call also passes
        // a name, a description and an Awakening_Skill built from four numbers and a kind.
        Skill.AddSkillData(1000, 5   , 350 , 3, LanguageDatas.GetMsgList("player1Skill2"), LanguageDatas.GetMsgList("player1SkillDetail2"), new SkillFixingBase.Awakening_Skill(10, 1, 5, 1, SkillFixingBase.AWAKENING_SKILL_KIND.ATK_DOWN));
        Skill.AddSkillData(1000, 13   , 800 , 4, LanguageDatas.GetMsgList("player1Skill3"), LanguageDatas.GetMsgList("player1SkillDetail3"), new SkillFixingBase.Awakening_Skill(10, 1, 15, 1, SkillFixingBase.AWAKENING_SKILL_KIND.STAN));
        Skill.AddSkillData(1000, 20   , 1200 , 4, LanguageDatas.GetMsgList("player1Skill4"), LanguageDatas.GetMsgList("player1SkillDetail4"), new SkillFixingBase.Awakening_Skill(17, 2, 20, 1, SkillFixingBase.AWAKENING_SKILL_KIND.DEF_DOWN));
        Skill.AddSkillData(1000, 30   , 1750 , 5, LanguageDatas.GetMsgList("player1Skill5"), LanguageDatas.GetMsgList("player1SkillDetail5"), new SkillFixingBase.Awakening_Skill(15, 2, 250, 5, SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL));
        // The sixth call differs from the first five: its first argument is 0 and it appends
        // SKILL_TARGET.NONE and true. Every character repeats this for its last skill, always with
        // Awakening_Skill(25, 3, 300, 10, CRITICAL).
        Skill.AddSkillData(0, 7   , 2900 , 10, LanguageDatas.GetMsgList("player1Skill6"), LanguageDatas.GetMsgList("player1SkillDetail6"), new SkillFixingBase.Awakening_Skill(25, 3, 300, 10, SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL),SkillFixingBase.SKILL_TARGET.NONE,true);

        // Appended only after all six skills are set. This first append puts the braver at index
        // 0, matching CHARA_BRAVER.
        SkillDatas.Add(Skill);

        //魔法使いのスキル
        Skill = new SkillFixingBase();
        // Each character gets a new object. Reusing the previous one would make two list slots
        // point to the same instance.
        Skill.skillInit();
        // The second character, stored at index 1 for CHARA_MAHOU. Its steps match the braver's,
        // with message keys numbered 2.
        Skill.player_name = LanguageDatas.GetMsgList("playerName2");
        Skill.charaIcon = "mahou";
        Skill.detail = LanguageDatas.GetMsgList("playerDetail2");

        //初期スキル1
        Skill.AddSkillData(1000, 0   , 120 , 4, LanguageDatas.GetMsgList("player2Skill1"), LanguageDatas.GetMsgList("player2SkillDetail1"), new SkillFixingBase.Awakening_Skill(12, 1, 3, 1, SkillFixingBase.AWAKENING_SKILL_KIND.ATK_DOWN));
        Skill.AddSkillData(1000, 6   , 360 , 4, LanguageDatas.GetMsgList("player2Skill2"), LanguageDatas.GetMsgList("player2SkillDetail2"), new SkillFixingBase.Awakening_Skill(12, 1, 4, 1, SkillFixingBase.AWAKENING_SKILL_KIND.ATK_DOWN));
        Skill.AddSkillData(1000, 17   , 950 , 5, LanguageDatas.GetMsgList("player2Skill3"), LanguageDatas.GetMsgList("player2SkillDetail3"), new SkillFixingBase.Awakening_Skill(12, 1, 5, 1, SkillFixingBase.AWAKENING_SKILL_KIND.ATK_DOWN));
        Skill.AddSkillData(1000, 20   , 1200 , 3, LanguageDatas.GetMsgList("player2Skill4"), LanguageDatas.GetMsgList("player2SkillDetail4"), new SkillFixingBase.Awakening_Skill(15, 2, 5, 2, SkillFixingBase.AWAKENING_SKILL_KIND.ATK_DOWN));
        Skill.AddSkillData(1000, 25   , 1900 , 4, LanguageDatas.GetMsgList("player2Skill5"), LanguageDatas.GetMsgList("player2SkillDetail5"), new SkillFixingBase.Awakening_Skill(15, 2, 300, 15, SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL));
        Skill.AddSkillData(0, 10   , 2300 , 10, LanguageDatas.GetMsgList("player2Skill6"), LanguageDatas.GetMsgList("player2SkillDetail6"), new SkillFixingBase.Awakening_Skill(25, 3, 300, 10, SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL),SkillFixingBase.SKILL_TARGET.NONE,true);

        SkillDatas.Add(Skill);

        //戦士のスキル
        Skill = new SkillFixingBase();
        Skill.skillInit();
        // Stored at index 2 for CHARA_SENSHI, with message keys numbered 3.
        Skill.player_name = LanguageDatas.GetMsgList("playerName3");
        Skill.charaIcon = "senshi";
        Skill.detail = LanguageDatas.GetMsgList("playerDetail3");

        //初期スキル1
        Skill.AddSkillData(1000, 0   , 100 , 4, LanguageDatas.GetMsgList("player3Skill1"), LanguageDatas.GetMsgList("player3SkillDetail1"), new SkillFixingBase.Awakening_Skill(8, 1, 8, 1, SkillFixingBase.AWAKENING_SKILL_KIND.DEF_DOWN));
        Skill.AddSkillData(1000, 6   , 425 , 3, LanguageDatas.GetMsgList("player3Skill2"), LanguageDatas.GetMsgList("player3SkillDetail2"), new SkillFixingBase.Awakening_Skill(7, 1, 8, 1, SkillFixingBase.AWAKENING_SKILL_KIND.DEF_DOWN));
        Skill.AddSkillData(1000, 14   , 750 , 10, LanguageDatas.GetMsgList("player3Skill3"), LanguageDatas.GetMsgList("player3SkillDetail3"), new SkillFixingBase.Awakening_Skill(20, 2, 20, 2, SkillFixingBase.AWAKENING_SKILL_KIND.DEF_DOWN));
        Skill.AddSkillData(1000, 16   , 1200 , 3, LanguageDatas.GetMsgList("player3Skill4"), LanguageDatas.GetMsgList("player3SkillDetail4"), new SkillFixingBase.Awakening_Skill(10, 2, 10, 1, SkillFixingBase.AWAKENING_SKILL_KIND.DEF_DOWN));
        Skill.AddSkillData(1000, 25   , 1800 , 2, LanguageDatas.GetMsgList("player3Skill5"), LanguageDatas.GetMsgList("player3SkillDetail5"), new SkillFixingBase.Awakening_Skill(15, 2, 300, 15, SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL));
        Skill.AddSkillData(0, 10   , 2300 , 10, LanguageDatas.GetMsgList("player3Skill6"), LanguageDatas.GetMsgList("player3SkillDetail6"), new SkillFixingBase.Awakening_Skill(25, 3, 300, 10, SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL),SkillFixingBase.SKILL_TARGET.NONE,true);

        SkillDatas.Add(Skill);

        //武道家
        Skill = new SkillFixingBase();
        Skill.skillInit();
        // Stored at index 3 for CHARA_BUDOUKA, with message keys numbered 4.
        Skill.player_name = LanguageDatas.GetMsgList("playerName4");
        Skill.charaIcon = "budou";
        Skill.detail = LanguageDatas.GetMsgList("playerDetail4");

        //初期スキル1
        Skill.AddSkillData(1000, 0   , 130 , 1, LanguageDatas.GetMsgList("player4Skill1"), LanguageDatas.GetMsgList("player4SkillDetail1"), new SkillFixingBase.Awakening_Skill(10, 1, 5, 1, SkillFixingBase.AWAKENING_SKILL_KIND.STAN));
        Skill.AddSkillData(1000, 3   , 290 , 2, LanguageDatas.GetMsgList("player4Skill2"), LanguageDatas.GetMsgList("player4SkillDetail2"), new SkillFixingBase.Awakening_Skill(10, 2, 5, 1, SkillFixingBase.AWAKENING_SKILL_KIND.STAN));
        Skill.AddSkillData(1000, 6   , 600 , 4, LanguageDatas.GetMsgList("player4Skill3"), LanguageDatas.GetMsgList("player4SkillDetail3"), new SkillFixingBase.Awakening_Skill(20, 2, 30, 2, SkillFixingBase.AWAKENING_SKILL_KIND.STAN));
        Skill.AddSkillData(1000, 15   , 1150 , 3, LanguageDatas.GetMsgList("player4Skill4"), LanguageDatas.GetMsgList("player4SkillDetail4"), new SkillFixingBase.Awakening_Skill(15, 2, 20, 1, SkillFixingBase.AWAKENING_SKILL_KIND.STAN));
        Skill.AddSkillData(1000, 25   , 2230 , 2, LanguageDatas.GetMsgList("player4Skill5"), LanguageDatas.GetMsgList("player4SkillDetail5"), new SkillFixingBase.Awakening_Skill(15, 2, 250, 10, SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL));
        Skill.AddSkillData(0, 7   , 2000 , 15, LanguageDatas.GetMsgList("player4Skill6"), LanguageDatas.GetMsgList("player4SkillDetail6"), new SkillFixingBase.Awakening_Skill(25, 3, 300, 10, SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL),SkillFixingBase.SKILL_TARGET.NONE,true);

        SkillDatas.Add(Skill);

        //サムライ
        Skill = new SkillFixingBase();
        Skill.skillInit();
        // Stored at index 4 for CHARA_SAMURAI, with message keys numbered 5.
        Skill.player_name = LanguageDatas.GetMsgList("playerName5");
        Skill.charaIcon = "samurai";
        Skill.detail = LanguageDatas.GetMsgList("playerDetail5");

        //初期スキル1
        Skill.AddSkillData(1000, 0   , 180 , 1, LanguageDatas.GetMsgList("player5Skill1"), LanguageDatas.GetMsgList("player5SkillDetail1"), new SkillFixingBase.Awakening_Skill(10, 1, 200, 5, SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL));
        Skill.AddSkillData(1000, 8   , 450 , 2, LanguageDatas.GetMsgList("player5Skill2"), LanguageDatas.GetMsgList("player5SkillDetail2"), new SkillFixingBase.Awakening_Skill(10, 1, 200, 5, SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL));
        Skill.AddSkillData(1000, 11   , 850 , 2, LanguageDatas.GetMsgList("player5Skill3"), LanguageDatas.GetMsgList("player5SkillDetail3"), new SkillFixingBase.Awakening_Skill(10, 1, 250, 5, SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL));
        Skill.AddSkillData(1000, 18  , 1190 , 3, LanguageDatas.GetMsgList("player5Skill4"), LanguageDatas.GetMsgList("player5SkillDetail4"), new SkillFixingBase.Awakening_Skill(15, 2, 250, 5, SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL));
        Skill.AddSkillData(1000, 30   , 2515 , 3, LanguageDatas.GetMsgList("player5Skill5"), LanguageDatas.GetMsgList("player5SkillDetail5"), new SkillFixingBase.Awakening_Skill(15, 2, 300, 5, SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL));
        Skill.AddSkillData(0, 15   , 3500 , 7, LanguageDatas.GetMsgList("player5Skill6"), LanguageDatas.GetMsgList("player5SkillDetail6"), new SkillFixingBase.Awakening_Skill(25, 3, 300, 10, SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL),SkillFixingBase.SKILL_TARGET.NONE,true);

        SkillDatas.Add(Skill);

        //姫
        Skill = new SkillFixingBase();
        Skill.skillInit();
        // Stored at index 5 for CHARA_HIME, with message keys numbered 6.
        Skill.player_name = LanguageDatas.GetMsgList("playerName6");
        Skill.charaIcon = "hime";
        Skill.detail = LanguageDatas.GetMsgList("playerDetail6");

        //初期スキル1
        Skill.AddSkillData(1000, 0   , 120 , 1, LanguageDatas.GetMsgList("player6Skill1"), LanguageDatas.GetMsgList("player6SkillDetail1"), new SkillFixingBase.Awakening_Skill(12, 1, 4, 1, SkillFixingBase.AWAKENING_SKILL_KIND.ATK_DOWN));
        Skill.AddSkillData(1000, 6   , 300 , 4, LanguageDatas.GetMsgList("player6Skill2"), LanguageDatas.GetMsgList("player6SkillDetail2"), new SkillFixingBase.Awakening_Skill(15, 1, 10, 1, SkillFixingBase.AWAKENING_SKILL_KIND.STAN));
        Skill.AddSkillData(1000, 13   , 840 , 1, LanguageDatas.GetMsgList("player6Skill3"), LanguageDatas.GetMsgList("player6SkillDetail3"), new SkillFixingBase.Awakening_Skill(15, 1, 4, 2, SkillFixingBase.AWAKENING_SKILL_KIND.ATK_DOWN));
        Skill.AddSkillData(1000, 30   , 1300 , 5, LanguageDatas.GetMsgList("player6Skill4"), LanguageDatas.GetMsgList("player6SkillDetail4"), new SkillFixingBase.Awakening_Skill(18, 2, 25, 1, SkillFixingBase.AWAKENING_SKILL_KIND.STAN));
        Skill.AddSkillData(1000, 35  , 2560 , 2, LanguageDatas.GetMsgList("player6Skill5"), LanguageDatas.GetMsgList("player6SkillDetail5"), new SkillFixingBase.Awakening_Skill(18, 2, 25, 1, SkillFixingBase.AWAKENING_SKILL_KIND.DEF_DOWN));
        Skill.AddSkillData(0, 15   , 2400 , 7, LanguageDatas.GetMsgList("player6Skill6"), LanguageDatas.GetMsgList("player6SkillDetail6"), new SkillFixingBase.Awakening_Skill(25, 3, 300, 10, SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL),SkillFixingBase.SKILL_TARGET.NONE,true);

        SkillDatas.Add(Skill);

        //ピチャン
        Skill = new SkillFixingBase();
        Skill.skillInit();
        // Stored at index 6 for CHARA_PICHAN, with message keys numbered 7.
        Skill.player_name = LanguageDatas.GetMsgList("playerName7");
        Skill.charaIcon = "pichan";
        Skill.detail = LanguageDatas.GetMsgList("playerDetail7");

        //初期スキル1
        Skill.AddSkillData(1000, 0   , 165 , 5, LanguageDatas.GetMsgList("player7Skill1"), LanguageDatas.GetMsgList("player7SkillDetail1"), new SkillFixingBase.Awakening_Skill(10, 1, 200, 5, SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL));
        // For this character the second argument runs 0, 15, 15, 25, 20, 20 across the six rows,
        // so it does not rise row by row within a character.
        Skill.AddSkillData(1000, 15  , 1200 , 3, LanguageDatas.GetMsgList("player7Skill2"), LanguageDatas.GetMsgList("player7SkillDetail2"), new SkillFixingBase.Awakening_Skill(10, 1, 200, 5, SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL));
        Skill.AddSkillData(1000, 15   , 950 , 5, LanguageDatas.GetMsgList("player7Skill3"), LanguageDatas.GetMsgList("player7SkillDetail3"), new SkillFixingBase.Awakening_Skill(10, 1, 10, 1, SkillFixingBase.AWAKENING_SKILL_KIND.STAN));
        Skill.AddSkillData(1000, 25  , 2200 , 5, LanguageDatas.GetMsgList("player7Skill4"), LanguageDatas.GetMsgList("player7SkillDetail4"), new SkillFixingBase.Awakening_Skill(15, 2, 200, 5, SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL));
        Skill.AddSkillData(1000, 20   , 1800 , 3, LanguageDatas.GetMsgList("player7Skill5"), LanguageDatas.GetMsgList("player7SkillDetail5"), new SkillFixingBase.Awakening_Skill(18, 2, 25, 1, SkillFixingBase.AWAKENING_SKILL_KIND.DEF_DOWN));
        Skill.AddSkillData(0, 20   , 5000 , 8, LanguageDatas.GetMsgList("player7Skill6"), LanguageDatas.GetMsgList("player7SkillDetail6"), new SkillFixingBase.Awakening_Skill(25, 3, 300, 10, SkillFixingBase.AWAKENING_SKILL_KIND.CRITICAL),SkillFixingBase.SKILL_TARGET.NONE,true);

        // The last append puts the seventh entry at index 6, so SkillDatas.Count becomes 7, equal
        // to CHARA_MAX.
        SkillDatas.Add(Skill);


    }
    /// <summary>
    /// Returns the most recent instance without creating one, or null if the constructor has never
    /// run.
    /// </summary>
    public static SkillStatusFixingManager getInstance()
    {
        return main;
    }

    public SkillFixingBase getSkillData(CHARA_KIND index)
    {
        // Casts the enum to its integer value and uses it as the list position. For example,
        // CHARA_SAMURAI (4) returns the fifth entry added.
        return SkillDatas[(int)index];
    }

}
