/// <summary>
/// Pipe cell kinds; the combined names list the sides a piece connects, in clockwise order.
/// </summary>
public enum PipeDetailEventItemTypes
{
	Nothing,
	Block,
	Start,
	End,

	LeftRight,
	UpDown,

	UpRight,
	RightDown,
	DownLeft,
	LeftUp,

	UpRightDown,
	RightDownLeft,
	DownLeftUp,
	LeftUpRight,
}
