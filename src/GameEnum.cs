/// <summary>
/// ゲーム全体で使う列挙
/// </summary>
public static class GameEnum {
	public enum SOUND_TYPE_BGM {
		stageSelect,
		boss,
		dragon,
	}

	/// <summary>
	/// チュートリアルヘルプの段階 (SaveLoad.GetTutorialHelp の値)
	/// </summary>
	public enum Help_STEP {
		CAMP1 = 0,
		CAMP2 = 1,
		ISEKAI = 2,
		BATTLE_SKILL_UI = 3,
		SHOP = 8,
		BATTLE_SKILL = 9,
	}
}
