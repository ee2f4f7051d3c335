/*
 * Turns a single-finger drag into a shot for the current character, and in tutorial battles
 * searches for a headshot to show as a guide arc. A press outside the UI records the start point.
 * Each later frame maps the drag offset to a direction and power, draws the predicted arc and
 * rotates the character's aim. Release fires if the last drag was longer than MinDistance. Input
 * works only after SetAttacker has set a non-bot shooter, and only until Fire turns it off again.
 * Fire then raises the static OnFire event.
 */
using System;
using Boomlagoon.JSON;
using UnityEngine;
using UnityEngine.EventSystems;

public class AimController : MonoBehaviour {

	/// <summary>
	/// Starts with an empty handler, so the field is never null unless a subscriber assigns it.
	/// </summary>
	public static event Action<Character> OnFire = (Character character) => { };

	public float PowerMeterDistance = 100f;
	public float ForceMult = 5f;
	public bool ShowPowerMeter = true;
	public float MaxPower = 2f;
	public float MinPower = 0.2f;
	public float MaxDistance = 2f;
	public float MinDistance = 0.2f;

	public GameObject Projectile;
	public bool BestShotEnabled = true;
	public bool ShowTrajectory = true;
	public GameObject MoveCircle;
	public Character CurrentCharacter;
	public RectTransform AimPanel;
	public UnityEngine.UI.Text PowerText;
	public UnityEngine.UI.Text AngleText;

	public bool AbleToAttack;
	public bool SettingAngle;
	public Vector3 StartPosition;
	public Vector3 AimPosition;
	Vector3 _touch_distance;

	public Vector3 BestShot => _best_shot;

	Vector3 _best_shot;
	Trajectory _trajectory;
	bool _tutorialTrajectoryReady;
	float _tutorialPower;
	float _tutorialAngle;

	public float TutorialPower => _tutorialPower;
	public float TutorialAngle => _tutorialAngle;

	public Trajectory TutorialTrajectory;

	float _angle;
	public float ConvertedAngle;
	float _power;
	bool _going_to_hit;
		
	System.Collections.Generic.List<Vector3> _aimPoints;

	Collider2D _lastCollider;
	Camera _camera;

	void Start ()
	{
		_camera = Camera.main;
		_trajectory = GetComponent<Trajectory>();
	}

	/// <summary>
	/// Scales screen pixels by 8 over the longer screen side, so the same drag fraction gives the
	/// same value at any resolution. For example, on 1920x1080 a 240 px drag becomes 8*240/1920 =
	/// 1.0.
	/// </summary>
	Vector3 ConvertPosition(Vector3 pos) {
		var screenSize = Screen.width > Screen.height ? Screen.width : Screen.height;
		var k = 8f;
		return new Vector3 (k * pos.x / screenSize, k * pos.y / screenSize, pos.z);
	}
		
	/// <summary>
	/// Position at time t for launch velocity target under Physics2D gravity, using y = y0 + vy*t +
	/// 0.5*g*t². With g = -9.81, vy = 5 and t = 1, y rises by 5 - 4.905 = 0.095.
	/// </summary>
	Vector3 get_arc_pos(float t, Vector3 start_pos, Vector3 target) {
		var x = start_pos.x +  target.x * t;
		var y = start_pos.y +  target.y * t  + 0.5f * Physics2D.gravity.y  * t * t;
		return new Vector3 (x, y, start_pos.z);
	}

	/// <summary>
	/// Samples the arc every 0.01 s for up to 5 s, at most 500 points, and keeps them for the gizmo
	/// drawing. It stops at the first point where a 0.1-radius circle overlaps the Level or
	/// Characters layer. Callers read the outcome from _lastCollider, not from the return value.
	/// </summary>
	Vector3 TestShot(Vector3 position, Vector3 aimposition) {
		var last_pos = Vector3.zero;
		var start_pos = position;

		// FindBestShot passes a vector of length ForceMult*MaxPower, which this clamps back to
		// MaxPower and then rescales. With the defaults, both paths end at speed 10.
		var target = ForceMult * Vector3.ClampMagnitude(aimposition, MaxPower);
		var max_time = 5f;
		var step = 0.01f;

		var t = 0f;
		var isHit = false;
		_aimPoints = new System.Collections.Generic.List<Vector3>();
		while (t < max_time  && !isHit) {
			last_pos = get_arc_pos (t, start_pos, target);
			_aimPoints.Add (last_pos);
			_lastCollider = Physics2D.OverlapCircle ( last_pos, 0.1f, (1 << LayerMask.NameToLayer("Level")) | (1 <<  LayerMask.NameToLayer("Characters")));
			if (_lastCollider != null) {
				break;
			}
			t += step;
		}

		return last_pos;
	}

