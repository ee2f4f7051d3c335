/*
 * Moves and zooms an orthographic camera toward the target last chosen, once per frame. Each
 * SetTarget overload stores its target and switches State, and Update uses State to pick how
 * position and orthographicSize approach that target. After the switch, the position is clamped so
 * the view stays inside the rect given to SetRect, and the zoom is clamped to ZoomBounds. Start
 * caches the camera and its starting position and zoom, which the Default state and the z clamp
 * read.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    private Camera _camera;
    public bool SideCam;

    /// <summary>
    /// Default is 0, so a new State field starts in Default until a SetTarget or ResetTarget call
    /// changes it.
    /// </summary>
    public enum CameraState
    {
        None = -1,
        Default,
        TargetPoint,
        TargetCharacter,
        TargetProjectile,
        TargetObject,
        TargetTransform
    }

    public CameraState State;
    public Character TargetCharacter;
    public Projectile TargetProjectile;
    public AimController AimController;

    public Vector3 DefaultPosition;
    public float DefaultZoom;
    public float CharacterZoom;
    public float AimZoomCoef = 2f;
    public float AimZoomSpeed = 5f;
    public float ProjectileZoom;
    public float ProjectileZoomCoef = 10f;
    public float ProjectileZoomSpeed = 5f;
    public Vector2 ZoomBounds;

    public float TargetZoom;
    public Vector3 TargetPosition;
    public GameObject TargetObject;
    public Transform TargetTransform;

    public float ZoomSpeed;
    public float MoveSpeed;
    private Rect _camera_rect;

	// Use this for initialization
	void Start () {
        _camera = GetComponent<Camera>();
        DefaultPosition = transform.position;
        DefaultZoom = _camera.orthographicSize;
	}

    public void SetRect(Rect rect)
    {
        _camera_rect = rect;
    }

    public void ResetTarget()
    {
        // In None no branch of the switch runs, so only the clamps at the end of Update move the
        // camera.
        State = CameraState.None;
    }

    public void SetTarget(Character character)
    {
        State = CameraState.TargetCharacter;
        TargetCharacter = character;
    }

    public void SetTarget(Projectile projectile)
    {
        State = CameraState.TargetProjectile;
        TargetProjectile = projectile;
    }

    public void SetTarget(GameObject obj)
    {
        State = CameraState.TargetObject;
        TargetObject = obj;
    }

    public void SetTarget(Transform transform)
    {
        State = CameraState.TargetTransform;
        TargetTransform = transform;
    }

    public void SetTarget(Vector3 position)
    {
        State = CameraState.TargetPoint;
        TargetPosition = position;
    }

    // Camera moves to specified point
    // Camera zoom changes to specified value
	void Update () {
        // A destroyed Unity object compares equal to null, so a destroyed target transform drops
        // the camera to None before its position is read.
        if (State == CameraState.TargetTransform && TargetTransform == null)
        {
            State = CameraState.None;
        }
	    switch (State)
	    {
	        case CameraState.Default:
	            transform.position = DefaultPosition;
	            _camera.orthographicSize = DefaultZoom;
	            break;
            case CameraState.TargetPoint:
                transform.position = Vector3.MoveTowards(transform.position, TargetPosition,
                    MoveSpeed * Time.deltaTime);
                _camera.orthographicSize = Mathf.MoveTowards(_camera.orthographicSize, TargetZoom,
                    ZoomSpeed * Time.deltaTime);
                break;
            case CameraState.TargetObject:
                transform.position = Vector3.MoveTowards(transform.position, TargetObject.transform.position,
                    MoveSpeed * Time.deltaTime);
                _camera.orthographicSize = Mathf.MoveTowards(_camera.orthographicSize, CharacterZoom,
                    ZoomSpeed * Time.deltaTime);
                break;
            case CameraState.TargetTransform:
                transform.position = Vector3.MoveTowards(transform.position, TargetTransform.position + new Vector3(0, 1, 0),
                    MoveSpeed * Time.deltaTime);
                _camera.orthographicSize = Mathf.MoveTowards(_camera.orthographicSize, CharacterZoom,
                    ZoomSpeed * Time.deltaTime);
                break;
	        case CameraState.TargetCharacter:
	            // Shifts the focus sideways by half the view width; for example, size 5 on a
	            // 1920x1080 screen gives 5*0.5*1920/1080, about 4.44 units.
	            float x_offset = SideCam ? _camera.orthographicSize*0.5f*Screen.width/Screen.height : 0;
	            transform.position = Vector3.MoveTowards(transform.position, TargetCharacter.transform.position + new Vector3(x_offset, 1.8f, 0),
                    MoveSpeed * Time.deltaTime);
	            // An aim length past 1 widens the view: a length of 3 gives aim_coef 2, so with
	            // AimZoomCoef 2 the zoom heads for CharacterZoom + 1 at AimZoomSpeed.
	            float aim_coef = AimController.AimPosition.magnitude - 1;
                if(AimController.SettingAngle && aim_coef > 0)
                    _camera.orthographicSize = Mathf.MoveTowards(_camera.orthographicSize, CharacterZoom + aim_coef / AimZoomCoef,
                        AimZoomSpeed * Time.deltaTime);
                else
                    _camera.orthographicSize = Mathf.MoveTowards(_camera.orthographicSize, CharacterZoom,
                        ZoomSpeed*Time.deltaTime);
                break;
            case CameraState.TargetProjectile:
                // With the projectile gone, the camera holds its current spot as a TargetPoint,
                // and later frames ease the zoom back to CharacterZoom.
                if (TargetProjectile == null)
                {
                    State = CameraState.TargetPoint;
                    TargetPosition = transform.position;
                    TargetZoom = CharacterZoom;
                }
                else
                {
                    // Snaps onto the projectile without MoveTowards; a speed of 20 with
                    // ProjectileZoomCoef 10 aims the zoom at ProjectileZoom + 2.
                    transform.position = TargetProjectile.transform.position;
                    _camera.orthographicSize = Mathf.MoveTowards(_camera.orthographicSize,
                        ProjectileZoom + TargetProjectile.GetSpeed()/ProjectileZoomCoef,
                        ProjectileZoomSpeed*Time.deltaTime);
                }
                break;
	    }
        // Half the view width is size times aspect, so size 5, aspect 1.6 and a rect from x 0 to
        // 40 allow x from 8 to 32; z is pinned to the z from Start.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, _camera_rect.xMin + _camera.orthographicSize * _camera.aspect, _camera_rect.xMax - _camera.orthographicSize * _camera.aspect), Mathf.Clamp(transform.position.y, _camera_rect.yMin + _camera.orthographicSize, _camera_rect.yMax - _camera.orthographicSize), DefaultPosition.z);
        // The position clamp above used the zoom from before this limit was applied.
        _camera.orthographicSize = Mathf.Clamp(_camera.orthographicSize, ZoomBounds.x, ZoomBounds.y);
    }
}
