/*
 * Runs the boss phase of a battle on one scene-wide instance reached through getInstance.
 * setBossData works out life and gold from the level, the stage and the boss type, then bossCreate
 * clones the prefab from Resources/Boss whose name equals the type name and hands those totals to
 * it. The clone calls back setNowBossStart when its entrance ends. checkBossDead either moves the
 * marker on or, once no part has hp left, raises OnDead and chains BossDead and Treasure through
 * timed Invoke calls. When the battle timer ends, control goes through bossGameOver to
 * GameOverBoss instead. StartObj must run before setBossData, since it loads the prefab list that
 * bossCreate searches.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class BossManager : BattleObj {
    public enum BOSS_TYPE {
        NONE,
        KingSlime,
        KingSlime2,
        BossGolem,
        BossKuzira,
        BossMukuro,
        BossDarkKing,
        BossDragon,
        BossDarkKingBroth,
        KingMetal,
    }
    /// <summary>
    /// Set in Awake and again in StartObj.
    /// </summary>
    static BossManager main;
    bool bossFlag;
    long bossLife;
    long bossGold;
    int bossLevel;
    BossObj[] bossOriginal;
    BossObj craftedBoss;
    bool nowBossBattle;

	[SerializeField]
    GameObject targetOriginal;

    BOSS_TYPE bossType;

    public string BossName { get; private set; }

    // StoryManager subscribes OnBossStart at game start, before any battle.
    void Awake() {
        main = this;
    }

    public override void StartObj(BattleManager mgr) {
        main = this;
        // Clears handlers that an earlier boss attached in BossObj.firstMove; OnBossStart is a
        // plain field and keeps its subscribers.
        OnDead = null;
        base.StartObj(mgr);
        bossOriginal = Resources.LoadAll<BossObj>("Boss");
    }

    /// <summary>
    /// Destroys the clone left from an earlier fight so that the next bossCreate starts with no old
    /// boss under this object.
    /// </summary>
    public void InitBoss() {
        if (craftedBoss != null) {
            Destroy(craftedBoss.gameObject);
            craftedBoss = null;
        }
    }

    public static BossManager getInstance() {
        return main;
    }

    /// <summary>
    /// Base life grows linearly with level: level 0 gives 25000 and level 2 gives 75000.
    /// </summary>
    public static long GetBaseBossLife(int level) {
        return 25000 + level * 25000;
    }

    /// <summary>
    /// Adds a quarter of life per level, computed in float and truncated: life 75000 at level 2
    /// gives 75000 + 37500 = 112500.
    /// </summary>
    public static long GetLevelToBossLife( long life ,int level) {
        return life + (long)( life * level * 0.25f);
    }

    public void setBossData(BOSS_TYPE type,int level) {
        bossLevel = level;

        long bossLifeTmp = BossManager.GetBaseBossLife(level);
        // Gold before the type multiplier. Random.Range with ints excludes its upper bound, so
        // level 2 gives 650 plus 0 to 59, and level 0 gives exactly 250.
        long bossGoldTmp = 250 + level * 200 + UnityEngine.Random.Range(0, level * 30);

        MsgDataManager MsgMaster = GameManager.getInstance().GetMsgDataManager();

        // KingSlime, KingMetal and NONE get no gold multiplier; NONE also leaves BossName as it
        // was.
        switch (type) {
            case BOSS_TYPE.KingSlime:
                BossName = MsgMaster.GetMsgList("boss1");
                break;
            case BOSS_TYPE.KingMetal:
                BossName = MsgMaster.GetMsgList("boss2");
                break;
            case BOSS_TYPE.KingSlime2:
                bossGoldTmp = bossGoldTmp * 5;
                BossName = MsgMaster.GetMsgList("boss3");
                break;
            case BOSS_TYPE.BossGolem:
                bossGoldTmp = bossGoldTmp * 3;
                BossName = MsgMaster.GetMsgList("boss4");
                break;
            case BOSS_TYPE.BossKuzira:
                bossGoldTmp = bossGoldTmp * 5;
                BossName = MsgMaster.GetMsgList("boss5");
                break;
            case BOSS_TYPE.BossMukuro:
                bossGoldTmp = bossGoldTmp * 10;
                BossName = MsgMaster.GetMsgList("boss6");
                break;
            case BOSS_TYPE.BossDarkKing:
                bossGoldTmp = bossGoldTmp * 15;
                BossName = MsgMaster.GetMsgList("boss7");
                break;
            case BOSS_TYPE.BossDragon:
                bossGoldTmp = bossGoldTmp * 30;
                BossName = MsgMaster.GetMsgList("boss8");
                break;
            case BOSS_TYPE.BossDarkKingBroth:
                bossGoldTmp = bossGoldTmp * 40;
                BossName = MsgMaster.GetMsgList("bossParts9-1");
                break;
        }

        // The stage adjustment comes before the level scaling, so the level bonus also scales
        // whatever the stage adds.
        StageDataBase stage = StageDataBaseManager.getInstance().getNowSelStage();
        bossLifeTmp = EnemyManager.AddLifeStageVal(stage, bossLifeTmp);
        bossLifeTmp = GetLevelToBossLife(bossLifeTmp, level);

        // These fields must be filled before bossCreate, which reads bossType to pick the prefab
        // and passes bossLife, bossGold and bossLevel on.
        bossFlag = true;
        bossType = type;
        bossLife = bossLifeTmp;
        bossGold = bossGoldTmp;
        bossCreate();

        // Pauses the battle timer for the boss fight; when the timer does end, bossGameOver runs.
        battleManager.GetBattleTimer().StopTimerMove();
        battleManager.GetBattleTimer().OnTimeEnd += bossGameOver;
    }

    public List<EnemyMove> getBossEnemyList() {
        return craftedBoss.getBossAttackPointList();
    }

    /// <summary>
    /// Sums the parts' maxHp rather than using bossLife, so it reflects any per-part split a
    /// subclass sets; BossMetal's integer split can make it slightly lower than bossLife.
    /// </summary>
    public long GetBossMaxLife () {
        long maxHp = 0;
        List<EnemyMove> enemyMoveList = craftedBoss.getBossAttackPointList();
        foreach (EnemyMove enemy in enemyMoveList) {
            maxHp += enemy.Status.maxHp;
        }
        return maxHp;
    }

    public void bossCreate() {
        for (int i = 0; i < bossOriginal.Length; i++) {

            // Prefab asset names must equal the enum names exactly, e.g. BOSS_TYPE.BossGolem needs
            // a prefab named BossGolem.
            if (bossOriginal[i].name == bossType.ToString()) {
                craftedBoss = Instantiate(bossOriginal[i]);
                break;
            }
        }

        if (craftedBoss == null) {
            Library.LogError("bossCreate NotBOSSERR " + bossType.ToString());
        }

        craftedBoss.SetTargetOriginalObject(targetOriginal);
        craftedBoss.transform.parent = transform;
        // InitHitPoint also runs the boss's firstMove, which starts its entrance and subscribes
        // its death animation to OnDead.
        craftedBoss.InitHitPoint(bossLife, bossGold, bossLevel);
        bossFlag = false;
        GameManager.getInstance().SetScene(GameManager.GAME_SCENE.BOSS_FIRST);
        PlayerManager.GetInstance().PlayerAllWait();
        EnemyManager.getInstance().SetNotCreateFlag(true);

        // Read after InitHitPoint has returned, so any per-part HP a subclass sets is already
        // included.
        long maxLife = getInstance().GetBossMaxLife();
        string name = getInstance().BossName;
        string bossImageName = getInstance().bossType.ToString();

        // KingSlime2 shares the KingSlime image in the life bar.
        if (getInstance().bossType == BOSS_TYPE.KingSlime2) {
            bossImageName = BOSS_TYPE.KingSlime.ToString();
        }
        UI_Battle.main.SettingMaxLife(maxLife, name, bossImageName, false);
        UI_Battle.main.UpdateLifePoint(maxLife, false);
    }

    void bossGameOver() {
        battleManager.GetBattleTimer().StopTimerMove();
        getInstance().GameOverBoss();
    }

    /// <summary>
    /// Any part with hp 1 or more means the boss still lives: the marker moves to the next live
    /// part in the boss's target order and nothing else happens.
    /// </summary>
    public void checkBossDead() {
        List<EnemyMove> enemy = getBossEnemyList();
        for (int i = 0; i < enemy.Count; i++) {
            if (enemy[i].getStatus().hp >= 1) {
                craftedBoss.targetReset();
                return;
            }
        }

        // OnDead runs before the cleanup below, so each subscribed boss starts its dead animation
        // first.
        if( OnDead != null ) { 
            OnDead(); 
        }


        nowBossBattle = false;
        craftedBoss.targetErase();
        EnemyManager.getInstance().returnTargetArrow();
        EnemyManager.getInstance().SetNotCreateFlag(true);
        EnemyManager.getInstance().EnemyAllDelete();
        EffectManager.main.EffectOff();
        var bom = EffectManager.main.EffectCreate(EffectConst.EFFECT_TYPE.BossDeadBom);
        bom.transform.localPosition = craftedBoss.transform.localPosition;
        SoundBgm.main.FadeOutBGM();

        PlayerManager.GetInstance().SetStatus(CharaStatus.CHARA_ACT_STATUS.TURN);
        // Invoke finds BossDead by its name, so renaming it breaks the chain. Treasure follows 3.5
        // s after BossDead, so victory starts 6 s of scaled time after the last part dies.
        Invoke("BossDead", 2.5f);

        battleManager.GetBattleTimer().StopTimerMove();
        GameManager.getInstance().SetScene(GameManager.GAME_SCENE.BOSS_DEAD);
    }

    void BossDead() {
        nowBossBattle = false;
        Destroy(craftedBoss.gameObject);
        Invoke("Treasure", 3.5f);
    }

    void Treasure() {
         GameManager.getInstance().StartVictory();
    }

    /// <summary>
    /// Called by BossObj.bossStart once the entrance ends; it lifts the enemy-creation block that
    /// bossCreate and firstMove set.
    /// </summary>
    public void setNowBossStart() {
        nowBossBattle = true;
        EnemyManager.getInstance().SetNotCreateFlag(false);

        float hp = GameManager.getInstance().specialItemDataBase.GetPlayerHp();
        GameManager.getInstance().SetScene(GameManager.GAME_SCENE.BOSS_SCENE);
 
        if( OnBossStart != null ) {
            OnBossStart();
        }

        // 特殊演出
        if (SaveLoad.GetTutorialHelp() == 9) {
            MsgDataManager MsgMaster = GameManager.getInstance().GetMsgDataManager();
            DialogBase dialog = DialogManager.GetInstance().createDialog(null,
                    MsgMaster.GetMsgList("Tutorial15"),
                    MsgMaster.GetMsgList("Tutorial16"),
                    DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
            Library.timeScaleChange(0f);
            dialog.OnClose += () => {
                Library.UpdateBattleTimeSpeed();
            };
        }
    }

    /// <summary>
    /// bossGameOver runs this when the battle timer ends; the boss then plays its own game-over
    /// sequence.
    /// </summary>
    public void GameOverBoss() {
        EnemyManager.getInstance().SetNotCreateFlag(true);
        craftedBoss.setGameOverMove();
        nowBossBattle = false;
        EnemyManager.getInstance().returnTargetArrow();
        GameManager.getInstance().SetScene(GameManager.GAME_SCENE.GAMEOVER_SCENE);
    }

    public bool getBossBattleNow() {
        return nowBossBattle;
    }

    /// <summary>
    /// Each boss adds DeadAnime here in firstMove; checkBossDead raises it.
    /// </summary>
    public event System.Action OnDead = null;
    public System.Action OnBossStart = null;

}
