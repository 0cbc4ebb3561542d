using UnityEngine;

public class TrackNode : MonoBehaviour
{
    public Transform nextNode;
    public Transform previousNode;
    [HideInInspector]
    public Color GizmosColor = Color.white;

    void OnDrawGizmos()
    {
        // point the transform at either the next or previous nodes
        if (nextNode)
        {
            transform.LookAt(nextNode);
        }
        else if(previousNode)
        {
            LookAwayFrom(previousNode.position);
        }

        Gizmos.color = GizmosColor;
        Gizmos.DrawSphere(transform.position, 1.0f);
    }


    // rotate via my own implementation because Unity's ones don't go the way I needed
    void LookAwayFrom(Vector3 point)
    {
        // reflects my position about the target point
        point = 2 * transform.position - point;
        transform.LookAt(point);
    }
}
