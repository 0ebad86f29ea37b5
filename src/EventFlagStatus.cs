/*
 * The statuses of an event flag: 0 not yet available (hidden), 1 active, 2 done and shown, 4 done
 * and hidden. Second is the step a timed event reaches after First.
 */
public static class EventFlagStatus
{
    public const int Initlize = 0;
    public const int First = 1;
    public const int Normal = 2;
    public const int Second = 2;
    public const int Hidden = 4;
}
