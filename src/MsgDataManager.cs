/*
 * Reads every row of the msg_master CSV from Resources once, when constructed. Looks up rows by id
 * and returns the text in the language index taken from the saved system settings.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MsgDataManager
{

    List<MsgData> _msgDataList;

    /// <summary>
    /// 日本語、英語、中国語、韓国語
    /// </summary>
    const int MAX_LANGUAGE = 4;

    public enum LANGUAGE_TYPE
    {
        JAPAN,
        ENG,
        CHINA,
        KOREAN,
        LANGUAGE_NUM
    }


    public class MsgData
    {
        public string id = string.Empty;
        /// <summary>
        /// Index i holds CSV column 1 + i, so columns 1 to 4 follow JAPAN, ENG, CHINA and KOREAN in
        /// enum order.
        /// </summary>
        public string[] msg = new string[MAX_LANGUAGE];
    }

    public MsgDataManager()
    {
        _msgDataList = new List<MsgData>();

        TextAsset textAsset = Resources.Load(string.Format("Master/{0}", "msg_master")) as TextAsset;
        ArrayList arLists = Library.ConvertCSV(textAsset.ToString());
        foreach (ArrayList arList in arLists)
        {
            MsgData data = new MsgData();
            data.id = arList[0].ToString();
            for (int i = 0; i < MAX_LANGUAGE; i++)
            {
                data.msg[i] = arList[1 + i].ToString();
            }

            _msgDataList.Add(data);
        }


    }

    /// <summary>
    /// 指定言語のテキストを言語設定で取得する
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetMsgList(string id)
    {
        try
        {
            // If the id is missing, Find returns null and the indexing throws; the catch logs the
            // id and an empty string is returned. With duplicate ids the first row wins.
            return _msgDataList.Find(x => x.id == id).msg[SaveLoad.MySystemData.GetLanguage()];

        }
        catch
        {
            Debug.LogError("MSG ERROR" + id);
        }

        return string.Empty;
    }




}
