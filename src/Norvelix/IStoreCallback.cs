using UnityEngine;

namespace Norvelix
{
    /// <summary>
    /// Marker for everything StoreManager broadcasts to; each purchasing event picks the callback
    /// interfaces it serves.
    /// </summary>
    public interface IStoreCallback
    {
    }
}
