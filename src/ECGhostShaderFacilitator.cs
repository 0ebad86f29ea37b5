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
			ECGhostShaderProperty eCGhostShaderProperty = this.ECGhostShaderProperties[i];
			if (eCGhostShaderProperty.Type == ECGhostShaderPropertyTypes.TimeData)
			{
				eCGhostShaderProperty.Float1Value += Time.deltaTime;
				if (eCGhostShaderProperty.Float1Value > eCGhostShaderProperty.FloatValueMax)
				{
					eCGhostShaderProperty.Float1Value = eCGhostShaderProperty.FloatValueMin;
				}
				this.material.SetFloat(eCGhostShaderProperty.Name, eCGhostShaderProperty.Float1Value);
			}
			else if (eCGhostShaderProperty.Type == ECGhostShaderPropertyTypes.ColorData)
			{
				this.material.SetColor(eCGhostShaderProperty.Name, eCGhostShaderProperty.ColorValue);
			}
			else if (eCGhostShaderProperty.Type == ECGhostShaderPropertyTypes.Float1Data)
			{
				this.material.SetFloat(eCGhostShaderProperty.Name, eCGhostShaderProperty.Float1Value);
			}
			else if (eCGhostShaderProperty.Type == ECGhostShaderPropertyTypes.Float2Data)
			{
				this.material.SetVector(eCGhostShaderProperty.Name, eCGhostShaderProperty.Float2Value);
			}
			else if (eCGhostShaderProperty.Type == ECGhostShaderPropertyTypes.Float3Data)
			{
				this.material.SetVector(eCGhostShaderProperty.Name, eCGhostShaderProperty.Float3Value);
			}
			else if (eCGhostShaderProperty.Type == ECGhostShaderPropertyTypes.Float4Data)
			{
				this.material.SetVector(eCGhostShaderProperty.Name, eCGhostShaderProperty.Float4Value);
			}
			else if (eCGhostShaderProperty.Type == ECGhostShaderPropertyTypes.TextureData)
			{
				this.material.SetTexture(eCGhostShaderProperty.Name, eCGhostShaderProperty.TextureValue);
			}
		}
	}

	public void SetColor(Color color)
	{
		for (int i = 0; i < this.ECGhostShaderProperties.Length; i++)
		{
			ECGhostShaderProperty eCGhostShaderProperty = this.ECGhostShaderProperties[i];
			if (eCGhostShaderProperty.Type == ECGhostShaderPropertyTypes.ColorData)
			{
				eCGhostShaderProperty.ColorValue = color;
			}
		}
	}
}
