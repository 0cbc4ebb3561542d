/*
 * Scrolls a material's texture vertically, optionally updating only every frameSkip frames.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class TextureAnimatorCascade : MonoBehaviour
{
    public Vector2 Speed;
    public int frameSkip;

    private Vector2 curPos = Vector2.zero;
    private int frameCounter = 0;
    private Material _material;
    
    void Start()
    {
        GetComponent<Renderer>().sharedMaterial.mainTextureOffset = Vector2.zero;
        // Using .material gives this renderer its own material instance, so the scrolling does not
        // change the shared asset.
        _material = GetComponent<Renderer>().material;
    }
    

    void Update()
    {
        frameCounter++;
        if (frameSkip > 0)
        {
            // Example: with frameSkip 3, two frames return early and the third advances the offset
            // by 3 × deltaTime, keeping the speed close to per-frame updating.
            if (frameCounter < frameSkip)
            {
                return;
            }
            frameCounter = 0;
        }

        // Speed.x sets the vertical rate here, and the offset wraps from above 1 back to 0.
        curPos.y = curPos.y + Time.deltaTime * Speed.x * Mathf.Max(1, frameSkip);
        if (curPos.y > 1)
        {
            curPos.y = 0;
        }
        _material.mainTextureOffset = curPos;
    }
}
