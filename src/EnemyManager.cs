/*
 * Singleton that owns a pool of enemies for a battle. StartObj clears any old pool, reads the
 * selected stage to set the kill target, timer and stage type, then starts a coroutine. That
 * coroutine creates 50 objects, slot 0 being a separate leader and the other 49 forming the
 * regular pool, and then calls createEnemy about every 0.6 seconds. createEnemy reactivates
 * inactive slots with a weighted random type; on normal stages it spawns the leader as the stage
 * boss once the live plus new count reaches the remaining target. The targeting helpers pick from
 * active, living, non-hidden enemies, or from the boss manager's list in the boss scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// エネミーの管理クラス
/// </summary>
public class EnemyManager : BattleObj
{
	//モンスターの管理
	public static EnemyManager main;
	[SerializeField]
	private EnemyMove enemyOriginal;   //クローン用モンスター
	[SerializeField]
	private EnemyLeader enemyLeaderOriginal;   //クローン用モンスター
	[SerializeField]
	private GameObject EnemyTargetArrow;
	[SerializeField]
	private EnemyWeapon EnemyWeaponOriginal;   //敵の攻撃用one

	/// <summary>
	/// 生成するエネミーの数 
	/// </summary>
	public const int MAX_ENEMY = 50;
	/// <summary>
	/// ボスのID
	/// </summary>
	public const int BOSS_ID = 500;
	private EnemyManager_Count enemyManager_Count;

	[System.NonSerialized]
	public List<EnemyStatus.ENEMY_TYPE> enemyTypes;
	[System.NonSerialized]
	public List<float> enemyPars;
	[System.NonSerialized]
	public List<EnemyStatus.ENEMY_TYPE> leaderTypes;
	[System.NonSerialized]
	public List<float> leaderPars;
	public EnemyWeaponManager GetEnemyWeaponManager { get; private set; }
	private EnemyMove leaderObj;
	private List<EnemyMove> _enemys;   //モンスター
	private bool NormalBossCreate;
	public bool NormalBossCreateEnd;
	private bool NotCreateFlag;         //生成を停止する


	/// <summary>
	/// Kills still needed. DecreaseEnemyCount lowers it with no floor.
	/// </summary>
	private int _enemyCount;//ステージ終了まで倒した数

	//最大数
	private int enemycountMax;

	private int deadCreateCount;

	private float StageCounterTime;

	private bool isFirstBossBattle;//初回のボス戦か
	private int firstBossBattleDeadEnemy;//初期ボス用の倒した数
	public const int Base_EnemyLife = 120;

	/// <summary>
	/// ゲームのステージタイプ
	/// </summary>
	public ENEMY_STAGE_TYPE stageType;

	private float CreateTimer;

	[SerializeField] private GameObject _weaponTarget;

	/// <summary>
	/// EnemyTargetArrow用ターゲット
	/// </summary>
	private EnemyMove NearBestEnemyData;

	/// <summary>
	/// How many pool slots createEnemy considers. It is set to a third of the target and clamped to
	/// between 1 and the pool size.
	/// </summary>
	private int EnemyNum = 10;  //敵の生成カウント

	private EnemyManagerData _enemyManagerData;//エネミーマネージャの情報

	public enum ENEMY_STAGE_TYPE //ゲームのステージタイプ
	{
		NORMAL,
		BOSS,
		DRAGON,
	}

	void Start()
	{
		// getInstance returns null until Start has run.
		main = this;
	}
	/// <summary>
	/// The helpers are created once and then reused. The weapon manager must exist before
	/// EnemyClear, which calls into it.
	/// </summary>
	public override void StartObj(BattleManager mgr)
	{
		if (_enemyManagerData == null)
		{
			_enemyManagerData = new EnemyManagerData();
		}
		if (GetEnemyWeaponManager == null)
		{
			GetEnemyWeaponManager = new EnemyWeaponManager(this, EnemyWeaponOriginal);
		}

		if (enemyManager_Count == null)
		{
			enemyManager_Count = new EnemyManager_Count(this);
		}
		base.StartObj(mgr);
		// EnemyClear stops all coroutines and replaces the stop flags, so every restart begins
		// from a fresh pool and cleared flags.
		EnemyClear();
		InitEnemyStageData();

		StartCoroutine(ReadyCreateEnemy());
	}


	/// <summary>
	/// Spawning waits 0.01 s per object, so the pool fills over at least half a second and _enemys
	/// is partly filled until then.
	/// </summary>
	IEnumerator ReadyCreateEnemy()
	{
		_enemys = new List<EnemyMove>();
		for (int i = 0; i < MAX_ENEMY; i++)
		{
			bool leader = false;
			if (i == 0) { leader = true; }
			EnemyMove ene;
			if (leader)
			{
				ene = Instantiate(enemyLeaderOriginal);
			}
			else
			{
				ene = Instantiate(enemyOriginal);
			}
			ene.transform.parent = transform;
			ene.setErase();
			ene.setId(i);
			ene.SetEnemyManager(this);

			if (leader)
			{
				leaderObj = ene;
				ene.gameObject.name = "EnemyLeader" + i;
			}
			else
			{
				_enemys.Add(ene);
				ene.gameObject.name = "Enemy" + i;
			}
			yield return new WaitForSeconds(0.01f);
		}

		//エネミーウエポンマネージャーの初期化をするぞい
		GetEnemyWeaponManager.InitEnemyWeaponList();

		StopCoroutine(UpdateCreateEnemy());
		StartCoroutine(UpdateCreateEnemy());
	}

	//ステージ開始時に作業する命令
	IEnumerator UpdateCreateEnemy()
	{
		while (true)
		{
			// While the game is stopped, the loop skips the 0.6 s wait and checks again every
			// frame.
			yield return null;
			//ゲームが止まってたら作業しない
			if (GameManager.getInstance().isGameStop()) { continue; }
			createEnemy();


			// The spawn loop runs roughly every 0.6 seconds, and each death can also trigger a
			// spawn through DelCreateTimer.
			yield return new WaitForSeconds(0.6f);
		}
	}

	public void EnemyCountInit()
	{
		//ステージで倒すべきモンスター数を入れる
		_enemyCount = enemycountMax;
		// A target of 60 gives EnemyNum 20.
		EnemyNum = (_enemyCount / 3);
		NormalBossCreate = false;
		NormalBossCreateEnd = false;
		enemyManager_Count.countStartFirst = false;
		battleManager.GetBattleTimer().SetTimer();
		SettingNormalStageTimer();

		//Enemyを倒した時につかう
		enemyManager_Count.StartEnemyCount(_enemyCount);
	}

	public void InitEnemyStageData()
	{
		StageDataBase nowStage = StageDataBaseManager.getInstance().getNowSelStage();
		//倒す数
		enemycountMax = nowStage.enemyNum;
		EnemyCountInit();
		// RAID and BOSS ranks use the boss flow, and NORMAL and RANDOM use the normal flow. Any
		// other rank keeps the previous stageType.
		switch (nowStage.rank)
		{
			case StageDataBase.STAGE_RANK.NORMAL:
				stageType = ENEMY_STAGE_TYPE.NORMAL;
				break;

			case StageDataBase.STAGE_RANK.RAID:
				stageType = ENEMY_STAGE_TYPE.BOSS;
				break;
			case StageDataBase.STAGE_RANK.BOSS:
				stageType = ENEMY_STAGE_TYPE.BOSS;
				break;
			case StageDataBase.STAGE_RANK.RANDOM:
				stageType = ENEMY_STAGE_TYPE.NORMAL;
				break;
		}

		battleManager.GetBattleTimer().StopTimerMove();
		if (stageType == ENEMY_STAGE_TYPE.NORMAL)
		{
			SettingNormalStageTimer();
			// normalTimeOver removes itself once it fires.
			battleManager.GetBattleTimer().OnTimeEnd += normalTimeOver;
		}
		else if (stageType == ENEMY_STAGE_TYPE.BOSS)
		{

			//CounterTimerの演算始動
			isFirstBossBattle = true;
			firstBossBattleDeadEnemy = 0;

			//ボスのメッセージを開く
			UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_BOSS_MSG);
		}

	}

	/// <summary>
	/// ライフポイントを減らす
	/// </summary>
	public void DecreaseEnemyCount(int decrease)
	{
		_enemyCount -= decrease;

		// The life bar shows the remaining kill count.
		UI_Battle.main.UpdateLifePoint(_enemyCount, false, true);
		UI_Battle.main.SetTimeDamageDisplay(false);
	}

	private void normalTimeOver()
	{
		battleManager.GetBattleTimer().StopTimerMove();

		//ゲームオバー！
		GameManager.getInstance().SetScene(GameManager.GAME_SCENE.GAMEOVER_SCENE);
		GameManager.getInstance().NormalGameOver();

		battleManager.GetBattleTimer().OnTimeEnd -= normalTimeOver;
	}

	public static EnemyManager getInstance()
	{
		return main;
	}


	public void createEnemy()
	{
		// Resets the number of deaths needed before DelCreateTimer spawns again.
		deadCreateCount = 3;
		// Reset before the early returns, so even a blocked call makes the next spawn wait for
		// three more deaths. With EnemyNum 20, the exclusive int range yields 2, 3 or 4.
		int startcreateNum = Random.Range(2, EnemyNum / 4);

		//エネミーの生成を止める
		if (_enemyManagerData.IsEnemyCreateStop) { return; }

		if (stageType == ENEMY_STAGE_TYPE.NORMAL)
		{
			//ボス作成終了していたらリターン
			if (NormalBossCreateEnd) { return; }

			//プレイヤーの倒す数が規定値以下になったらボス湧き
			int liveCount = 0;
			// Counts the live enemies among the slots in use to judge how many remain against the
			// target; EnemyNum is clamped to the pool only below, so the pool bounds the loop too.
			for (int i = 0; i < EnemyNum && i < _enemys.Count; i++)
			{
				if (_enemys[i].getDead()) { continue; }

				liveCount++;
			}

			// When nothing is alive, it spawns half the slots instead, so 20 gives 10.
			if (liveCount == 0)
			{
				startcreateNum = EnemyNum / 2;
			}

			//ボスモンスターを生成しない設定
			if (!_enemyManagerData.IsNotCreateBoss && (liveCount + startcreateNum) >= _enemyCount)
			{
				startcreateNum /= 2;

				if (!NormalBossCreateEnd)
				{
					NormalBossCreate = true;
				}
			}

		}

		else if (stageType == ENEMY_STAGE_TYPE.BOSS)
		{
			// Boss stages add 20, but spawns are still limited by the free slots among the first
			// EnemyNum.
			startcreateNum += 20;
		}

		if (NotCreateFlag) { return; }

		if (EnemyNum >= MAX_ENEMY)
		{
			EnemyNum = MAX_ENEMY;
		}

		if (EnemyNum <= 1)
		{
			EnemyNum = 1;
		}
		if (EnemyNum >= _enemys.Count)
		{
			EnemyNum = _enemys.Count;
		}
		for (int i = 0; i < EnemyNum; i++)
		{
			// A pending boss keeps the loop going even after the count runs out, until it reaches
			// an inactive slot.
			if (startcreateNum <= 0 && !NormalBossCreate) { break; }
			//削除されている敵なら出現させる。
			if (!_enemys[i].gameObject.activeSelf)
			{
				startcreateNum -= 1;

				//どの敵を生成するか。
				int typeIndex = -1;


				// Weighted pick: with weights [1, 3] the total is 4, and a draw of 2.5 passes the
				// running sum 1 and stops at 4, which is index 1.
				float parTotal = 0;
				//どの状態で参照するかを設定
				List<EnemyStatus.ENEMY_TYPE> types = enemyTypes;
				List<float> pars = enemyPars;
				if (NormalBossCreate)
				{
					types = leaderTypes;
					pars = leaderPars;
				}

				for (int t = 0; t < types.Count; t++)
				{
					parTotal += pars[t];
				}

				float rand = Library.getRandomFloat(0, parTotal);
				float parSum = 0;
				for (int t = 0; t < types.Count; t++)
				{
					parSum += pars[t];
					if (rand <= parSum)
					{
						typeIndex = t;
						break;
					}
				}

				// The boss is built in leaderObj, not in slot i. That slot stays inactive but
				// still uses up one spawn, and the two flags ensure the boss appears only once per
				// stage.
				if (NormalBossCreate)
				{
					NormalBossCreate = false;
					NormalBossCreateEnd = true;
					//ステージボス 
					//最初にタイプ設定してから作らないとバグるわ
					leaderObj.CreateData(types[typeIndex], 12, 1.5f, EnemyStatus.ENEMY_CONDITION.NORMAL_BOSS);

					var Msg = GameManager.getInstance().GetMsgDataManager();

					// Switches the life bar from the kill count to the boss's HP.
					UI_Battle.main.SettingMaxLife(leaderObj.Status.maxHp, leaderObj.Status.name + "(" + Msg.GetMsgList("StageSelectKind4") + ")", "ene_slime_g1", false);
					UI_Battle.main.UpdateLifePoint(leaderObj.Status.maxHp, false, false);
				}
				else
				{
					if (stageType == ENEMY_STAGE_TYPE.BOSS)
					{
						_enemys[i].CreateData(types[typeIndex], 0.7f, 1, EnemyStatus.ENEMY_CONDITION.NORMAL);
					}
					else
					{
						_enemys[i].CreateData(types[typeIndex], 1, 1, EnemyStatus.ENEMY_CONDITION.NORMAL);
					}
				}
			}
		}
	}

	//選択可能な敵からランダムに一体取得
	public EnemyMove getEnemyRandom()
	{
		// Collects the indexes of selectable enemies, then picks one uniformly. Returns null if
		// none qualify.
		List<EnemyMove> enAllList = GetEnemyList();
		List<int> enList = new List<int>();
		for (int i = 0; i < enAllList.Count; i++)
		{
			if (!IsSelectOkEnemy(enAllList[i]))
			{
				continue;
			}
			enList.Add(i);

		}

		if (enList.Count == 0)
		{
			return null;
		}
		int rand = Random.Range(0, enList.Count);
		return enAllList[enList[rand]];
	}

	/// <summary>
	/// 近くにいる敵を探す
	///	id 器官番号
	/// </summary>
	public List<EnemyMove> AttackTargetEnemys(Vector3 point, int id, float distance = 50)
	{
		// Only enemies within the size-scaled range are returned, and the nearest of them gets the
		// target arrow. Returns null when none are in range, and then leaves the arrow unchanged.
		List<EnemyMove> AttackEnemys = new List<EnemyMove>();
		List<EnemyMove> enemyList = GetEnemyList();

		// Tracks the nearest enemy among those in range.
		float nearDis = float.MaxValue;

		NearBestEnemyData = null;

		for (int i = 0; i < enemyList.Count; i++)
		{
			// The flash flag is cleared on every enemy, including ones that are skipped.
			enemyList[i].FlashFlag = false;
			if (!IsSelectOkEnemy(enemyList[i]))
			{
				continue;
			}

			//器官と同じ　=＞　対象外
			if (enemyList[i].getId() == id)
			{
				continue;

			}

			// Vector2.Distance drops z. The range scales with size: distance 50 and size 2 allow
			// 100 units. On equal distances, the later enemy wins.
			float dis = Vector2.Distance(point, enemyList[i].transform.position);
			// The range grows with each enemy's size.
			if (dis <= distance * enemyList[i].getStatus().size)
			{
				AttackEnemys.Add(enemyList[i]);

				if (dis <= nearDis)
				{
					nearDis = dis;
					NearBestEnemyData = enemyList[i];
				}
			}
		}

		if (NearBestEnemyData == null)
		{
			return null;
		}
		else
		{
			// Detaches the arrow before re-attaching it to the nearest enemy. The offset is
			// smaller in the boss scene.
			returnTargetArrow();
			EnemyTargetArrow.transform.localScale = new Vector3(1, 1, 1);
			EnemyTargetArrow.gameObject.SetActive(true);
			EnemyTargetArrow.transform.eulerAngles = new Vector3(0, 0, 0);
			EnemyTargetArrow.transform.parent = NearBestEnemyData.transform;
			if (GameManager.getInstance().getScene() == GameManager.GAME_SCENE.BOSS_SCENE)
			{
				EnemyTargetArrow.transform.localPosition = new Vector3(0, 1, 0);
			}
			else
			{
				EnemyTargetArrow.transform.localPosition = new Vector3(0, 80, 0);
			}
			return AttackEnemys;
		}
	}

	public void returnTargetArrow()
	{
		EnemyTargetArrow.transform.parent = transform;
		EnemyTargetArrow.gameObject.SetActive(false);
	}

	//弱点のある敵を探す
	public EnemyMove GetWeakPoint()
	{
		List<EnemyMove> enemyList = GetEnemyList();

		// The first enemy with targetWeak set, or null.
		return enemyList.Find(x => (x.targetWeak));
	}

	public EnemyMove getEnemyNear()
	{
		// The nearest enemy from the most recent AttackTargetEnemys call.
		return NearBestEnemyData;
	}

	/// <summary>
	/// エネミー情報をすべて取得
	/// </summary>
	/// <returns></returns>
	private List<EnemyMove> GetEnemyList()
	{
		if (_enemys != null)
		{
			// A copy of the pool plus the leader. In the boss scene it is replaced by the boss
			// manager's list, and EnemyNum is overwritten with that list's count as a side effect.
			List<EnemyMove> listTemp = new List<EnemyMove>(_enemys);
			listTemp.Add(leaderObj);
			if (GameManager.getInstance().getScene() == GameManager.GAME_SCENE.BOSS_SCENE)
			{
				listTemp = BossManager.getInstance().getBossEnemyList();
				EnemyNum = listTemp.Count;
			}

			return listTemp;
		}
		return null;
	}
	private bool IsSelectOkEnemy(EnemyMove enemy)
	{
		//検査に引っかかるもの　=>　対象外
		if (enemy == null || !enemy.gameObject.activeSelf || enemy.getDead() || enemy.Status.IsHiding)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// すべてのエネミーを削除する
	/// </summary>

	public void EnemyClear()
	{
		// The arrow is moved back under the manager first, so destroying the enemy it is attached
		// to does not destroy it.
		EnemyTargetArrow.gameObject.SetActive(false);
		EnemyTargetArrow.transform.parent = transform;

		if (_enemys != null)
		{
			for (int i = 0; i < _enemys.Count; i++)
			{
				_enemys[i].ShadowDestroy();
				Destroy(_enemys[i].gameObject);
				_enemys[i] = null;
			}

			_enemys = null;
		}
		// The leader is kept outside _enemys, so it is destroyed here too.
		if (leaderObj != null) {
			leaderObj.ShadowDestroy();
			Destroy(leaderObj.gameObject);
		}
		GetEnemyWeaponManager.ClearEnemyWeaponList();
		NormalBossCreate = false;
		NormalBossCreateEnd = false;
		NotCreateFlag = false;
		// This flag is set on the data object that is replaced a few lines below, so a fresh
		// object clears both flags.
		SetEnemyCreateStop(false);

		// Stops both spawn coroutines; StartObj starts them again.
		StopAllCoroutines();
		_enemyManagerData = new EnemyManagerData();
	}

	//敵が削除されたら生成するカウントを１減らす
	public void DelCreateTimer()
	{
		// Every third death triggers a spawn, and createEnemy resets the counter to 3.
		deadCreateCount -= 1;
		if (deadCreateCount <= 0)
		{
			createEnemy();
		}
	}

	//test_敵が１体しかいない状態
	public void DebugEnemyOne()
	{

		_enemys[0].CreateData(EnemyStatus.ENEMY_TYPE.Slime1, 1, 1, EnemyStatus.ENEMY_CONDITION.NORMAL);
		_enemys[0].SetMaxHP(999999999);
		_enemys[0].SetMaxHP(999999999);
		for (int i = 1; i < _enemys.Count; i++)
		{
			_enemys[i].setErase();
		}
	}

	//ボスのカウントを作成しないフラグを立てる
	public void SetNotCreateFlag(bool flag)
	{
		NotCreateFlag = flag;
	}

	//演出で敵をすべて削除する際に使用する（削除時のカウント減少を無くすため作成）
	public void EnemyAllDelete()
	{

		// Calls dead on each regular enemy; the leader is not included.
		for (int i = 0; i < _enemys.Count; i++)
		{
			_enemys[i].dead();
		}
	}


	//基準となるlifeゲット
	public static long GetBaseLife(int level)
	{
		// The int range excludes its upper bound, so level 2 gives 120 plus 200 to 299, which is
		// 320 to 419.
		return Base_EnemyLife + UnityEngine.Random.Range((level * 100), (level * 150));
	}

	//ステージボーナスのlifeゲット
	public static long AddLifeStageVal(StageDataBase stage, long life)
	{
		if (stage.LifeVal != 0)
		{
			// LifeVal acts as a fractional bonus that is truncated to int. Life 1000 with 0.25
			// becomes 1250.
			int addLifeVal = (int)(life * stage.LifeVal);
			life += addLifeVal;
		}
		return life;
	}

	//ボス戦で倒した敵の数を増やす
	public void DeadEnemy()
	{
		// Counts only while isFirstBossBattle is set, and that is set only by the boss flow in
		// InitEnemyStageData.
		if (isFirstBossBattle)
		{
			firstBossBattleDeadEnemy++;
			return;
		}
	}

	//ファーストバトルのボスの撃破数を取得する
	public int GetFirstBossBattleDeadEnemy()
	{
		return firstBossBattleDeadEnemy;
	}

	//ノーマルステージの初期設定
	private void SettingNormalStageTimer()
	{

		var Msg = GameManager.getInstance().GetMsgDataManager();

		// Normal stages show the kill target as the life bar.
		UI_Battle.main.SettingMaxLife(enemycountMax, Msg.GetMsgList("monster1"), "ene_slime_g1", false);
		UI_Battle.main.UpdateLifePoint(enemycountMax, false, true);
	}

	/// <summary>
	/// エネミーのターゲットになるポイント取得
	/// </summary>
	public Vector3 GetEnemyTargetPoint()
	{
		return _weaponTarget.transform.localPosition;
	}

	/// <summary>
	/// エネミーの生成を止める設定
	/// </summary>
	public void SetEnemyCreateStop(bool flag)
	{
		_enemyManagerData.IsEnemyCreateStop = flag;
	}

	/// <summary>
	/// ボスを生成しない設定
	/// </summary>
	public void SetNotCreateBoss(bool flag)
	{
		_enemyManagerData.IsNotCreateBoss = flag;
	}

	/// <summary>
	/// Spawn switches that EnemyClear resets by replacing the whole object.
	/// </summary>
	private class EnemyManagerData
	{
		public bool IsEnemyCreateStop;//エネミーの生成を止めるか
		public bool IsNotCreateBoss;//ボスを生成しない
	}
}
