/*
 * Keeps the children of this object set up as an ordered track. Each child gets a TrackNode (added
 * if missing), is renamed to its 1-based position, and is linked by name lookup to its previous
 * and next siblings. A line is drawn toward the next sibling in the path colour.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TrackPath : MonoBehaviour
{
    public Color pathColor = new Color(1, 0.5f, 0);

    void OnDrawGizmos()
    {
        Gizmos.color = pathColor;

        int count = 1;
        foreach (Transform node in transform)
        {
            if (!node.GetComponent<TrackNode>())
            {
                node.gameObject.AddComponent<TrackNode>();
            }

            node.GetComponent<TrackNode>().GizmosColor = pathColor;

            if (node.name != count.ToString())
            {
                node.name = count.ToString();
            }
            // The last child finds no child named count+1, so no line or link is set from it.
            Transform child = transform.Find((count + 1).ToString());
            Transform previous = transform.Find((count - 1).ToString());

            if (child)
            {
                Gizmos.DrawLine(node.position, child.position);
                node.GetComponent<TrackNode>().nextNode = child;
            }

            if (previous)
            {
                node.GetComponent<TrackNode>().previousNode = previous;
            }

            count++;
        }
    }
}
