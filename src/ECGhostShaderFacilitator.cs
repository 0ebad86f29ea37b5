/*
 * Pushes the configured shader properties onto this renderer's own material in every LateUpdate,
 * choosing the setter by each property's Type. TimeData properties also advance by frame time.
 * SetColor only rewrites ColorValue on each ColorData entry, and the next LateUpdate applies it.
 */
using System;
using UnityEngine;

public class ECGhostShaderFacilitator : MonoBehaviour
{
	public ECGhostShaderProperty[] ECGhostShaderProperties;

	private Material m_material;

	private Material material
	{
		get
		{
			if (this.m_material == null)
			{
				// Renderer.material gives this renderer its own material instance. It is cached
				// once and destroyed in OnDestroy.
				this.m_material = base.GetComponent<Renderer>().material;
				this.m_material.hideFlags = HideFlags.HideAndDontSave;
			}
			return this.m_material;
		}
	}

	private void OnDestroy()
	{
		Destroy(this.m_material);
	}

	public void LateUpdate()
	{
		for (int i = 0; i < this.ECGhostShaderProperties.Length; i++)
		{
			ECGhostShaderProperty property = this.ECGhostShaderProperties[i];
			if (property.Type == ECGhostShaderPropertyTypes.TimeData)
			{
				// ECGhostShaderProperty is a class, so this change stays in the array. Example:
				// min 0, max 100, 99.99 + 0.02 = 100.01, which resets to exactly 0 and drops the
				// 0.01 remainder.
				property.Float1Value += Time.deltaTime;
				if (property.Float1Value > property.FloatValueMax)
				{
					property.Float1Value = property.FloatValueMin;
				}
				this.material.SetFloat(property.Name, property.Float1Value);
			}
			else if (property.Type == ECGhostShaderPropertyTypes.ColorData)
			{
				this.material.SetColor(property.Name, property.ColorValue);
			}
			else if (property.Type == ECGhostShaderPropertyTypes.Float1Data)
			{
				this.material.SetFloat(property.Name, property.Float1Value);
			}
			else if (property.Type == ECGhostShaderPropertyTypes.Float2Data)
			{
				this.material.SetVector(property.Name, property.Float2Value);
			}
			else if (property.Type == ECGhostShaderPropertyTypes.Float3Data)
			{
				this.material.SetVector(property.Name, property.Float3Value);
			}
			else if (property.Type == ECGhostShaderPropertyTypes.Float4Data)
			{
				this.material.SetVector(property.Name, property.Float4Value);
			}
			else if (property.Type == ECGhostShaderPropertyTypes.TextureData)
			{
				this.material.SetTexture(property.Name, property.TextureValue);
			}
		}
	}

	public void SetColor(Color color)
	{
		for (int i = 0; i < this.ECGhostShaderProperties.Length; i++)
		{
			ECGhostShaderProperty property = this.ECGhostShaderProperties[i];
			if (property.Type == ECGhostShaderPropertyTypes.ColorData)
			{
				property.ColorValue = color;
			}
		}
	}
}
