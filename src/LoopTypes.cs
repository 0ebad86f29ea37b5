/// <summary>
/// Repetition modes: none, plain looping, or ping-pong back-and-forth.
/// </summary>
public enum LoopTypes
{
	None,
	Loop,
	Pingpong
}
