/*
 * Names the in-game car's saved paint file and its body material slot.
 */
using UnityEngine;

public class CarInfoInGame : MonoBehaviour
{
    public string ID = string.Empty;
    public Renderer BodyRenderer;
    public int matIndex;
}
