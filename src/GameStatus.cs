/// <summary>
/// Game states, running from waiting and initializing through playing and pause to clear or over.
/// </summary>
public enum GameStatus
{
	Stay,
	Initialize,
	Playing,
	Pause,
	Clear,
	Over
}
