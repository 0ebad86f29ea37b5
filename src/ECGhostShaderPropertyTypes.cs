/// <summary>
/// Tags which kind of data a ghost shader property carries: integers, float vectors, colours,
/// textures or time.
/// </summary>
public enum ECGhostShaderPropertyTypes
{
	IntData,
	Float1Data,
	Float2Data,
	Float3Data,
	Float4Data,
	ColorData,
	TextureData,
	TimeData,
}
