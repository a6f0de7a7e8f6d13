/*
 * Keeps the game's whole save state in one SaveSystemData object, stored in PlayerPrefs under
 * "SSD_MUSOU" through ASerialize, and derives combat numbers from it. InitializeAuto must run
 * first: it loads the stored data or builds defaults, then wraps that same instance in the gacha,
 * material and ranking helpers. The static methods and those helpers all read and change that
 * shared object. Nothing reaches storage until SaveSystem or SaveAll writes it back. Most values
 * sit in two arrays indexed by SAVE_KIND and SAVE_LONG_KIND, and timers there hold DateTime ticks,
 * with 0 meaning not set.
 */
using UnityEngine;
using System;

public static class SaveLoad
{
    public const string FileName = "samuraiMusou";
    public const string TagPrefix = "samuraiMusou?tag=";
    /// <summary>パーティの人数</summary>
    public const int PARTY_CHAR = 3;
    /// <summary>キャラIDの最大 (0から含む)</summary>
    public const int PARTY_CHAR_MAX = 6;
    /// <summary>
    /// The single shared save object. It is null until InitializeAuto or _InitializeSaveData runs,
    /// so every other member here depends on one of them having run. Each helper keeps the
    /// reference it was built with, so after this is replaced the helpers only follow it once
    /// InitializeAuto rebuilds them.
    /// </summary>
    public static SaveSystemData MySystemData;
    public static SaveLoadRecode MySaveLoadRecode = new SaveLoadRecode();
    /// <summary>
    /// Set once the first load or default build succeeds, so later InitializeAuto calls keep the
    /// in-memory data rather than reloading it over unsaved changes.
    /// </summary>
    static bool Initialized = false;

    /// <summary>
    /// Assigned only by InitializeAuto. SaveAll calls into it, so SaveAll fails before
    /// initialization.
    /// </summary>
    public static SaveLoadMaterial MaterialData
    {
        get;
        private set;
    }

    public static SaveLoadGacha GachaData
    {
        get;
        private set;
    }

    public static SaveLoad_Ranking RankingData
    {
        get;
        private set;
    }

    /// <summary>
    ///  データセーブインスタンスを初期化  
    /// </summary>
    public static void InitializeAuto()
    {
        //最初
        Library.LogNumber("InitializeAuto", 3);
        // Only the first call loads. Later calls skip straight to rebuilding the three helpers
        // over whatever MySystemData currently holds.
        if (SaveLoad.Initialized == false)
        {
            if (SaveLoad.HasSaveData() == true)
            {
                try
                {
                    // A missing key never reaches this line, because HasSaveData is checked first.
                    // Any exception thrown while deserializing falls to the catch.
                    MySystemData = ASerialize.Load<SaveSystemData>("SSD_MUSOU");
                }
                catch (Exception e)
                {
                    // A stored save that can't be read is logged and kept under its own key before
                    // fresh data replaces it, so the next save does not destroy it.
                    Debug.LogError("InitializeAuto load error " + e.Message);
                    PlayerPrefs.SetString("SSD_MUSOU_BACKUP", PlayerPrefs.GetString("SSD_MUSOU"));
                    _InitializeSaveData();
                }
            }
            else
            {
                _InitializeSaveData();
            }

            // Set on both paths, including after a load failure was replaced by defaults.
            SaveLoad.Initialized = true;
        }
        // These are rebuilt on every call, so they always wrap the instance that was just loaded
        // or created, never a stale one.
        SaveLoad.GachaData = new SaveLoadGacha(SaveLoad.MySystemData);
        SaveLoad.MaterialData = new SaveLoadMaterial(SaveLoad.MySystemData);
        SaveLoad.RankingData = new SaveLoad_Ranking(SaveLoad.MySystemData);
        Library.LogNumber("InitializeAutoEnd", 3);
    }

    /// <summary>
    /// データがあるか？         
    /// </summary>
    public static bool HasSaveData()
    {
        return PlayerPrefs.HasKey("SSD_MUSOU");
    }

    /// <summary>
    /// Stamps the current NOW_VERSION before writing, so data loaded from an older version is
    /// written back carrying the new version number.
    /// </summary>
    static void _SaveSystemData()
    {
        if (SaveLoad.MySystemData.varsion != SaveSystemData.NOW_VERSION)
        {
        }
        SaveLoad.MySystemData.varsion = SaveSystemData.NOW_VERSION;
        ASerialize.Save("SSD_MUSOU", SaveLoad.MySystemData);
    }

    /// <summary> 
    /// システムデータをセーブ  
    /// </summary>
    public static void SaveSystem()
    {
        SaveLoad._SaveSystemData();
    }

    /// <summary>
    ///  プレイ時間が変わって時刻が変わったときに呼ぶ   
    /// [注]１０秒以上への間隔で呼ぶこと 
    /// </summary>
    public static void SaveAll()
    {
        //プレイ継続中の時間再設定        
        SaveLoad.MaterialData.AddPlayTime();
        // Play time is updated before the write so that the stored copy includes it.
        Library.LogNumber("SaveAll", 3);
        SaveSystem();
        Library.LogNumber("SaveAllEnd", 3);
    }
   

