/*
 * A static instance is set in Awake that records the requested track, loop flag and playing flag
 * and logs the track name. It keeps the volume as the BGM setting divided by 100, so 80 becomes
 * 0.8.
 */
using UnityEngine;

/// <summary>
/// BGM。音量は設定(BGM)に従う。
/// </summary>
public class SoundBgm : MonoBehaviour {
	public static SoundBgm main;

	GameEnum.SOUND_TYPE_BGM _nowBgm;
	bool _isPlaying;
	bool _loop;
	float _volume;

	void Awake() {
		main = this;
	}

	public void playBgm(GameEnum.SOUND_TYPE_BGM type, bool loop) {
		_nowBgm = type;
		_loop = loop;
		_isPlaying = true;
		UpdateVolume();
		Library.LogNumber("BGM " + type, 0);
	}

	public void UpdateVolume() {
		_volume = SaveLoad.MySystemData.getbgm() / 100f;
	}

	public void FadeOutBGM() {
		_isPlaying = false;
	}
}
