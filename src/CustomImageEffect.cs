/*
 * Draws the camera's finished image into the target through EffectMaterial when one is set, and
 * ExecuteInEditMode applies it in the editor as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CustomImageEffect : MonoBehaviour {
    public Material EffectMaterial;

	// Use this for initialization
	void Start () {
	
	}

    void OnRenderImage(RenderTexture src, RenderTexture dst)
    {
        if (EffectMaterial != null)
            Graphics.Blit(src, dst, EffectMaterial);
    }
}
