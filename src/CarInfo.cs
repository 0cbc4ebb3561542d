/*
 * Holds a showroom car's data: display stats, unlock terms, the ID that names its saved paint
 * file, the body material slot that paint goes on, and the wheel transforms (indices 2 and 3 get
 * smoke and spin) that receive tyres.
 */
using UnityEngine;

public class CarInfo : MonoBehaviour
{
    public string ID = string.Empty;
    [Header("INFO")]
    public string Name = string.Empty;
    public float Acc100 = 50;
    public float Speed100 = 50;
    public float Hand100 = 50;
    [Header("IAP")]
    public int StarToUnlock;
    public float Price;
    public bool TimeToUnlock;
    public bool DateToUnlock;

    public Material MainTexture;
    public Renderer BodyRenderer;
    [Header("CUSTOMIZATION")]
    public Transform[] wheels;
    public int matIndex;

    public Color defaultColor = Color.white;
    public bool canColor;



    public int TimeToUnlockDay = 1;
}
