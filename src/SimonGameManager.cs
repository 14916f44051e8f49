/*
 * Plays a memory game. It picks five random indices and shows a growing prefix of them by
 * enlarging one of four objects at a time, then waits for direction inputs that repeat the prefix.
 * Update dispatches on state: Say steps through the prefix, and Listen waits while Hear checks
 * each input. Once the whole prefix is matched and a pause passes, the prefix grows by one. A
 * wrong input, or matching all five, ends the game in Over, where Update does nothing.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.InputSystem;

public class SimonGameManager : MonoBehaviour
{
    private enum SimonGameState
    {
        Ready,
        Say,
        Listen,
        Over
    };

    /// <summary>
    /// Seconds spent in the current phase; Hear resets it on each correct press, so Listen times
    /// the gap after the press.
    /// </summary>
    SimonGameState _state = SimonGameState.Ready;
    float _stateTime = 0.0f;

    List<int> _sequence = new List<int>();
    /// <summary>
    /// How many sequence entries the current round shows, starting at 1 and growing up to the
    /// sequence length.
    /// </summary>
    int _sayLength = 0;
    int _sayStep = 0;
    int _listenStep = 0;

    /// <summary>
    /// Needs at least four entries; indices 0 to 3 match the inputs handled by OnUp, OnDown, OnLeft
    /// and OnRight.
    /// </summary>
    public GameObject[] SayObject;

    void Start()
    {
        // set up
        for (int i = 0; i < 5; ++i)
        {
            _sequence.Add(Random.Range(0, 4));
        }

        _state = SimonGameState.Ready;
        _stateTime = 0.0f;
        _sayLength = 1;
    }

    void Update()
    {
        switch (_state)
        {
            case SimonGameState.Ready:
                Update_Ready();
                break;
            case SimonGameState.Say:
                Update_Say();
                break;
            case SimonGameState.Listen:
                Update_Listen();
                break;
        }
    }

    void Update_Ready()
    {
        // The first round is shown after a two-second pause.
        if (_stateTime > 2.0f)
        {
            Debug.Log("seq: ");
            for (int i = 0; i < _sequence.Count; ++i)
            {
                Debug.Log(_sequence[i]);
            }

            Debug.Log("saying " + _sayLength.ToString());

            _stateTime = 0.0f;
            _state = SimonGameState.Say;
            _sayStep = 0;
        }
        else
        {
            _stateTime += Time.deltaTime;
        }
    }

    void Update_Say()
    {
        // Each step enlarges its object for one second, then shows all objects at normal size for
        // half a second, then advances; a prefix of three takes 4.5 seconds.
        if (_stateTime < 1.0f)
        {
            for (int i = 0; i < 4; ++i)
            {
                SayObject[i].transform.localScale = Vector3.one * ((i == _sequence[_sayStep]) ? 2.0f : 1.0f);
            }
        }
        else if (_stateTime < 1.5f)
        {
            for (int i = 0; i < 4; ++i)
            {
                SayObject[i].transform.localScale = Vector3.one;
            }
        }
        else
        {
            _sayStep++;
            _stateTime = 0.0f;
            if (_sayStep == _sayLength)
            {
                _state = SimonGameState.Listen;
                // Starting at 0.90 lets Hear accept input after about a tenth of a second instead
                // of a full second.
                _stateTime = 0.90f;
                _listenStep = 0;
                Debug.Log("listening");
                return;
            }
        }

        _stateTime += Time.deltaTime;
    }

    void Update_Listen()
    {
        const float ViewTime = 1.0f;
        // One second after the last correct press, the object Hear enlarged shrinks back.
        if (_stateTime >= ViewTime)
        {
            for (int i = 0; i < 4; ++i)
            {
                SayObject[i].transform.localScale = Vector3.one;
            }
        }

        const float EndTime = 2.5f;

        // A round ends only once the full prefix is matched and 2.5 seconds have passed since the
        // last correct press.
        if (_stateTime > EndTime && _listenStep == _sayLength)
        {
            _sayLength++;

            if (_sayLength > _sequence.Count)
            {
                Debug.Log("simon game win");
                _state = SimonGameState.Over;
                return;
            }

            Debug.Log("saying " + _sayLength.ToString());

            _stateTime = 0.0f;
            _sayStep = 0;
            _state = SimonGameState.Say;
        }
        else
        {
            _stateTime += Time.deltaTime;
        }

    }

    void OnUp() { Hear(0); }
    void OnDown() { Hear(1); }
    void OnLeft() { Hear(2); }
    void OnRight() { Hear(3); }

    void Hear(int i)
    {
        if (_state != SimonGameState.Listen)
        {
            return;
        }

        // Presses within a second of the last accepted one are dropped, so each echo shows for its
        // full second.
        if (_stateTime < 1.0f)
        {
            return;
        }

        // Presses after the whole prefix is matched are ignored until the next round begins.
        if (_listenStep == _sayLength)
        {
            return;
        }

        SayObject[i].transform.localScale = Vector3.one * 2.0f;

        if (i == _sequence[_listenStep])
        {
            _stateTime = 0.0f;
            _listenStep++;
        }
        else
        {
            _state = SimonGameState.Over;
            Debug.Log("simon game over");
        }
    }
}
