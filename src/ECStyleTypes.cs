/// <summary>
/// Lists the three transform aspects a style can target: position, scale and rotation.
/// </summary>
public enum ECStyleTypes
{
	Position,
	Scale,
	Rotation,
}
