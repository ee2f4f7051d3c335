/*
 * Drives a computer opponent's shot as a state machine that Think advances once per physics step.
 * StartTurn resets it to PreThink. PreThink sweeps launch angles and simulates arcs until one
 * overlaps a head collider or the sweep ends, then waits for the think time. Aiming eases the
 * character's shown aim over AimTime, and Finished fires the stored Aim velocity. Difficulty runs
 * from 0 to 1; it is set in Start, ramped each turn, and shrinks a random error added to the found
 * angle. TestShot shares _lastCollider and _aimPoints with the sweep and the gizmo drawing.
 */
using UnityEngine;
using System.Collections.Generic;

public class BotAI: MonoBehaviour
{
    public enum BotState
    {
        Idle, PreThink, Aiming, Finished = 5
    }

    Character _char;
    BattleManager _bm;
    AimController _aim;
    BotState State;
    bool _aimFound;
    /// <summary>
    /// The sweep starts at StartAngle and adds AngleStep on each PreThink call. With the defaults
    /// it ends after at most 172 steps, since 220 + 0.7 × 172 ≥ 340.
    /// </summary>
    public float StartAngle = 220f;
    public float EndAngle = 340f;
    public float AngleStep = 0.7f;
    public float CurrentAngle;
    public float BotDifficulty;
    public float BotDifficultyRamp = 0.1f;
    /// <summary>
    /// The error range is scaled by (1 − difficulty): at difficulty 1 it is zero, and at 0.5 it
    /// narrows to ±7.5 degrees.
    /// </summary>
    public float DifficultyMinAngle = -15;
    public float DifficultyMaxAngle = 15;
    public float PreThinkTime = 1.5f;
    public float AimTime = 1.5f;
    public float BotPower = 0.7f;
    public float Timer;

    public Vector3 Aim;
    public float TargetAngle;

    // Use this for initialization
    void Start ()
    {
        _char = GetComponent<Character>();
        _bm = _char.BattleManager;
        _aim = _bm.AimController;
        if (Singleton<GameManager>.Instance.SmartBot)
        {
            BotDifficulty = 1f;
        }
        else
        {
            // The x and y of the configured vector are the bounds. A RealBot redraws from its own
            // range, replacing the first draw.
            BotDifficulty = Random.Range(Singleton<GameManager>.Instance.Config.GameSettings.BotDifficultyStart.x, Singleton<GameManager>.Instance.Config.GameSettings.BotDifficultyStart.y);
            if(RealBot)
            {
                BotDifficulty = Random.Range(Singleton<GameManager>.Instance.Config.GameSettings.RealBotDifficulty.x, Singleton<GameManager>.Instance.Config.GameSettings.RealBotDifficulty.y);
            }
        }
    }
    /// <summary>
    /// A SmartBot is reset to 1, and any other bot to the configured value. The next StartTurn
    /// still ramps and clamps it, except in the tutorial.
    /// </summary>
    public void SecondChanceGiven()
    {
        if (Singleton<GameManager>.Instance.SmartBot)
        {
            BotDifficulty = 1f;
        }
        else
        {
            BotDifficulty = Singleton<GameManager>.Instance.Config.GameSettings.BotDifficultyAfterSecondChance;
        }
    }
    public bool RealBot;
    public Vector3 EnemyPosition;

