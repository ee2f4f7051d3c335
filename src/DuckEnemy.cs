/*
 * Moves one duck across the screen and reports what happens to it to its DucksManager. Init places
 * it just past one screen edge at a random height, with a random direction, speed and phase.
 * Update moves it toward the other edge and, for sine movement, bobs it around its spawn height.
 * Any collision counts as a player kill, while leaving the view removes it without scoring.
 */
using UnityEngine;

public class DuckEnemy : MonoBehaviour 
{
    public DuckMovement MovementType;
    public DuckEnemyConfiguration Config;
    public int Direction = 1;
    public float SineFrequency = 1f;
    public float SineScale = 1f;

    private float _speed;
    private float _height;
    private float _sineOffset;
    private float _screenWidth;
    
    private DucksManager _dm;

	// Use this for initialization
	void Start () 
	{
		
	}

    public void Init(DucksManager manager, float speed = 1f)
    {
        float gap = 2f;
        // Half the visible width in world units plus a margin of 2; for example, aspect 1.5 and
        // size 5 give 9.5. Spawning at ±_screenWidth and removing the duck beyond it keeps both
        // events off screen.
        _screenWidth = Camera.main.aspect * Camera.main.orthographicSize + gap;
        _dm = manager;
        // Gives -1 or 1. The duck starts on the side opposite its direction and is flipped to face
        // the way it moves.
        Direction = Random.Range(0, 2) * 2 - 1;
        _height = Random.Range(Config.SpawnHeight.x, Config.SpawnHeight.y);
        transform.position = new Vector3(-Direction * _screenWidth, _height, transform.position.z);
        transform.localScale = new Vector3(-Direction, 1f, 1f);
        _speed = speed * Random.Range(Config.Speed.x, Config.Speed.y);
        _sineOffset = Random.Range(0f, 2f * Mathf.PI);
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        Effect.CreateEffect(Config.HitEffect, transform.position);
        Kill(true);
    }

    /// <summary>
    /// Kills are reported only when a manager is set. AddKill scores only player kills, while
    /// RemoveEnemy lowers the visible count in both cases so the wave can end.
    /// </summary>
    private void Kill(bool by_player)
    {
        if (_dm != null)
        {
            if (by_player)
            {
                _dm.AddKill(Config, transform.position);
            }
            _dm.RemoveEnemy();
        }
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update () 
	{
	    if (_dm != null && _dm.GamePaused)
	    {
            return;
	    }
        transform.position += new Vector3(Direction * _speed * Time.deltaTime, 0f, 0f);
	    if (MovementType == DuckMovement.Sine)
	    {
	        // The wave is driven by the x position, so its shape stays the same at any speed.
	        transform.position = new Vector3(transform.position.x, _height + SineScale * Mathf.Sin(transform.position.x * SineFrequency), transform.position.z);
	    }

	    if (Mathf.Abs(transform.position.x) > _screenWidth)
	    {
	        Kill(false);
	    }
	}
}
