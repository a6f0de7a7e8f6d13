using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts battleCounterTime down only while countMode is true; nothing in this class sets either
/// field, and reaching zero triggers nothing here.
/// </summary>
public class BattleCounter : MonoBehaviour
{

    private float battleCounterTime = 0f;
    private bool countMode = false;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(countMode == true) {
            battleCounterTime -= Time.deltaTime;
            if(battleCounterTime <= 0f) {
            }
        }
    }
}
