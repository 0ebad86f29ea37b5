/*
 * Drives a distortion material by pushing an elapsed-time counter, speed, tint and distortion
 * strength to the MeshRenderer's material on every frame.
 */
using UnityEngine;

public class GhostDream : MonoBehaviour
{
    public Shader SCShader;
    [Range(0, 100)]
    public float Distortion = 6;
    float TimeX = 1;
    [Range(0, 32)]
    public float Speed = 5;
    Vector4 ScreenResolution;
    public Color _Color = Color.white;

    Material SCMaterial;
    Material material
    {
        get
        {
            if (SCMaterial == null)
            {
                SCMaterial = GetComponent<MeshRenderer>().material;
                SCMaterial.hideFlags = HideFlags.HideAndDontSave;
            }
            return SCMaterial;
        }
    }
        
    void OnDestroy()
    {
        Destroy(SCMaterial);
    }

    void Update()
    {
        TimeX += Time.deltaTime;
        // Time wraps to 0 once it passes 100, so _TimeX stays near the 0–100 range.
        if (TimeX > 100)
        {
            TimeX = 0;
        }
        material.SetFloat("_TimeX", TimeX);
        material.SetFloat("_Speed", Speed);
        material.SetColor("_Color", _Color);
        material.SetFloat("_Distortion", Distortion);
    }
}
