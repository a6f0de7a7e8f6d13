/*
 * Base for every pooled effect: EffectManager calls InitEffect to reset a copy and EffectStart to
 * run it, and Unity then drives it each frame through Update. Subclasses hook in through OnAwake,
 * OnStart, OnFirstMove, OnMove and HitEraseEvent. Damage comes from a character and a shot power
 * set by setPower or pastePower before hitCreate. hitCreate makes a hit box through HitManager and
 * keeps it as the effect's single current hit until InitEffect or the next hitCreate hands it
 * back.
 */
using UnityEngine;

public class EffectMain : MonoBehaviour {

    private long ShotPower;

    private CharaBase   charadata;
    private HitMain nowHit;
    private int EffectPattern;
    
    private Vector3 TargetPoint;

    public AddHitDataBase AwakeningHitDataBase;

    GameObject ReturnMsgObj;

    int patternNumber;

    public Color damageColor = new Color(1, 1, 1);

    bool firstMove = false;

    void Awake()
    {
        transform.eulerAngles = new Vector3(0,0,0);
        OnAwake();
    }
    public virtual void OnAwake(){}

    void Update()
    {
        // Raised by EffectStart, so OnFirstMove runs once, in the first Update after a start,
        // ahead of that frame's OnMove.
        if (firstMove == true) {
            firstMove = false;
            OnFirstMove();
        }

        OnMove();
    }
    

    public void EffectStart() {
        OnStart(this);
        firstMove = true;
    }


    /// <summary>
    /// Called when a copy is made and on every reuse. Overrides should call this base so the copy
    /// is hidden, parented under EffectManager.main, parked at x -500 and freed of its hit box.
    /// </summary>
    public virtual void InitEffect(){
        this.gameObject.SetActive(false);
        transform.parent = EffectManager.main.transform;

        transform.localScale = new Vector3(1, 1, 1);
        transform.localPosition = new Vector3(-500, 0, 0);

        ShotPower = 0;

        AwakeningHitDataBase = null;

        returnHit();
    }

    public void stopEffect() {
    }

    public void SetCharaData(CharaBase chara)
    {
        charadata = chara;
    }


    public void setPower(CharaBase chara, long power) {
        ShotPower = power;
        charadata = chara;
    }

    public void pastePower(EffectMain effectData) {
        setPower(effectData.getCharaData(), effectData.GetShotPower());
    }

    public void SetEffectPattern(int Pattern) {
        EffectPattern = Pattern;
    }

    public int GetEffectPattern() {
        return EffectPattern;
    }

    protected long GetShotPower() {
        return ShotPower;
    }

    public void setTargetPoint(Vector3 target) {
        TargetPoint = target;
    }

    public Vector3 getTargetPoint() {
        return TargetPoint;
    }

    //当たり判定の生成
    public void hitCreate(Vector3 hitSize, Vector3 hold, Vector3 pointAdd, float hitTimer, bool hitDead, EnemyStatus.DEAD_TYPE deadType, int HitNum, float PowerVal) {
        hitCreate(hitSize, hold, Vector3.zero, pointAdd, hitTimer, hitDead, deadType, HitNum, PowerVal);
    }

    //当たり判定の生成
    public void hitCreate(Vector3 hitSize, Vector3 hold, Vector3 holdRandom, Vector3 pointAdd, float hitTimer, bool hitDead, EnemyStatus.DEAD_TYPE deadType, int HitNum, float PowerVal) {
        returnHit();
        Vector3 point = transform.localPosition;

        // Damage is ShotPower times PowerVal, truncated: 1000 with PowerVal 1.5 gives 1500, and
        // with 0.25 gives 250.
        nowHit = HitManager.GetInstance().hitAdd(charadata, point, (long)(ShotPower * PowerVal), (Vector2)hitSize, hitDead, deadType, hold, holdRandom, HitNum, hitTimer, false);
        nowHit.transform.parent = this.transform;
        nowHit.transform.localPosition = pointAdd;
        nowHit.transform.localScale = new Vector3(1, 1, 1);

        // Pure black counts as unset and becomes white.
        if(damageColor.r == 0.0f && damageColor.g == 0.0f && damageColor.b == 0.0f)
        {
            damageColor = new Color(1, 1, 1);
        }

        // Handlers already on the hit box are dropped so its HitEvent leads only to this effect's
        // HitEraseEvent.
        if(nowHit.HitEvent != null)
        {
            nowHit.HitEvent = null;
        }

        nowHit.AwakeningHitDataBase = AwakeningHitDataBase;

        nowHit.HitEvent += (GameObject obj) => {
            HitErase(obj);
        };
    }

    /// <summary>
    /// Does nothing when no hit is held.
    /// </summary>
    private void returnHit() {
        if (nowHit) {
            nowHit.transform.parent = HitManager.GetInstance().transform;
            nowHit.gameObject.SetActive(false);
            nowHit = null;
        }
    }

    public HitMain getHitObj() {
        return nowHit;
    }

    public void SetReturnMsgObj(GameObject obj) {
        ReturnMsgObj = obj;
    }


    public virtual void OnMove() {}
    public virtual void OnStart(EffectMain main) {}

    public virtual void OnFirstMove() { }
    public virtual void HitEraseEvent(GameObject obj) { }
    

    void HitErase(GameObject obj) {
        HitEraseEvent(obj);
    }

    protected CharaBase getCharaData()
    {
        return charadata;
    }

    /// <summary>
    /// Aims at the player's current target, else at a random enemy, and gives 0 when no enemy is
    /// found.
    /// </summary>
    protected float CalculationEnemyAngle()
    {
        float angle = 0.0f;

        EnemyMove enemy = PlayerManager.GetInstance().getEnemyTarget();

       if(enemy == null)
        {
           enemy = EnemyManager.getInstance().getEnemyRandom();
        }

        if (enemy == null)
        {
            angle = 0.0f;
        }
        else
        {
            angle = Lib_MoveBase.getTargetAngle(this.transform.position, enemy.transform.position);
        }

        

        return angle;
    }
}
