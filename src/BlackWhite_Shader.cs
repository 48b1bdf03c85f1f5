/*
 * Applies a full-screen shader pass to the camera image, passing it grayScaleAmount, which
 * LateUpdate raises while Game.Dead is true; without a shader the frame is copied through
 * unchanged.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BlackWhite_Shader : MonoBehaviour
{

    public Shader curShader;
    public float grayScaleAmount;
    private Material curMaterial;

    /// <summary>
    /// Support checks run only if Game.Dead is already true at start; otherwise the component stays
    /// enabled without checking.
    /// </summary>
    void Start()
    {
        if (Game.Dead == true)
        {
            if (SystemInfo.supportsImageEffects == false)
            {
                enabled = false;
                return;
            }

            if (curShader != null && curShader.isSupported == false)
            {
                enabled = false;
            }
        }

    }

    public Material material
    {
        get
        {
            if (curMaterial == null)
            {
                // Created lazily on first access and hidden from saving, so OnDisable has to
                // destroy it.
                curMaterial = new Material(curShader);
                curMaterial.hideFlags = HideFlags.HideAndDontSave;
            }
            return curMaterial;
        }

    }

    void OnRenderImage(RenderTexture sourceTexture, RenderTexture destTexture)
    {
        if (curShader != null)
        {
            material.SetFloat("_LuminosityAmount", grayScaleAmount);
            Graphics.Blit(sourceTexture, destTexture, material);
        }
        else
        {
            Graphics.Blit(sourceTexture, destTexture);
        }
    }

    void LateUpdate()
    {
        if (Game.Dead == true)
        {
            // Adds the frame time and clamps to 0..1, so starting from 0 the value reaches 1 after
            // about one second.
            grayScaleAmount += Time.deltaTime;
            grayScaleAmount = Mathf.Clamp(grayScaleAmount, 0f, 1f);
        }

    }

    void OnDisable()
    {
        if (curMaterial)
        {
            DestroyImmediate(curMaterial);
        }
    }
}
