/*
 * Keeps one pool of EffectMain copies per effect type. Awake registers the manager as
 * EffectManager.main and loads each type's prefab from Resources. EffectCreate then hands out an
 * idle copy; failing that it makes a new one until the type's EffectMax cap, and past the cap it
 * restarts the first copy. EffectOff resets every copy, and EffectClear destroys them and starts
 * over with empty pools.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectManager:MonoBehaviour
{
    List<GameObject>                _originalResourceObjects;
    List<List<EffectMain>> _effectDataList;

    public static EffectManager main;

    void Awake()
    {
        EffectManager.main = this;

        EffectResourceLoad();
    }

    void EffectResourceLoad()
    {
        
        _originalResourceObjects = new List<GameObject>();
        ClearList();
        for (int i = 0; i < (int)EffectConst.EFFECT_TYPE.Num; i++)
        {
            // Parsing the number's text yields the enum value with that number, so 15 gives Bom
            // and the path Effect/Bom.
            EffectConst.EFFECT_TYPE type = (EffectConst.EFFECT_TYPE)System.Enum.Parse(typeof(EffectConst.EFFECT_TYPE), (i).ToString());
            string path = "Effect/" + type.ToString();
            GameObject resource = (GameObject)Resources.Load(path);
            if (resource == null)
            {
                // A missing prefab is only logged; a null slot is still added so indices keep
                // matching the enum.
                Debug.LogError("EffectManager ERR " + path);
            }
            _originalResourceObjects.Add(resource);
        }
    }



    public EffectMain EffectCreate(EffectConst.EFFECT_TYPE type)
    {
        int intType = (int)type;
        List<EffectMain> resourceList = _effectDataList[intType];
        foreach (EffectMain efdata in resourceList) {
            if (efdata.gameObject.activeSelf == false){
                return EffectStart(efdata);
            }
        }

        int MaxResource = EffectConst.EffectMax[intType];
        if (resourceList.Count >= MaxResource)
        {
            return EffectStart(resourceList[0]);
        }

        GameObject cloneObj = GameObject.Instantiate(_originalResourceObjects[intType]);
        cloneObj.transform.parent = this.transform;
        // Copies are named in creation order, such as Bom0, Bom1.
        cloneObj.name = type.ToString() + resourceList.Count;
        EffectMain newEffect = cloneObj.GetComponent<EffectMain>();
        newEffect.InitEffect();

        resourceList.Add(newEffect);
        
        return EffectStart(newEffect);
    }

    //エフェクトの削除
    public void EffectOff() {
        foreach(List<EffectMain> effectDataList in _effectDataList) {
            foreach (EffectMain efdata in effectDataList) {
                efdata.InitEffect();
            }
        }
    }

    //エフェクトの削除
    public void EffectClear() {
        foreach (List<EffectMain> effectDataList in _effectDataList) {
            foreach (EffectMain efdata in effectDataList) {
                GameObject.Destroy(efdata.gameObject);
            }
        }
        // The lists are rebuilt so they hold no destroyed copies.
        ClearList();
    }

    public List<EffectMain> GetEffectDataList(EffectConst.EFFECT_TYPE type) {
        return _effectDataList[(int)type];
    }

    /// <summary>
    /// Every handout resets first, so a restarted busy copy also drops its hit box before running
    /// again.
    /// </summary>
    private EffectMain EffectStart(EffectMain efdata) {
        efdata.InitEffect();
        efdata.gameObject.SetActive(true);
        efdata.EffectStart();
        return efdata;
    }

    private void ClearList() {
        _effectDataList = new List<List<EffectMain>>();
        for (int i = 0; i < (int)EffectConst.EFFECT_TYPE.Num; i++) {
            _effectDataList.Add(new List<EffectMain>());
        }
    }
}
