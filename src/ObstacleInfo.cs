using UnityEngine;

/// <summary>
/// An obstacle prefab and its weight for RandomUtils.WeightedRandom; Game pools twice the weight.
/// </summary>
[System.Serializable]
public class ObstacleInfo {
	public GameObject prefab;
	public float chance;
}
