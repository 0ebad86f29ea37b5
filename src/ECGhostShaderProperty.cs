/*
 * Serializable settings for one shader property: its name, its value kind, one field per kind and
 * the min/max bounds used when wrapping TimeData.
 */
using System;
using UnityEngine;

[Serializable]
public class ECGhostShaderProperty
{
	public string Name;

	public ECGhostShaderPropertyTypes Type;

	public int IntValue;

	public float Float1Value;

	public float FloatValueMin;

	public float FloatValueMax = 100f;

	public Vector2 Float2Value;

	public Vector3 Float3Value;

	public Vector4 Float4Value;

	public Color ColorValue;

	public Texture TextureValue;
}