    /// <summary>
    /// Indexes saveDataValLong. The timer entries hold DateTime.Now ticks written by
    /// NowTimeSetting, and a value of 0 is treated as already due by CheckResetTime and
    /// IsOneDayCheck.
    /// </summary>
    public enum SAVE_LONG_KIND
    {
        KIND_LONG_PLAY_TIME = 0, //全プレイ時間
        KIND_LONG_ALL_SCORE = 1, //全スコア
        KIND_LONG_TIME_TICK_SHARE = 2,
        KIND_LONG_GOLD = 3, //ゴールド数
        KIND_LONG_SKILL_BOCK1 = 4, //スキルブロック数
        KIND_LONG_SKILL_BOCK2 = 5, //スキルブロック数
        KIND_LONG_SKILL_BOCK3 = 6, //スキルブロック数
        KIND_LONG_SKILL_BOCK4 = 7, //スキルブロック数
        KIND_LONG_SKILL_BOCK5 = 8, //スキルブロック数
        KIND_LONG_CRISTAL = 9,//クリスタル
        KIND_LONG_POTION_TICK = 10, //ポッション取得タイマー
        KIND_LONG_CHURCH_TIMER = 11, //教会タイマー
        KIND_LONG_GACHA_TIMER = 12, //ガチャタイマー
        KIND_LONG_ORB_TIMER = 13, //オーブ用タイマー
        KIND_LONG_RANDOM_TIMER = 14, //ランダムタイマー
        KIND_LONG_LOGIN_BONUS = 15, //ログインボーナスのタイマー
        KIND_LONG_STAGE_RESET = 16, //戦闘のりくリセット
        KIND_LONG_MOVIE_SHOW_TIMER = 17, //動画表示タイマー 
        KIND_LONG_RANKING_MAXUSER = 18, //ランキングユーザー MAX
        KIND_LONG_RANKING_PRESENT_GET_TIMER = 19,
    }


    /// <summary>
    /// 得たスコアをセーブデータに入れる
    /// </summary>
    public enum SAVE_KIND
    {        
        /// <summary>
        /// Indexes saveDataVal. The numbers are neither contiguous nor in order (57 sits between 26
        /// and 30), and each must stay below the length of that array.
        /// </summary>
        KIND_PLAY_HOUR = 1, //継続プレイ（時間）
        KIND_PLAY_MINUTE = 2, //継続プレイ（分）        
        KIND_ID = 3, //ユーザーＩＤ        
        KIND_RANKING = 4, //ランキング情報※リリース前のみ        
        KIND_SAVER_VAR = 9, //プレイを続けているセーブデータバージョン         
        KIND_SAVE_SPEED = 10, //スピードモード        
        KIND_SAVE_AUTO = 11,//オート        
        KIND_SETTING_LANGUAGE = 12, //選択中の言語
        KIND_BGM = 22, //ＢＧＭ
        KIND_SE = 23,//ＳＥ
        KIND_FIRST_LOAD_OK = 26,
        KIND_FIRST_LANGAGE = 57, //言語が変更されたか?
        KIND_ENEMY_BASE_LEVEL = 30,//エネミーステージレベル
        KIND_STAGE_SELECT_ID = 31,//ステージID
        KIND_STORY_PROGRESS = 32,//戦闘シーンを読んでるか？
        KIND_TUTORIAL = 33,//チュートリアルヘルプが出ているか？
        KIND_LOSE = 34,//負けた回数
        KIND_FREE_GACHA_NUM = 37,//ガチャ無料回数
        KIND_FREE_RESET = 38,// ガチャ無料回数リセットタイマー
        KIND_STAGE_CLEAR = 39,//ステージクリア番号
        KIND_RANKING_PRESENT = 40,//ランキング報酬をゲット?
        KIND_NOTIFICATION_GACHA = 41,//通知ガチャ        
        KIND_NOTIFICATION_SHUFFLE = 42,//通知シャッフル
        KIND_TUTORIAL_SLIME = 43,//チュートリアルヘルプが出ているか？

        KIND_KAKIN_CRISTAL_NUM = 44,//課金クリスタル数                
        KIND_BOSS_KILL = 45,//倒したボス数         
        KIND_CRISTAL_GACHA_NUM = 46,// クリスタルガチャ回数
        KIND_CRISTAL_GACHA_ALL_NUM = 47,// クリスタルガチャ回数合計

        /// <summary>
        /// 初回特典
        /// </summary>
        KIND_FIRST_BONUS_1 = 50,
        KIND_FIRST_BONUS_2 = 51,
        KIND_FIRST_BONUS_3 = 52,
        KIND_FIRST_BONUS_4 = 53,

        /// <summary>
        /// 現在のレジェンドキャラのレベル
        /// </summary>
        KIND_CHARA_POWERUP = 55,

        KIND_QUEST_SHUFFLE = 56,
    }
    public enum SaveDataType
    {
        System,
    }



    /// <summary>
    /// The CLEAR_BIT values are distinct powers of two, so they can be combined and tested as bit
    /// flags in one int.
    /// </summary>
    public const int PROGRESS_FIRST = 1;
    public const int PROGRESS_MUZU = 2;
    public const int CLEAR_BIT_NORMAL = 1;
    public const int CLEAR_BIT_HARD = 2;
    public const int CLEAR_BIT_VERY_HARD = 4;


    /// <summary>
    /// スキル用
    /// </summary>
    public const int SKILL_EVO_NO = 0;
    public const int SKILL_NEW = 1;
    public const int SKILL_EVO = 2;


    /// <summary>
    /// Replaces MySystemData with a fresh default object but does not save it. It runs on first
    /// start and when stored data can't be read. Stage arrays get 300 slots, and character tables
    /// get 30 rows by 25 skill columns.
    /// </summary>
    static public void _InitializeSaveData()
    {
        Library.LogNumber("_InitializeSaveData", 3);

        SaveLoad.MySystemData = new SaveSystemData();

        SaveLoad.MySystemData.varsion = SaveSystemData.NOW_VERSION;

        SaveLoad.MySystemData.saveDataVal = new int[SaveSystemData.MAX_SAVE_VAL];
        SaveLoad.MySystemData.saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_ID] = -1; //ユーザーＩＤ

        SaveLoad.MySystemData.msgVal = new string[SaveSystemData.MAX_SAVE_MSG_VAL];
        SaveLoad.MySystemData.name = string.Empty;

