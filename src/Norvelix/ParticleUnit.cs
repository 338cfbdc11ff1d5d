/*
 * Groups a unit's child particle systems under one switch. Play activates the object and enables
 * emission on all of them. Stop disables emission and deactivates the object. Update deactivates
 * the object on its own once none of its systems is alive.
 */
using UnityEngine;

namespace Norvelix
{
    public class ParticleUnit : MonoBehaviour
    {
        public string Id;

        private int m_loopCount;
        /// <summary>
        /// Stays empty until Setup. An Update running before then finds no live system and
        /// deactivates the object at once.
        /// </summary>
        private ParticleSystem[] m_particleSystems = new ParticleSystem[0];

        public void Setup()
        {
            m_particleSystems = GetComponentsInChildren<ParticleSystem>();
        }

        public void SetPosition(Vector3 pos)
        {
            transform.position = pos;
        }

        #region Access
        public void PlayParticle()
        {
            gameObject.SetActive(true);
            foreach (ParticleSystem particle in m_particleSystems)
            {
                var em = particle.emission;
                em.enabled = true;
            }
        }
        
        public void StopParticle()
        {
            if (null != m_particleSystems)
            {
                foreach (ParticleSystem particle in m_particleSystems)
                {
                    var em = particle.emission;
                    em.enabled = false;
                }
                gameObject.SetActive(false);
            }
        }
        #endregion

        #region MONO

        /// <summary>
        /// Any single live system keeps the object active. Deactivating also stops this Update
        /// until PlayParticle reactivates the object.
        /// </summary>
        void Update()
        {
            bool noneAlive = true;
            foreach (ParticleSystem particle in m_particleSystems)
            {
                if(particle.IsAlive())
                {
                    noneAlive = false;
                }
            }

            if(noneAlive)
            {
                gameObject.SetActive(false);
            }
        }
        #endregion
    }
}