	#region Best Shot

	/// <summary>
	/// Each physics step advances the headshot search by one angle while the guide is allowed. The
	/// guide object stays hidden until a shot has been found. When BattleManager exists, the guide
	/// shows only on PlayerA's turn.
	/// </summary>
	void FixedUpdate() {
		if (TutorialTrajectory == null)
			return;

		var showTutorialTrajectory = 
			Singleton<BattleConfiguration>.InstanceCreated && 
			Singleton<BattleConfiguration>.Instance.IsTutorial && 
			ShowTrajectory;

		if (BattleManager.Instance != null)
			showTutorialTrajectory = showTutorialTrajectory && BattleManager.Instance.CurrentPlayer == BattleManager.Instance.PlayerA;

		if (showTutorialTrajectory) {
			FindBestShot ();
			TutorialTrajectory.gameObject.SetActive (_tutorialTrajectoryReady);
		} else {
			TutorialTrajectory.gameObject.SetActive (false);
		}
	}

	public void FindBestShotInit()
	{
		// The search starts almost level and steps toward straight up, one degree per FindBestShot
		// call.
		_tutorialAngle = 85f;
		_tutorialTrajectoryReady = false;
	}

	/// <summary>
	/// Each call tests only the current _tutorialAngle, always at full power. A Characters-layer
	/// hit whose parent object is named head stores the direction and stops the search. Any other
	/// result lowers the angle by one degree for the next call.
	/// </summary>
	public void FindBestShot(){
			if (_tutorialTrajectoryReady || CurrentCharacter == null)
				return;
		
			float stepAngle = 1f;
			float stepPower = 0.2f;
			for (var p = MinPower; p < MaxPower; p += stepPower) {
				// The angle is measured from vertical toward +x: 85° gives about (0.996, 0.087),
				// and 0° points straight up.
				var direction = new Vector3 (Mathf.Sin (Mathf.Deg2Rad * _tutorialAngle), Mathf.Cos (Mathf.Deg2Rad * _tutorialAngle), 0);
				direction = ForceMult * MaxPower * direction.normalized;
				TestShot (CurrentCharacter.SpineController.WeaponOrigin.position, direction);
				if (_lastCollider != null && _lastCollider.gameObject.layer == LayerMask.NameToLayer ("Characters") && _lastCollider.transform.parent.gameObject.name == "head") {
					_best_shot = direction;
					_tutorialTrajectoryReady = true;
					return;
				}
			}
		_tutorialAngle -= stepAngle;
		}
	void ShowBestShot() {
		TutorialTrajectory.SetValues (CurrentCharacter.SpineController.WeaponOrigin.position, _best_shot);
		// Copies the live arc's MoveTimeOffset so both arcs share the same offset.
		TutorialTrajectory.MoveTimeOffset = _trajectory.MoveTimeOffset;
	}

	void HideBestShot() {
		TutorialTrajectory.Clear ();
	}

	#endregion

	public void Clear() {
		// Needs CurrentCharacter to be set; turns off its aim and clears both arcs.
		CurrentCharacter.SetAim(false, -999f);

		TutorialTrajectory.Clear ();
		_trajectory.Clear ();
	}

	#region Gizmos
	void OnDrawGizmos()
	{
		if (_aimPoints == null)
			return;

		Gizmos.color = Color.yellow;
		// draw a line for each collected position
		for (int i = 0; i < _aimPoints.Count - 1; i++)
		{
			Gizmos.DrawLine(_aimPoints[i] + new Vector3(0, 0, -1), _aimPoints[i + 1] + new Vector3(0, 0, -1));
		}
	}
	#endregion

	/// <summary>
	/// Hides the panel at the start of every Update. PositionPowerMeter shows it again later in the
	/// same frame, so it is visible only on frames with a valid drag.
	/// </summary>
	void UpdateAimPanel()
	{
		if (AimPanel != null)
			AimPanel.gameObject.SetActive (false);
	}

