/*
 * Gives the main camera cull distances of 100, 200 and 400 for layers 13 to 15; all other layers
 * keep the far plane.
 */
using UnityEngine;


public class CameraCulling : MonoBehaviour
{

    void Start()
    {
        Camera cam = Camera.main;

        float[] distances = new float[32];
        distances[13] = 100;
        distances[14] = 200;
        distances[15] = 400;

        cam.layerCullDistances = distances;
    }
}
