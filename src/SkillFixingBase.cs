/*
 * Stores one character's name, icon, detail text and an ordered list of skill records, each with
 * power, hit area, cooldown, auto-choice weight, target mode, special flag and an awakening skill.
 * skillInit must run before AddSkillData, because the list is only created there. The getters then
 * read records by index, in the order they were added.
 */
using System.Collections.Generic;

/// <summary>
/// 一キャラ分のスキルの固定値。SkillStatusFixingManagerがキャラごとに作る
/// </summary>
public class SkillFixingBase
{
    /// <summary>
    /// 覚醒スキルの種類。AWAKENING_SKILL_NAMEの並びと同じ
    /// </summary>
    public enum AWAKENING_SKILL_KIND
    {
        NONE = 0,
        STAN = 1,
        CRITICAL = 2,
        ATK_DOWN = 3,
        DEF_DOWN = 4,
        SLIP = 5,
    }

    /// <summary>
    /// スキルの狙い。NONEは敵を狙わず戦場全体、TARGETは狙った敵
    /// </summary>
    public enum SKILL_TARGET
    {
        NONE,
        TARGET,
    }

    /// <summary>
    /// 覚醒スキル。覚醒Lv1で基本の確率と効果値、以降Lvごとに上がる
    /// </summary>
    public class Awakening_Skill
    {
        public AWAKENING_SKILL_KIND kind;
        int _basePer;
        int _perUp;
        int _baseVal;
        int _valUp;

        public Awakening_Skill(int basePer, int perUp, int baseVal, int valUp, AWAKENING_SKILL_KIND kind)
        {
            _basePer = basePer;
            _perUp = perUp;
            _baseVal = baseVal;
            _valUp = valUp;
            this.kind = kind;
        }

        //発動確率(%)
        public int GetPer(int awakeningLevel)
        {
            // Level 1 gives the base value and each level above it adds one step. For example,
            // basePer 10 and perUp 5 at level 3 give 10 + 5 * 2 = 20, and level 0 would subtract
            // one step.
            return _basePer + _perUp * (awakeningLevel - 1);
        }

        //効果値
        public int GetVal(int awakeningLevel)
        {
            // Same rule as GetPer: baseVal 100 and valUp 20 at level 4 give 100 + 20 * 3 = 160.
            return _baseVal + _valUp * (awakeningLevel - 1);
        }
    }

    public class SkillData
    {
        public string Name;
        public string skill_details;
        public int skillPower;
        public int skill_Area;      // 一回で当たる敵の数
        public Awakening_Skill skill_Awakening;
        public int autoPar;         // 自動で選ばれる確率(MAX_PAR中)
        public float fixingDelay;   // クールタイム
        public SKILL_TARGET target;
        public bool special;        // 必殺技
    }

    public string player_name;
    public string charaIcon;
    public string detail;

    List<SkillData> _skillDatas;

    public void skillInit()
    {
        _skillDatas = new List<SkillData>();
    }

    /// <summary>
    /// The int cooldown is widened into the float fixingDelay, target defaults to TARGET and
    /// special to false, and each call appends a new index rather than replacing one.
    /// </summary>
    public void AddSkillData(int autoPar, int fixingDelay, int power, int area, string name, string detail, Awakening_Skill awakening, SKILL_TARGET target = SKILL_TARGET.TARGET, bool special = false)
    {
        SkillData data = new SkillData();
        data.autoPar = autoPar;
        data.fixingDelay = fixingDelay;
        data.skillPower = power;
        data.skill_Area = area;
        data.Name = name;
        data.skill_details = detail;
        data.skill_Awakening = awakening;
        data.target = target;
        data.special = special;
        _skillDatas.Add(data);
    }

    public SkillData GetSkillData(int index)
    {
        // Indexes follow AddSkillData order, and an index outside 0 to getSkillNum() - 1 throws
        // from the List indexer.
        return _skillDatas[index];
    }

    public string getSkillName(int index)
    {
        return _skillDatas[index].Name;
    }

    public string getSkillDetail(int index)
    {
        return _skillDatas[index].skill_details;
    }

    public int getSkillPower(int index)
    {
        return _skillDatas[index].skillPower;
    }

    public float getSkillFixingDelay(int index)
    {
        return _skillDatas[index].fixingDelay;
    }

    public int getSkillNum()
    {
        return _skillDatas.Count;
    }

    public bool getSpecial(int index)
    {
        return _skillDatas[index].special;
    }
}
