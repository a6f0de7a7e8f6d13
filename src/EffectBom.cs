/*
 * Pooled explosion that, once started, spawns one or two copies of BomSmale under a new holder
 * child at random offsets. Each blast plays a sound and is followed by a random 0.1 to 0.25 second
 * pause. The effect then waits one second, destroys the holder and returns itself to the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EffectBom : EffectMain {
    
    GameObject BaseObj;

    [SerializeField]
    GameObject BomSmale;

    float timer;
    
    public override void OnAwake()
    {
		base.OnAwake();
	}
    
    public override void OnStart(EffectMain main) {
        base.OnStart(main);
        timer = 0;

        StartCoroutine(BomMove());
    }

    public override void InitEffect()
    {
        // A reset stops BomMove before it destroys the blast holder, so the holder goes here.
        if (BaseObj != null)
        {
            Destroy(BaseObj);
        }
        base.InitEffect();
    }

    IEnumerator BomMove()
    {
        BaseObj = new GameObject();
        BaseObj.transform.parent = this.transform;
        BaseObj.transform.localPosition = Vector3.zero;

        // Integer Random.Range leaves out its upper bound, so this gives 1 or 2. The offsets below
        // likewise run from -100 to 99.
        int maxBom = UnityEngine.Random.Range(1, 3);
        for (int i = 0;i< maxBom; i++)
        {
            GameObject bom = Instantiate(BomSmale);
            bom.transform.parent = BaseObj.transform;
            bom.transform.localPosition = new Vector3(UnityEngine.Random.Range(-100, 100), UnityEngine.Random.Range(-100, 100), -10 + UnityEngine.Random.Range(-5, 5));

            SoundManager.main.Play(SoundManager.SOUND_TYPE.bomSmale, false, 1.0f, 0.8f);
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.25f));
        }


        yield return new WaitForSeconds(1.0f);

        Destroy(BaseObj);
        InitEffect();
    }
}