        // This array is sized with the same MAX_SAVE_VAL as saveDataVal, so both index arrays have
        // equal length.
        SaveLoad.MySystemData.saveDataValLong = new long[SaveSystemData.MAX_SAVE_VAL];
        // Play time starts at -1, score and gold at 0, and the first skill block at 3.
        SaveLoad.MySystemData.saveDataValLong[(int)SAVE_LONG_KIND.KIND_LONG_PLAY_TIME] = -1;
        SaveLoad.MySystemData.saveDataValLong[(int)SAVE_LONG_KIND.KIND_LONG_ALL_SCORE] = 0;
        SaveLoad.MySystemData.saveDataValLong[(int)SAVE_LONG_KIND.KIND_LONG_GOLD] = 0;
        SaveLoad.MySystemData.saveDataValLong[(int)SAVE_LONG_KIND.KIND_LONG_SKILL_BOCK1] = 3;

        //ランキング関連
        SaveLoad.MySystemData.Ranking_Top_Id = new long[30];
        SaveLoad.MySystemData.Ranking_Top_Name = new string[30];
        SaveLoad.MySystemData.Ranking_Top_Score = new long[30];
        SaveLoad.MySystemData.Ranking_Top_BattlePower = new long[30];
        SaveLoad.MySystemData.Ranking_Top_Party = new string[30];
        SaveLoad.MySystemData.Ranking_Top_Rank = new long[30];

        SaveLoad.MySystemData.Ranking_Around_Id = new long[30];
        SaveLoad.MySystemData.Ranking_Around_Name = new string[30];
        SaveLoad.MySystemData.Ranking_Around_Score = new long[30];
        SaveLoad.MySystemData.Ranking_Around_BattlePower = new long[30];
        SaveLoad.MySystemData.Ranking_Around_Party = new string[30];
        SaveLoad.MySystemData.Ranking_Around_Rank = new long[30];

        // ガチャ無料回数下限を10に書き換え----------------------
        SaveLoad.MySystemData.saveDataVal[(int)SAVE_KIND.KIND_FREE_GACHA_NUM] = 10;
        //------------------------------------------------------
        //音量初期
        SaveLoad.MySystemData.saveDataVal[(int)SAVE_KIND.KIND_BGM] = 100;
        SaveLoad.MySystemData.saveDataVal[(int)SAVE_KIND.KIND_SE] = 50;

        SaveLoad.MySystemData.saveDataVal[(int)SAVE_KIND.KIND_NOTIFICATION_GACHA] = 50;
        SaveLoad.MySystemData.saveDataVal[(int)SAVE_KIND.KIND_NOTIFICATION_SHUFFLE] = 50;

        SaveLoad.MySystemData.saveDataVal[(int)SAVE_KIND.KIND_SE] = 50;
        //通知
        SaveLoad.MySystemData.saveDataVal[(int)SAVE_KIND.KIND_NOTIFICATION_GACHA] = 1;
        //通知
        SaveLoad.MySystemData.saveDataVal[(int)SAVE_KIND.KIND_NOTIFICATION_SHUFFLE] = 1;

        SaveLoad.MySystemData.saveDataVal[(int)SAVE_KIND.KIND_TUTORIAL_SLIME] = 1;

        SaveLoad.MySystemData.saveDataVal[(int)SAVE_KIND.KIND_KAKIN_CRISTAL_NUM] = 0;
        SaveLoad.MySystemData.saveDataVal[(int)SAVE_KIND.KIND_BOSS_KILL] = 0;
        SaveLoad.MySystemData.saveDataVal[(int)SAVE_KIND.KIND_CRISTAL_GACHA_NUM] = 0;
        SaveLoad.MySystemData.saveDataVal[(int)SAVE_KIND.KIND_CRISTAL_GACHA_ALL_NUM] = 0; 


        //ステージ
        SaveLoad.MySystemData.save_stage_level = new int[300];
        SaveLoad.MySystemData.save_stage_levelMemory = new int[300];
        SaveLoad.MySystemData.save_stage_PlayNum = new int[300];
        SaveLoad.MySystemData.saveStageTimer = new long[300];

        // Every stage starts at level 1 in both level arrays. Play counts and stage timers stay at
        // 0.
        for (int i = 0; i < SaveLoad.MySystemData.save_stage_level.Length; i++)
        {
            SaveLoad.MySystemData.save_stage_level[i] = 1;
            SaveLoad.MySystemData.save_stage_levelMemory[i] = 1;
        }

        SaveLoad.MySystemData.save_RaidStage = new System.Collections.Generic.List<int>();
        SaveLoad.MySystemData.save_RandomStage = new System.Collections.Generic.List<int>();

        //キャラ関連
        SaveLoad.MySystemData.player_Levels = new int[30];
        SaveLoad.MySystemData.player_Exps = new long[30];
        SaveLoad.MySystemData.skill_Levels = new int[30, 25];
        SaveLoad.MySystemData.skill_levelsOver = new int[30, 25];
        SaveLoad.MySystemData.skill_levelsOverPar = new int[30, 25];

        // Three slots holding 100, the value IsOkCharaLevelUp, CalculationBattlePoint and the
        // ranking text treat as an empty slot. Loops over PARTY_CHAR read indexes 0 to 2, so the
        // list must keep at least three entries.
        SaveLoad.MySystemData.party_List = new System.Collections.Generic.List<int>();
        SaveLoad.MySystemData.party_List.Add(100);
        SaveLoad.MySystemData.party_List.Add(100);
        SaveLoad.MySystemData.party_List.Add(100);

        // For each chara id 0 to 6, skills 0 and 5 are raised from 0 to 1. A skill at level 0
        // counts as not yet owned in AddSkillAwakeningPar and IsOkCharaLevelUp.
        SaveLoad.add_skill_Levels(0, 0);
        SaveLoad.add_skill_Levels(0, 5);
        SaveLoad.add_skill_Levels(1, 0);
        SaveLoad.add_skill_Levels(1, 5);
        SaveLoad.add_skill_Levels(2, 0);
        SaveLoad.add_skill_Levels(2, 5);


