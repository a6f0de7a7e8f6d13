/*
 * Runs the player party as a Unity component. It builds the party from saved slots, turns screen
 * taps into an attack target, starts every character's attack, keeps the SP and special skill
 * display current, and writes earned experience to the save data. startSetting sets the static
 * instance, and the base class calls startSetting from Awake, so GetInstance returns null until
 * this object's Awake has run. Tap handling, auto play and SetAttackTarget all share
 * NowTargetEnemy, and Update clears it once its enemy dies. BattleStart launches the
 * PlayerManagerAuto coroutine and BattleEnd stops it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerManager : PlayerManagerBase {
	
	public enum NOW_SCENE
	{
		STOP_SCENE,
		ATTACK_SCENE,
	}
	
	public enum ORDER
	{
		GANGAN,
		NOT_SKILL,
	}
	
	/// <summary>
	/// Set in startSetting and returned by GetInstance.
	/// </summary>
	static PlayerManager main;									
	[SerializeField] private Camera charaCamera;                // キャラクター表示用のカメラ
	private PlayerManagerAuto playerManagerAuto;

	[SerializeField] GameObject[] PlayerPoints;                 // プレイヤーの基準地点
	public EnemyMove NowTargetEnemy { get; private set; }       // 攻撃対象の敵
	public PlayerBuffManager PlayerBuffManagerData { get; private set; }

	// シーン変異がある時設定
	NOW_SCENE scene;
	/// <summary>
	/// Seconds to wait before another tap is read; each touch sets it to 1.
	/// </summary>
	float touchWaitTimer = 0;

	ORDER order;
    
    /// <summary>
    /// Handle to the running auto coroutine, kept so BattleStart and BattleEnd can stop it.
    /// </summary>
    Coroutine autoMoveCoroutine;

    /// <summary>
    /// base.startSetting runs first, so Players and PlayerOriginals exist before this instance is
    /// published.
    /// </summary>
    public override void startSetting()
    {
        base.startSetting();
		main = this;
        playerManagerAuto = new PlayerManagerAuto(this);
    }

    // The saved party is shown on the home map before any battle.
    void Start()
    {
        // Start runs after Awake, so PlayerOriginals is already filled when playerStatusLoad
        // instantiates from it.
        playerStatusLoad();
    }

	// Update is called once per frame
	void Update () 
	{
		// Nothing runs while the game is stopped, not even the tap cooldown countdown.
		if (GetGameManager().isGameStop())
		{
			return;
		}
		
		if (touchWaitTimer <= 0)
		{
			if (Library.IsTouchDown())		// タッチがあったら
			{
				// The cooldown starts even if the tap is then rejected for lying outside the band.
				touchWaitTimer = 1f;
				Vector3 point = Library.GetTouchPoint();
				// Only taps in the middle band of the screen count. On a screen 1920 pixels high,
				// taps at y 480 or below, or at 1536 or above, are ignored. These returns also
				// skip the dead-target check below for that frame.
				if (point.y <= Screen.height/4)
				{
					return ;
				}
				if (point.y >= Screen.height/5 * 4)
				{
					return ;
				}
				SetAttackTarget(point);


				// At tutorial stage 3, the first tap that reaches SetAttackTarget moves the
				// tutorial to stage 4.
				if (SaveLoad.GetTutorialHelp() == 3)
				{
					// 赤いトリウィ攻撃
					SaveLoad.SetTutorialFirstHelp(4);
					UI_HOME.main.HelpCommentManagerBaseHome.UpdateTutorial();
				}
			}
		}
		else
		{
			touchWaitTimer -= Time.deltaTime;
		}

		// Clearing a dead target lets the auto coroutine choose a new one on its next pass.
		if (NowTargetEnemy != null)
		{
            if (NowTargetEnemy.getDead())
            {
                NowTargetEnemy = null;
            }
        }

    }

    /// <summary>
    /// CharaStatus.addSp calls this on every SP gain that is not blocked, so it runs often during
    /// battle. It sends the SP value to the status display, handles the tutorial step, then picks
    /// the character's special skill.
    /// </summary>
    public void UpdateSpecial(int index)
	{
        // スキル使えるか動作させる
        //特技の文字を選択状態に変更
        bool useSkill = false;
        UI_Battle_CharaStatus.main.SetPlayerSpecial(index, Players[index].status.Now_Sp);
        // The tutorial moves to stage 5 before the dialog opens, which keeps later calls from
        // opening it again. The time scale is set to 0 until the dialog closes, and then the
        // battle speed is restored.
        if (SaveLoad.GetTutorialHelp() == 4)
        {
            if (Players[index].status.Now_Sp >= 100)
            {
                // 掌に・・↓→拳の↓でスキル発動
                SaveLoad.SetTutorialFirstHelp(5);
                UI_HOME.main.HelpCommentManagerBaseHome.UpdateTutorial();

				MsgDataManager msg = gameManager.GetMsgDataManager();
				DialogBase dialogObj = DialogManager.GetInstance().createDialog(null, msg.GetMsgList("Tutorial9"), msg.GetMsgList("Tutorial10"), DialogBase.DIALOG_TYPE.OK ,DialogBase.SCREEN_SIZE.S);
				Library.timeScaleChange(0);
				dialogObj.OnClose += () => {
					Library.UpdateBattleTimeSpeed();
				};
            }
        }
        // The first slot that is flagged as special and has a saved level of at least 1 becomes
        // SpecialSkillIndex. If none qualifies, the display is told there is no usable special.
        SkillFixingBase skillData = Players[index].skillFixingStatus;
        for (int loop = 0; loop < skillData.getSkillNum(); loop++)
        {
            if (skillData.getSpecial(loop))
            {
                if (SaveLoad.get_skill_Level((int)Players[index].charakind, loop) >= 1)
                {
                    Players[index].SpecialSkillIndex = loop;
                    UI_Battle_CharaStatus.main.SetPlayerSkill(index, loop, (int)Players[index].charakind);
                    useSkill = true;
                    break;
                }
            }
        }
        if (!useSkill)
        {
            UI_Battle_CharaStatus.main.SettingNotUseSpecialSkill(index);
        }
    }

    public static PlayerManager GetInstance()
	{
		return main;
	}

	// 攻撃を開始する
	public void GoAttack()
	{
		// Empty slots are skipped here and in the other party-wide loops below.
		for (int lpPlayer = 0; lpPlayer < Players.Length; lpPlayer++)
		{
			if (Players[lpPlayer] == null)
			{
				continue;
			}
            Players[lpPlayer].setAttackFlag();
        }
    }

    /// <summary>
    /// スキルを貯めるか実行するかを行う
    /// このタイミングで特技・真実の効力が確定する
    /// </summary>
    /// <param name="index"></param>
    /// <param name="skillIndex"></param>
    /// <returns></returns>
    public bool StackSkillReservation(int index, int skillIndex)
	{
		// Succeeds only with a full gauge and with skill slot 5 off cooldown and not already
		// queued. It then queues the special skill, empties the gauge, refreshes the display and,
		// at tutorial stage 5, moves the tutorial to 6. Otherwise it returns false and changes
		// nothing.
		CharaBase chara = Players[index];
        // ゲージが最大
        if (chara.status.Now_Sp >= 100)
        {
            // 貯められるスキル
            if (chara.status.SkillSelectOk(5))
            {
                chara.status.PlaySpecialSkill();
                UpdateSpecial(index);
                if (SaveLoad.GetTutorialHelp() == 5)
                {
                    // 赤いトリウィ攻撃
                    SaveLoad.SetTutorialFirstHelp(6);
                }
                return true;
            }
        }
		return false;
    }


    // 攻撃を停止(攻撃が終わるごとに攻撃先が選ばれるのでアニメだけとめる处理)
    public void setPlayerAnimes(animeBase.AnimeType anime)
	{
		for (int lpPlayer = 0; lpPlayer < Players.Length; lpPlayer++)
		{
			if (Players[lpPlayer] == null)
			{
				continue;
			}
			Players[lpPlayer].getCharaAnime().ChangeAnimation(anime);
		}
	}

	public CharaBase[] getPlayers()
	{
		return Players;
	}

	/// <summary>
	/// An index past the end gives null instead of an exception; an empty slot also gives null.
	/// </summary>
	public CharaBase GetPlayer(int index)
	{
        if (index >= Players.Length)
        {
            return null;
        }
        return Players[index];
	}

    public Camera getCharaCamera()
	{
		return charaCamera;
	}

	/// <summary>
	/// タップした時、攻撃判定をセットする
	/// </summary>
	/// <param name="point">タップ座標</param>
	public void SetAttackTarget(Vector3 point, float distance = 200f, bool auto = false)
	{
		// Does nothing while the game is stopped. In auto mode on BOSS or RAID stages, the enemy
		// weak point becomes the target and the point is not used. In every other case the point
		// is converted through the character camera, and EnemyManager picks the nearest enemy
		// within distance. Only when a target is found do the battle timer start, every character
		// get its attack flag and the scene switch to ATTACK_SCENE.
		if (GetGameManager().isGameStop())
		{
			return;
		}
        StageDataBase stageDataBase = StageDataBaseManager.getInstance().getNowSelStage();

        if (auto)
        {
            if (stageDataBase.rank == StageDataBase.STAGE_RANK.BOSS || stageDataBase.rank == StageDataBase.STAGE_RANK.RAID)
            {
                NowTargetEnemy = EnemyManager.getInstance().GetWeakPoint();
            }
            else 
            {
                Vector3 screenPoint = GetInstance().getCharaCamera().ScreenToWorldPoint(point);
                EnemyManager.getInstance().AttackTargetEnemys(screenPoint, -1, distance);
                NowTargetEnemy = EnemyManager.getInstance().getEnemyNear();
            }
        }
        else
        {
            Vector3 screenPoint = GetInstance().getCharaCamera().ScreenToWorldPoint(point);
            EnemyManager.getInstance().AttackTargetEnemys(screenPoint, -1, distance);
            NowTargetEnemy = EnemyManager.getInstance().getEnemyNear();
        }
        if (NowTargetEnemy == null)
		{
			return ;
		}
		GetGameManager().GetBattleManager().GetBattleTimer().StartTimerMove();
		GetInstance().GoAttack();
		setScene(NOW_SCENE.ATTACK_SCENE);
	}


	// プレイヤーのアニメを一旦全て止める
	public void PlayerAllWait()
	{
		for (int lpPlayer = 0; lpPlayer < Players.Length; lpPlayer++)
		{
			if (Players[lpPlayer] == null)
			{
				continue;
			}
			Players[lpPlayer].goWait();
		}
	}


	public EnemyMove getEnemyTarget()
	{
		return NowTargetEnemy;
	}
	
	public void attackTargetInit()
	{
		NowTargetEnemy = null;
	}
	
	void setScene(NOW_SCENE sc)
	{
		scene = sc;
	}
	
	public NOW_SCENE getScene()
	{
		return scene;
	}
	
	public ORDER getOrder()
	{
		return order;
	}
	
	public void setOrder(ORDER ord)
	{
		order = ord;
	}

	/// <summary>
	/// プレイヤー全部を死亡にする
	/// </summary>
	public void PlayerDead()
	{
		for (int lpPlayer = 0; lpPlayer < Players.Length; lpPlayer++)
		{
			if (Players[lpPlayer] == null)
			{
				continue;
			}
			Players[lpPlayer].setDead();
		}
	}

	/// <summary>
	/// 各個移動先に持ってく
	/// </summary>
	public void PlayerStageInitPoint()
	{
		for (int lpPlayer = 0; lpPlayer < Players.Length; lpPlayer++)
		{
			if (Players[lpPlayer] == null)
			{
				continue;
			}
			// Same local offset that playerStatusLoad uses when it places a character.
			Players[lpPlayer].transform.localPosition = new Vector3(-500.0f, 0.0f, 0.0f);
		}
	}

	public void SetStatus(CharaStatus.CHARA_ACT_STATUS st)
	{
		for (int lpPlayer = 0; lpPlayer < Players.Length; lpPlayer++)
		{
			if (Players[lpPlayer] == null)
			{
				continue;
			}
			Players[lpPlayer].SetStatus(st);
		}
	}

	/// <summary>
	/// Can be called again to resync the party. A character whose kind still matches its saved slot
	/// is reused, and any other slot is rebuilt from PlayerOriginals.
	/// </summary>
	public void playerStatusLoad()
	{
		// Three party slots. A slot stored as 100 is empty, and a character left there is removed.
		for (int lpPlayer = 0; lpPlayer < SaveLoad.PARTY_CHAR; lpPlayer++)
		{
			if (SaveLoad.Get_Party_List(lpPlayer) == 100)
			{
				// プレイヤー未設定
				// Hidden at once so it does not act in the frame before it is destroyed.
				if (Players[lpPlayer] != null) { Players[lpPlayer].gameObject.SetActive(false); Destroy(Players[lpPlayer].gameObject); }
				Players[lpPlayer] = null;
				continue;
			}
			bool firstSet = false;
			if (Players[lpPlayer] == null)
			{
				// 設定していないので新規作成
				firstSet = true;
			}
			else
			{
				// A saved value that differs from the current kind means the slot now holds
				// another character.
				int idx = (int)Players[lpPlayer].charakind;
				if (SaveLoad.Get_Party_List(lpPlayer) != idx)
				{
					// 別キャラに変わってたので作り直し
					Destroy(Players[lpPlayer].gameObject);
					firstSet = true;
				}
			}
			if (firstSet)
			{
				// The saved value indexes PlayerOriginals, whose order follows CHARA_KIND, and is
				// also stored as the new character's kind.
				Players[lpPlayer] = Instantiate(PlayerOriginals[SaveLoad.Get_Party_List(lpPlayer)]);
				Players[lpPlayer].charakind = (SkillStatusFixingManager.CHARA_KIND)SaveLoad.Get_Party_List(lpPlayer);
			}

			// Reused characters get this too, so each load redoes their setup and resets their
			// cooldowns and SP.
			Players[lpPlayer].firstSetting();
			Players[lpPlayer].SetBasePoint(PlayerPoints[lpPlayer]);
			Players[lpPlayer].status.BattleDataInit();
			Players[lpPlayer].transform.parent = transform;
			Players[lpPlayer].transform.localPosition = new Vector3(-500.0f, 0.0f, 0.0f);
			Players[lpPlayer].transform.localScale = new Vector3(1, 1, 1);
			// charaIndex equals the slot; isCharacterOverLap compares charaIndex values against
			// slot numbers.
			Players[lpPlayer].charaIndex = lpPlayer;
		}
	}

	public void CharacterBattleDataAllInit()
	{
		for (int lpPlayer = 0; lpPlayer < Players.Length; lpPlayer++)
		{
			if (Players[lpPlayer] == null) continue;
			Players[lpPlayer].status.BattleDataInit();
		}
	}

    public void DisplayCharacter(bool display)
    {
        for (int lpPlayer = 0; lpPlayer < Players.Length; lpPlayer++)
        {
            if (Players[lpPlayer] == null)
            {
                continue;
            }

            Players[lpPlayer].DisplayCharacter(display);
        }
    }

    /// <summary>
    /// キャラクターに対して、描画カメラを設定
    /// </summary>
    /// <param name="renderCameraManager"></param>
    public void SettingRenderCamera(RenderCameraManager renderCameraManager)
    {
        foreach (CharaBase player in Players)
        {
            if (player == null)
            {
                continue;
            }

            player.SetRenderCamera(renderCameraManager);
        }
    }

    /// <summary>
    /// Returns true when any character with a higher charaIndex is closer than 25 units to character
    /// idx.
    /// </summary>
    public bool isCharacterOverLap(int idx)
	{
		for (int lpPlayer = 0; lpPlayer < Players.Length; lpPlayer++)
		{
			if (Players[lpPlayer] == null)
			{
				continue;
			}
			// Only characters with a higher index are checked, so each pair is tested once, from
			// the lower index side. For example, index 0 against index 2 standing 20 apart gives
			// true.
			if (Players[lpPlayer].charaIndex > idx)// 自分より前にいるやつでいいル
			{
				if (25 > Vector2.Distance(Players[lpPlayer].transform.localPosition, Players[idx].transform.localPosition))
				{
					return true;
				}
			}
		}
		return false;
	}

	// 経
	public void AddScore(int index, long score)
	{
		Players[index].status.AddExp(score);
	}
	/// <summary>
	/// Writes each present character's boosted experience to its saved record and resets it. It
	/// then gives every character id from 0 to 6 that is not in the party one percent of the party
	/// total, rounded down: a total of 450 gives each of them 4. Call CreateExpResultData first if
	/// the result should show the gain, since afterwards GetItemAddExp returns 0.
	/// </summary>
	public void SaveAddExp()
	{
		long allExp = 0;
		List<int> playCharaExps = new List<int>();
		for (int lpPlayCharaIndex = 0; lpPlayCharaIndex < Players.Length; lpPlayCharaIndex++)
		{
			CharaBase chara = Players[lpPlayCharaIndex];
			if (chara == null)
			{
				continue;
			}

			int charaid = GetGameManager().charaStatusSaveData.GetPartyCharaId(lpPlayCharaIndex);
			long charaExp = chara.status.GetItemAddExp();
            
            // すべての合計経験値
			allExp += charaExp;

			// プレイヤーが獲得した経験値
			playCharaExps.Add(charaid);
			// 通常キャラの更新・金剛キャラの更新
            GetGameManager().charaStatusSaveData.Add_player_Exps(charaid, charaExp);
			chara.status.InitExp();
		}
		for (int lp = 0; lp < 7; lp++)
		{
			// プレイキャラ以外の経験値
            if(!playCharaExps.Contains(lp))
			    GetGameManager().charaStatusSaveData.Add_player_Exps(lp, allExp / 100);
        }
	}

    

	/// <summary>
	/// For each slot, collects the pending boosted experience along with the saved total experience
	/// and level; empty slots stay 0.
	/// </summary>
	public ExpResultData CreateExpResultData()
	{
		var resultData = new ExpResultData();
		resultData.addExps = new long[SaveLoad.PARTY_CHAR];
		resultData.allExps = new long[SaveLoad.PARTY_CHAR];
        resultData.levels = new int[SaveLoad.PARTY_CHAR];

        for (int lpPlayCharaIndex = 0; lpPlayCharaIndex < Players.Length; lpPlayCharaIndex++)
		{
			CharaBase chara = Players[lpPlayCharaIndex];
			if (chara == null)
			{
				continue;
			}

			int charaid = GetGameManager().charaStatusSaveData.GetPartyCharaId(lpPlayCharaIndex);

			resultData.addExps[lpPlayCharaIndex] = chara.status.GetItemAddExp();
			resultData.allExps[lpPlayCharaIndex] = GetGameManager().charaStatusSaveData.Get_player_Exps(charaid);
			resultData.levels[lpPlayCharaIndex] = GetGameManager().charaStatusSaveData.Get_player_Levels(charaid);
		}
		return resultData;
	}

    /// <summary>
    /// Any earlier auto coroutine is stopped before a new one starts, so only one runs at a time.
    /// </summary>
    public void BattleStart()
    {
        foreach (CharaBase player in Players)
        {
            if(player == null)
            {
                continue;
            }
            player.BattleStart();
        }

        if (autoMoveCoroutine != null)
        {
            StopCoroutine(autoMoveCoroutine);
            autoMoveCoroutine = null;
        }

        autoMoveCoroutine = StartCoroutine(playerManagerAuto.AutoCoroutine());
    }

    public void BattleEnd()
    {
        if (autoMoveCoroutine != null)
        {
            StopCoroutine(autoMoveCoroutine);
            autoMoveCoroutine = null;
        }
    }
}
/// <summary>
/// Auto play for PlayerManager, run as the coroutine that BattleStart starts.
/// </summary>
public class PlayerManagerAuto
{
    PlayerManager _mgr;
    public PlayerManagerAuto(PlayerManager mgr)
    {
        _mgr = mgr;
    }

    public IEnumerator AutoCoroutine()
    {
        // One WaitForSeconds is reused on every pass; it waits in scaled time, so a time scale of
        // 0 holds the loop.
        WaitForSeconds waitTimer = new WaitForSeconds(5);
        while (true)
        {
            yield return waitTimer;
            if (!GameManager.getInstance().isGameStop() && SaveLoad.MySystemData.GetGameAuto())
            {
                // Keeps the screen on while auto play is active.
                Screen.sleepTimeout = SleepTimeout.NeverSleep;
                
                bool allNormal = true;
                foreach (CharaBase player in _mgr.Players)
                {
                    if (player == null)
                    {
                        continue;
                    }

                    // Random.Range with int bounds returns 0 to 3, so each character tries its
                    // special three times in four. Only characters that pass this roll count
                    // toward allNormal.
                    if (Random.Range(0, 4) >= 1)
                    {
                        _mgr.StackSkillReservation(player.charaIndex, 5);
                        if (player.getStatus().act_Status != CharaStatus.CHARA_ACT_STATUS.NORMAL)
                        {
                            allNormal = false;
                        }
                    }
                }
                if (allNormal)
                {
                    Library.LogNumber("ALLNormal", 25);
                }
                // Retargets with auto set, a distance of 1000 and the screen origin as the point,
                // when there is no target or every character that rolled is in NORMAL.
                if (_mgr.NowTargetEnemy == null || allNormal)
                {
                    _mgr.SetAttackTarget(new Vector3(), 1000, true);
                }
            }
        }
    }
}
