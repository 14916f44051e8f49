/*
 * Fades this object's sprite in or out, and a help input toggles the direction. Probe reads
 * IsVisible to ignore movement and restart while help shows.
 */
using UnityEngine;

public class Help : MonoBehaviour
{
    private bool _visible = true;
    private float _alpha = 1.0f;

    public bool IsVisible { get { return _visible; } }

    void Start()
    {
        
    }

    void Update()
    {
        if (_visible)
        {
            // At 1.3 per second, a full fade takes about 0.77 seconds.
            _alpha += Time.deltaTime * 1.3f;
        }
        else
        {
            _alpha -= Time.deltaTime * 1.3f;
        }
        _alpha = Mathf.Clamp(_alpha, 0.0f, 1.0f);

        var sr = this.GetComponent<SpriteRenderer>();
        if (_alpha > 0.0f)
        {
            sr.enabled = true;
            sr.color = new Color(1.0f, 1.0f, 1.0f, _alpha);
        }
        else
        {
            // At zero alpha the sprite is switched off rather than drawn fully transparent.
            sr.enabled = false;
        }
    }

    void OnHelp()
    {
        _visible = !_visible;
    }
}
