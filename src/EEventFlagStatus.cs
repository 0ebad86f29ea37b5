/*
 * Flag statuses as the save presets write them: the same numbers as EventFlagStatus.
 */
public enum EEventFlagStatus
{
    N = EventFlagStatus.First,
    Done = EventFlagStatus.Hidden,
    End = EventFlagStatus.Hidden
}