	/// <summary>
	/// Runs every frame, so the guide arc is reset from _best_shot each frame for a human player in
	/// a tutorial battle and cleared otherwise.
	/// </summary>
	void CheckBestShot() {
		if (BestShotEnabled) {
			if (CurrentCharacter != null && !CurrentCharacter.IsBot && Singleton<BattleConfiguration>.InstanceCreated &&
			    Singleton<BattleConfiguration>.Instance.IsTutorial) {
				ShowBestShot ();
			} else {
				HideBestShot ();
			}
		}
	}

	bool _started;
	bool _ended;
	Vector3 _touch_position;

	/// <summary>
	/// Reads only the first touch. With no touch the phase flags keep their old values, but Update
	/// returns before reading them.
	/// </summary>
	bool GetTouch()
	{
		if (Input.touchCount == 0)
			return false;

		var touch = Input.GetTouch (0);
		_started = touch.phase == TouchPhase.Began;
		_ended = touch.phase == TouchPhase.Ended;
		_touch_position = touch.position;

		return true;
	}

	void CheckTouchStarted()
	{
		// Presses over a UI element do not start aiming.
		if (_started && !EventSystem.current.IsPointerOverGameObject()) {
			StartPosition = ConvertPosition(_touch_position);
			SettingAngle = true;

			CurrentCharacter.SetAim(true, -999f);
		}
	}

	void CheckTouchEnded()
	{
		if (_ended) {
			CurrentCharacter.SetAim(false, -999f);

			// _touch_distance comes from the previous frame, because Update measures the drag only
			// after this check has cleared SettingAngle.
			if (SettingAngle && _touch_distance.magnitude > MinDistance) {
				Debug.Log ("Fire");
				Fire ();
			}
			SettingAngle = false;
		}
	}

	void Update ()
	{
		UpdateAimPanel ();

		if (!AbleToAttack || CurrentCharacter == null)
			return;

		// The controller follows the shooter, and the start, end and drag steps below run in this
		// order, so the release frame fires without updating the aim.
		transform.position = CurrentCharacter.transform.position;

		CheckBestShot ();

		var touched = GetTouch ();

		if (!touched)
			return;

		CheckTouchStarted ();
		CheckTouchEnded ();

		if (AbleToAttack && SettingAngle) {			

			_touch_distance = StartPosition - ConvertPosition(_touch_position);
			// The drag length is clamped to [MinDistance, MaxDistance] and mapped linearly onto
			// [MinPower, MaxPower]. With the defaults, a drag of 1.1 gives t = 0.5 and power 1.1,
			// and a drag of 3 is capped at power 2.
			var power = Mathf.Lerp(MinPower, MaxPower, (Mathf.Clamp(_touch_distance.magnitude,
				MinDistance, MaxDistance) - MinDistance) / (MaxDistance - MinDistance));

			// The aim points from the current touch back toward the start point, so dragging
			// down-left aims up-right.
			AimPosition = _touch_distance.normalized * power;

			if (Singleton<BattleConfiguration>.Instance.IsTutorial) {
				TestShot (CurrentCharacter.SpineController.WeaponOrigin.position, AimPosition);
				_going_to_hit = _lastCollider != null && _lastCollider.gameObject.layer == LayerMask.NameToLayer("Characters");
				_trajectory.Color = _going_to_hit ? Color.green : Color.white;
			}

			if (_touch_distance.magnitude > MinDistance) {
				_trajectory.SetValues (CurrentCharacter.SpineController.WeaponOrigin.position, AimPosition * ForceMult);

				// Atan2(x, y) gives the angle from vertical, positive toward +x, the same
				// convention FindBestShot uses. For example, (1, 1) gives 45°.
				var angle = Mathf.Rad2Deg * Mathf.Atan2 (AimPosition.x, AimPosition.y);
				_angle = angle;
				SetConvertedAngle();

				// _power is a fraction of MaxPower, and PowerText shows the same value as a
				// percent: power 1.1 of 2 displays 55%.
				_power = AimPosition.magnitude / MaxPower;
				if (ShowPowerMeter) {
					PositionPowerMeter (angle);
					PowerText.text = string.Format ("{0:0}%", 100f * AimPosition.magnitude / MaxPower);
					AngleText.text = string.Format ("{0:0}°", ConvertedAngle);
				}
				CurrentCharacter.SetAim(true, angle);
			} else {
				_trajectory.Clear ();
			}
		}
	}

