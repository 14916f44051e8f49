/*
 * Declares a component whose Start and Update hooks are empty.
 */
using UnityEngine;

public class GoalPoint : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
