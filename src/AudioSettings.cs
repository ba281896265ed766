/*
 * Serializable clip list and volume scale; RandomSound returns one clip, each equally likely.
 */
using UnityEngine;

[System.Serializable]
public class AudioSettings {
	public AudioClip[] _Sounds;

	[Range(0.0f, 10.0f)]
	public float _VolumeScale = 1;

	public AudioClip RandomSound() {
		return _Sounds[Random.Range(0, _Sounds.Length)];
	}
}
