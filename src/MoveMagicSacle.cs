/*
 * Effect that grows to 35 on x and y over one second when started, and spins about z at 100
 * degrees per second while held at -75 on x. EndSacle shrinks it over one second, then returns it
 * to the pool.
 */
using UnityEngine;


public class MoveMagicSacle : EffectMain {
    
	public override void OnAwake () {
        base.OnAwake();
    }
    

    public override void OnStart(EffectMain main) {
        transform.localScale = new Vector3(0, 0, 0);
        iTween.ScaleTo(this.gameObject, iTween.Hash("x", 35, "y", 35, "time", 1.0f));
        base.OnStart(main);
    }

    public override void OnMove() {
        Vector3 angle = transform.localEulerAngles;
        angle.x = -75;
        angle.z += Time.deltaTime * 100.0f;
        transform.localEulerAngles = angle;
        
        base.OnMove();
    }

    public void EndSacle()
    {
        iTween.ScaleTo(this.gameObject, iTween.Hash("x", 0, "y", 0, "time", 1.0f));
        // Invoke finds the method by its name text, so renaming InitEffect breaks this call.
        Invoke("InitEffect", 1.0f);
    }

    public override void HitEraseEvent(GameObject obj) {
        base.HitEraseEvent(obj);
    }
}
