/*
 * Delivers typed messages. Observers register as plain IObserver, and BroadcastMessage<T> hands a
 * message only to those that also implement IGenericObserver<T>, in registration order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Norvelix
{
    public class MessageManager
    {
        private List<IObserver> m_observers = new List<IObserver>();

        public void AddObserver(IObserver observer)
        {
            m_observers.Add(observer);
        }

        /// <summary>
        /// Returns false when the observer was not registered, and removes only its first
        /// occurrence.
        /// </summary>
        public bool RemoveObserver(IObserver observer)
        {
            return m_observers.Remove(observer);
        }

        /// <summary>
        /// The count is re-read on every pass, so an observer added during a broadcast also
        /// receives that same message.
        /// </summary>
        public void BroadcastMessage<T>(T msg)
        {
            for(int i = 0; i < m_observers.Count; i++)
            {
                if(m_observers[i] is IGenericObserver<T>)
                {
                    (m_observers[i] as IGenericObserver<T>).ReceiveMessage(msg);
                }
            } 
        }
    }
}
