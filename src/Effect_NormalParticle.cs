/*
 * Plays its particle system when started, then after MaxTimer seconds (4 unless set in the
 * Inspector) clears every particle and returns itself to the pool.
 */
using UnityEngine;

public class Effect_NormalParticle : EffectMain {


    [SerializeField]
    ParticleSystem Original;

    GameObject CloneObj;

    float timer;

    [SerializeField]
    float MaxTimer = 4.0f;
    

	public override void OnAwake () {
        base.OnAwake();
    }
    
    public override void OnStart(EffectMain main) {

        base.OnStart(main);
        timer = 0.0f;
    }

    public override void OnMove()
    {
        // timer is 0 only on the first frame after OnStart, so Play runs once per start.
        if (timer == 0.0f)
        {
            Original.gameObject.SetActive(true);
            Original.Play(true);
        }
        timer += Time.deltaTime;

        if (timer >= MaxTimer)
        {
            Original.Clear();   // 全ての粒子を削除
            InitEffect();
        }

        base.OnMove();
    }
}
