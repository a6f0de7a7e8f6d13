using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Story pages per story progress, read from Resources "Master/story_master".
/// One row is one page: progress step, page text. Pages keep the file order.
/// </summary>
public class StoryDataBase
{
	Dictionary<int, List<string>> _storyMsgDatas;

	public StoryDataBase()
	{
		_storyMsgDatas = new Dictionary<int, List<string>>();
	}

	public void StartLoad()
	{
		_storyMsgDatas.Clear();

		//CSV読み込み
		TextAsset csv = Resources.Load(string.Format("Master/{0}", "story_master")) as TextAsset;
		ArrayList arylst = Library.ConvertCSV(csv.ToString());

		foreach (ArrayList ary in arylst)
		{
			string[] array = (string[])ary.ToArray(typeof(string));
			int progress = int.Parse(array[0]);

			if (_storyMsgDatas.ContainsKey(progress) == false)
			{
				_storyMsgDatas.Add(progress, new List<string>());
			}
			_storyMsgDatas[progress].Add(array[1]);
		}
		csv = null;
	}

	/// <summary>
	/// A step with no rows gives an empty list.
	/// </summary>
	public List<string> GetStoryMsgList(int storyProgress)
	{
		List<string> list;
		if (_storyMsgDatas.TryGetValue(storyProgress, out list))
		{
			return list;
		}
		return new List<string>();
	}
}
