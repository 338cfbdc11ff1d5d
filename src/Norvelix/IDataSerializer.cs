/*
 * Saves, loads, checks for and deletes data of any type T by path.
 */
using UnityEngine;

namespace Norvelix
{
    public interface IDataSerializer
    {
        void Save<T>(T data, string path);
        T Load<T>(string path);
        bool Exists(string path);
        void Delete(string path);
    }
}
