// Stand-in for Simple Waypoint System's splineMove: moves its transform from point to point of
// pathContainer (or of the points given to StartMove) at `speed` units a second in the frame loop,
// and calls the OnComplete action when it reaches the last point.
using System;
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public float speed = 5f;

        private Vector3[] m_aPoints;
        private int m_nNext;
        private bool m_bMoving;
        private float m_fWait;
        private Action m_acComplete;

        public void StartMove(float fDelay = 0f)
        {
            StartMove(pathContainer != null ? pathContainer.GetPathPoints() : new Vector3[0], fDelay);
        }

        public void StartMove(Vector3[] aPoints)
        {
            StartMove(aPoints, 0f);
        }

        private void StartMove(Vector3[] aPoints, float fDelay)
        {
            m_aPoints = aPoints;
            m_nNext = 1;
            m_fWait = fDelay;
            m_bMoving = true;
            if (aPoints.Length > 0)
                transform.position = aPoints[0];
        }

        /// <summary>
        /// In this stub Pause(0) changes nothing and the move goes on, and seconds only hold back
        /// the next steps. In SWS's splineMove, Pause stops the tween and, with no seconds given,
        /// stays paused until Resume is called.
        /// </summary>
        public void Pause(float seconds = 0f)
        {
            m_fWait = Mathf.Max(m_fWait, seconds);
        }

        public void ChangeSpeed(float value)
        {
            speed = value;
        }

        public void OnComplete(Action action)
        {
            m_acComplete = action;
        }

        void Update()
        {
            if (!m_bMoving)
                return;
            float fStep = Time.deltaTime;
            if (m_fWait > 0f)
            {
                float fWaited = Mathf.Min(m_fWait, fStep);
                m_fWait -= fWaited;
                fStep -= fWaited;
            }
            float fDistance = speed * fStep;
            while (fDistance > 0f && m_nNext < m_aPoints.Length)
            {
                Vector3 v3Pos = transform.position;
                float fLeft = Vector3.Distance(v3Pos, m_aPoints[m_nNext]);
                if (fLeft > fDistance)
                {
                    transform.position = Vector3.MoveTowards(v3Pos, m_aPoints[m_nNext], fDistance);
                    break;
                }
                transform.position = m_aPoints[m_nNext];
                fDistance -= fLeft;
                m_nNext++;
            }
            if (m_nNext >= m_aPoints.Length)
            {
                m_bMoving = false;
                if (m_acComplete != null)
                    m_acComplete();
            }
        }
    }
}
