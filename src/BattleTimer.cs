/*
 * Counts the party's remaining life down in seconds once started, takes enemy damage through
 * AddTimer, and passes every change to UI_Battle's life bar.
 */
using UnityEngine;

/// <summary>
/// 戦闘の残り時間。パーティーの体力でもあり、敵の攻撃で減る。
/// StartTimerMoveから毎秒減り、0になったらOnTimeEndを一度だけ呼ぶ
/// </summary>
public class BattleTimer
{
	float _timer;
	float _maxTimer;
	bool _isStart;
	bool _isEnd;

	public event System.Action OnTimeEnd;

	public float GetTimer()
	{
		return _timer;
	}

	public float GetMaxTimer()
	{
		return _maxTimer;
	}

	/// <summary>
	/// 最大値(パーティーの体力)に戻す
	/// </summary>
	public void SetTimer()
	{
		_maxTimer = GameManager.getInstance().specialItemDataBase.GetPlayerHp();
		_timer = _maxTimer;
		_isEnd = false;
		UI_Battle.main.UpdateLifePoint(_timer, true);
	}

	public void StartTimerMove()
	{
		_isStart = true;
	}

	public void StopTimerMove()
	{
		_isStart = false;
	}

	public bool IsStartTimer()
	{
		return _isStart;
	}

	/// <summary>
	/// 敵の攻撃はマイナスで来る。最大値は超えない
	/// </summary>
	public void AddTimer(float add)
	{
		_timer += add;
		// Only the maximum is clamped here; a negative result is set to 0 in CheckTimeEnd. With 20
		// left, AddTimer(-30) gives -10, then 0, and fires OnTimeEnd.
		if (_timer >= _maxTimer)
		{
			_timer = _maxTimer;
		}
		CheckTimeEnd();
	}

	/// <summary>
	/// BattleManagerから毎フレーム
	/// </summary>
	public void Update()
	{
		if (!_isStart || GameManager.getInstance().isGameStop())
		{
			return;
		}
		_timer -= Time.deltaTime;
		CheckTimeEnd();
	}

	void CheckTimeEnd()
	{
		if (_timer <= 0)
		{
			_timer = 0;
		}
		UI_Battle.main.UpdateLifePoint(_timer, true);
		if (_timer <= 0 && !_isEnd)
		{
			// _isEnd stays set until SetTimer, so later hits at 0 do not raise OnTimeEnd again.
			_isEnd = true;
			_isStart = false;
			if (OnTimeEnd != null)
			{
				OnTimeEnd();
			}
		}
	}
}
