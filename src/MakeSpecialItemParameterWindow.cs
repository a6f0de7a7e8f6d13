/*
 * Builds the rich-text summary of stat bonuses that special items give, either as absolute totals
 * shown in a scrolling OK dialog or as the change since a saved snapshot. Each stat (power, life,
 * added damage, slip, experience) gets a party-wide headline when its total is positive, followed
 * by one line per character for the part above that total, and then any recorded skill events.
 * MemoryBeforeItemData must run first to take the snapshot that IsDifferenceSpecialItem and
 * MakeDifferenceItemPowerUpMsg compare against. AddSkillData appends to that snapshot. The static
 * snapshot and the cached message manager are shared by every caller.
 */
using System.Collections.Generic;
public class MakeSpecialItemParameterWindow
{
    /// <summary>
    /// Number of characters covered by every per-character array and loop in this class.
    /// </summary>
    const int charaMax = 7;

    /// <summary>
    /// Picks the label and the unit suffix that CreateAllMemberParameterMsg uses for a
    /// per-character line.
    /// </summary>
    public enum Parameter
    {
        Power,
        Life,
        AddDamage,
        Slip,
        Exp,
    }
	/// <summary>
	/// パラメーター表示Winodowを生成し表示する
	/// </summary>
	public static DialogBase MakeSpecialItemParameter()
	{
        // Shows the current absolute bonuses, not differences, with the title taken from the
        // "SpecialItemUI2" message.
        SpecialItemDataBase _specialItemDataBase = GameManager.getInstance().specialItemDataBase;
        // The added-damage values are copied from the database array into a float array of length
        // charaMax, because the text builder takes float arrays for every stat.
        var AddDamages = new float[charaMax];
        for (int i = 0; i < AddDamages.Length; i++)
        {
            AddDamages[i] = _specialItemDataBase.GetAddDamage()[i];
        }
        return MakeSpecialItemParameter(GetMsgMaster().GetMsgList("SpecialItemUI2"), 
            _specialItemDataBase.GetAllAddPower(), 
            _specialItemDataBase.GetAllAddHP(),
            _specialItemDataBase.GetAllAddDamage(),
            _specialItemDataBase.GetAllSlip(),
            _specialItemDataBase.GetAllExpUp(),
            true,
            _specialItemDataBase.GetAddPower(),
            _specialItemDataBase.GetAddHp(),
            AddDamages,
            _specialItemDataBase.GetSlips(),
            _specialItemDataBase.GetExps()
            );
	}
    private static DialogBase MakeSpecialItemParameter(string title,float allPower,float allLife,long allAddDamage,float allSlip,float allExp,bool offMsg, float[] AddPowers, float[] AddHPs, float[] AddDamages, float[] Slips, float[] Exps)
	{
        string text = MakePowerUpText(allPower, allLife, allAddDamage, allSlip, allExp, offMsg, AddPowers, AddHPs, AddDamages, Slips, Exps);
        DialogBase dialogBase = DialogManager.GetInstance().createDialog(null, title, text, DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.M);
        // Scrolling is enabled because the text holds up to one line per character for each stat,
        // plus skill lines.
        dialogBase.OnScroll();
        return dialogBase;
    }
    /// <summary>
    /// Sections are appended in a fixed order: power, life, added damage, slip, experience, then
    /// skills. Headlines use the NGUI color tag [0909ff] and are closed with [-]. Power and life
    /// are shown with two decimals. Added damage is shown as a range from 0. Slip and experience
    /// use the default float formatting. A total of zero or less suppresses only the headline. The
    /// per-character lines for that stat are still built.
    /// </summary>
    public static string MakePowerUpText(float allPower, float allLife, long allAddDamage, float allSlip, float allExp, bool offMsg = false, float[] AddPowers = null, float[] AddHPs = null, float[] AddDamages = null, float[] AddSlips = null, float[] AddExps = null)
    {
        string text = string.Empty;
        SpecialItemDataBase _specialItemDataBase = GameManager.getInstance().specialItemDataBase;
        if (allPower > 0f)
        {
            text += "[0909ff]" + GetMsgMaster().GetMsgList("SpecialItemUI3") + allPower.ToString("F2") + "%[-]\n";
        }

        // Each per-character line shows that character's value minus the party-wide total, so only
        // the share above the common bonus is listed.
        text += CreateAllMemberParameterMsg(Parameter.Power, AddPowers, allPower);
        if (allLife > 0f)
        {
            text += "[0909ff]" + GetMsgMaster().GetMsgList("SpecialItemUI4") + allLife.ToString("F2") + "[-]\n";
        }

        text += CreateAllMemberParameterMsg(Parameter.Life, AddHPs, allLife);
        if (allAddDamage > 0)
        {
            text += "[0909ff]" + GetMsgMaster().GetMsgList("SpecialItemUI5") + " 0〜" + allAddDamage + "[-]\n";
        }

        text += CreateAllMemberParameterMsg(Parameter.AddDamage, AddDamages, allAddDamage);
        if (allSlip > 0)
        {
            text += "[0909ff]" + GetMsgMaster().GetMsgList("SpecialItemUI6") + " " + allSlip + "%[-]\n";
        }

        text += CreateAllMemberParameterMsg(Parameter.Slip, AddSlips, allSlip);
        if (allExp > 0)
        {
            text += "[0909ff]" + GetMsgMaster().GetMsgList("SpecialItemUI7") + " " + allExp + "%[-]\n";
        }

        text += CreateAllMemberParameterMsg(Parameter.Exp, AddExps, allExp);

        // Returns an empty string when no snapshot has been taken.
        text += MakeSkillMsg();
        return text;
    }

