/*
 * In edit and play mode, sets a grey emission color from emission on each renderer's shared
 * material every frame and scales the audio volume by distance from x = 0.
 */
using UnityEngine;

[ExecuteInEditMode]
public class prefab_place_special_portal_anim : MonoBehaviour
{
    public MeshRenderer[] meshRenderers;
    public AudioSource audioSource;

    public float emission;
    public float volume;
    private float distance_max = 20f;

    private Color color = new Color();

    void Update ()
    {   
        for (int c = meshRenderers.Length, i = 0; i < c; ++i)
        {
            color.r = emission;
            color.g = emission;
            color.b = emission;
            color.a = 1;

            meshRenderers[i].sharedMaterial.SetColor("_EmissionColor", color);
        }

        // Volume falls off linearly with |x|: at x = 5 the factor is (20 - 5) / 20 = 0.75, and at
        // x = 20 it reaches 0.
        audioSource.volume = volume * ((distance_max - Mathf.Abs(transform.position.x)) / distance_max);
    }
}