    public void StartTurn()
    {
        EnemyPosition = _bm.OtherPlayer.transform.position + new Vector3(0, 1.2f, 0);
        State = BotState.PreThink;
        CurrentAngle = StartAngle;
        Timer = 0;
        // A RealBot redraws its think and aim durations every turn. It also picks one configured
        // aim-motion curve, and the integer Random.Range excludes the upper bound, so any index is
        // valid.
        if (RealBot)
        {
            PreThinkTime = Random.Range(Singleton<GameManager>.Instance.Config.GameSettings.RealBotThinkTime.x, Singleton<GameManager>.Instance.Config.GameSettings.RealBotThinkTime.y);
            AimTime = Random.Range(Singleton<GameManager>.Instance.Config.GameSettings.RealBotAimTime.x, Singleton<GameManager>.Instance.Config.GameSettings.RealBotAimTime.y);
            _currentAimMotion = Singleton<GameManager>.Instance.Config.GameSettings.AimMotions[Random.Range(0, Singleton<GameManager>.Instance.Config.GameSettings.AimMotions.Length)];
        }
        _aimFound = false;
        // The tutorial replaces the difficulty outright. Otherwise the ramp adds up each turn and
        // Clamp01 caps it, so 0.95 + 0.1 gives 1.
        if (Singleton<BattleConfiguration>.Instance.IsTutorial)
        {
            BotDifficulty = Singleton<GameManager>.Instance.Config.GameSettings.BotTutorialDifficulty;
        }
        else
        {
            BotDifficulty += Singleton<GameManager>.Instance.Config.GameSettings.BotDifficultyBattleRamp;
            BotDifficulty = Mathf.Clamp01(BotDifficulty);
        }
    }

    List<Vector3> _aimPoints;
    Collider2D _lastCollider;

    /// <summary>
    /// Gives the position at time t on a ballistic arc: start plus velocity times t, with ½·g·t²
    /// from gravity's y. The target parameter is a velocity.
    /// </summary>
    Vector3 get_arc_pos(float t, Vector3 start_pos, Vector3 target)
    {
        float x = start_pos.x + target.x * t;
        float y = start_pos.y + target.y * t + 0.5f * Physics2D.gravity.y * t * t;
        return new Vector3(x, y, start_pos.z);
    }

    void OnDrawGizmos()
    {
        if (_aimPoints != null)
        {
            Gizmos.color = Color.yellow;
            for (int i = 0; i < _aimPoints.Count - 1; ++i)
            {
                Gizmos.DrawLine(_aimPoints[i] + new Vector3(0, 0, -1), _aimPoints[i + 1] + new Vector3(0, 0, -1));
            }
        }
    }


    Vector3 TestShot(float angle, float power)
    {
        Vector3 targetPoint = new Vector3();

        Vector3 start_pos = _char.SpineController.WeaponOrigin.position;
        // The power times MaxDistance picks a point between MinPower and MaxPower, which is then
        // scaled by ForceMult. Sin for x and cos for y make angle 0 point straight up.
        Vector3 target = _aim.ForceMult * Mathf.Lerp(_aim.MinPower, _aim.MaxPower, power * _aim.MaxDistance) * new Vector3(Mathf.Sin(angle), Mathf.Cos(angle), 0);


        // Samples the arc every 0.01 s for up to 5 s, so about 500 points at most.
        float maxTime = 5f;
        float step = 0.01f;
        float t = 0;
        bool collided = false;

        _aimPoints = new List<Vector3>();
        while (t < maxTime && !collided)
        {
            targetPoint = get_arc_pos(t, start_pos, target);
            _aimPoints.Add(targetPoint);

            // A 0.3-radius circle is tested against the Level and Characters layers, and the first
            // overlap stops the walk. If nothing is hit, _lastCollider ends as null and the last
            // sampled point is returned.
            _lastCollider = Physics2D.OverlapCircle(targetPoint, 0.3f, 1 << LayerMask.NameToLayer("Level") | 1 << LayerMask.NameToLayer("Characters"));
            if (_lastCollider != null)
            {
                break;
            }

            t += step;
        }

        return targetPoint;
    }

    public AnimationCurve _currentAimMotion;

