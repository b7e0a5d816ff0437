// Stand-in for Simple Waypoint System's PathManager: a path made of waypoint transforms.
// With no waypoints assigned, the children of the path object are its waypoints, in order.
using UnityEngine;

namespace SWS
{
    public class PathManager : MonoBehaviour
    {
        public Transform[] waypoints;

        public Vector3[] GetPathPoints()
        {
            Transform[] aWaypoints = waypoints;
            if (aWaypoints == null || aWaypoints.Length == 0)
            {
                aWaypoints = new Transform[transform.childCount];
                for (int i = 0; i < aWaypoints.Length; i++)
                    aWaypoints[i] = transform.GetChild(i);
            }
            Vector3[] aPoints = new Vector3[aWaypoints.Length];
            for (int i = 0; i < aPoints.Length; i++)
                aPoints[i] = aWaypoints[i].position;
            return aPoints;
        }
    }
}
