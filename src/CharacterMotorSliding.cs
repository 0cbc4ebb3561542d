/*
 * Holds serializable sliding settings. The constructor sets the defaults: enabled, sliding speed
 * 15, sideways control 1 and speed control 0.4.
 */
using System;
using UnityEngine;

[Serializable]
public class CharacterMotorSliding
{
    public bool enabled;
    public float slidingSpeed;
    public float sidewaysControl;
    public float speedControl;
    public CharacterMotorSliding()
    {
        this.enabled = true;
        this.slidingSpeed = 15f;
        this.sidewaysControl = 1f;
        this.speedControl = 0.4f;
    }
}
