// Stand-in for DOTween (DG.Tweening), the tweening library the screens slide with: DOMove moves a
// transform to its target over that many seconds of frames, linearly whatever the ease, and calls
// OnComplete when it arrives. This is not DOTween's code.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
	public enum Ease { Unset }

	public delegate void TweenCallback();

	public class Tweener {
		internal Transform target;
		internal Vector3 from, to;
		internal float duration, elapsed;
		TweenCallback onComplete;

		public Tweener SetEase(Ease ease) => this;

		public Tweener OnComplete(TweenCallback action) {
			onComplete = action;
			return this;
		}

		// False once it has arrived.
		internal bool Step(float deltaTime) {
			elapsed += deltaTime;
			float k = duration > 0 ? Mathf.Clamp(elapsed / duration, 0, 1) : 1;
			target.position = from + (to - from) * k;
			if(k < 1) return true;
			onComplete?.Invoke();
			return false;
		}
	}

	public static class ShortcutExtensions {
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) {
			if(Runner.instance == null) Runner.instance = new GameObject("[DOTween]").AddComponent<Runner>();
			var tween = new Tweener { target = target, from = target.position, to = endValue, duration = duration };
			Runner.instance.tweens.Add(tween);
			return tween;
		}
	}

	// Steps the running tweens once a frame, as DOTween's own hidden component does.
	class Runner : MonoBehaviour {
		internal static Runner instance;
		internal readonly List<Tweener> tweens = new List<Tweener>();

		void Update() {
			foreach(var tween in tweens.ToArray()) {
				if(!tween.Step(Time.deltaTime)) tweens.Remove(tween);
			}
		}
	}
}
