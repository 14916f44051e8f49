/*
 * Runs a timed round in which a physics body is pushed by move input toward a goal, with states
 * going from Ready through Playing to Win or Lose. OnMove starts the round by running the Clock
 * and telling Joe to probe. Each frame, Update refreshes wall proximity from trigger boxes around
 * the body, then checks whether the clock has reached zero or the main collider touches the goal.
 * On either outcome it fills the end box with text and zero to three stars. OnRestart returns the
 * body, clock, pointer and Joe to their starting state.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Tilemaps;

using TMPro;

using System.Collections.Generic;

public class Probe : MonoBehaviour
{
    /// <summary>
    /// Seconds on the clock at start and after restart; the two lower values are the thresholds on
    /// the remaining seconds that set the star count on success.
    /// </summary>
    private float TimeAllowed = 40.0f;
    private float TimeThreeStars = 20.0f;
    private float TimeTwoStars = 10.0f;

    private Vector2 _axisMove = Vector2.zero;

    public BoxCollider2D MainCollider;
    public Rigidbody2D Rigidbody;
    public Tilemap WallTiles;

    public BoxCollider2D GoalCollider;

    public SpriteRenderer StartPointer;

    public Clock Clock;

    public Joe Joe;
    public Help Help;

    public GameObject EndBox;
    public GameObject EndStar1;
    public GameObject EndStar2;
    public GameObject EndStar3;
    public TextMeshProUGUI EndText1;
    public TextMeshProUGUI EndText2;

    public enum GameState
    {
        Ready,
        Playing,
        Win,
        Lose,
    }

    private GameState _gameState = GameState.Ready;
    private Vector3 _startPosition;

    /// <summary>
    /// Only the first ProximityLevels entries of each collider array below are created and checked.
    /// </summary>
    public readonly static int ProximityLevels = 1;
    public readonly static float ProximityCollider_Width = 0.12f;
    public readonly static float ProximityCollider_Height = 0.10f;
    /// <summary>
    /// Half a box height, 0.05, added to 0.08 gives 0.13, so the innermost box's inner edge sits
    /// 0.08 units from the centre.
    /// </summary>
    public readonly static float ProximityCollider_BaseOffset = 0.08f + ProximityCollider_Height / 2.0f;
    BoxCollider2D[] _proximityCollidersUp = new BoxCollider2D[3];
    BoxCollider2D[] _proximityCollidersDown = new BoxCollider2D[3];
    BoxCollider2D[] _proximityCollidersLeft = new BoxCollider2D[3];
    BoxCollider2D[] _proximityCollidersRight = new BoxCollider2D[3];

    public GameState State { get { return _gameState; } }

    public Vector2 Movement { get { return _axisMove; } }

    /// <summary>
    /// Per direction, the highest touching level plus one, or 0 when no box touches the wall tiles;
    /// recomputed from zero every Update.
    /// </summary>
    private int _proximityUp = 0;
    private int _proximityDown = 0;
    private int _proximityLeft = 0;
    private int _proximityRight = 0;

    public int ProximityUp { get { return _proximityUp; } }
    public int ProximityDown { get { return _proximityDown; } }
    public int ProximityLeft { get { return _proximityLeft; } }
    public int ProximityRight { get { return _proximityRight; } }

    void Start()
    {
        // Remembered so OnRestart can move the body back here.
        _startPosition = this.transform.position;
        for (int i = 0; i < ProximityLevels; ++i)
        {
            // Levels stack outward with level 0 farthest: with three levels, level 0 sits two box
            // heights beyond the base offset. With one level this is 0.
            float proximityLevelOffset = (ProximityLevels - i - 1) * ProximityCollider_Height;
            _proximityCollidersUp[i] = this.gameObject.AddComponent<BoxCollider2D>();
            // As triggers, the boxes sense walls without pushing the body.
            _proximityCollidersUp[i].isTrigger = true;
            _proximityCollidersUp[i].size = new Vector2(ProximityCollider_Width, ProximityCollider_Height);
            _proximityCollidersUp[i].offset = new Vector2(0.0f, ProximityCollider_BaseOffset + proximityLevelOffset);
            _proximityCollidersDown[i] = this.gameObject.AddComponent<BoxCollider2D>();
            _proximityCollidersDown[i].isTrigger = true;
            _proximityCollidersDown[i].size = new Vector2(ProximityCollider_Width, ProximityCollider_Height);
            _proximityCollidersDown[i].offset = new Vector2(0.0f, -ProximityCollider_BaseOffset - proximityLevelOffset);
            _proximityCollidersLeft[i] = this.gameObject.AddComponent<BoxCollider2D>();
            _proximityCollidersLeft[i].isTrigger = true;
            // Left and right swap width and height, so every box is ProximityCollider_Height deep
            // in the direction it faces.
            _proximityCollidersLeft[i].size = new Vector2(ProximityCollider_Height, ProximityCollider_Width);
            _proximityCollidersLeft[i].offset = new Vector2(-ProximityCollider_BaseOffset - proximityLevelOffset, 0.0f);
            _proximityCollidersRight[i] = this.gameObject.AddComponent<BoxCollider2D>();
            _proximityCollidersRight[i].isTrigger = true;
            _proximityCollidersRight[i].size = new Vector2(ProximityCollider_Height, ProximityCollider_Width);
            _proximityCollidersRight[i].offset = new Vector2(ProximityCollider_BaseOffset + proximityLevelOffset, 0.0f);
        }

        var sr = this.GetComponent<SpriteRenderer>();
        sr.enabled = false;

        EndBox.SetActive(false);

        // The clock's starting value is set here, replacing the value in its own field.
        Clock.TimeLeft = TimeAllowed;

        _gameState = GameState.Ready;
    }

    void Update()
    {
        _proximityUp = 0;
        _proximityDown = 0;
        _proximityLeft = 0;
        _proximityRight = 0;

        for (int i = 0; i < ProximityLevels; ++i)
        {
            if (IsProbeOverlappingWall(_proximityCollidersUp[i]))
            {
                // Later levels overwrite earlier ones, so the result is the highest touching level
                // plus one.
                _proximityUp = i + 1;
            }
            if (IsProbeOverlappingWall(_proximityCollidersDown[i]))
            {
                _proximityDown = i + 1;
            }
            if (IsProbeOverlappingWall(_proximityCollidersLeft[i]))
            {
                _proximityLeft = i + 1;
            }
            if (IsProbeOverlappingWall(_proximityCollidersRight[i]))
            {
                _proximityRight = i + 1;
            }
        }

        if (_gameState == GameState.Playing)
        {
            // time's up?
            if (Clock.TimeLeft <= 0.0f)
            {
                _gameState = GameState.Lose;

                EndText1.text = "You have failed to make the subject LAUGH in the given time period.";
                EndText2.text = "You have been DEMOTED. Enjoy your time mopping the floors of the probing chambers, envying your peers' superiority.\nPress R to try again.";
                EndBox.SetActive(true);
                EndStar1.SetActive(false);
                EndStar2.SetActive(false);
                EndStar3.SetActive(false);
            }
            // success?
            else if (IsProbeOverlappingGoal())
            {
                // Rounded up to match the clock display. With 19.2 seconds left this gives 20,
                // which earns three stars; 10 to 19 earns two, and anything below 10 earns one.
                float timeLeft = Mathf.Ceil(Clock.TimeLeft);
                Clock.Running = false;
                Joe.Laugh();

                EndText1.text = "You have successfully made the subject LAUGH!\nYour evaluation is:";
                if (timeLeft >= TimeThreeStars)
                {
                    EndText2.text = "You have been promoted to:\nChief Probing Officer\nEnjoy the bonuses.\nPress R to replay.";
                    EndBox.SetActive(true);
                    EndStar1.SetActive(true);
                    EndStar2.SetActive(true);
                    EndStar3.SetActive(true);
                }
                else if (timeLeft >= TimeTwoStars)
                {
                    EndText2.text = "You have been promoted to:\nSenior Prober\nHappy hour at 15:00 on fridays. Participation mandatory.\nPress R to try again.";
                    EndBox.SetActive(true);
                    EndStar1.SetActive(true);
                    EndStar2.SetActive(true);
                    EndStar3.SetActive(false);
                }
                else
                {
                    EndText2.text = "You get to keep your current job. Learn to probe faster, noob.\nPress R to try again.";
                    EndBox.SetActive(true);
                    EndStar1.SetActive(true);
                    EndStar2.SetActive(false);
                    EndStar3.SetActive(false);
                }

                _gameState = GameState.Win;
            }
        }
        else
        {
            // Outside Playing the velocity is zeroed each frame, which cancels drift from any
            // force FixedUpdate still applies.
            Rigidbody.velocity = Vector3.zero;
        }
    }

    void FixedUpdate()
    {
        // The input vector is used directly as the force on every physics step.
        Rigidbody.AddForce(_axisMove);
    }

    /// <summary>
    /// The first move input out of Ready starts the clock and the round; input while help shows
    /// or after the round ends steers nothing and only lets go of the last one.
    /// </summary>
    void OnMove(InputValue value)
    {
        if (this.Help.IsVisible)
        {
            _axisMove = Vector2.zero;
            return;
        }

        if (_gameState == GameState.Win || _gameState == GameState.Lose)
        {
            _axisMove = Vector2.zero;
            return;
        }

        // Any move input, including a release back to zero, re-enters Playing, sets the clock
        // running and puts Joe into probing.
        this.Joe.StartProbing();

        _axisMove = value.Get<Vector2>();

        Clock.Running = true;
        StartPointer.enabled = false;
        _gameState = GameState.Playing;
    }

    void OnRestart()
    {
        if (this.Help.IsVisible)
        {
            return;
        }

        Rigidbody.velocity = Vector3.zero;
        _axisMove = Vector2.zero;
        // Velocity and input are cleared before the move back, so the body does not keep drifting
        // from its old motion.
        this.transform.position = _startPosition;

        EndBox.SetActive(false);

        Clock.Running = false;
        Clock.TimeLeft = TimeAllowed;

        StartPointer.enabled = true;

        Joe.Reset();
        // Back in Ready, the clock stays still until the next move input.
        _gameState = GameState.Ready;
    }

    bool IsProbeOverlappingWall(Collider2D collider)
    {
        // Collects the non-trigger colliders that overlap the given box, so the other proximity
        // triggers are left out. It reports true if any of them is on the wall tilemap's object.
        List<Collider2D> contacts = new List<Collider2D>();
        var overlapped = collider.OverlapCollider(new ContactFilter2D() { useTriggers = false }, contacts);
        if (overlapped != 0)
        {
            foreach (var contact in contacts)
            {
                if (contact.gameObject == this.WallTiles.gameObject)
                {
                    return true;
                }
            }
        }
        return false;
    }

    bool IsProbeOverlappingGoal()
    {
        // Goal contact is read from the contact state of the last physics step.
        return MainCollider.IsTouching(GoalCollider);
    }
}
