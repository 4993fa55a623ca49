/*
 * Draws editor gizmos for the waypoints under this object. Lines join consecutive children in
 * hierarchy order, and a small wire sphere marks each point after the first. The list is rebuilt
 * on every draw.
 */
using System.Collections.Generic;
using UnityEngine;
public class Resetpoints : MonoBehaviour {

    List<Transform> path;
    Color rayColor = Color.white;
    void OnDrawGizmos()
    {
        Gizmos.color = rayColor;
        Transform[] path_objs = transform.GetComponentsInChildren<Transform>();
        path = new List<Transform>();
        foreach (Transform path_obj in path_objs)
        {
            // Excludes this object's own Transform, which GetComponentsInChildren also returns.
            if (path_obj != transform)
            {
                path.Add(path_obj);
            }
        }

        for (int i = 0; i < path.Count; i++)
        {
            Vector3 pos = path[i].position;
            if (i > 0)
            {
                Vector3 prev = path[i - 1].position;
                Gizmos.DrawLine(prev, pos);
                Gizmos.DrawWireSphere(pos, 0.1f);

            }
        }
    }
}
