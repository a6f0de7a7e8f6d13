/*
 * Holds the parts and the shared battle flow of a boss clone. InitHitPoint splits life and gold
 * over the serialized AttackPoints and calls the virtual firstMove, where subclasses set dialogue,
 * attacks and targetOrderList and start their entrance. The entrance ends in bossStart, which
 * creates the target marker, tells BossManager the fight has begun and schedules the dialogue.
 * BossManager then drives targetReset, targetErase, setGameOverMove and DeadAnime. Update calls
 * Move each frame unless SettingHomeMapMode has set the home-map flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BossObj : MonoBehaviour {
    protected List<int> targetOrderList;

    [SerializeField]
    protected SmoothMoves.BoneAnimation animeObj;
    private GameObject _targetOriginal;
    private GameObject targetObj;

    [SerializeField]
    protected List<EnemyMove> AttackPoints;

    float targetTimer;

    protected bool normalMoveOk;

    bool homeObj;
    int _bossLevel;

    protected MsgDataManager MsgMaster;


    /// <summary>
    /// One dialogue entry; it is picked when both the stage rank and the saved stage level match.
    /// </summary>
    public class SerifuData {
		public SerifuData(string[] serifuList,StageDataBase.STAGE_RANK rank,int level,Vector3 point) {
            this.SerifuList = serifuList;
            this.Rank = rank;
            this.Level = level;
            this.SerifuPoint = point;
        }

        public Vector3 SerifuPoint { get; private set; }

        public String[] SerifuList { get; private set; }

        public StageDataBase.STAGE_RANK Rank { get; private set; }

        public int Level { get; private set; }
    }

    protected List<SerifuData> SerifuDataList = new List<SerifuData>();

    void Awake() {
        normalMoveOk = false;
        // Every subclass reads its message text through MsgMaster, so GameManager must be
        // available before the clone wakes.
        MsgMaster = GameManager.getInstance().GetMsgDataManager();
    }

    void Update() {
        if (homeObj) {
            return;
        }
        Move();
    }

    public void targetErase() {
        normalMoveOk = false;
        targetObj.gameObject.SetActive(false);
    }

    /// <summary>
    /// Walks targetOrderList and puts the marker on the first part still alive; if every part is at
    /// 0 hp, the marker stays where it was.
    /// </summary>
    public void targetReset() {
        for (int i = 0; i < targetOrderList.Count; i++) {
            var enemy = AttackPoints[targetOrderList[i]];
            if (enemy.getStatus().hp <= 0) {
                    continue;
            }

            Vector3 point = enemy.transform.localPosition;

            point.z -= 24;
            targetObj.transform.localPosition = point;
            targetObj.gameObject.SetActive(true);

            enemy.setTargetWeak(true);
            break;
        }
    }

	/// <summary>
	/// Equal split with integer division: life 100000 over 8 parts gives 12500 each, and gold 650
	/// over 4 parts gives 162 each, dropping 2.
	/// </summary>
	public virtual void InitHitPoint(long life, long gold, int level) {
        for (int i = 0; i < AttackPoints.Count; i++) {
            var enemy = AttackPoints[i];

            enemy.CreateData(EnemyStatus.ENEMY_TYPE.Boss, 1.0f, 1.0f,EnemyStatus.ENEMY_CONDITION.BOSS);
            enemy.SetMaxHP(life / AttackPoints.Count);
            enemy.SetGold(gold / AttackPoints.Count);
            
        }
        // The level must be stored before firstMove, which applies it to each part's attack.
        _bossLevel = level;
        firstMove();
    }

	public void SetTargetOriginalObject (GameObject original)
	{
		_targetOriginal = original;
	}

    /// <summary>
    /// The target marker is created only once and only here, so targetErase and targetReset need
    /// bossStart to have run first.
    /// </summary>
    public void bossStart() {
        if (targetObj == null)
        {
            targetObj = Instantiate (_targetOriginal);
            targetObj.transform.parent = transform;
            targetObj.gameObject.SetActive (false);
        }
        BossBgmPlay();
        BossManager.getInstance().setNowBossStart();
        normalMoveOk = true;
        targetReset();
		// Invoke finds BossSerifu by its name, so renaming that method stops the dialogue.
		Invoke ("BossSerifu", 0.5f);
    }

	void BossSerifu(){
		BossSerifuManager bossSerifuManager = new BossSerifuManager (SerifuDataList);

		// The dialogue coroutine runs on this boss, so the StopAllCoroutines in DeadAnime and
		// setGameOverMove also ends it.
		StartCoroutine(bossSerifuManager.BossSerifuUpdater());
	}


	protected virtual void BossBgmPlay() {
        SoundBgm.main.playBgm(GameEnum.SOUND_TYPE_BGM.boss, true);
   }

    public bool getMoveOk() {
        return normalMoveOk;
    }

    public virtual void firstMove() {
        // StartObj clears OnDead, and this is where each new boss adds its death animation.
        BossManager.getInstance().OnDead += DeadAnime;
        List<EnemyMove> attackList = getBossAttackPointList();
        foreach (EnemyMove enemy in attackList) {
			enemy.EnemyAttack.PowerAddToLevel(_bossLevel);
		}
        EnemyManager.getInstance().SetNotCreateFlag(true);
        EnemyManager.getInstance().SetNotCreateBoss(true);
     }



    public virtual void Move() {

    }



    public List<EnemyMove> getBossAttackPointList() {
        return AttackPoints;
    }

    public void setGameOverMove() {

        StopAllCoroutines();
        StartCoroutine(GameOver());
    }

    float gameOverMoveX = -400f;
    protected bool isGameOverMove = true;
    protected virtual IEnumerator GameOver() {
        normalMoveOk = false;
        UIManager.getInstance().UI_Clear(UIEnum.UI_TYPE.Num);
        // WaitForSeconds counts scaled time, so the scale is set back to 1; otherwise the steps
        // below would stall while time is frozen.
        Library.timeScaleChange(1.0f);

        
        SoundManager.main.Play(SoundManager.SOUND_TYPE.Buzzer, true, 1.0f, 0.8f);
        SoundBgm.main.FadeOutBGM();
        yield return new WaitForSeconds(1.5f);
        if (isGameOverMove) {
            // Slides 400 to the left here and 200 back to the right below, for a net shift of 200;
            // subclasses can clear isGameOverMove to keep the boss still.
            iTween.MoveAdd(gameObject, iTween.Hash("x", gameOverMoveX, "time", 0.3f, "easeType", iTween.EaseType.linear));
        }
        yield return new WaitForSeconds(0.1f);

        PlayerManager.GetInstance().PlayerDead();
        SoundManager.main.Play(SoundManager.SOUND_TYPE.ground, false, 1.0f, 0.8f);
        ShackManager.getInstance().shake(20.1f);
        yield return new WaitForSeconds(0.5f);
        if (isGameOverMove) {
            iTween.MoveAdd(gameObject, iTween.Hash("x", 200, "time", 1.5f, "easeType", iTween.EaseType.linear));
        }
        UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_GAMEOVER);
    }

    /// <summary>
    /// Hides every part and stops Update from calling Move, for a boss shown outside battle.
    /// </summary>
    public void SettingHomeMapMode() {
        List<EnemyMove> attackList = getBossAttackPointList();
        foreach (EnemyMove enemy in attackList) {
            enemy.gameObject.SetActive(false);
        }

        homeObj = true;
    }

    protected virtual void DeadAnime() {
        StopAllCoroutines();
        Library.timeScaleChange(1.0f);
        if (animeObj != null) {
            animeObj.Play("dead");
        }
    }
}
