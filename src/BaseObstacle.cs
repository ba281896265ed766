/*
 * Disables its own collider and reports a hit to Game when a MainCamera-tagged collider enters.
 */
using UnityEngine;

public class BaseObstacle : MonoBehaviour {
	private void OnTriggerEnter(Collider _OtherCollider) {
		if(_OtherCollider.tag == "MainCamera") {
			collider.enabled = false;
			Game.instance.RegisterCollision(this);
		}
	}
}
