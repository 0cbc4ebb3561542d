/*
 * Tells the CheckMain component on the "Mission" object about a touched cone whenever a collider
 * on layer 8 enters this trigger, but only while Config.Step equals Config.stepInGame.
 */
using UnityEngine;

public class GrassTouched : MonoBehaviour
{
    private CheckMain myCheckmain;

    void Awake ()
    {
        myCheckmain = (CheckMain)GameObject.Find("Mission").GetComponent(typeof(CheckMain));
    }


    /// <summary>
    /// Called when [trigger enter].
    /// </summary>
    /// <param name="check">The check.</param>
    void OnTriggerEnter(Collider check)
    {
        if (Config.Step != Config.stepInGame)
            return;

        if (check.gameObject.layer==8 )
            myCheckmain.TouchCone();
    }
}
