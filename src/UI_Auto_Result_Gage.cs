/*
 * Shows a shrinking bar after an auto result: SettingAutoGage fills it, Move counts it down each
 * frame, a touch closes it early without firing OnGageTimeEnd, and running out fires OnGageTimeEnd
 * and then closes.
 */
using UnityEngine;

public class UI_Auto_Result_Gage : UIBase
{
    public static UI_Auto_Result_Gage main;
    [SerializeField]
    private GameObject GageObject;

    private float _max_Timer;
    private float _now_Timer;

    public System.Action OnGageTimeEnd;

    [SerializeField]
    private UILabel msg;

    public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);
        type = UIEnum.UI_TYPE.UI_AUTO_RESULT_GAGE;

        msg.text = MsgMaster.GetMsgList("Victory19");
    }

    public override void Move()
    {
        base.Move();

        _now_Timer -= Time.deltaTime;

        // The remaining fraction drives the bar's x scale; with a max of 5 and 2 left the scale is
        // 0.4. Move divides by the max, so SettingAutoGage must run first.
        float time = _now_Timer / _max_Timer;

        if (Library.IsTouch())
        {
            Close();
            return;
        }
        if (_now_Timer <= 0)
        {
            OnGageTimeEnd();
            Close();
        }

        GageObject.transform.localScale = new Vector3(time, 1, 1);


    }

    public void SettingAutoGage(float timer)
    {
        _max_Timer = timer;
        _now_Timer = timer;

        GageObject.transform.localScale = new Vector3(1, 1,1);
    }
}
