/*
 * Runs an endless ride through a growing tube. StartGame seeds a spline from the configured
 * starting points plus 20 random points, wraps it in a tube mesh and creates the timer and
 * counter. Update moves and rolls the camera holder along the spline parameter t while the run is
 * active. The timer callback, UpdateSpline, appends a segment, trims old points, rebuilds the mesh
 * and bumps the counter whose callback spawns obstacles near the far end. Obstacles report hits to
 * RegisterCollision, which spends lives and, at zero, shows the death screen and stores the
 * per-mode best time.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using MyUtilities;

[System.Serializable]
public class QualitySettings {
	public int _SegmentQuality = 10;

	[Space(10)]
	public Material _Material;

	[Space(10)]
	public int _MeshSegments = 12;
	public float _MeshRadius = 1;
}

[System.Serializable]
public class UISettings {
	public Text _TimerText;
	public Image[] _HealthImages;
	public Image _Vignette;
}

public class Game : MonoBehaviour {
	private static Game _instance;

	public static Game instance {
		get {
			// Lazy lookup. If no Game exists in the scene, this returns null and searches again on
			// the next access.
			if(_instance == null) {
				_instance = FindObjectOfType<Game>();
			}
			return _instance;
		}
	}

	public QualitySettings _QualitySettings;
	public UISettings _UISettings;

	private Vector3 _LastObstaclePosition = Vector3.zero;

	/// <summary>
	/// Camera position on the spline. Every AddPoint and RemoveFirst call returns a replacement
	/// value that is stored back here.
	/// </summary>
	private float t { get; set; }
	private CatmullRomSpline _Spline;
	/// <summary>
	/// Roll around the view axis in degrees. It starts random in Awake and is changed by turn input
	/// in Update.
	/// </summary>
	private float angle { get; set; }
	private float GameTimer;
	
	private TubeMesh _TubeMesh;
	/// <summary>
	/// Mirrors the control points. LastPoint reads its tail, so it must be updated alongside the
	/// spline.
	/// </summary>
	private List<Vector3> points = new List<Vector3>();
	private int _Lives { get; set; }


	private List<GameObject> _ObstaclesTest = new List<GameObject>();

	
	private SomeSpecialCounter _ObstacleCounter;


	private SomeSpecialTimer _SplineTimer;

	public ObstacleInfo[] _Obstacles;
	public AudioSettings _AudioSettings;
	public ModeSettings _ModeSettings;

	public Transform _CameraHolder;

	public bool _IsRunning { get; set; }

	public int GameMode { get; set; }

	void Awake() {
		Application.targetFrameRate = 60;

		for(int i = 0; i < _Obstacles.Length; i++) {
		    // The cast binds before the multiply, so a chance of 2.7 gives (int)2.7 * 2 = 4 pooled
		    // objects.
		    _Obstacles[i].prefab.CreatePool((int)_Obstacles[i].chance * 2);
		}

		ObjectPool.RecycleAll();

		angle = Random.Range(0.0f, 360.0f);
	}

	public void StartGame() {
		Shaker.instance.Reset();

		// A vignette left visible by a hit is reset to the base color before fading to alpha 1
		// over 0.5 seconds.
		if(_UISettings._Vignette.color.a > 0.1f) {
			_UISettings._Vignette.color = Settings._VignetteBaseColor;
		}	
		StartCoroutine(FadeVignette(1, 0.5f));

		GameTimer = 0;
		_IsRunning = true;
		_Lives = Settings._MaxLives;	
		// Needs at least _MaxLives health images, each shown at half alpha for a full life.
		for(int i = 0; i < Settings._MaxLives; i++) {
			_UISettings._HealthImages[i].color = new Color(1, 1, 1, 0.5f);
		}
		t = 0.0f;	
		_LastObstaclePosition = Vector3.zero;
		points.Clear();

		points.AddRange(Settings._StartingPoints);
		// On a retry, _Spline still holds the previous run's spline here, so each new point also
		// goes to it and t is reassigned before the spline is rebuilt below.
		for(int i = 0; i < 20; i++) {
			Vector3 p = RandomPoint(LastPoint(), 3, 10, 9, 30);		
			points.Add(p);
			if(_Spline != null) {
				t = _Spline.AddPoint(p, t);
			}
		}
		_Spline = new CatmullRomSpline(points.ToArray());

		// SelectMenu destroys the mesh and sets this to null, so only a first start or a start
		// after the menu builds a new TubeMesh; a retry reuses it.
		if(_TubeMesh == null) {
			_TubeMesh = new TubeMesh(_Spline.GetPoints(_QualitySettings._SegmentQuality), _QualitySettings._MeshRadius, _QualitySettings._MeshSegments);
		}
		else {
			_TubeMesh.SetPoints(_Spline.GetPoints(_QualitySettings._SegmentQuality));
		}
		_TubeMesh.CreateMesh(_QualitySettings._Material);	

		_SplineTimer = new SomeSpecialTimer(3, UpdateSpline, true);

		_ObstacleCounter = new SomeSpecialCounter(Settings._ObstacleCounter, DoObstacles, true);
	

		// The first batch covers 0.2 to 1 of the spline; later batches from DoObstacles use only
		// 0.7 to 1.
		CreateObstacles(0.2f, 1);
		InterfaceManager.instance.SwitchScreen(ActiveScreen.Game);
	}

	void Update() {

		// This runs before the running check, so Escape works while paused or dead.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			// The OR of negations passes unless all four tweens are animating at once. The Game
			// group needs at least two items.
			if(!InterfaceManager.instance.GetGroup("Game").tweens[1].isTweening ||
				!InterfaceManager.instance.GetGroup("Pause").tweens[0].isTweening ||
				!InterfaceManager.instance.GetGroup("Tutorial").tweens[0].isTweening ||
				!InterfaceManager.instance.GetGroup("Menu").tweens[0].isTweening) 
			{
				if(InterfaceManager.instance.GetCurrentScreen() == ActiveScreen.Game || InterfaceManager.instance.GetCurrentScreen() == ActiveScreen.Pause || InterfaceManager.instance.GetCurrentScreen() == ActiveScreen.Death || InterfaceManager.instance.GetCurrentScreen() == ActiveScreen.Tutorial) {
					SelectMenu();
				}
				else if(InterfaceManager.instance.GetCurrentScreen() == ActiveScreen.Menu){
					Application.Quit();
				}
			}		
		}

		// When dead or paused, the timer, spline growth and camera all freeze.
		if(_Lives <= 0 || !_IsRunning) return;
		GameTimer += Time.deltaTime;
	
		if(_SplineTimer != null) {
			_SplineTimer.Update(Time.deltaTime);
		}

		_CameraHolder.transform.position = _Spline.Interp(t);
	
		// The forward direction comes from sampling the spline slightly ahead; the roll is applied
		// afterwards around the local forward axis.
		Quaternion rotation = Quaternion.LookRotation(_Spline.Interp(t + 0.001f)-_CameraHolder.position, Vector3.up);
		// With a rotate speed of 90 at 60 fps, holding the right half lowers angle by about 1 *
		// 0.0167 * 90 = 1.5 degrees per frame.
		angle -= GetTurnFactor()*Time.deltaTime*Settings._RotateSpeeds[GameMode];
	
		_CameraHolder.rotation = rotation;
		_CameraHolder.rotation = _CameraHolder.rotation*Quaternion.AngleAxis(angle, Vector3.forward);

		// Dividing by the spline length makes the step in t shrink as the spline grows: a speed of
		// 20 and a length of 400 add 0.05 per second.
		t += Time.deltaTime*Settings._MovementSpeeds[GameMode]*GetRelativeSpeed();
	
		UpdateTimeText();
	}

	public void RegisterCollision(BaseObstacle obstacle) {
		Shaker.instance.DoShake();
		StartCoroutine(HitVignette(0.4f));

		// The icon is dimmed before the decrement, so with 3 lives image 2 goes first and the
		// icons empty from the last one down.
		_UISettings._HealthImages[_Lives-1].color = new Color(1, 1, 1, 0.1f);
		_Lives--;

		audio.PlayOneShot(_AudioSettings.RandomSound(), _AudioSettings._VolumeScale);

		if(_Lives <= 0) {
			Shaker.instance.Reset();
			InterfaceManager.instance.SwitchScreen(ActiveScreen.Death);
			var deathBG = GameObject.Find("_DeathBG").transform;
			deathBG.FindChild("TimeText").GetComponent<Text>().text = "TIME: " + MyUtilities.StringUtils.FloatToTime(GameTimer);
			leaderboad.instance.AddScore(GameTimer, GameMode);
			leaderboad.instance.CheckTimeAchievements(GameTimer, GameMode);
			leaderboad.instance.IncrementDeathCounter();
			// The key is per mode, for example "_BestTime1". The stored value only ever rises, and
			// the best is submitted after the run's own score.
			if(PlayerPrefs.HasKey("_BestTime"+GameMode)) {
				float best = PlayerPrefs.GetFloat("_BestTime"+GameMode);
				if(GameTimer > best) {
					PlayerPrefs.SetFloat("_BestTime"+GameMode, GameTimer);
					best = GameTimer;
				}

				leaderboad.instance.AddScore(best, GameMode);

				deathBG.FindChild("BestText").GetComponent<Text>().text = "BEST: " + MyUtilities.StringUtils.FloatToTime(best);
			}
			else {
				PlayerPrefs.SetFloat("_BestTime"+GameMode, GameTimer);
				deathBG.FindChild("BestText").GetComponent<Text>().text = "BEST: " + MyUtilities.StringUtils.FloatToTime(GameTimer);
			}
		}
	}

	public void CreateSegment() {
		if(_Spline == null) return;

		Vector3 p = RandomPoint(LastPoint(), 3, 10, 9, 30);
		// Nothing changes unless the spline allows removal at the current t.
		if(_Spline.CanRemove(t)) {
			t = _Spline.AddPoint(p, t);
			// Once the spline exceeds _MaxPoints, the oldest point leaves both the spline and the
			// mirror list, so the list stays capped.
			if(_Spline.pts.Count > Settings._MaxPoints) {
				t = _Spline.RemoveFirst(t);
				points.RemoveAt(0);
			}
			if(points.Count < Settings._MaxPoints) {
				points.Add(p);
			}

			if(_TubeMesh != null) {
				// Only the part of the spline between _RenderStart and _RenderEnd is meshed.
				_TubeMesh.SetPoints(_Spline.GetPointsBetween(_QualitySettings._SegmentQuality, Settings._RenderStart, Settings._RenderEnd));
				_TubeMesh.CreateMesh(new Rect(0, 0, 1, 1), _QualitySettings._Material);	
			}
		}
		else {
			Debug.Log("Nah mate .. Can't update");
		}
	}

	public void UpdateSpline() {
		// The constructor value 3 serves only before the first callback; after that, the per-mode
		// interval is used.
		_SplineTimer.SetTarget(Settings._TimerIntervals[GameMode]);
		CreateSegment();
		// Each new segment counts once toward the counter that triggers DoObstacles.
		_ObstacleCounter.IncrementMe(1);
	}

	public void DoObstacles() {
		CreateObstacles(0.7f, 1);
	}

	public void CreateObstacles(float startT = 0.7f, float endT = 1) {

		var points = _Spline.GetPointsBetween(_QualitySettings._SegmentQuality, startT, endT);

		// Samples are taken every 10 points and stop 10 short of the end, so i+1 stays valid. With
		// 50 samples, i takes the values 1, 11, 21 and 31.
		for(int i = 1; i < points.Length-10; i+=10) {
			Vector3 newPt = points[i];
			// _LastObstaclePosition is updated for every sample, so spacing is measured from the
			// previous sample, not the previous spawn.
			if(Vector3.Distance(newPt, _LastObstaclePosition) > 15.0f) {
				Dictionary<GameObject, float> weights = new Dictionary<GameObject, float>();
				for(int j = 0; j < _Obstacles.Length; j++) {
				    // Each prefab may appear only once in _Obstacles, because Dictionary.Add
				    // throws on a duplicate key.
				    weights.Add(_Obstacles[j].prefab, _Obstacles[j].chance);
				}

				GameObject g = RandomUtils.WeightedRandom(weights).Spawn();
				Transform trans = g.transform;

				trans.position = newPt;

				Vector3 lookPos = points[i+1] - trans.position;
				Quaternion rotation = Quaternion.LookRotation (lookPos);
				trans.rotation = rotation;
				// The obstacle is aligned with the path, tipped 90 degrees about its right axis,
				// then spun randomly about its up axis.
				trans.Rotate(Vector3.right, 90.0f);
				trans.Rotate(Vector3.up, Random.Range(0.0f, 360.0f));
				g.renderer.material = _ModeSettings._Materials[GameMode];
				// A pooled obstacle hit in an earlier run comes back with its collider still off.
				g.collider.enabled = true;
			}	
			_LastObstaclePosition = newPt;	
		}
	}

	public void RetryGame() {
		Shaker.instance.Reset();
		// Ignored while the death screen is still animating. Pooled obstacles are recycled before
		// the rebuild.
		if(InterfaceManager.instance.GetGroup("Death").tweens[0].isTweening) return;
		
		ObjectPool.RecycleAll();
		_ObstaclesTest.Clear();
		StartGame();
	}

	public void SelectMenu() {
		ObjectPool.RecycleAll();
		if(_TubeMesh != null) Destroy(_TubeMesh._MeshObject);
		_TubeMesh = null;
		_IsRunning = false;
		StartCoroutine(FadeVignette(0, 0.35f));
		InterfaceManager.instance.SwitchScreen(ActiveScreen.Menu);
	}

	public void PauseGame() {
		// Pause and resume are both blocked while either UI group is mid-animation. _IsRunning
		// gates Update.
		if(InterfaceManager.instance.GetGroup("Pause").tweens[0].isTweening || InterfaceManager.instance.GetGroup("Game").tweens[1].isTweening) return;
		InterfaceManager.instance.SwitchScreen(ActiveScreen.Pause);
		_IsRunning = false;
		Shaker.instance.Reset();
	}

	public void ResumeGame() {
		if(InterfaceManager.instance.GetGroup("Pause").tweens[0].isTweening || InterfaceManager.instance.GetGroup("Game").tweens[1].isTweening) return;
		InterfaceManager.instance.SwitchScreen(ActiveScreen.Game);
		_IsRunning = true;
		Shaker.instance.Reset();
	}

	public void UpdateTimeText() {
		_UISettings._TimerText.text = MyUtilities.StringUtils.FloatToTime(GameTimer);
	}

	Vector3 RandomPoint(Vector3 _lastPosition, float minAngle = 3, float maxAngle = 10, float height = 9,  float length = 30) {
		var angle = Random.Range(-maxAngle, maxAngle);
		// Draws within 3 degrees of zero are redrawn by recursing with the defaults. With 3 and
		// 10, about 30% of draws retry, averaging 1.43 draws.
		if(angle > 0 && angle < minAngle) return RandomPoint(_lastPosition);
		if(angle < 0 && angle > -minAngle) return RandomPoint(_lastPosition);
		angle = MyUtilities.MathUtils.map(angle, 0, 360, 0, 2 * Mathf.PI);

		// Height drifts from the last point's y by up to 9 either way; the rotated y is discarded.
		var newHeight = _lastPosition.y + Random.Range(-height, height);

		Vector3 position = _lastPosition.RotateX(angle).RotateZ(angle);
		position += Vector3.forward * length;
		return new Vector3(position.x, newHeight, position.z);
	}

	IEnumerator HitVignette(float time) {
		float elapsedTime = 0.0f;
		_UISettings._Vignette.color = Settings._VignetteHitColor;
		// Steps once per frame, from the hit color toward the base color.
		while(elapsedTime < time) {
			_UISettings._Vignette.color = Color.Lerp(Settings._VignetteHitColor, Settings._VignetteBaseColor, (elapsedTime / time));
			elapsedTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
	}

	IEnumerator FadeVignette(float a, float time) {
		float elapsedTime = 0.0f;

		Color start = _UISettings._Vignette.color;
		while(elapsedTime < time) {
			// Keeps the current RGB and only moves alpha from its present value to a.
			_UISettings._Vignette.color = Color.Lerp(start, new Color(start.r, start.g, start.b, a), (elapsedTime / time));
			elapsedTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
	}

	float GetTurnFactor() {
		float value = 0;
		if(Input.GetMouseButton(0)){
			// Holding the left button on the right half gives 1, otherwise -1. With no press, the
			// result is 0.
			value = Input.mousePosition.x > Screen.width/2 ? 1.0f : -1.0f;
		}
		else {
			value = 0.0f;
		}
		return value;
	}

	Vector3 LastPoint() {
		// Falls back to the origin when no points exist yet.
		if(points.Count > 0)
			return points[points.Count-1];
		else
			return Vector3.zero;
	}

	float GetRelativeSpeed() {
		return 1.0f / _Spline.GetLength(10);
	}
}