    /// <summary>
    /// Snapshot of the bonuses taken by MemoryBeforeItemData. It stays null until the first
    /// snapshot, and each new snapshot replaces it.
    /// </summary>
    static MemoryDatas _memoryData;
    public static void MemoryBeforeItemData()
    {
        SpecialItemDataBase _specialItemDataBase = GameManager.getInstance().specialItemDataBase;
        _memoryData = new MemoryDatas();
        _memoryData.MemoryAllPower = _specialItemDataBase.GetAllAddPower();
        _memoryData.MemoryAllHP = _specialItemDataBase.GetAllAddHP();
        _memoryData.MemoryAllAddDamage = _specialItemDataBase.GetAllAddDamage();
        _memoryData.MemoryAllSlip = _specialItemDataBase.GetAllSlip();
        _memoryData.MemoryAllExp = _specialItemDataBase.GetAllExpUp();
        for (int i = 0; i < charaMax; i++)
        {
            _memoryData.MemoryPower[i] = _specialItemDataBase.GetAddPower(i);
            _memoryData.MemoryHP[i] = _specialItemDataBase.GetAddHp(i);
            _memoryData.MemoryAddDamage[i] = _specialItemDataBase.GetAddDamage(i);
            _memoryData.MemorySlip[i] = _specialItemDataBase.GetSlip(i);
            _memoryData.MemoryExp[i] = _specialItemDataBase.GetExp(i);
        }
        // The skill list starts empty with each snapshot, so only skill events added after this
        // call are reported.
        _memoryData.skillDatas = new List<MemoryDatas.SkillDatas>();
    }

    /// <summary>
    /// 特殊アイテム、スキルに変化があったかどうか
    /// </summary>
    public static bool IsDifferenceSpecialItem()
    {
        // Requires a prior MemoryBeforeItemData call, because _memoryData is read without a null
        // check. Returns true on the first difference it finds in the totals, then in each
        // per-character array, or when any skill event was recorded. It returns false only when
        // everything matches.
        SpecialItemDataBase _specialItemDataBase = GameManager.getInstance().specialItemDataBase;
        if (_specialItemDataBase.GetAllAddPower() != _memoryData.MemoryAllPower) return true;
        if (_specialItemDataBase.GetAllAddHP() != _memoryData.MemoryAllHP) return true;
        if (_specialItemDataBase.GetAllAddDamage() != _memoryData.MemoryAllAddDamage) return true;
        if (_specialItemDataBase.GetAllSlip() != _memoryData.MemoryAllSlip) return true;
        if (_specialItemDataBase.GetAllExpUp() != _memoryData.MemoryAllExp) return true;
        for (int i = 0; i < _specialItemDataBase.GetAddPower().Length; i++)
        {
            if (_specialItemDataBase.GetAddPower()[i] != _memoryData.MemoryPower[i]) return true;
        }
        for (int i = 0; i < _specialItemDataBase.GetAddHp().Length; i++)
        {
            if (_specialItemDataBase.GetAddHp()[i] != _memoryData.MemoryHP[i]) return true;
        }
        for (int i = 0; i < _specialItemDataBase.GetAddDamage().Length; i++)
        {
            if (_specialItemDataBase.GetAddDamage()[i] != _memoryData.MemoryAddDamage[i]) return true;
        }
        for (int i = 0; i < _specialItemDataBase.GetSlips().Length; i++)
        {
            if (_specialItemDataBase.GetSlips()[i] != _memoryData.MemorySlip[i]) return true;
        }
        for (int i = 0; i < _specialItemDataBase.GetExps().Length; i++)
        {
            if (_specialItemDataBase.GetExps()[i] != _memoryData.MemoryExp[i]) return true;
        }
        if (_memoryData.skillDatas.Count >= 1)
        {
            return true;
        }
        return false;
    }
    public static void AddSkillData(SkillStatusFixingManager.CHARA_KIND charaKind,int skillIndex , bool isAwakening, bool isLearning)
    {
        // Skill events that arrive before any snapshot exists are dropped.
        if (_memoryData == null) return;
        var skillData = new MemoryDatas.SkillDatas(charaKind, skillIndex, isAwakening, isLearning);
        _memoryData.skillDatas.Add(skillData);
    }