        SaveLoad.add_skill_Levels(3, 0);
        SaveLoad.add_skill_Levels(3, 5);
        SaveLoad.add_skill_Levels(4, 0);
        SaveLoad.add_skill_Levels(4, 5);
        SaveLoad.add_skill_Levels(5, 0);
        SaveLoad.add_skill_Levels(5, 5);

        SaveLoad.add_skill_Levels(6, 0);
        SaveLoad.add_skill_Levels(6, 5);

        SaveLoad.MySystemData.InitSpecialItemList();
    }

    /// <summary>
    /// チュートリアルだけ　最初の一回だけ
    /// </summary>
    public static void SetTutorialFirstHelp(int val)
    {
        // Stores the value, then refreshes the home screen's lower UI only if a home screen
        // currently exists. Elsewhere the value is just stored.
        SaveLoad.MySystemData.saveDataVal[(int)SAVE_KIND.KIND_TUTORIAL] = val;

        if (UI_HOME.main != null)
        {
            UI_HOME.main.underUI.UpdateUnderUI();
        }
    }

    public static int GetTutorialHelp()
    {
        return SaveLoad.MySystemData.saveDataVal[(int)SAVE_KIND.KIND_TUTORIAL];
    }

    public static void AddLose()
    {
        // Counts in memory only. The new value is kept once SaveSystem or SaveAll next runs.
        SaveLoad.MySystemData.saveDataVal[(int)SAVE_KIND.KIND_LOSE]++;
    }

    public static int GetLose()
    {
        return SaveLoad.MySystemData.saveDataVal[(int)SAVE_KIND.KIND_LOSE];
    }

    //=========================================================================================
    //ボスの追加
    //=========================================================================================
    public static System.Collections.Generic.List<int> getRaidStageList()
    {
        // Returns the live list held in the save data, not a copy, so a caller that changes it
        // changes the saved raid list.
        return SaveLoad.MySystemData.save_RaidStage;
    }

    public static void addBossStage(int bossId)
    {
        SaveLoad.MySystemData.save_RaidStage.Add(bossId);
    }

    public static void removeBossStage(int bossId)
    {
        // List.Remove deletes only the first matching id. addBossStage does not block duplicates,
        // so a repeated id can remain after one removal.
        SaveLoad.MySystemData.save_RaidStage.Remove(bossId);
    }

    public static int GetStoryProgress()
    {
        return SaveLoad.MySystemData.saveDataVal[(int)SAVE_KIND.KIND_STORY_PROGRESS];
    }

    public static void AddStoryProgress()
    {
        SaveLoad.MySystemData.saveDataVal[(int)SAVE_KIND.KIND_STORY_PROGRESS]++;
    }

    public static void SetStoryProgress(SaveStoryTool.STORY_PROGRESS story)
    {
        SaveLoad.MySystemData.saveDataVal[(int)SAVE_KIND.KIND_STORY_PROGRESS] = (int)story;
    }
    //==========================================================================================END


    public static int GetSkillBaseLevel(int charaIndex)
    {
        // Skill index 0 is the base level. The level-up checks and GetSkillLevelPower read this
        // column.
        return SaveLoad.MySystemData.skill_Levels[charaIndex, 0];
    }

    /// <summary>
    /// 各レベル
    /// </summary>
    public static int get_skill_Level(int charaIndex, int skillIndex)
    {
        return SaveLoad.MySystemData.skill_Levels[charaIndex, skillIndex];
    }
    public static void set_skill_Levels(int index, int skillIndex, int level)
    {
        SaveLoad.MySystemData.skill_Levels[index, skillIndex] = level;
    }
    /// <summary>
    /// Adds one to the level. _InitializeSaveData uses it to move starting skills from 0 (not
    /// owned) to 1.
    /// </summary>
    public static void add_skill_Levels(int index, int skillIndex)
    {
        SaveLoad.MySystemData.skill_Levels[index, skillIndex]++;
    }

    public static int GetSkillAwakening(int index, int skillIndex)
    {
        return SaveLoad.MySystemData.skill_levelsOver[index, skillIndex];
    }

    public static int CalculationAddSkillAwakeningPoint(int index, int skillIndex)
    {
        // Points shrink as awakening grows. At awakening 0, calc is 50 and the result falls in 50
        // to 99, because the int Random.Range excludes its maximum. At awakening 3, calc is 20 and
        // the result falls in 20 to 39.
        int calc = 100 / (SaveLoad.GetSkillAwakening(index, skillIndex) + 2);
        return calc + UnityEngine.Random.Range(0, calc);
    }

    public static int getSkillLevelUpMoney(int charaIndex, int skillIndex)
    {
        return GetSkillNextMoney(charaIndex, skillIndex);
    }

    public static bool IsOkSkillLevelUp(int charaIndex)
    {
        // Only skill 0 is checked. The result is false when that skill is at or above the cap from
        // GetSkillMaxLevel, or when current gold is below the GetSkillNextMoney cost.
        int level = SaveLoad.get_skill_Level(charaIndex, 0);
        int needMoney = SaveLoad.getSkillLevelUpMoney(charaIndex, 0);
        int maxLevel = SaveLoad.GetSkillMaxLevel(charaIndex, 0);
        if (level >= maxLevel || SaveLoad.MaterialData.getGold() < needMoney) { return false; }

        return true;
    }

    /// <summary>
    /// 回復モード===================ここから
    /// </summary>

    public static bool IsChurchOk()
    {
        return false;
    }



    /// <summary>
    /// Builds a new list on each call, holding the ids 0 to 6, which matches PARTY_CHAR_MAX being
    /// inclusive.
    /// </summary>
    public static System.Collections.Generic.List<int> get_player_Id_List()
    {
        return new System.Collections.Generic.List<int>()
        {
           0,//n剣　 
           1,//n弓
           2,//n魔
           3,//b剣
           4,//b弓
           5,//b魔
           6//leg剣
        };
    }

    /// <summary>
    /// PARTY
    /// </summary>
    /// <param name="index"></param>
    /// <param name="id"></param>

    public static void set_party_List(int index, int id)
    {
        // Overwrites an existing slot. The index must already exist in party_List (0 to 2 after
        // default setup).
        SaveLoad.MySystemData.party_List[index] = id;
    }

    
    public static float GetPlayerAttackPar(SkillStatusFixingManager.CHARA_KIND index)
    {

        float res = SaveLoad.GetPlayerLevelPower(index);
        return res / 100;
    }
    public static float AddSpecialItemAttack(float val, SkillStatusFixingManager.CHARA_KIND index)
    {
        // Returns the special item's extra as a percent of val, for example 260 with a 20 bonus
        // gives 52. CalculationBattlePoint passes a multiplier rather than a damage value.
        return val * GameManager.getInstance().specialItemDataBase.GetAddPower((int)index) / 100;
    }

    public static int GetPlayerLevelPower(SkillStatusFixingManager.CHARA_KIND index)
    {
        // Three attack percent per player level; GetPlayerAttackPar divides by 100, so level 10
        // gives 0.3.
        return SaveLoad.MySystemData.player_Levels[(int)index] * 3;
    }
    //三つに共通しているstatus
    public static float GetPlayerLevelHP(SkillStatusFixingManager.CHARA_KIND kind)
    {
        // HP is 15, plus 0.1 per level, plus 0.5 for each full ten levels. Level 25 gives 15 + 2.5
        // + 1.0 = 18.5.
        float ret = 15.0f;
        int lv = SaveLoad.MySystemData.player_Levels[(int)kind];
        ret += (lv) * 0.1f;
        int lvBase = lv / 10;

        if (lvBase >= 1)
        {
            ret += lvBase * 0.5f;
        }

        return ret;
    }

    public static float GetPlayerHP(SkillStatusFixingManager.CHARA_KIND kind)
    {
        //x0+(정수부분 레벨이/10)X0.5+레벨X0.1	
        float ret = SaveLoad.GetPlayerLevelHP(kind);
        // Flat HP from special items is added on top of the level-based value.
        ret += GameManager.getInstance().specialItemDataBase.GetAddHp((int)kind);
        return ret;
    }

    public static long GetSkillUIDamage(int skillIndex, SkillStatusFixingManager.CHARA_KIND charaKind)
    {
        // Looks up the skill's base power for this character, then applies the same bonuses as
        // GetSkillDamageToBasePower.
        SkillFixingBase skillFixingBase = SkillStatusFixingManager.getInstance().getSkillData(charaKind);

        int basePower = skillFixingBase.getSkillPower(skillIndex);

        return GetSkillDamageToBasePower(basePower, skillIndex, charaKind);
    }

    public static long GetSkillDamageToBasePower(long basePower, int skillIndex, SkillStatusFixingManager.CHARA_KIND charaKind)
    {
        // Example: base 200, skill-0 level 3, awakening 1, player level 10, item bonus 20. Level
        // bonus is 200*2*10/100 = 40, awakening adds 40*1*15/100 = 6, giving 246. Player level
        // adds 60, giving 306. The item adds 61 (truncated from 61.2), giving 367.
        long returnResult = basePower;
        returnResult += GetSkillLevelAddPower(basePower, charaKind, skillIndex);
        // With player level 10, GetPlayerAttackPar gives 0.3, so power 200 gains 60. The cast
        // truncates.
        returnResult += (int)(basePower * GetPlayerAttackPar(charaKind));
        returnResult += (int)AddSpecialItemAttack(returnResult, charaKind);

        return returnResult;
    }

    private static long GetSkillLevelAddPower(long power, SkillStatusFixingManager.CHARA_KIND index, int skillIndex)
    {
        // Awakening scales the level bonus alone, not the base power, so a skill with no level
        // bonus gains nothing from awakening here.
        long SkillTotal = SaveLoad.GetSkillLevelPower(power, index);
        SkillTotal += SaveLoad.GetAwakeningPower(SkillTotal,index,skillIndex);
        
        return SkillTotal;
    }

    public static long GetSkillLevelPower(long power, SkillStatusFixingManager.CHARA_KIND index)
    {
        long SkillTotal = 0;
        // Uses skill 0's level whatever skillIndex is. Level 1 gives no bonus, and each level
        // above 1 adds 10% of power, for example power 200 at level 4 gives 60. Integer division
        // truncates.
        int level = SaveLoad.get_skill_Level((int)index, 0) - 1;
        if (level >= 1)
        {
            SkillTotal += (power * level) * 10 /100;
        }
        return SkillTotal;
    }

    public static long GetAwakeningPower(long power, SkillStatusFixingManager.CHARA_KIND index, int skillIndex)
    {
        long SkillTotal = 0;
        long awakening = SaveLoad.GetSkillAwakening((int)index, skillIndex);
        // Adds 15% per awakening step in integer math, for example power 40 with awakening 2 gives
        // 12.
        SkillTotal = (power * awakening) * 15 / 100;
        return SkillTotal;
    }




    public static int GetSkillNextMoney(int index, int skillIndex)
    {
        //ここで計算
        int level = SaveLoad.MySystemData.skill_Levels[index, skillIndex];
        // Cost is 10 * level² * (skillIndex + 1) * 1000, all in int. Skill 0 at level 2 costs
        // 40000, and at level 3 it costs 90000.
        skillIndex++;
        return (10* level  * level) * skillIndex * 1000;
    }


    public static int AddSkillAwakeningPar(int index, int skillIndex, int skillVal = 100)
    {
        // Adds progress, and at 100 or more removes 100, so at most one step happens per call and
        // the remainder carries over. A skill at level 0 is unlocked (returns 1). Otherwise
        // awakening rises (returns 2). Example: 80 + 50 = 130 leaves 30 and one step. 0 + 250
        // leaves 150.
        SaveLoad.MySystemData.skill_levelsOverPar[index, skillIndex] += skillVal;

        if (SaveLoad.MySystemData.skill_levelsOverPar[index, skillIndex] >= 100)
        {
            SaveLoad.MySystemData.skill_levelsOverPar[index, skillIndex] -= 100;
            if (SaveLoad.get_skill_Level(index, skillIndex) == 0)
            {
                SaveLoad.add_skill_Levels(index, skillIndex);
                return 1;
            }
            else
            {
                SaveLoad.MySystemData.skill_levelsOver[index, skillIndex]++;
                return 2;
            }
        }
        return 0;
    }

    public static int GetSkillAwakeningPar(int index, int skillIndex)
    {
        return SaveLoad.MySystemData.skill_levelsOverPar[index, skillIndex];
    }

    public static int GetSkillMaxLevel(int chara, int skillIndex)
    {
        // The cap rises by one every six player levels. Level 0 gives 3, and level 13 gives 5.
        int lv = SaveLoad.MySystemData.player_Levels[chara] / 6;
        return lv + 3;
    }


    public static bool IsOkCharaLevelUp()
    {
        // Returns true at the first party member whose skill 0 is owned, below its cap and
        // affordable with current gold. The inner loop covers only skill index 0, and empty slots
        // (100) are skipped.
        for (int i = 0; i < SaveLoad.PARTY_CHAR; i += 1)
        {

            int charaId = SaveLoad.Get_Party_List(i);
            if (charaId == 100)
            {
                continue;
            }

            int max = 1;
            for (int j = 0; j < max; j += 1)
            {
                int nextLv = SaveLoad.MySystemData.skill_Levels[charaId, j];
                if (nextLv == 0) continue;

                int maxLv = SaveLoad.GetSkillMaxLevel(charaId, j);
                if (nextLv >= maxLv) continue;

                int needGold = SaveLoad.getSkillLevelUpMoney(charaId, j);
                if (needGold == 0) continue;

                if (SaveLoad.MaterialData.getGold() >= needGold)
                {
                    return true;
                }
            }
        }

        return false;
    }

    public static int Get_Party_List(int index)
    {
        return SaveLoad.MySystemData.party_List[index];
    }
    public static long CalculationBattlePoint()
    {
        // Example for one member at player level 10, no item bonuses, skill-0 level 2, no
        // awakening. atkPow is 1.3, each of the six passes gives 4.55 + 0.91 = 5.46, and the total
        // is 32.76. HP 16.5 times 90% is 14.85, and the product 486.486 truncates to 486.
        long SumBattlePoint = 0;
        for (int i = 0; i < SaveLoad.PARTY_CHAR; i += 1)
        {
            int charaId = SaveLoad.Get_Party_List(i);

            if (charaId == 100)
            {
                continue;
            }


            //計算
            SkillStatusFixingManager.CHARA_KIND kind = (SkillStatusFixingManager.CHARA_KIND)charaId;
            //パワー
            float atkPow = SaveLoad.GetPlayerAttackPar(kind) + 1.0f;
            atkPow += SaveLoad.AddSpecialItemAttack(atkPow, kind);
            float charaSkillPow = 0.0f;
            //skill
            for (int j = 0; j < 6; j += 1)
            {

                // Every pass reads skill 0's level, while awakening below is read for each index j
                // from 0 to 5.
                int level = SaveLoad.MySystemData.skill_Levels[charaId, 0];
                float skillPow = 0.0f;

                if (level >= 1)
                {
                    skillPow = atkPow * 3.5f;
                    skillPow += (skillPow * level) * 10 / 100;
                }
                int skillAwakening = SaveLoad.GetSkillAwakening(charaId, j);
                if (skillAwakening >= 1)
                {
                    skillPow += (skillPow * skillAwakening) * 15 / 100;
                }

                charaSkillPow += skillPow;

            }

            //小番はここに	
            long addBPoint = GameManager.getInstance().specialItemDataBase.GetAddDamage()[charaId];
            // GetSlip is applied per thousand, so 50 adds 5% of the summed skill power.
            float slip = charaSkillPow * GameManager.getInstance().specialItemDataBase.GetSlip(charaId) / 1000;
            charaSkillPow += slip;

            float par = SaveLoad.GetPlayerHP((SkillStatusFixingManager.CHARA_KIND)charaId) * 90 / 100;
            SumBattlePoint += (long)((charaSkillPow * (par) + addBPoint));
        }
        return SumBattlePoint;
    }

    public static string GetUserName()
    {
        return SaveLoad.MySystemData.name;
    }

    public static void SetUserName(string name)
    {
        SaveLoad.MySystemData.name = name;
    }

    /// <summary>
    /// システムれべる
    /// </summary>
    /// <param name="tick"></param>
    /// <returns></returns>
    public static int getelapsedSpanTime(long tick)
    {
        // Whole minutes from the stored tick to local now, truncated toward zero. A tick in the
        // future gives a negative count.
        System.DateTime dt = System.DateTime.Now;

        long DayResult = dt.Ticks - tick;
        TimeSpan TotalResult = new TimeSpan(DayResult); 
        return (int)TotalResult.TotalMinutes;
    }
    public static long getNowTime()
    {
        return System.DateTime.Now.Ticks;
    }
    
    public static System.TimeSpan GetTimeSpan(long tick)
    {
        // Local now minus the stored tick. The span is negative when the tick lies in the future.
        System.DateTime dt1 = System.DateTime.Now;
        System.DateTime dt2 = new System.DateTime(tick);        
        long DayResult = dt1.Ticks - tick;
        return new TimeSpan(DayResult);
    }

    /// <summary>
    /// 特殊が変わるときの時間リセット
    /// </summary>
    /// <returns></returns>
    public static bool IsOK_ResetSpecialShuffle()
    {
        // True when the random timer is unset or at least 30 minutes old. The timer is not reset
        // here, so a caller must call NowTimeSetting after acting on it.
        if (SaveLoad.CheckResetTime((int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_RANDOM_TIMER, 0, 30))
        {
            return true;
        }

        return false;
    }

    public static bool CheckResetTime(int kind, int hourCheck, int MinuteCheck = -1)
    {
        // An unset timer (0) is always due. Whole units are compared after truncation, so 59
        // minutes counts as 0 hours. hourCheck is used only when MinuteCheck is -1.
        long saveDataValLongTick = SaveLoad.MySystemData.saveDataValLong[kind];
        if (saveDataValLongTick == 0)
        {
            return true;
        }

        //分で確認
        TimeSpan t = SaveLoad.GetTimeSpan(saveDataValLongTick);

        if (MinuteCheck != -1)
        {
            int time = (int)t.TotalMinutes;
            if (time >= MinuteCheck)
            {
                return true;
            }
        }
        else
        {
            int time = (int)t.TotalHours;
            if (time >= hourCheck)
            {
                return true;
            }
        }

        return false;
    }

    public static void NowTimeSetting(int kind)
    {
        System.DateTime dt = System.DateTime.Now;
        // Stores local DateTime ticks, which every timer check here reads back by subtracting from
        // DateTime.Now.
        SaveLoad.MySystemData.saveDataValLong[kind] = dt.Ticks;
    }


    /// <summary>
    /// タイムをチェック
    /// </summary>
    public static bool IsOneDayCheck(SaveLoad.SAVE_LONG_KIND timeKind)
    {
        // True when the timer is unset, when the stored local calendar date differs from today, or
        // when a full day has passed. A timer stamped at 23:59 is therefore due again one minute
        // later.
        long tick = SaveLoad.MySystemData.saveDataValLong[(int)timeKind];
        if (tick == 0)
        {
            return true;
        }
        else
        {
            DateTime startDt = new DateTime(tick);
            DateTime endDt = System.DateTime.Now;

            // End日付 と Start日付 が異なる場合
            if (startDt.Date != endDt.Date)
            {
                return true;
            }

            if (SaveLoad.getRestTimeSpan((int)timeKind).Days >= 1)
            {
                return true;
            }
        }

        return false;
    }

    public static System.TimeSpan getRestTimeSpan(int kind)
    {

        System.DateTime dt = System.DateTime.Now;

        long DayResult = dt.Ticks - SaveLoad.MySystemData.saveDataValLong[kind];
        return new TimeSpan(DayResult);
    }
}



