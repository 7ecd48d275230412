/*
 * Tracks one persistent game state, MainMenu or Level, which is set again from the scene name on
 * Start and after every level load. It also holds a list of messages, each tied to a state.
 * Callers look up a message by type for the current state and remove it themselves with
 * DestroyMessage once it is handled.
 */
using System.Collections.Generic;
using UnityEngine;
using Logic;

public class LegionStateMachine : MonoBehaviour
{
    [SerializeField] private LegionState _currentState;

    private List<LegionStateMessage> _stateMessages = new List<LegionStateMessage>();

    /// <summary>
    /// Assigning through the setter runs OnStateChanged, which is empty here. Writing the backing
    /// field directly skips that hook.
    /// </summary>
    private LegionState CurrentState
    {
        get { return _currentState; }
        set
        {
            _currentState = value;
            OnStateChanged(_currentState);
        }
    }
#region UnityMethods

    void Awake()
    {
        // A later copy that finds the persisting instance destroys its whole GameObject.
        var stats = FindObjectsOfType<LegionStateMachine>();
        if (stats.Length > 1)
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
        
    }

    void OnStateChanged(LegionState newState)
    {
    }

    // Use this for initialization
    void Start()
    {
        SetupCurrentState();
    }


    void OnLevelWasLoaded(int level)
    {
        SetupCurrentState();
    }

    private void SetupCurrentState()
    {
        // Every scene other than the main menu counts as Level.
        CurrentState = Utilities.IsMainMenu()
                ? LegionState.MainMenu
                : LegionState.Level;
    }

    #endregion

    #region StateMessages

    /// <summary>
    /// Returns the first match in insertion order, or null. Messages tied to other states stay in
    /// the list until removed.
    /// </summary>
    public LegionStateMessage HasMessageOnCurrentState(LegionStateMessageType message)
    {
        foreach (var stateMessage in _stateMessages)
        {
            if (stateMessage._messageType != message) continue;
            if (stateMessage._requaredState != GetCurrentState()) continue;
            return stateMessage;
        }
        return null;
    }

    public LegionState GetCurrentState()
    {
        return CurrentState;
    }

    public void AddStateMessage(LegionStateMessageType messageType, LegionState state = LegionState.NONE)
    {
        // NONE means "bind to the state current now". Duplicates are not checked, so the same type
        // can be queued more than once.
        if (state == LegionState.NONE)
        {
            state = GetCurrentState();
        }
        _stateMessages.Add(new LegionStateMessage(messageType,state));
    }

    public void DestroyMessage(LegionStateMessage message)
    {
        if (message == null)
        {
            throw new System.NullReferenceException("Message for destroying is null");
        }
        _stateMessages.Remove(message);
    }



    #endregion
}

public class LegionStateMessage
{
    public LegionStateMessageType _messageType;
    public LegionState _requaredState;

    public LegionStateMessage(LegionStateMessageType type,LegionState state)
    {
        _messageType = type;
        _requaredState = state;
    }
}
