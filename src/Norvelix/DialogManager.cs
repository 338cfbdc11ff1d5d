/*
 * Plays a dialog sequence one line at a time. Init must come first: it fetches localization and
 * persisted settings from the game engine, initialises every entity and creates the type writer
 * from m_duration. SetDialogData then loads a sequence and hands actor data to the entities by
 * position. Each NextDialog either finishes the line still typing or dequeues the next line, puts
 * its localized text into the speaking entity's Text and queues that Text on the type writer.
 * Update advances the type writer each frame while a line plays.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace Norvelix
{
    public class DialogManager : MonoBehaviour
    {
        #region Members
        private IGameStarter m_gameStarter;
        // system
        private LocalizationManager m_localizationManager;
        private BlythePersisters m_persisters;
        // data
        private SequenceController<DialogData> m_dialogSequences;
        public List<DialogEntity> m_dialogEntities = new List<DialogEntity>();
        // settings
        public float m_duration;
        // managed by
        private TypeWriter m_typeWriter;
        // cachec
        private bool m_isPlaying;
        #endregion

        #region Setter
        public void Init(IGameStarter gameStarter)
        {
            m_gameStarter = gameStarter;
            m_localizationManager = m_gameStarter.GetGameEngine().GetSystem<LocalizationManager>();
            m_persisters = m_gameStarter.GetGameEngine().GetSystem<BlythePersisters>();
            for (int i = 0; i < m_dialogEntities.Count; i++)
            {
                m_dialogEntities[i].Init(m_gameStarter);
            }
            m_typeWriter = new TypeWriter(m_duration);
        }

        /// <summary>
        /// Actors are matched to entities by index. With 3 actors and 2 entities the third actor is
        /// dropped, and entities beyond the actor count keep their previous data.
        /// </summary>
        public void SetDialogData(DialogSequenceData data)
        {
            m_dialogSequences = new SequenceController<DialogData>(data.m_dialogs);
            // now set new data to existing dialog entities
            for (int i = 0; i < data.m_dialogActors.Count; i++)
            {
                if (m_dialogEntities.Count > i)
                {
                    m_dialogEntities[i].SetDialogEntityData(data.m_dialogActors[i]);
                }
            }
        }
        #endregion

        #region Callback
        /// <summary>
        /// Clears m_isPlaying so Update stops ticking, then shows the current line in full at once.
        /// </summary>
        public void EndCurDialog()
        {
            m_isPlaying = false;
            m_typeWriter.FastForward();
        }
        #endregion

        #region Scene flow
        /// <summary>
        /// A call made while a line is still typing only completes that line; a line that has
        /// finished typing is done, so the call advances. Returns false once the sequence is empty.
        /// </summary>
        public bool NextDialog()
        {
            // check is playing
            if (m_isPlaying && m_typeWriter.Count() > 0)
            {
                EndCurDialog();
                return true;
            }

            // m_dialogSequences is assigned only in SetDialogData, which must run before this. A
            // null entry, or a line whose entity id matches no entity, still counts as a step and
            // returns true with nothing typed. The type writer is then empty, so the next call
            // advances.
            if (m_dialogSequences.Count() > 0)
            {
                m_isPlaying = true;

                DialogData dialog = m_dialogSequences.DequeueSequence();

                if (dialog != null)
                {
                    DialogEntity entity = m_dialogEntities.Find(x => x.EntityId == dialog.m_entityId);
                    if (null != entity)
                    {
                        // The language is read from the settings at each line, so a language
                        // change applies from the next line onwards.
                        entity.SetDialogText(m_localizationManager.GetLocalizedText(m_persisters.GetSettingsData().Lang, dialog.m_textId));
                        m_typeWriter.AddText(entity.m_text);
                    }
                }
                return true;
            }
            return false;
        }
        #endregion
        #region MONO
        /// <summary>
        /// m_isPlaying stays true after a line finishes typing on its own. UpdateTypeWriter then
        /// finds an empty queue and does nothing.
        /// </summary>
        void Update()
        {
            if (m_isPlaying)
            {
                m_typeWriter.UpdateTypeWriter(Time.deltaTime);
            }
        }
        #endregion
    }
}