/// <summary>
/// Stores two ranking tables (top and around) as six parallel arrays inside the shared save data.
/// The setters replace all six arrays from a list, and the getters rebuild row objects from them.
/// The getters size their result by the Id array, so the six arrays must stay the same length.
/// </summary>
public class SaveLoad_Ranking
{
    SaveSystemData MySystemData;

    public SaveLoad_Ranking(SaveSystemData data)
    {
        this.MySystemData = data;
    }

    public class RankingData
    {
        public RankingData()
        {

        }

        public long Id { get; set; }
        public string Name { get; set; }
        public long Score { get; set; }
        public long BattlePower { get; set; }
        public string Party { get; set; }
        public long Rank { get; set; }
    }

    public void SetTopRanking(System.Collections.Generic.List<RankingData> ranking)
    {
        int count = ranking.Count;
        // All six arrays are reallocated to the list's size. An empty list leaves zero-length
        // arrays, and a null list throws at Count.
        MySystemData.Ranking_Top_Id = new long[count];
        MySystemData.Ranking_Top_Name = new string[count];
        MySystemData.Ranking_Top_Score = new long[count];
        MySystemData.Ranking_Top_BattlePower = new long[count];
        MySystemData.Ranking_Top_Party = new string[count];
        MySystemData.Ranking_Top_Rank = new long[count];

        for (int i = 0; i < count; i++)
        {
            MySystemData.Ranking_Top_Id[i] = ranking[i].Id;
            MySystemData.Ranking_Top_Name[i] = ranking[i].Name;
            MySystemData.Ranking_Top_Score[i] = ranking[i].Score;
            MySystemData.Ranking_Top_BattlePower[i] = ranking[i].BattlePower;
            MySystemData.Ranking_Top_Party[i] = ranking[i].Party;
            MySystemData.Ranking_Top_Rank[i] = ranking[i].Rank;
        }
    }

