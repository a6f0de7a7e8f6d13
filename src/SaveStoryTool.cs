using UnityEngine;

public class SaveStoryTool
{

	//ストーリー系の進捗管理
	public enum STORY_PROGRESS
	{
		/// <summary>
		/// Numbered from 1 in order, so inserting a member shifts every later value.
		/// </summary>
		OPENING_END = 1,
		FIRST_PARTY_SETTING,//1回目のパーティー設定
		PARTY_SETTING_NEXT,//2回目のパーティー
		SLIME_KING_END_CHECK,//スライム・キング撃破時と同時に反応
		GOLEM_END_CHECK,//ドロス撃破時と同時に反応
		KUZIRA_END_CHECK,//クジラ撃破時と同時に反応
		MUKURO_END_CHECK,//トム・ムクロ撃破時と同時に反応
		MAOU_END_CHECK,//魔王撃破時と同時に反応
		DRAGON_END_CHECK,//ドラゴン撃破時と同時に反応
		ALL_BOSS_END,//最後のボス撃破時と同時に反応
	}
}
