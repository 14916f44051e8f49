/*
 * Declares a component whose Start and Update hooks are empty.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
