/*
 * Pooled aura that tilts back on start, then follows its character every frame; its particle start
 * colour can be changed at any time.
 */
using UnityEngine;

public class AuraMove : EffectMain {

    [SerializeField]
    ParticleSystem AuraEffect;

	public override void OnAwake () {
        base.OnAwake();
    }
    
    public override void OnStart(EffectMain main) {
        transform.localEulerAngles = new Vector3(-75, 0, 0);

        base.OnStart(main);
    }

    public void ColorChange(Color col) {
        AuraEffect.startColor = col;
    }


    public override void OnMove()
    {
        base.OnMove();

        // Needs a character set first; an anime point of (0, 100, 0) places the aura at (0, 80,
        // 10).
        Vector3 pos = getCharaData().GetAnimePointBase();
        pos.y -= 20;
        pos.z += 10;

        transform.localPosition = pos;
    }

    public override void HitEraseEvent(GameObject obj)
    {
        base.HitEraseEvent(obj);
    }
}
