/*
 * Starts and ends one battle at a time for GameManager. StageFirstSetting readies the party, the
 * battle UI, the hit pool, the boss and the enemies for the selected stage, and EndBattle takes
 * them down again. Update ticks the BattleTimer each frame. _isBattle records whether battle
 * objects exist, so a repeated start clears the old hit pool first and a second EndBattle only
 * stops the timer.
 */
using UnityEngine;

/// <summary>
/// 戦闘の始めと終わり。GameManagerが持ち、毎フレームUpdateを呼ぶ。
/// 戦闘の時間(パーティーの体力)はBattleTimer
/// </summary>
public class BattleManager
{
	GameManager _gameManager;
	BattleTimer _battleTimer;
	// 戦闘用のオブジェクト(当たり判定のプールなど)を作ってあるか
	bool _isBattle;

	public int NowStageId { get; set; }

	public BattleManager(GameManager gameManager)
	{
		_gameManager = gameManager;
		_battleTimer = new BattleTimer();
	}

	/// <summary>
	/// Fetch the timer again after each StageFirstSetting, because that call replaces it and
	/// handlers added to the old timer never fire.
	/// </summary>
	public BattleTimer GetBattleTimer()
	{
		return _battleTimer;
	}

	/// <summary>
	/// NowStageIdの戦闘を始める。firstがfalseは同じステージのやり直し
	/// </summary>
	public void StageFirstSetting(bool first)
	{
		// The stage comes from StageDataBaseManager's current selection, not from NowStageId.
		StageDataBase stage = StageDataBaseManager.getInstance().getNowSelStage();
		PlayerManager playerManager = PlayerManager.GetInstance();
		EnemyManager enemyManager = EnemyManager.getInstance();
		BossManager bossManager = BossManager.getInstance();

		// タイマーは戦闘ごとに新しくし、前の戦闘の終了処理を持ち越さない
		_battleTimer = new BattleTimer();
		_gameManager.SetScene(GameManager.GAME_SCENE.BATTLE_SCENE);
		Library.UpdateBattleTimeSpeed();
		// 戦闘中はホームの下のバーを隠し、戦闘用の設定ボタンを出す
		UI_HOME.main.ChangeBattleMode(true);
		// チュートリアル: 強化を終えて最初の戦闘へ
		if (SaveLoad.GetTutorialHelp() == 2)
		{
			SaveLoad.SetTutorialFirstHelp(3);
			UI_HOME.main.UpdateHelp();
		}

		// パーティー(戦闘画面はキャラを覚えるので先に)
		if (first)
		{
			playerManager.playerStatusLoad();
		}
		else
		{
			playerManager.CharacterBattleDataAllInit();
		}
		playerManager.attackTargetInit();
		playerManager.setOrder(PlayerManager.ORDER.GANGAN);
		playerManager.SettingRenderCamera(new RenderCameraManager(playerManager.getCharaCamera()));
		playerManager.PlayerStageInitPoint();
		playerManager.BattleStart();

		UI_Battle uiBattle = UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_BATTLE) as UI_Battle;
		uiBattle.setBattleManager(this);
		uiBattle.updateDataChara();
		uiBattle.ChangeUnderButtonOnOff(true);
		UI_Battle_CharaStatus.main.ScoreInit();

		// 当たり判定のプールは戦闘ごとに作り直す(ゲームオーバーでエフェクトごと消えることがある)
		EffectManager.main.EffectOff();
		// In the first battle no pool exists yet, so HitClear runs only when an earlier
		// StageFirstSetting built one.
		if (_isBattle)
		{
			HitManager.GetInstance().HitClear();
		}
		HitManager.GetInstance().StartObj(this);
		HitManager.GetInstance().HitFirstSetting();
		_isBattle = true;
		bossManager.StartObj(this);
		bossManager.InitBoss();

		// The stage's enemy and leader lists are set before StartObj, so the enemy manager starts
		// with this stage's data.
		enemyManager.enemyTypes = stage.enemyTypes;
		enemyManager.enemyPars = stage.enemyPars;
		enemyManager.leaderTypes = stage.leaderTypes;
		enemyManager.leaderPars = stage.leaderPars;
		enemyManager.StartObj(this);

		// Only BOSS and RAID stages get boss data; on other stages the boss stays as InitBoss left
		// it.
		if (stage.rank == StageDataBase.STAGE_RANK.BOSS || stage.rank == StageDataBase.STAGE_RANK.RAID)
		{
			bossManager.setBossData(stage.bossType, _gameManager.stageDataSaveLoad.GetNowStageLevelToStageTypeVal());
		}

		// パーティーの体力のバー(先頭のキャラの名前とアイコン)
		foreach (CharaBase chara in playerManager.getPlayers())
		{
			// The bar is set by the first non-null character only, showing that character's name
			// and icon against the whole party's timer.
			if (chara != null)
			{
				uiBattle.SettingMaxLife(_battleTimer.GetMaxTimer(), chara.skillFixingStatus.player_name, chara.skillFixingStatus.charaIcon, true);
				uiBattle.UpdateLifePoint(_battleTimer.GetTimer(), true);
				break;
			}
		}
	}

	/// <summary>
	/// ホームに戻る前に戦闘で作ったものを片付ける
	/// </summary>
	public void EndBattle()
	{
		_battleTimer.StopTimerMove();
		// The timer stops even when no battle was set up, and this guard makes a second call
		// return right after stopping it.
		if (!_isBattle)
		{
			return;
		}
		_isBattle = false;
		PlayerManager.GetInstance().BattleEnd();
		PlayerManager.GetInstance().attackTargetInit();
		PlayerManager.GetInstance().DisplayCharacter(false);
		EnemyManager.getInstance().EnemyClear();
		BossManager.getInstance().InitBoss();
		HitManager.GetInstance().HitClear();
		EffectManager.main.EffectOff();
		UI_Battle.main.ChangeUnderButtonOnOff(false);
		UIManager.getInstance().UI_Close(UIEnum.UI_TYPE.UI_BATTLE);
		UI_HOME.main.ChangeBattleMode(false);
		// Sets the time scale back to 1, so the home screen runs at normal speed whatever speed
		// the battle used.
		Library.timeScaleChange(1f);
	}

	public void Update()
	{
		_battleTimer.Update();
	}
}