    public void Think(float dt)
    {
        // Nothing runs once the battle has ended, whatever the state.
        if(BattleManager.Instance.GameEnded)
        {
            return;
        }

        switch (State)
        {
            case BotState.PreThink:
                // The timer also runs during the search. If the sweep takes longer than
                // PreThinkTime, the bot moves to Aiming on the first call after the aim is found.
                Timer += dt;
                if (!_aimFound)
                {
                    // Each call advances one angle step, so the sweep is spread over many physics
                    // steps.
                    CurrentAngle += AngleStep;
                    Vector3 hit = Vector3.zero;
                    // Tries powers 0.1 to 0.9 and stops at the first arc that touches a
                    // Characters-layer collider whose parent is named head. If none hits, BotPower
                    // is left at 0.9.
                    for (int i = 1; i < 10; ++i)
                    {
                        BotPower = i / 10f;
                        hit = TestShot(Mathf.Deg2Rad * CurrentAngle, BotPower);
                        if (_lastCollider != null && _lastCollider.gameObject.layer == LayerMask.NameToLayer("Characters") && _lastCollider.transform.parent.gameObject.name == "head")
                        {
                            break;
                        }
                    }

                    // The search ends on a head hit or when the angle reaches EndAngle. In the
                    // second case the last angle and power 0.9 are used anyway.
                    if (CurrentAngle >= EndAngle || (_lastCollider != null && _lastCollider.gameObject.layer == LayerMask.NameToLayer("Characters") && _lastCollider.transform.parent.gameObject.name == "head"))
                    {
                        // Adds a fixed 0.5 degrees plus the difficulty-scaled error. At difficulty
                        // 0.8 the error lies within ±3 degrees.
                        CurrentAngle += 0.5f + Random.Range(DifficultyMinAngle * (1 - BotDifficulty), DifficultyMaxAngle * (1 - BotDifficulty));
                        // This is the velocity fired in Finished, built the same way as in
                        // TestShot.
                        Aim = _aim.ForceMult * Mathf.Lerp(_aim.MinPower, _aim.MaxPower, BotPower * _aim.MaxDistance) * new Vector3(Mathf.Sin(Mathf.Deg2Rad * CurrentAngle), Mathf.Cos(Mathf.Deg2Rad * CurrentAngle), 0);
                        // The direction of Aim is folded and mapped to 0..1. Aim along +x gives 0
                        // and TargetAngle 0.5. Aim along −y gives −90, which stays −90 after
                        // folding, so TargetAngle = 1 − Clamp01(−1 + 0.5) = 1.
                        float landing_angle = Mathf.Rad2Deg * Mathf.Atan2(Aim.y, Aim.x);
                        if (landing_angle > 90)
                        {
                            landing_angle = 180 - landing_angle;
                        }

                        if (landing_angle <= -90)
                        {
                            landing_angle = -landing_angle - 180;
                        }

                        TargetAngle = 1.0f - Mathf.Clamp01(landing_angle / 90 + 0.5f);
                        _aimFound = true;
                    }
                }
                else if (Timer >= PreThinkTime)
                {
                    Timer = 0;
                    State = BotState.Aiming;
                }
                break;
            case BotState.Aiming:
                Timer += dt;
                // Progress passes 1 once Timer exceeds AimTime. A RealBot reshapes it with its
                // chosen curve.
                float aimProgress = Timer / AimTime;
                if (RealBot)
                {
                    aimProgress = _currentAimMotion.Evaluate(aimProgress);
                }
                // TargetAngle is read as radians and scaled by progress, so at TargetAngle 1 and
                // progress 1 the shown angle is about 57.3 degrees. The shot itself still uses
                // Aim.
                CurrentAngle = Mathf.Rad2Deg * TargetAngle * aimProgress;
                _char.SetAim(true, CurrentAngle - 90);
                if (Timer > AimTime)
                {
                    Timer = 0;
                    State = BotState.Finished;
                }
                break;
            case BotState.Finished:
                _char.SetAim(true, CurrentAngle - 90);
                // Fires with power and angle 0, then stays Idle until the next StartTurn.
                _char.Fire(Aim, 0, 0);
                State = BotState.Idle;
                break;
        }
    }
}
