/*
 * A static instance is set in Awake; Play logs the sound name and records looping types in a list
 * that allStop empties.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 効果音。音量は設定(SE)に従う。ループ音はallStopで止まる。
/// </summary>
public class SoundManager : MonoBehaviour {
	public enum SOUND_TYPE {
		select,
		comment,
		point,
		AxGesture,
		Buzzer,
		Dragon,
		Lightning,
		Maou,
		MukuroVoice,
		Speed,
		Zisin,
		bomBig,
		bomSmale,
		button5,
		coin05,
		congratulations,
		damage,
		ground,
		kuziraVoice,
		lvUp,
		ori_gameover,
		statusup,
		treasureOpen1,
		victory,
		warning,
	}

	public static SoundManager main;

	List<SOUND_TYPE> _loopSounds = new List<SOUND_TYPE>();

	void Awake() {
		main = this;
	}

	public void Play(SOUND_TYPE type, bool loop = false, float volume = 1f, float pitch = 1f) {
		// With the SE setting at zero or below, nothing is logged and a looping type is not
		// recorded either.
		if (SaveLoad.MySystemData.getse() <= 0) {
			return;
		}
		if (loop) {
			_loopSounds.Add(type);
		}
		Library.LogNumber("SE " + type, 0);
	}

	public void allStop() {
		_loopSounds.Clear();
	}
}
