/*
 * Tints a sprite from black toward blue by the probe's planar distance: fully blue at zero
 * distance, black at Range or beyond.
 */
using UnityEngine;

public class ProximityIndicator : MonoBehaviour
{
    Color _offColor = Color.black;
    Color _onColor = new Color(0.0f, 0.7f, 1.0f);
    public Probe Probe;
    public SpriteRenderer Indicator;
    public float Range = 1.0f;

    void Start()
    {
        
    }

    void Update()
    {
        var vecToProbe = this.transform.position - Probe.transform.position;
        vecToProbe.z = 0.0f;
        float dist = vecToProbe.magnitude;
        // Range and 0 are swapped so nearness raises the amount; with Range 1, a distance of 0.25
        // gives 0.75.
        float amt = Mathf.InverseLerp(Range, 0.0f, dist);
        Indicator.color = Color.Lerp(_offColor, _onColor, amt);
    }
}
