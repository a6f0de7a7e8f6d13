/*
 * Holds the values used when an attack's extra effect is computed: an awakening skill kind with
 * its value and chance, set together by SetAwakeningData, and a special flag that SetIsSpecial can
 * only switch on.
 */
using UnityEngine;

/// <summary>
/// 攻撃した時の計算処理で使うデータ。
/// </summary>
public class AddHitDataBase
{
    public AddHitDataBase()
    {
    }

    /// <summary>
    /// 目覚めのスキル効果
    /// </summary>
    public SkillFixingBase.AWAKENING_SKILL_KIND awakeningKind { get; private set; }

    /// <summary>
    /// 目覚めのスキル値
    /// </summary>
    public float val { get; private set; }
    /// <summary>
    /// 目覚めのスキル確率
    /// </summary>
    public float per { get; private set; }

    public bool IsSpecial { get; private set; }

    public void SetAwakeningData(SkillFixingBase.AWAKENING_SKILL_KIND kind, int awakeningVal, int awakeningPer)
    {
        awakeningKind = kind;
        val = awakeningVal;
        per = awakeningPer;
    }

    public void SetIsSpecial()
    {
        IsSpecial = true;
    }


}
