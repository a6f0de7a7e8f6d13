/*
 * Keeps notice badges on town and stage icons in step with the save data while the home map is
 * shown. The constructor looks up the ViewLabels of five icons once, by GameObject name, under the
 * town and stage roots. StartUpdateDisp then runs the UpdateDisp loop on the PlayerManagerMap
 * instance, because this class is not a MonoBehaviour and cannot host a coroutine itself. The loop
 * re-checks every two seconds until StopUpdateDisp ends it. Only one loop exists at a time, since
 * starting always stops the previous one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TownIconDisp
{
    ViewLabels Treasure = null;
    ViewLabels Chara = null;
    ViewLabels Gacha = null;
    ViewLabels SpecialDungeon = null;
    ViewLabels Raid = null;

    Coroutine dispCoroutine = null;

    /// <summary>
    /// Treasure, Chara and Gacha are searched only under townObj, and Raid and SpecialDungeon only
    /// under Stage. The stage child must be named "Random" to become SpecialDungeon. A name that is
    /// not found leaves its field null, and UpdateDisp dereferences every field except Treasure.
    /// </summary>
    public TownIconDisp(GameObject townObj,GameObject Stage)
    {
        foreach (ViewLabels obj in townObj.transform.GetComponentsInChildren<ViewLabels>() )
        {
            switch (obj.gameObject.name)
            {
                case "Treasure":
                    Treasure = obj;
                    break;
                case "Chara":
                    Chara = obj;
                    break;
                case "Gacha":
                    Gacha = obj;
                    break;
            }

        }
        foreach (ViewLabels obj in Stage.transform.GetComponentsInChildren<ViewLabels>())
        {
            switch (obj.gameObject.name)
            {
                case "Raid":
                    Raid = obj;
                    break;
                case "Random":
                    SpecialDungeon = obj;
                    break;
            }

        }
    }

    /// <summary>
    /// Stopping first keeps a second call from leaving an older loop running on the shared
    /// PlayerManagerMap host.
    /// </summary>
    public void StartUpdateDisp()
	{
        StopUpdateDisp();
        dispCoroutine = PlayerManagerMap.GetInstance().StartCoroutine(UpdateDisp());
    }

    public void StopUpdateDisp()
    {
        if (dispCoroutine != null)
        {
            PlayerManagerMap.GetInstance().StopCoroutine(dispCoroutine);
            dispCoroutine = null;
        }
    }

    /// <summary>
    /// Each pass sets every badge to on or off, so a state that turns false clears its badge within
    /// two seconds. The single WaitForSeconds instance is reused across passes.
    /// </summary>
    IEnumerator UpdateDisp()
    {
        WaitForSeconds wait = new WaitForSeconds(2.0f);
        while (true)
        {
            if (isCharaLevelUp() == true)
            {
                Chara.objs[0].gameObject.SetActive(true);
            }
            else
            {
                Chara.objs[0].gameObject.SetActive(false);
            }
            if (SaveLoad.GachaData.IsFreeGachaOk() == true)
            {
                Gacha.objs[0].gameObject.SetActive(true);
            }
            else
            {
                Gacha.objs[0].gameObject.SetActive(false);
            }

            // Raid hides or shows its whole icon, while the other icons toggle only their first
            // child object, objs[0].
            List<int> bossList = SaveLoad.getRaidStageList();
            if (bossList.Count >= 1)
            {
                Raid.gameObject.SetActive(true);
            }
            else
            {
                Raid.gameObject.SetActive(false);
            }

            // The special dungeon badge needs the reset check and at least one random stage played
            // three times or fewer. For play counts {5, 2}, the second stage gives 2 <= 3, so the
            // search stops with true.
            List<int> randomStages = GameManager.getInstance().stageDataSaveLoad.GetRandomStage();
            bool hasPlayableStage = false;
            for (int i = 0; i < randomStages.Count; i++)
            {
                StageDataBase stageData = StageDataBaseManager.getInstance().GetStage(randomStages[i]);
                int playNum = GameManager.getInstance().stageDataSaveLoad.GetStagePlayNum(stageData.stageId);
                if (playNum <= 3)
                {
                    hasPlayableStage = true;
                    break;
                }
            }
            if (SaveLoad.IsOK_ResetSpecialShuffle() == true && hasPlayableStage == true)
            {
                SpecialDungeon.objs[0].gameObject.SetActive(true);
            }
            else
            {
                SpecialDungeon.objs[0].gameObject.SetActive(false);
            }

            yield return wait;
        }
    }

    /// <summary>
    /// Returns true as soon as any skill of the three party members can be levelled with the gold
    /// on hand. A skill is skipped when its level is 0, when it is at or above its maximum, or when
    /// its cost is 0. For example, level 2 of max 5 costing 300 gold, with 500 gold held, returns
    /// true.
    /// </summary>
    bool isCharaLevelUp()
    {
        for (int i = 0; i < 3; i++)
        {
            int charaNo = SaveLoad.Get_Party_List(i);
            // A slot holding 100 is skipped before it can be used as a skill_Levels row index.
            if (charaNo == 100)
            {
                continue;
            }
            for (int j = 0; j < 6; j++)
            {
                int level = SaveLoad.MySystemData.skill_Levels[charaNo, j];
                if (level == 0)
                {
                    continue;
                }
                int maxLevel = SaveLoad.GetSkillMaxLevel(charaNo, j);
                if (level >= maxLevel)
                {
                    continue;
                }
                int levelUpMoney = SaveLoad.getSkillLevelUpMoney(charaNo, j);
                if (levelUpMoney == 0)
                {
                    continue;
                }

                long nowGold = SaveLoad.MaterialData.getGold();
                if (nowGold >= levelUpMoney)
                {
                    return true;
                }
            }
        }
        return false;
    }

}
