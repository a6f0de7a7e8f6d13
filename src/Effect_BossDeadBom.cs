/*
 * Boss death effect: five BomSmale blasts under a new holder child, at random offsets up to 150
 * either way, each with a sound and a half-second gap. One BossDeadBom blast with a bigger sound
 * then goes off at the centre. After five more seconds the holder is destroyed and the effect
 * returns to the pool, so a full run takes 5 × 0.5 + 5 = 7.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Effect_BossDeadBom : EffectMain {
    
    GameObject BaseObj;

    [SerializeField]
    GameObject BomSmale;

    [SerializeField]
    GameObject BossDeadBom;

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

    public IEnumerator BomMove()
    {
        BaseObj = new GameObject();
        BaseObj.transform.parent = this.transform;
        BaseObj.transform.localPosition = Vector3.zero;

        int maxBom = 5;
        for (int i = 0;i< maxBom; i++)
        {
            GameObject bom = Instantiate(BomSmale);
            bom.transform.parent = BaseObj.transform;
            bom.transform.localPosition = new Vector3(UnityEngine.Random.Range(-150, 150), UnityEngine.Random.Range(-150, 150), -10 + UnityEngine.Random.Range(-5, 5));

            SoundManager.main.Play(SoundManager.SOUND_TYPE.bomSmale, false, 1.0f, 0.8f);
            yield return new WaitForSeconds(0.5f);
        }

        GameObject bomBig = Instantiate(BossDeadBom);
        bomBig.transform.parent = BaseObj.transform;
        bomBig.transform.localPosition = new Vector3(0, 0, -10 + UnityEngine.Random.Range(-5, 5));
        SoundManager.main.Play(SoundManager.SOUND_TYPE.bomBig, false, 1.0f, 0.8f);

        yield return new WaitForSeconds(5.0f);

        Destroy(BaseObj);
        InitEffect();
    }
    
}
