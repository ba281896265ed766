/*
 * Slides UI panels on and off screen with DOTween. A TweenItem moves one RectTransform between a
 * recorded home position and a point just past a screen edge, and its isTweening flag blocks new
 * moves until OnComplete clears it. A TweenGroup plays or places all its items together and tracks
 * whether they are on screen, and GetGroup finds a group by name.
 */
using UnityEngine;
using System.Linq;
using DG.Tweening;

public static class TweenUtils {
	/// <summary>
	/// Linear search that returns the first group with a matching name, or null.
	/// </summary>
	public static TweenGroup GetGroup(TweenGroup[] groups, string name) {
		
		for(int i = 0; i < groups.Length; i++) {
			if(groups[i].name == name) {
				return groups[i];
			}
		}

		return null;
	}
}

[System.Serializable]
public class TweenItem {
	public RectTransform transform;
	[Space(10)]
	public float padding;
	[Space(10)]
	public Ease ease;
	public TweenDirection direction = TweenDirection.Right;
	public float speed;

	private Vector2 _from;
	/// <summary>
	/// Recomputed on each read from the current position and size. For Right with a width of 200,
	/// padding of 10 and a screen width of 1920, x = 1920 + 100 + 10 = 2030 and y is unchanged.
	/// </summary>
	public Vector2 _to {
		get {
			Vector2 to = transform.position;

			switch(direction) {
				case TweenDirection.Left:
					to = new Vector2(-transform.rect.width/2 - padding, transform.position.y);
					break;
				case TweenDirection.Right:
					to = new Vector2(Screen.width+transform.rect.width/2 + padding, transform.position.y);
					break;	
				case TweenDirection.Up:
					to = new Vector2(transform.position.x, Screen.height+transform.rect.height/2 + padding);
					break;	
				case TweenDirection.Down:
					to = new Vector2(transform.position.x, -transform.rect.height/2 - padding);
					break;		
			}

			return to;
		}
	}

	public bool isTweening;

	public void Init() {
		_from = transform.position;
	}

	/// <summary>
	/// Records the current position as home before leaving, so TweenFrom returns here. speed is
	/// passed as the DOMove duration in seconds.
	/// </summary>
	public void TweenTo() {
		if(isTweening) return;
		isTweening = true;

		_from = transform.position;

		transform.DOMove(_to, speed, false).SetEase(ease).OnComplete(() => {
			isTweening = false;
		});
	}

	/// <summary>
	/// Returns to the last recorded home, so Init, TweenTo or a Start method must run first.
	/// </summary>
	public void TweenFrom() {
		if(isTweening) return;
		isTweening = true;

		transform.DOMove(_from, speed, false).SetEase(ease).OnComplete(() => {
			isTweening = false;
		});
	}

	/// <summary>
	/// Records the current position as home, then jumps off screen without animating.
	/// </summary>
	public void StartFromEnd() {
		_from = transform.position;
		transform.position = _to;
	}

	public void StartFromStart() {
		// Records home; the position is reassigned its own value, so it stays put.
		_from = transform.position;
		transform.position = _from;
	}

	public void DebugDraw() {
		Debug.DrawLine(transform.position, _to);
	}
}

[System.Serializable]
public class TweenGroup {
	public enum StartingPosition {
		OnScreen,
		OffScreen,
	}
	public string name = "Tween Group";

	/// <summary>
	/// True after PlayAllFrom or an OnScreen start; false after PlayAllTo or an OffScreen start.
	/// </summary>
	public bool _OnScreen;

	[Space(2)]
	public TweenItem[] tweens;

	public void Init() {
		for(int i = 0; i < tweens.Length; i++) {
		}
	}

	public void DebugDraw() {
		for(int i = 0; i < tweens.Length; i++) {
			tweens[i].DebugDraw();
		}
	}

	public void PlayAllTo() {
		_OnScreen = false;
		for(int i = 0; i < tweens.Length; i++) {
			tweens[i].TweenTo();
		}
	}

	public void PlayAllFrom() {
		_OnScreen = true;
		for(int i = 0; i < tweens.Length; i++) {
			tweens[i].TweenFrom();
		}
	}

	public bool AnimationCompleted() {
		// Reports the state of the tween with the largest speed value, which is its DOMove
		// duration, so it is the longest-running one; the result is true once that tween has
		// finished.
		var item = tweens.OrderByDescending(x => x.speed).First();
		return !item.isTweening;
	}

	public void SetStartingPosition(StartingPosition startingPosition) {
		for(int i = 0; i < tweens.Length; i++) {
			if(startingPosition == StartingPosition.OffScreen) {
				_OnScreen = false;
				tweens[i].StartFromEnd();
			}
			else {
				_OnScreen = true;
				tweens[i].StartFromStart();
			}
		}
	}
}
