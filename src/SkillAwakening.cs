/// <summary>
/// 覚醒スキル(状態異常)が付いた時の文字
/// </summary>
public class SkillAwakening : SkillSerihu
{
}
