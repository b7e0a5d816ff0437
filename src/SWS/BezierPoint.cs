using UnityEngine;

namespace SWS
{
    /// <summary>
    /// Data class for bezier path point.
    /// </summary>
    [System.Serializable]
    public class BezierPoint
    {
        public Transform wp;
        /// <summary>
        /// This array always has two slots, and each entry stays null until assigned.
        /// </summary>
        public Transform[] cp = new Transform[2];
    }
}
