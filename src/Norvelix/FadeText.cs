/*
 * Reveals UI texts letter by letter. Each TypeWriterText captures a Text's content and blanks it
 * on creation. TypeWriter keeps these in a queue and works only on the head. UpdateTypeWriter
 * grows the visible prefix in proportion to elapsed time over m_duration, and FastForward shows
 * the head in full at once. Either way the head is then dequeued and the timer reset, so the next
 * text starts from zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Norvelix
{
    public class DialogText : MonoBehaviour
    {
        public Text m_text;
    }

    public class TypeWriterText
    {
        public Text m_curText;
        public char[] m_theText;
        public int m_initialLength;

        /// <summary>
        /// The full text is captured before it is cleared, so adding a Text to the writer hides it
        /// until it is typed.
        /// </summary>
        public TypeWriterText(Text textObject)
        {
            m_curText = textObject;
            m_theText = textObject.text.ToCharArray();
            m_initialLength = textObject.text.Length;
            // reset the text
            m_curText.text = string.Empty;
        }
    }

    public class TypeWriter
    {
        private Queue<TypeWriterText> m_texts = new Queue<TypeWriterText>();
        private float m_duration;
        private float m_counter;

        public TypeWriter(float duration)
        {
            m_duration = duration;
        }

        public void AddText(Text textObject)
        {
            m_texts.Enqueue(new TypeWriterText(textObject));
        }

        private void Reset()
        {
            m_counter = 0.0f;
        }

        public void SetDuration(float duration)
        {
            m_duration = duration;
        }

        /// <summary>
        /// The number of texts not yet fully shown.
        /// </summary>
        public int Count()
        {
            return m_texts.Count;
        }

        /// <summary>
        /// Does nothing on an empty queue. Only the head text is completed; texts queued behind it
        /// still type normally.
        /// </summary>
        public void FastForward()
        {
            if(m_texts.Count <= 0)
            {
                return;
            }
            TypeWriterText curText = m_texts.Peek();
            // make current text current
            string theText = string.Empty;
            
            for (int i = 0; i < curText.m_initialLength; i++)
            {
                theText += curText.m_theText[i];
            }
            curText.m_curText.text = theText;
            m_texts.Dequeue();
            Reset();
        }

        public void UpdateTypeWriter(float dt)
        {
            if (m_texts.Count > 0)
            {
                TypeWriterText curText = m_texts.Peek();
                m_counter += dt;

                // The comparison is strict, so when the counter exactly equals the duration the
                // else branch shows the full length but leaves the text queued until the next
                // frame.
                if(m_counter > m_duration)
                {
                    curText.m_curText.text = new string(curText.m_theText, 0, curText.m_initialLength);
                    m_texts.Dequeue();
                    Reset();
                }
                else
                {
                    // Example: duration 2, 10 characters, counter 0.5 gives 0.25 × 10 = 2.5, which
                    // rounds up to 3 characters. Rounding up means any positive elapsed time shows
                    // at least one character.
                    int currentLength = Mathf.Clamp(Mathf.CeilToInt((m_counter / m_duration) * curText.m_initialLength), 0, curText.m_initialLength);
                    string theText = string.Empty;

                    for (int i = 0; i < currentLength; i++)
                    {
                        theText += curText.m_theText[i];
                    }

                    curText.m_curText.text = theText;

                }

            }
        }
    }
}
