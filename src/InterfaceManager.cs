using UnityEngine;

/// <summary>
/// Holds one TweenGroup per screen, named as ActiveScreen names it. The Menu starts on screen and
/// every other group off it.
/// </summary>
public class InterfaceManager : MonoBehaviour {
	private static InterfaceManager _instance;

	public static InterfaceManager instance {
		get {
			if(_instance == null) {
				_instance = FindObjectOfType<InterfaceManager>();
			}
			return _instance;
		}
	}

	public TweenGroup[] _Groups;

	private ActiveScreen _CurrentScreen = ActiveScreen.Menu;

	void Start() {
		for(int i = 0; i < _Groups.Length; i++) {
			if(_Groups[i].name == _CurrentScreen.ToString()) {
				_Groups[i].SetStartingPosition(TweenGroup.StartingPosition.OnScreen);
			}
			else {
				_Groups[i].SetStartingPosition(TweenGroup.StartingPosition.OffScreen);
			}
		}
	}

	public TweenGroup GetGroup(string name) {
		return TweenUtils.GetGroup(_Groups, name);
	}

	public ActiveScreen GetCurrentScreen() {
		return _CurrentScreen;
	}

	/// <summary>
	/// The current screen slides off and the new one slides in.
	/// </summary>
	public void SwitchScreen(ActiveScreen screen) {
		GetGroup(_CurrentScreen.ToString()).PlayAllTo();
		GetGroup(screen.ToString()).PlayAllFrom();
		_CurrentScreen = screen;
	}
}