    /// <summary>
    /// Holds the values at snapshot time. The per-character arrays are allocated at charaMax length
    /// when the snapshot object is created.
    /// </summary>
    public class MemoryDatas
    {
        public float MemoryAllPower;
        public float MemoryAllHP;
        public long MemoryAllAddDamage;
        public float MemoryAllSlip;
        public float MemoryAllExp;
        public float[] MemoryPower = new float[charaMax];
        public float[] MemoryHP = new float[charaMax];
        public long[] MemoryAddDamage = new long[charaMax];
        public float[] MemorySlip = new float[charaMax];
        public float[] MemoryExp = new float[charaMax];
        public List<SkillDatas> skillDatas;

        public class SkillDatas
        {
            public SkillStatusFixingManager.CHARA_KIND SkillUpCharaKind;
            public int SkillIndex;
            public bool IsSkillAwakening;
            public bool IsLearning;
            public SkillDatas(SkillStatusFixingManager.CHARA_KIND kind, int index, bool awakening, bool learning)
            {
                SkillUpCharaKind = kind;
                SkillIndex = index;
                IsSkillAwakening = awakening;
                IsLearning = learning;
            }
        }
    }

    /// <summary>
    /// 特殊アイテム＋変化での能力UPテキスト作成
    /// </summary>
    public static string MakeDifferenceItemPowerUpMsg()
    {
        // Every value is the current value minus the snapshot value. For example, a character's
        // power goes from 15 to 18 (a change of 3) while the total goes from 10 to 11 (a change of
        // 1). CreateAllMemberParameterMsg then shows that character with 2.00. A stat whose total
        // change is zero or less gets no headline.
        SpecialItemDataBase _specialItemDataBase = GameManager.getInstance().specialItemDataBase;
        var AddPowers = new float[charaMax];
        for (int i = 0; i < AddPowers.Length; i++)
        {
            AddPowers[i] = _specialItemDataBase.GetAddPower(i) - _memoryData.MemoryPower[i];
        }
        var AddHPs = new float[charaMax];
        for (int i = 0; i < AddHPs.Length; i++)
        {
            AddHPs[i] = _specialItemDataBase.GetAddHp(i) - _memoryData.MemoryHP[i];
        }
        var AddDamages = new float[charaMax];
        for (int i = 0; i < AddDamages.Length; i++)
        {
            AddDamages[i] = _specialItemDataBase.GetAddDamage(i) - _memoryData.MemoryAddDamage[i];
        }
        var Slips = new float[charaMax];
        for (int i = 0; i < Slips.Length; i++)
        {
            Slips[i] = _specialItemDataBase.GetSlip(i) - _memoryData.MemorySlip[i];
        }
        var Exps = new float[charaMax];
        for (int i = 0; i < Exps.Length; i++)
        {
            Exps[i] = _specialItemDataBase.GetExp(i) - _memoryData.MemoryExp[i];
        }

        return MakePowerUpText(_specialItemDataBase.GetAllAddPower() - _memoryData.MemoryAllPower,
            _specialItemDataBase.GetAllAddHP() - _memoryData.MemoryAllHP,
            _specialItemDataBase.GetAllAddDamage() - _memoryData.MemoryAllAddDamage,
            _specialItemDataBase.GetAllSlip() - _memoryData.MemoryAllSlip,
            _specialItemDataBase.GetAllExpUp() - _memoryData.MemoryAllExp,
            false,
            AddPowers,
            AddHPs,
            AddDamages,
            Slips,
            Exps);
    }
    /// <summary>
    /// Returns the character's name preceded by an open color tag: [0909ff] when the index is in
    /// one of the first three party slots, and [000000] otherwise. The caller adds the closing [-].
    /// </summary>
    static string MakeCharacterNameMsg(int kind)
    {
        string text = string.Empty;
        bool PartyCheck = false;
        // Only the first three party slots are checked.
        for (int i = 0; i < 3; i++)
        {

            if (SaveLoad.Get_Party_List(i) == kind)
            {
                PartyCheck = true;
                break;
            }
        }
        if (PartyCheck)
        {
            text += "[0909ff]";
        }
        else
        {
            text += "[000000]";
        }

        SkillStatusFixingManager SkillMaster = SkillStatusFixingManager.getInstance();
        text += SkillMaster.getSkillData((SkillStatusFixingManager.CHARA_KIND)kind).player_name;

        return text;
    }
    /// <summary>
    /// Walks all charaMax characters and emits a line only when the value minus baseParam exceeds
    /// 0.01. This skips zero, negative and tiny float remainders. Life uses the literal "HP" and
    /// has no unit. Power, slip and experience end in "%". Added damage is shown as "0～" plus the
    /// value rounded to a whole number. For example, a power value of 12.5 with a base of 10 gives
    /// "2.50%".
    /// </summary>
    static string CreateAllMemberParameterMsg(Parameter param, float[] valList, float baseParam)
    {
        SpecialItemDataBase _specialItemDataBase = GameManager.getInstance().specialItemDataBase;
        string text = string.Empty;
        MsgDataManager msgDataManager = GameManager.getInstance().GetMsgDataManager();
        for (int i = 0; i < charaMax; i++)
        {
            string name = MakeCharacterNameMsg(i);
            // valList must hold at least charaMax entries.
            float val = valList[i] - baseParam;
            string paramName = string.Empty;
            string add = string.Empty;
            switch (param)
            {
                case Parameter.Power:
                    paramName = msgDataManager.GetMsgList("attackPower");
                    add = "%";
                    break;
                case Parameter.Life:
                    paramName = "HP";
                    break;
                case Parameter.AddDamage:
                    paramName = msgDataManager.GetMsgList("addDamage");
                    break;
                case Parameter.Slip:
                    paramName = msgDataManager.GetMsgList("slipDamage");
                    add = "%";
                    break;
                case Parameter.Exp:
                    paramName = msgDataManager.GetMsgList("expUp");
                    add = "%";
                    break;
            }
            if (val > 0.01f)
            {
                var valString = val.ToString("F2");
                if(param == Parameter.AddDamage) { valString = "0～" + val.ToString("F0"); }
                text += name + msgDataManager.GetMsgList("SpecialItemUI8") + paramName + msgDataManager.GetMsgList("SpecialItemUI9") + " " + valString + add + "[-]\n";
            }
        }
        return text;
    }
    static string MakeSkillMsg()
    {
        string text = string.Empty;
        if (_memoryData == null) return string.Empty;

        MsgDataManager msgDataManager = GameManager.getInstance().GetMsgDataManager();
        foreach (var item in _memoryData.skillDatas)
        {
            // The skill name comes from the character's skill table at the recorded index.
            SkillFixingBase.SkillData skillData = SkillStatusFixingManager.getInstance().getSkillData(item.SkillUpCharaKind).GetSkillData(item.SkillIndex);
            string name = MakeCharacterNameMsg((int)item.SkillUpCharaKind);
            string skillName = skillData.Name;
            // Awakening takes precedence over learning. An entry with neither flag produces no
            // text.
            if (item.IsSkillAwakening)
            {
                // The awakening level is read from save data when the message is built, not when
                // the event was recorded.
                int SkillLv = SaveLoad.GetSkillAwakening((int)item.SkillUpCharaKind, item.SkillIndex);
                text += name + msgDataManager.GetMsgList("SpecialItemUI8") + skillName + msgDataManager.GetMsgList("SpecialItemUI12") + SkillLv + msgDataManager.GetMsgList("SpecialItemUI13");
            }
            else if(item.IsLearning)
            {
                text += name + msgDataManager.GetMsgList("SpecialItemUI10") + skillName + msgDataManager.GetMsgList("SpecialItemUI11");
            }
        }

        return text;
    }

    private static MsgDataManager _msgDataManager;
    /// <summary>
    /// Looks up the message manager on the first call and reuses the cached instance afterwards.
    /// </summary>
    private static MsgDataManager GetMsgMaster()
    {
        if (_msgDataManager == null)
        {
            _msgDataManager = GameManager.getInstance().GetMsgDataManager();
        }
        return _msgDataManager;
    }
}
