/// <summary>
/// ボスのセリフ
/// </summary>
public class BossSerihu : SkillSerihu
{
}
