/// <summary>
/// Notices kept by LegionStateMachine for a later state.
/// </summary>
public enum LegionStateMessageType
{
    KICKED_BY_ACTION_TIME_OUT
}
