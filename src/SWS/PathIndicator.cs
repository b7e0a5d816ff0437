using UnityEngine;
using System.Collections;

namespace SWS
{
    /// <summary>
    /// Component for path indicator.
    /// </summary>
    public class PathIndicator : MonoBehaviour
    {
        /// <summary>
        /// Default rotation of inner particle system (for fine-tune).
        /// </summary>
        public float modRotation;

        // Inner particle system.
        ParticleSystem pSys;

        // Initial values.
        void Start()
        {
            // A child ParticleSystem must exist, or the coroutine throws at its first emission.
            pSys = GetComponentInChildren<ParticleSystem>();
            // The coroutine is started by name, so StopCoroutine("EmitParticles") can stop it.
            // Otherwise it runs until the object is disabled.
            StartCoroutine("EmitParticles");
        }

        // Emit particles.
        IEnumerator EmitParticles()
        {
            yield return new WaitForEndOfFrame();

            while (true)
            {
                // Each particle follows the current Y heading plus modRotation, in radians. One is
                // emitted every 0.2 s, which is 5 per second.
                float rot = (transform.eulerAngles.y + modRotation) * Mathf.Deg2Rad;
                pSys.startRotation = rot;
                pSys.Emit(1);
                yield return new WaitForSeconds(0.2f);
            }
        }
    }
}
