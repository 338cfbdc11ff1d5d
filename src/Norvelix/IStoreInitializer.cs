/*
 * Supplies store products as a dictionary of StoreProductData keyed by string ID.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Norvelix
{
    public interface IStoreInitializer
    {
        Dictionary<string, StoreProductData> GetStoreIDs();
    }
}
