/*
 * Swaps the scene between the 3D building view and a full-screen panorama. The texture for the
 * chosen index (0–3) goes onto panoramaRenderer's material, and the main camera and canvas are
 * turned off. Main's input stays disabled until HidePanorama restores them.
 */
using UnityEngine;

public class Panorama : MonoBehaviour
{

    public Texture2D[] panorams;
    public Renderer panoramaRenderer;
    public GameObject defaultCanvas;
    public GameObject panoramaCanvas;
    public GameObject panoramaObject;
    public GameObject mainCamera;

    private Main main;

    /// <summary>
    /// Replaces any Inspector array with four textures loaded from Resources/Panoramas/1–4; a
    /// missing asset leaves a null slot.
    /// </summary>
    public void Initialize(Main main)
    {
        this.main = main;
        panorams = new Texture2D[4];
        panorams[0] = (Texture2D)Resources.Load("Panoramas/1");
        panorams[1] = (Texture2D)Resources.Load("Panoramas/2");
        panorams[2] = (Texture2D)Resources.Load("Panoramas/3");
        panorams[3] = (Texture2D)Resources.Load("Panoramas/4");
    }

    public void ShowPanorama(int index)
    {
        this.defaultCanvas.SetActive(false);
        this.panoramaObject.SetActive(true);
        this.panoramaCanvas.SetActive(true);
        this.mainCamera.SetActive(false);
        panoramaRenderer.material.mainTexture = panorams[index];
        this.main.SetEnabled(false);
    }

    public void HidePanorama()
    {
        this.defaultCanvas.SetActive(true);
        this.panoramaObject.SetActive(false);
        this.panoramaCanvas.SetActive(false);
        this.mainCamera.SetActive(true);
        this.main.SetEnabled(true);
    }
}
