/*
 * Exposes the long-valued slots of one SaveSystemData (gold, skill books, crystals, a movie timer,
 * a ranking-present timer, play time and total score), reading and updating its saveDataValLong
 * array at indexes from SaveLoad.SAVE_LONG_KIND. Every change writes straight into the held data
 * object, so whoever saves that object persists the changes. Play time is measured from a start
 * moment taken at construction and moved forward each time AddPlayTime runs.
 */
using UnityEngine;

public class SaveLoadMaterial
{
	private SaveSystemData MySystemData;
	/// <summary>
	/// 敗北でステージ(8-[1~3])をリセットするか。
	/// </summary>
	public const int STAGE_RESET_CRISTAL = 1;
	/// <summary>
	/// Start of the current play-time interval; AddPlayTime adds the seconds elapsed since it and
	/// then resets it, so each stretch of time is counted once.
	/// </summary>
	private long _gameStartTime;

	public SaveLoadMaterial(SaveSystemData data)
	{
		MySystemData = data;
		_gameStartTime = SaveLoad.getNowTime();
	}

	public long getGold()
	{
		return MySystemData.saveDataValLong [(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_GOLD];
	}

	public string GetShowGold()
	{
		// Gold is read through SaveLoad.MaterialData rather than this instance, and ItemManager's
		// AllMoney is subtracted, so the text can be negative if AllMoney exceeds the stored gold.
		return (SaveLoad.MaterialData.getGold() - ItemManager.getInstance().AllMoney).ToString();
	}

	public long addGold( long point)
	{
		MySystemData.saveDataValLong [(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_GOLD] += point;
		return MySystemData.saveDataValLong [(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_GOLD];
	}

	public long delGold( long point)
	{
		MySystemData.saveDataValLong [(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_GOLD] -= point;
		// Clamps at zero, so spending more than the balance leaves 0: 50 minus 80 gives 0.
		if( MySystemData.saveDataValLong[(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_GOLD] <= 0)
		{
			MySystemData.saveDataValLong [(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_GOLD] = 0;
		}
		return MySystemData.saveDataValLong [(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_GOLD];
	}

	public long CalculationAddGold( long gold, int division = 1000, bool debugLog = false)
	{
		// Example: gold 1000 with a money-up of 20 gives 1200, then 5 cleared stages and division
		// 1000 add 1200*5/1000 = 6, giving 1206; both steps truncate.
		gold += (int)(gold * GameManager.getInstance().specialItemDataBase.GetMoneyUp() / 100f);
		int stage = GameManager.getInstance().stageDataSaveLoad.GetClearStageNum();
		gold += gold * stage / division;
		return gold;
	}

	public long GetSkillBook( int type)
	{
		// type is an offset from KIND_LONG_SKILL_BOCK1, so the skill book slots sit next to each
		// other.
		return MySystemData.saveDataValLong [(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_SKILL_BOCK1 + type];
	}

	public bool IsHaveSkillBook()
	{
		// Checks offsets 0 through 4 and returns true if any one of them holds at least one book.
		for ( int i = 0; i < 5; ++i)
		{
			if (MySystemData.saveDataValLong [(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_SKILL_BOCK1 + i] >= 1) 
			{
				return true;
			}
		}
		return false;
	}

	public void AddSkillBook( int type, long point)
	{
		MySystemData.saveDataValLong [(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_SKILL_BOCK1 + type] += point;
	}

	public long GetCristal()
	{
		return MySystemData.saveDataValLong [(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_CRISTAL];
	}

	public string GetShowCristal()
	{
		return (GetCristal() - ItemManager.getInstance().AllCristal).ToString();
	}

	public long AddCristal( long point)
	{
		MySystemData.saveDataValLong [(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_CRISTAL] += point;
		return MySystemData.saveDataValLong [(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_CRISTAL];
	}

	public void SetMovieShowTime()
	{
		System.DateTime aNow = System.DateTime.Now;
		MySystemData.saveDataValLong [(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_MOVIE_SHOW_TIMER] = aNow.Ticks;
	}

	public bool IsMovieShow()
	{
		// True once at least 40 minutes have passed since the moment stored by SetMovieShowTime.
		var dt = SaveLoad.GetTimeSpan ( MySystemData.saveDataValLong [(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_MOVIE_SHOW_TIMER]);
		if (dt.TotalMinutes >= 40)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// ゲームプレイ時間加算
	/// </summary>
	public void AddPlayTime()
	{
		// The elapsed time is cut to whole seconds before it is added.
		MySystemData.saveDataValLong [(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_PLAY_TIME] += (long)SaveLoad.GetTimeSpan(_gameStartTime).TotalSeconds;
		_gameStartTime = SaveLoad.getNowTime ();
	}

	public long GetPlayTime()
	{
		return MySystemData.saveDataValLong [(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_PLAY_TIME];
	}

	/// <summary>
	/// ゲーム内獲得ポイント
	/// </summary>
	/// <param name="score">Score.</param>
	public void AddScore(long score)
	{
		MySystemData.saveDataValLong [(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_ALL_SCORE] += score;
	}

	public long GetScore()
	{
		return MySystemData.saveDataValLong [(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_ALL_SCORE];
	}

	public bool IsRankingPresent()
	{
		// Checked against the time stored by SettingRankingPresentTimer.
		bool isTimerOver = SaveLoad.IsOneDayCheck ( SaveLoad.SAVE_LONG_KIND.KIND_LONG_RANKING_PRESENT_GET_TIMER );

		if (isTimerOver) 
		{
			return true;
		} 
		else 
		{
			return false;
		}
	}

	public void SettingRankingPresentTimer()
	{
		System.DateTime aNow = System.DateTime.Now;
		MySystemData.saveDataValLong [(int)SaveLoad.SAVE_LONG_KIND.KIND_LONG_RANKING_PRESENT_GET_TIMER] = aNow.Ticks;
	}
}
