/*
 * Drives a character's sprite and an animated hand from a three-state machine that Probe switches
 * through Reset, StartProbing and Laugh. Each frame, Update picks the sprite and overlay for the
 * current state. While probing, the hand first slides in over GoInDuration seconds, then follows
 * Probe.Movement: it rises or falls with vertical input and tilts with horizontal input. The hand
 * transform is written every frame from the stored position and rotation.
 */
using UnityEngine;

public class Joe : MonoBehaviour
{
    private enum JoeState
    {
        Neutral,
        Laugh,
        Probing
    };

    const float GoInDuration = 1.0f;
    private JoeState _state = JoeState.Neutral;

    private float _handGoTimer = 0.0f;
    readonly Vector3 HandInPosition = new Vector3(-0.28f, -2.4f, 0.0f);
    readonly Vector3 HandOutPosition = new Vector3(-0.48f, -7.35f, 0.0f);
    private Vector3 _handPosition = Vector3.zero;
    private Vector3 _handRotation = Vector3.zero;

    public SpriteRenderer Renderer;
    public SpriteRenderer OverlayRenderer;
    public Sprite FrameNeutral;
    public Sprite FrameLaugh;
    public Sprite FrameMess;
    public Probe Probe;
    public SpriteRenderer HandRenderer;

    void Start()
    {
        _handGoTimer = 0.0f;
    }

    void Update()
    {
        if (_state == JoeState.Laugh)
        {
            Renderer.sprite = FrameLaugh;
            OverlayRenderer.enabled = false;
            HandRenderer.enabled = false;
            // If Probing comes straight after Laugh, the timer is already full, so the slide-in is
            // skipped.
            _handGoTimer = GoInDuration;
        }
        else if (_state == JoeState.Probing)
        {
            Renderer.sprite = FrameMess;
            OverlayRenderer.enabled = true;
            HandRenderer.enabled = true;

            if (_handGoTimer < GoInDuration)
            {
                // The timer serves directly as the blend factor, which matches the duration
                // because GoInDuration is 1. At 0.5 seconds the hand is halfway between the out
                // and in positions.
                _handPosition = Vector3.Lerp(HandOutPosition, HandInPosition, _handGoTimer);
                _handRotation = Vector3.zero;
                _handGoTimer += Time.deltaTime;
            }
            else
            {
                // Full vertical input of 1 raises the hand target by 0.5 units, and full
                // horizontal input of 1 tilts it to -20 degrees.
                Vector3 offset = new Vector3(0.0f, Probe.Movement.y * 0.5f, 0.0f);
                var handTargetPosition = HandInPosition + offset;
                Vector3 handVelocity = Vector3.zero;
                _handPosition = Vector3.SmoothDamp(_handPosition, handTargetPosition, ref handVelocity, 0.02f);

                var handTargetRotation = new Vector3(0.0f, 0.0f, Probe.Movement.x * -20.0f);
                Vector3 handDeltaVelocity = Vector3.zero;
                _handRotation = Vector3.SmoothDamp(_handRotation, handTargetRotation, ref handDeltaVelocity, 0.05f);
            }
        }
        else
        {
            Renderer.sprite = FrameNeutral;
            OverlayRenderer.enabled = false;
            HandRenderer.enabled = true;

            // Neutral parks the hand outside and zeroes the timer, so the next probing begins with
            // a fresh slide-in.
            _handPosition = HandOutPosition;
            _handRotation = Vector3.zero;
            _handGoTimer = 0.0f;
        }

        HandRenderer.gameObject.transform.localPosition = _handPosition;
        HandRenderer.gameObject.transform.rotation = Quaternion.Euler(_handRotation);
    }

    public void Reset()
    {
        _state = JoeState.Neutral;
    }

    public void StartProbing()
    {        
        _state = JoeState.Probing;
    }

    public void Laugh()
    {
        _state = JoeState.Laugh;
    }
}
