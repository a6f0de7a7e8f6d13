/*
 * Holds one character's battle state: a cooldown per skill slot, an SP gauge from 0 to 100, a lock
 * on SP gain after a special skill, a first-in-first-out queue of reserved skills, and the
 * experience earned this battle. BattleDataInit must run before the cooldown checks, since it
 * creates SkillDelay. Each call to TimeToStatusChange then ages the cooldowns and adds SP, scaled
 * by Time.deltaTime. Every SP gain that is not blocked calls back into PlayerManager to refresh
 * that character's display. PlaySpecialSkill adds reservations, and NextSkillReservationToRemove
 * reads them back oldest first.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharaStatus
{
    /// <summary>
    /// on あたったら落ちていく
    /// off 地にはらばう
    /// </summary>
    public enum ACT_DEAD_TYPE
    {
        BLOW,
        UNDER,
    }
    public enum CHARA_ACT_STATUS
    {
        FIRST,  // 最初だけに動く処理
        MOVE_START_POINT, // 初期位置に移動
        NORMAL,         // 通常
        DASH_TARGET,  // ターゲットに向かって移動
        OVERLAP_MOVE, // 重なり防止の移動
        TARGET_POINT, // あらかじめ指定したポイントに向かって移動
        KAMAE,          // 構えの状態
        ACTION,         // スキルアクション
        TURN,           // 後ろを向く
        DEAD,    // 死んでいる
        DAMAGE,         // ダメージを受けて気絶
        SKILL_WAIT, //スキル溜め状態
    }
    public enum CHARA_TARGET
    {
        BOSS_TARGET,
        NEAR_TARGET,
        FOR_TARGET,
        RANDOM_TARGET,
    }

    /// <summary>
    /// Owner character; PlaySpecialSkill reads its special skill index and its skill fixing data.
    /// </summary>
    CharaBase _charaBase;
    public CharaStatus.CHARA_TARGET targetType;
    public CHARA_ACT_STATUS act_Status;
    /// <summary>
    /// Indexed by skill slot; a slot is usable once its value has counted down to zero or below.
    /// BattleDataInit creates it with 25 slots, so it is null until then.
    /// </summary>
    public float[] SkillDelay { get; private set; } // スキルクールタイム
    public float Now_Sp { get; private set; }

    public long skillBit;       // 選択しているスキル
    public long skillBitNow;   // 実行しているスキル
    /// <summary>
    /// addSp passes this to PlayerManager.UpdateSpecial, which uses it to index Players.
    /// </summary>
    public int charaIndex;      // 何番目のキャラか

    // SP切れ
    public bool notAddSpecial;          // SP加算させない
    /// <summary>
    /// Seconds left on the SP lock; notAddSpecialRelease counts it down.
    /// </summary>
    public float notAddSpecialTimer;    // SP加算させない期間


    // ここは貯めたスキルを覚えている仕組み
    // キャラクターの先頭一覧を取る・溜めていないならそれを溜めていなければ一つ溜め
    // 配列で保管しています
    List<int/*スキルの種類*/> _stackSkillReservationList = new List<int>();

    public CharaStatus(CharaBase charabase)
    {
        _charaBase = charabase;
    }

    /// <summary>
    /// True when the slot's remaining cooldown is zero or negative; indexing throws if
    /// BattleDataInit has not yet created SkillDelay.
    /// </summary>
    public bool SkillUseOk(int index)
    {
        if (SkillDelay[index] > 0)    // 使用不可能
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// A slot is selectable only when its cooldown is finished and it has no pending reservation,
    /// so this check never lets one skill be queued twice.
    /// </summary>
    public bool SkillSelectOk(int index)
    {
        if (!SkillUseOk(index))
        {
            return false;
        }
        if (_stackSkillReservationList.Contains(index))
        {
            return false;
        }
        return true;
    }
    public void setSkillDelay(float delay, int index)
    {
        SkillDelay[index] = delay;
    }

    public void BattleDataInit()
    {
        // A fresh array, so every cooldown restarts at zero, which means ready.
        SkillDelay = new float[25];
        // At tutorial help values of 3 or below, a character starts with a fixed 80 SP; otherwise
        // start SP is random between 0 and 50.
        if (SaveLoad.GetTutorialHelp() <= 3)
        {
            SetSpecial(80);
        }
        else
        {
            SetSpecial(Random.Range(0f, 50f));
        }
        _stackSkillReservationList.Clear();
    }
    public void SetSpecial(float val)
    {
        Now_Sp = val;
    }
    /// <summary>
    /// Gains are dropped while the lock is on, and no display update is sent then. Otherwise the
    /// sum is capped at 100, e.g. 98 + 5 gives 100, and PlayerManager is told to refresh this slot.
    /// </summary>
    public void addSp(float sp)
    {
        if (notAddSpecial)
        {
            return;
        }
        Now_Sp += sp;
        if (Now_Sp >= 100f)
        {
            Now_Sp = 100f;
        }
        PlayerManager.GetInstance().UpdateSpecial(charaIndex);
    }
    /// <summary>
    /// While the lock is on, each call subtracts Time.deltaTime from its timer; once the timer
    /// reaches zero or below it is clamped to 0 and SP gain is allowed again.
    /// </summary>
    public void notAddSpecialRelease()
    {
        if (notAddSpecial)
        {
            notAddSpecialTimer -= Time.deltaTime;
            if (notAddSpecialTimer <= 0)
            {
                notAddSpecialTimer = 0f;
                notAddSpecial = false;
            }
        }
    }

    /// <summary>
    /// Queues the owner's special skill, locks SP gain for that skill's fixing delay and empties
    /// the gauge. SetSpecial does not refresh the display, so StackSkillReservation calls
    /// UpdateSpecial afterwards.
    /// </summary>
    public void PlaySpecialSkill()
    {
        AddSkillReservationList(_charaBase.SpecialSkillIndex);
        notAddSpecial = true;
        notAddSpecialTimer = _charaBase.skillFixingStatus.getSkillFixingDelay(_charaBase.SpecialSkillIndex);
        SetSpecial(0);
    }

    /// <summary>
    /// Returns early until BattleDataInit has run. Cooldowns shrink by the frame time and may end
    /// slightly below zero, which SkillUseOk still reads as ready.
    /// </summary>
    public void TimeToStatusChange()
    {
        if (SkillDelay == null)
        {
            return;
        }
        for (int lp = 0; lp < SkillDelay.Length; lp++)
        {
            if (SkillDelay[lp] > 0)
            {
                SkillDelay[lp] -= Time.deltaTime;
            }
        }

        // SP gained per second rises as the battle timer falls. With a maximum of 120, a timer of
        // 80 or less gives 5, 60 or less gives 6 and 30 or less gives 7. The checks run in that
        // order, so the lowest band wins.
        float rengeki = 3;
        BattleTimer battleTimer = GameManager.getInstance().GetBattleManager().GetBattleTimer();
        if (battleTimer.GetTimer() <= battleTimer.GetMaxTimer()/3*2)
        {
            rengeki = 5;
        }
        if (battleTimer.GetTimer() <= battleTimer.GetMaxTimer() / 2)
        {
            rengeki = 6;
        }
        if (battleTimer.GetTimer() <= battleTimer.GetMaxTimer() / 4)
        {
            rengeki = 7;
        }

        // At the base rate of 3, an empty gauge fills in about 33 seconds.
        addSp(Time.deltaTime * rengeki);
    }

    /// <summary>
    /// Raw experience gathered this battle, before the item bonus.
    /// </summary>
    long exp;
    public void AddExp(long exp)
    {
        this.exp += exp;
    }

    /// <summary>
    /// Adds the item bonus as a percentage, truncated: 200 exp with a 15 percent bonus gives 200 +
    /// 30 = 230.
    /// </summary>
    public long GetItemAddExp()
    {
        long itemAdd = (long)((exp * GameManager.getInstance().specialItemDataBase.GetAllExpUp())/100f);

        return exp + itemAdd;
    }
    /// <summary>
    /// PlayerManager.SaveAddExp calls this after writing the experience to the save data.
    /// </summary>
    public void InitExp()
    {
        exp = 0;
    }

    #region 貯めスキル一覧に関する仕組み


    /// <summary>
    /// Appends without checking for duplicates; SkillSelectOk is what refuses a slot that is
    /// already queued.
    /// </summary>
    public void AddSkillReservationList(int index)
    {
        _stackSkillReservationList.Add(index);
    }

    public void RemoveSkillReservationList(int index)
    {
        _stackSkillReservationList.Remove(index);
    }

    /// <summary>
    /// 先頭の溜めスキルを続けるかどうか//
    /// Listから削除もする
    /// </summary>
    /// <returns></returns>
    public int NextSkillReservationToRemove()
    {
        // Pops the oldest reservation, or returns -1 when the queue is empty. Remove drops the
        // first matching entry, which is the head itself.
        if (_stackSkillReservationList.Count >= 1)
        {
            int skillType = _stackSkillReservationList[0];
            _stackSkillReservationList.Remove(skillType);
            return skillType;
        }
        return -1;
    }
    #endregion
}