    public RankingData[] GetTopRanking()
    {
        // New row objects are built on each call, so editing the returned rows does not change the
        // saved arrays.
        RankingData[] result = new RankingData[MySystemData.Ranking_Top_Id.Length];

        for (int i = 0; i < result.Length; i++)
        {
            result[i] = new RankingData();
            result[i].Id = MySystemData.Ranking_Top_Id[i];
            result[i].Name = MySystemData.Ranking_Top_Name[i];
            result[i].Score = MySystemData.Ranking_Top_Score[i];
            result[i].BattlePower = MySystemData.Ranking_Top_BattlePower[i];
            result[i].Party = MySystemData.Ranking_Top_Party[i];
            result[i].Rank = MySystemData.Ranking_Top_Rank[i];
        }

        return result;
    }


    /// <summary>
    /// ランキング
    /// </summary>
    /// <param name="ranking"></param>
    /// <returns></returns>

    public void SetAroundRanking(System.Collections.Generic.List<RankingData> ranking)
    {
        int count = ranking.Count;
        // Same layout as SetTopRanking: the around table is fully replaced, not merged, on each
        // call.
        MySystemData.Ranking_Around_Id = new long[count];
        MySystemData.Ranking_Around_Name = new string[count];
        MySystemData.Ranking_Around_Score = new long[count];
        MySystemData.Ranking_Around_BattlePower = new long[count];
        MySystemData.Ranking_Around_Party = new string[count];
        MySystemData.Ranking_Around_Rank = new long[count];

        for (int i = 0; i < count; i++)
        {
            MySystemData.Ranking_Around_Id[i] = ranking[i].Id;
            MySystemData.Ranking_Around_Name[i] = ranking[i].Name;
            MySystemData.Ranking_Around_Score[i] = ranking[i].Score;
            MySystemData.Ranking_Around_BattlePower[i] = ranking[i].BattlePower;
            MySystemData.Ranking_Around_Party[i] = ranking[i].Party;
            MySystemData.Ranking_Around_Rank[i] = ranking[i].Rank;
        }
    }

