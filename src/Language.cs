/// <summary>
/// 言語設定の値 (MsgDataManager.LANGUAGE_TYPE の列)
/// </summary>
public static class Language {
	public const int JAPAN = 0;
	public const int CHINA_S = 2;
}
