/*
 * Shows one sprite per direction while the probe reports wall tiles in that side's proximity
 * boxes, and hides it otherwise.
 */
using UnityEngine;

public class TestIndicator : MonoBehaviour
{
    public Probe Probe;
    public SpriteRenderer UpProximityIndicator;
    public SpriteRenderer DownProximityIndicator;
    public SpriteRenderer LeftProximityIndicator;
    public SpriteRenderer RightProximityIndicator;

    void Start()
    {
        
    }

    void Update()
    {
        // Any level above zero turns a sprite on, so the sprites show only that a wall is present,
        // not how near it is.
        UpProximityIndicator.enabled = (Probe.ProximityUp > 0);
        DownProximityIndicator.enabled = (Probe.ProximityDown > 0);
        LeftProximityIndicator.enabled = (Probe.ProximityLeft > 0);
        RightProximityIndicator.enabled = (Probe.ProximityRight > 0);
    }
}