    public RankingData[] GetAroundRanking()
    {
        // Built the same way as GetTopRanking, from the around arrays.
        RankingData[] result = new RankingData[MySystemData.Ranking_Around_Id.Length];
        for (int i = 0; i < result.Length; i++)
        {
            result[i] = new RankingData();
            result[i].Id = MySystemData.Ranking_Around_Id[i];
            result[i].Name = MySystemData.Ranking_Around_Name[i];
            result[i].Score = MySystemData.Ranking_Around_Score[i];
            result[i].BattlePower = MySystemData.Ranking_Around_BattlePower[i];
            result[i].Party = MySystemData.Ranking_Around_Party[i];
            result[i].Rank = MySystemData.Ranking_Around_Rank[i];
        }

        return result;
    }

    #region ヘルパー関数

    /// <summary>
    /// パーティーの編成文字列を作成
    /// </summary>
    /// <returns></returns>
    public string MakeRankingPartyText()
    {
        // Ids are joined with no separator. The default party gives "100100100", and [0, 3, 100]
        // gives "03100".
        string result = string.Empty;
        foreach (int CharacterIndex in MySystemData.party_List)
        {
            result += CharacterIndex.ToString();
        }

        return result;
    }

    /// <summary>
    /// ランキング用のパーティ文字列をパーティID編成に変更します
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public static System.Collections.Generic.List<int> ConvertRankingPartyTextToIdList(string text)
    {


        System.Collections.Generic.List<int> result = new System.Collections.Generic.List<int>();
        int index = 0;

        // Reads exactly PARTY_CHAR slots. For "03100" it reads 0, then 3, then sees "100" and
        // reads three digits. For the text "0", the first slot is 0, and the later Substring calls
        // throw, so those slots become 100.
        for (int i = 0; i < SaveLoad.PARTY_CHAR; i++)
        {
            try
            {
                // MakeRankingPartyText joins ids with no separator: a chara id is one digit, the
                // empty-slot marker 100 is three.
                int length = text.Substring(index).StartsWith("100") ? 3 : 1;
                result.Add(int.Parse(text.Substring(index, length)));
                index += length;
            }
            catch
            {
                // A slot that can't be read shows as empty.
                Debug.LogError("ConvertRankingPartyTextToIdList Error i " + i + "text " + text);
                result.Add(100);
            }

        }

        return result;
    }

