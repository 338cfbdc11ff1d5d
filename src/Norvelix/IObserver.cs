using UnityEngine;

namespace Norvelix
{
    /// <summary>
    /// Marker for anything MessageManager can hold; the messages it takes come through
    /// IGenericObserver.
    /// </summary>
    public interface IObserver
    {
    }
}
