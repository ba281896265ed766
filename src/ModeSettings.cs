/*
 * Per-mode obstacle materials, indexed by Game.GameMode at spawn time.
 */
using UnityEngine;

[System.Serializable]
public class ModeSettings {
	public Material[] _Materials;
}