	/// <summary>
	/// Turns the from-vertical aim angle into an elevation shown no higher than 90. A left
	/// character aiming 30° gives 60. A right character aiming -30° gives 60. A left character
	/// aiming -30° gives 120, which is folded to 60.
	/// </summary>
	private void SetConvertedAngle()
	{
		if (CurrentCharacter == null)
			return;
		
		if (CurrentCharacter.IsLeft) {
			ConvertedAngle = 90 - _angle;
		} else {
			ConvertedAngle = _angle + 90;
		}
		
		if (ConvertedAngle > 90) {
			ConvertedAngle = 180 - ConvertedAngle;
		}
	}

	/// <summary>
	/// Maps the character's offset from the camera, raised 1.5 units, into panel coordinates using
	/// a 1280x720 reference and the camera's orthographic size. It then shifts the panel
	/// PowerMeterDistance, scaled by sqrt(orthographicSize/2), against the vector (cos(-angle),
	/// sin(-angle)).
	/// </summary>
	private void PositionPowerMeter(float angle) {
		var screenCenter = new Vector2 (1280f / 2, 720 / 2);
		var characterPos = CurrentCharacter.SpineController.transform.position  - _camera.transform.position + new Vector3(0, 1.5f, 0);

		var screenPos = new Vector2 (screenCenter.x * characterPos.x/(2 * _camera.orthographicSize * _camera.aspect), 
			screenCenter.y * characterPos.y/(2 * _camera.orthographicSize) );

		AimPanel.gameObject.SetActive (true);
		AimPanel.anchoredPosition = screenPos - PowerMeterDistance * Mathf.Sqrt(_camera.orthographicSize / 2) *  new Vector2 (Mathf.Cos(-Mathf.Deg2Rad*angle), 
			Mathf.Sin (-Mathf.Deg2Rad*angle));
	}
		

	/// <summary>
	/// Moves the previous shooter back to the Characters layer and the new one onto
	/// CurrentCharacter. TestShot's mask leaves out that layer, so predicted arcs never hit the
	/// shooter itself. Bots get no touch input, and in tutorial battles a human shooter restarts
	/// the headshot search.
	/// </summary>
	public void SetAttacker(Character attacker) {		
		if (CurrentCharacter != null)
			CurrentCharacter.gameObject.SwitchLayer (LayerMask.NameToLayer ("CurrentCharacter"),
				LayerMask.NameToLayer ("Characters"), true);

		CurrentCharacter = attacker;
		transform.position = CurrentCharacter.transform.position;

		AimPosition = Vector3.zero;

		if (attacker.IsBot) {
			AbleToAttack = false;
		} else {
			AbleToAttack = true;
		}

		CurrentCharacter.gameObject.SwitchLayer (LayerMask.NameToLayer ("Characters"),
			LayerMask.NameToLayer ("CurrentCharacter"), true);

		if (!attacker.IsBot && Singleton<BattleConfiguration>.InstanceCreated && Singleton<BattleConfiguration>.Instance.IsTutorial) {
			FindBestShotInit ();
		}
	}
		
	public bool IsNeedFireBestShot()
	{
		// Returns false as written, so Fire always uses the player's own aim.
		return false;
	}

	public void Fire()
	{
		_trajectory.Clear ();
		SettingAngle = false;
		// Touch input stays off until SetAttacker is called again. The shot uses the _power and
		// _angle from the last drag frame.
		AbleToAttack = false;

		AimPosition = Vector3.ClampMagnitude (AimPosition, MaxPower);

		if (IsNeedFireBestShot())
		{
			FireBestShot();
		}
		else
		{
			CurrentCharacter.Fire(ForceMult * AimPosition, _power, _angle);
		}

		OnFire?.Invoke (CurrentCharacter);
	}
		
	/// <summary>
	/// If no shot is stored, restarts the search and then runs FindBestShot in a loop until it
	/// finds a hit or the angle reaches 0, at most 85 calls. If nothing is found, it fires the
	/// player's aim instead.
	/// </summary>
	public void FireBestShot ()
	{
		if (BestShot == Vector3.zero) {
			FindBestShotInit();
		}
		while (BestShot == Vector3.zero && TutorialAngle > 0) {
			FindBestShot();
		}

		if (BestShot == Vector3.zero) {
			CurrentCharacter.Fire (ForceMult * AimPosition, _power, _angle);
			return;
		}

		var angle = Mathf.Rad2Deg * Mathf.Atan2 (BestShot.x, BestShot.y);
		CurrentCharacter.SetAim (true, angle);
		CurrentCharacter.Fire (BestShot, TutorialPower, angle);
	}
}
