/*
 * Keeps particle units by id. InitSystem sets up and indexes each unit. Play and stop by id do
 * nothing for unknown ids, and a scene change stops every unit.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Norvelix
{
    public class ParticleManager : MonoBehaviour, ISystem
    {
        #region Members
        public List<ParticleUnit> m_particles;
        // dict
        private Dictionary<string, ParticleUnit> m_particleDict = new Dictionary<string, ParticleUnit>();
        #endregion

        #region ISystem
        /// <summary>
        /// Must run before any lookup, or every id is unknown. A duplicate Id makes Add throw and
        /// leaves the later units unset.
        /// </summary>
        public void InitSystem(GameEngine gameEngine)
        {
            for(int i = 0; i < m_particles.Count; i++)
            {
                m_particles[i].Setup();
                m_particleDict.Add(m_particles[i].Id, m_particles[i]);
            }
        }

        public void StartSystem()
        {
        }

        public void OnChangeScene(int index)
        {
            StopAll();
        }
        #endregion

        #region Getter
        /// <summary>
        /// Returns null for an unknown id, which PlayParticle and StopParticle treat as a no-op.
        /// </summary>
        public ParticleUnit GetParticleUnit(string id)
        {
            ParticleUnit particle = null;
            m_particleDict.TryGetValue(id, out particle);
            return particle;
        }
        #endregion

        #region Access
        public void PlayParticles(List<string> ids)
        {
            for(int i = 0; i < ids.Count; i++)
            {
                PlayParticle(ids[i]);
            }
        }

        public void PlayParticle(string id)
        {
            ParticleUnit p = GetParticleUnit(id);
            if (null != p)
            {
                p.PlayParticle();
            }
        }

        public void StopParticle(string id)
        {
            ParticleUnit p = GetParticleUnit(id);
            if (null != p)
            {
                p.StopParticle();
            }
        }

        /// <summary>
        /// Walks the list rather than the dictionary, so it also reaches units that were never
        /// indexed.
        /// </summary>
        public void StopAll()
        {
            for(int i = 0; i < m_particles.Count; i++)
            {
                m_particles[i].StopParticle();
            }
        }
        #endregion
    }
}
