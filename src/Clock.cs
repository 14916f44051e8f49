/*
 * Counts a time value down by frame time while Running is set, stops it at zero, and shows it as
 * whole seconds.
 */
using UnityEngine;

using TMPro;

public class Clock : MonoBehaviour
{
    public bool Running = false;
    public float TimeLeft = 42.0f;
    public TextMeshProUGUI TextObject;

    void Start()
    {
        
    }

    void Update()
    {
        if (Running)
        {
            TimeLeft -= Time.deltaTime;
            if (TimeLeft < 0.0f)
            {
                TimeLeft = 0.0f;
            }
        }

        // Rounding up keeps 0.3 seconds showing as 1, so 0 shows only once time is gone.
        TextObject.text = Mathf.CeilToInt(TimeLeft).ToString();
    }
}
