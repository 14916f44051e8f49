/*
 * Loads the scene named Game on any-key input; the other hooks are empty.
 */
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public class Splash : UnityEngine.MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    void OnAnyKey()
    {
            SceneManager.LoadScene("Game");
    }
}