    #endregion

}

/// <summary>
/// Manages free gacha tickets in the shared save data. The count is capped at 10 and refilled at
/// one ticket per full hour counted on KIND_LONG_GACHA_TIMER.
/// </summary>
public class SaveLoadGacha
{
    SaveSystemData MySystemData;

    public SaveLoadGacha(SaveSystemData data)
    {
        this.MySystemData = data;
    }

    public void UpdateFreeGachaNUM()
    {

        // Each pass adds one ticket if an hour has passed, then moves the timer forward by exactly
        // one hour, so any partial hour is kept. With the count at 7 and the timer 3.5 hours old,
        // three passes reach 10 and leave the timer 0.5 hours old. An unset timer is due on every
        // pass.
        for (int i = 0; i < 10; i++)//追いガチャチケットかくにん用
        {
            if (MySystemData.saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_FREE_GACHA_NUM] >= 10)
            {
                break;
            }

            if (SaveLoad.CheckResetTime((int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_GACHA_TIMER, 1, -1))
            {
                MySystemData.saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_FREE_GACHA_NUM]++;
                MySystemData.saveDataValLong[(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_GACHA_TIMER] += TimeSpan.TicksPerHour;
            }
            else
            {
                break;
            }

        }

    }

    public int GetFreeGachaNum()
    {
        return MySystemData.saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_FREE_GACHA_NUM];
    }

    public bool IsFreeGachaOk()
    {
        if (MySystemData.saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_FREE_GACHA_NUM] >= 1)
        {
            return true;
        }

        return false;
    }

    public bool IsMaxFreeGachaOk()
    {
        if (MySystemData.saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_FREE_GACHA_NUM] >= 10)
        {
            return true;
        }

        return false;
    }

    public void ResetFreeGachaNum()
    {
        // While the count is at 10, UpdateFreeGachaNUM stops before touching the timer, so it may
        // be hours old. Restarting it here stops a full refill right after spending. A lower count
        // keeps its running timer. The final SaveAll requires MaterialData to be set.
        if (MySystemData.saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_FREE_GACHA_NUM] == 10)
        {
            SaveLoad.NowTimeSetting((int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_GACHA_TIMER);
        }

        MySystemData.saveDataVal[(int)SaveLoad.SAVE_KIND.KIND_FREE_GACHA_NUM] = 0;
        UpdateFreeGachaNUM();
        SaveLoad.SaveAll();
    }
}

/// <summary>
/// Holds a data reference, but IsGetBonus reads SaveLoad's static data, not this field.
/// </summary>
public class SaveLoadLogInBonus
{
    SaveSystemData MySystemData;
    public SaveLoadLogInBonus(SaveSystemData data)
    {
        this.MySystemData = data;
    }

    public bool IsGetBonus()
    {
        // Only reports whether a bonus is due. The login bonus timer is not updated here.
        return SaveLoad.IsOneDayCheck(SaveLoad.SAVE_LONG_KIND.KIND_LONG_LOGIN_BONUS);
    }

}
