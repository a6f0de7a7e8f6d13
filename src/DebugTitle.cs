/*
 * Draws a column of debug buttons on each GUI pass, but only while Library.DEBUG is true. Each
 * button edits the save data held in SaveLoad or the GameManager's records, and most then call
 * SaveAll so the change is written. Rows sit 20 pixels apart because FontY grows by 20 after each
 * button, and a black label under the last row shows Library.DebugMsg. The character buttons go
 * through charaMax, which saves and reloads the game scene itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class DebugTitle : MonoBehaviour {

    void OnGUI()
    {
        if (Library.DEBUG == false)
        {
            return;
        }

        float FontX = 0;
        float FontY = 0;
        
        // Wipes the save data, writes the fresh state at once, then reloads the game scene.
        if (GUI.Button(new Rect(10, FontX + FontY, 210, 20), "データリセット"))
        {
            SaveLoad._InitializeSaveData();
            SaveLoad.SaveAll();
            SceneManager.LoadScene("game"); 
        }
        FontY += 20;

        if (GUI.Button(new Rect(10, FontX + FontY, 210, 20), "カギゲット"))
        {
            // Adds 10 skill books to each of ids 0 to 4. This button does not call SaveAll, so the
            // books are written only by a later save.
            SaveLoad.MaterialData.AddSkillBook(0, 10);
            SaveLoad.MaterialData.AddSkillBook(1, 10);
            SaveLoad.MaterialData.AddSkillBook(2, 10);
            SaveLoad.MaterialData.AddSkillBook(3, 10);
            SaveLoad.MaterialData.AddSkillBook(4, 10);
        }
        FontY += 20;

        if (GUI.Button(new Rect(10, FontX + FontY, 210, 20), "ボス発生"))
        {
            // Story progress is raised even when no raid stage comes back. A result of -1 means
            // there is none, and then nothing is saved on this press.
            SaveLoad.AddStoryProgress();
            int newBossStageNum = StageDataBaseManager.getInstance().GetNewRaidStage();
            if (newBossStageNum != -1)
            {
                SaveLoad.addBossStage(newBossStageNum);
                SaveLoad.SaveAll();
            }
        }
        FontY += 20;

        if (GUI.Button(new Rect(10, FontX + FontY, 210, 20), "全スキル習得"))
        {
            // charaMax saves and requests a scene load on each of its seven calls. The loop still
            // covers characters 0 to 6 because a Unity scene load does not happen immediately.
            for (int i = 0; i < 7; i++)
            {
                charaMax(i);
            }
            SaveLoad.SaveAll();
        }
        FontY += 20;

        if (GUI.Button(new Rect(10, FontX + FontY, 210, 20), "全ステーじクリア"))
        {
            // Adds 20 to every stage's levelMemory entry, so pressing twice adds 40.
            for (int i = 0; i < SaveLoad.MySystemData.save_stage_levelMemory.Length; i++)
            {
                SaveLoad.MySystemData.save_stage_levelMemory[i] += 20;
            }
            SaveLoad.SaveAll();
        }
        FontY += 20;

        if (GUI.Button(new Rect(10, FontX + FontY, 210, 20), "全ステーじ+10Lv"))
        {
            for (int i = 0; i < SaveLoad.MySystemData.save_stage_levelMemory.Length; i++)
            {
                SaveLoad.MySystemData.save_stage_level[i] += 10;
            }
            SaveLoad.SaveAll();
        }
        FontY += 20;

        if (GUI.Button(new Rect(10, FontX + FontY, 210, 20), "VSドラモスまで"))
        {

            // Entries 200 to 202 are incremented, so repeated presses keep raising them. Entries
            // 204 and 205 are set to fixed values in both arrays.
            SaveLoad.MySystemData.save_stage_levelMemory[200]++;  //ドラモス
            SaveLoad.MySystemData.save_stage_levelMemory[201]++;  //ギガデス
            SaveLoad.MySystemData.save_stage_levelMemory[202]++;  //アッシュ
            SaveLoad.MySystemData.save_stage_levelMemory[203]++;
            SaveLoad.MySystemData.save_stage_levelMemory[204] = 1;
            SaveLoad.MySystemData.save_stage_levelMemory[205] = 1;

            SaveLoad.MySystemData.save_stage_level[204] = 1;
            SaveLoad.MySystemData.save_stage_level[205] = 1;

            SaveLoad.MySystemData.save_stage_levelMemory[9] += 10;    //アシマシ

            SaveLoad.SaveAll();
        }
        FontY += 20;

        if (GUI.Button(new Rect(10, FontX + FontY, 210, 20), "VSアシュラムクロまで"))
        {
            
            // Same increments as the button above, but here 203 is set to 1 and 204 and 205 are
            // cleared. Pressing this after the button above therefore undoes its 204 and 205
            // values.
            SaveLoad.MySystemData.save_stage_levelMemory[200]++;  //ドラモス
            SaveLoad.MySystemData.save_stage_levelMemory[201]++;  //ギガデス
            SaveLoad.MySystemData.save_stage_levelMemory[202]++;  //アッシュ
            SaveLoad.MySystemData.save_stage_levelMemory[203] = 1;
            SaveLoad.MySystemData.save_stage_levelMemory[204] = 0;
            SaveLoad.MySystemData.save_stage_levelMemory[205] = 0;

            SaveLoad.MySystemData.save_stage_level[203] = 1;

            SaveLoad.MySystemData.save_stage_levelMemory[7] += 10;    //ソロ

            SaveLoad.SaveAll();
        }
        FontY += 20;


        if (GUI.Button(new Rect(10, FontX + FontY, 210, 20), "Pushテスト10秒"))
        {
            // Schedules a local notification 10 seconds from now with the fixed texts Message and
            // Title.
            int pushepochTime = 10;         //秒
            UniLocalNotification.Register(pushepochTime, "Message", "Title");
        }
        FontY += 20;

        if (GUI.Button(new Rect(10, FontX + FontY, 210, 20), "ゆうしゃテスト"))
        {
            int charaKind = 0;   //チャラクター番号
            // Puts character 0 in party slot 0 and maxes its skills; the button below does the
            // same for character 4.
            charaTest(charaKind);
        }
        FontY += 20;

        if (GUI.Button(new Rect(10, FontX + FontY, 210, 20), "テスト"))
        {
            int charaKind = 4;   //チャラクター番号
            charaTest(charaKind);
        }
        FontY += 20;

        if (GUI.Button(new Rect(10, FontX + FontY, 210, 20), "どうぐゲット"))
        {
            // Gives 100 of every special item listed in the GameManager's item database.
            var itemDatas = GameManager.getInstance().specialItemDataBase.itemDatas;
            foreach (var data in itemDatas)
            {
                SaveLoad.MySystemData.AddSpecialItem(data.id, 100);
            }
            SaveLoad.SaveAll();
        }
        FontY += 20;

        if (GUI.Button(new Rect(10, FontX + FontY, 210, 20), "どうぐ破棄"))
        {
            // Empties the owned special-item list and saves it.
            SaveLoad.MySystemData.InitSpecialItemList();
            SaveLoad.SaveAll();
        }
        FontY += 20;

        if (GUI.Button(new Rect(10, FontX + FontY, 210, 20), "SPクエストリセット"))
        {
            // Reshuffles the special quest stages and saves the result.
            GameManager.getInstance().stageDataSaveLoad.ShuffleRandomStage(false);
            SaveLoad.SaveAll();
        }
        FontY += 20;

        if (GUI.Button(new Rect(10, FontX + FontY, 210, 20), "クリア数＋１０００"))
        {
            GameManager.getInstance().stageDataSaveLoad.AddClearStageNum(1000);
            SaveLoad.SaveAll();
        }
        FontY += 20;

        if (GUI.Button(new Rect(10, FontX + FontY, 210, 20), "Lvアップ"))
        {
            AllLevelUp();
            SaveLoad.SaveAll();
        }
        FontY += 20;

        if (GUI.Button(new Rect(10, FontX + FontY, 210, 20), "廃課金"))
        {
            // Crystals are added to the save data, and a crystal item is also spawned at
            // Vector3.zero with the same 2000.
            SaveLoad.MaterialData.AddCristal(2000);
            ItemManager.getInstance().createItem(Vector3.zero, 2000, ItemMove.ITEM_TYPE.CRISTAL, false);
            SaveLoad.SaveAll();
        }
        FontY += 20;


        if (GUI.Button(new Rect(10, FontX + FontY, 210, 20), "時間りせっと"))
        {
            SaveLoad.MySystemData.saveDataValLong[12] = 0;
            SaveLoad.MySystemData.saveDataValLong[17] = 0;
            SaveLoad.SaveAll();
        }
        FontY += 20;


        if (GUI.Button(new Rect(10, FontX + FontY, 210, 20), "スライムキング上位出現"))
        {
            // Sets fixed values rather than adding, so pressing again changes nothing.
            SaveLoad.MySystemData.save_stage_levelMemory[150] = 15;    //スライムキング
            SaveLoad.MySystemData.save_stage_levelMemory[220] = 1;    //オタボ最初
            SaveLoad.SaveAll();
        }
        FontY += 20;

        if (GUI.Button(new Rect(10, FontX + FontY, 210, 20), "ブロス出現"))
        {
            SaveLoad.MySystemData.save_stage_levelMemory[154] = 16;    //スライムキング
            SaveLoad.MySystemData.save_stage_levelMemory[206] = 1;    //ブロス
            SaveLoad.SaveAll();
        }
        FontY += 20;

        if (GUI.Button(new Rect(10, FontX + FontY, 210, 20), "チュートリアルクリア"))
        {
            SaveLoad.SetTutorialFirstHelp(11);
            SaveLoad.SaveAll();
        }
        FontY += 20;

        if (GUI.Button(new Rect(10, FontX + FontY, 210, 20), "ランキングダミーデータ作成"))
        {
            // Starts the GameManager's dummy ranking routine; nothing is saved here.
            GameManager.getInstance().StartTestAddRanking();
        }
        FontY += 20;

        if (GUI.Button(new Rect(10, FontX + FontY, 210, 20), "デバックメッセージクリア"))
        {
            Library.DebugMsgClear();
        }
        FontY += 20;

        if (GUI.Button(new Rect(10, FontX + FontY, 210, 20), "デバックオフ"))
        {
            // Destroying this object removes the panel, since OnGUI only runs on a live component.
            Destroy(this.gameObject);
        }
        FontY += 20;

        // A fresh style with black text is built on every GUI pass for the message label.
        GUIStyle txtStyle = new GUIStyle();
        GUIStyleState txtStyleState = new GUIStyleState();
        txtStyleState.textColor = new Color(0, 0, 0);
        txtStyle.normal = txtStyleState;
        GUI.Label(new Rect(10, FontX + FontY, 1210, 20), "Debug:" + Library.DebugMsg, txtStyle);
    }
        
    int BGMnum;

    /// <summary>
    /// Sets party slot 0 to charaKind and slots 1 and 2 to 100, then runs charaMax, which saves and
    /// reloads the scene.
    /// </summary>
    void charaTest(int charaKind)
    {
        SaveLoad.set_party_List(0, charaKind);
        SaveLoad.set_party_List(1, 100);
        SaveLoad.set_party_List(2, 100);
        
        charaMax(charaKind);
    }

    /// <summary>
    /// Each of the seven characters gets the same experience amount: the value GetNextExp returns
    /// for 149.
    /// </summary>
    private void AllLevelUp()
    {
        long exp = GameManager.getInstance().charaStatusSaveData.GetNextExp(149);   //必要スキルSP

        for (int i = 0; i < 7; i++)
        {
            GameManager.getInstance().charaStatusSaveData.Add_player_Exps(i, exp);
        }
    }


    /// <summary>
    /// For skill slots 0 to 5 this makes one add_skill_Levels call and adds 100 awakening, then
    /// saves and reloads the game scene. Any steps the caller runs later in the same frame still
    /// happen before the new scene.
    /// </summary>
    void charaMax(int charaKind)
    {
        SaveLoad.add_skill_Levels(charaKind, 0);
        SaveLoad.AddSkillAwakeningPar(charaKind, 0, 100);
        SaveLoad.add_skill_Levels(charaKind, 1);
        SaveLoad.AddSkillAwakeningPar(charaKind, 1, 100);
        SaveLoad.add_skill_Levels(charaKind, 2);
        SaveLoad.AddSkillAwakeningPar(charaKind, 2, 100);
        SaveLoad.add_skill_Levels(charaKind, 3);
        SaveLoad.AddSkillAwakeningPar(charaKind, 3, 100);
        SaveLoad.add_skill_Levels(charaKind, 4);
        SaveLoad.AddSkillAwakeningPar(charaKind, 4, 100);
        SaveLoad.add_skill_Levels(charaKind, 5);
        SaveLoad.AddSkillAwakeningPar(charaKind, 5, 100);

        SaveLoad.SaveAll();

        SceneManager.LoadScene("game");
    }

}
