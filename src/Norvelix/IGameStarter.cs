/*
 * Gives access to the GameEngine and to controllers looked up by type T.
 */
using UnityEngine;

namespace Norvelix { 
    public interface IGameStarter
    {
        GameEngine GetGameEngine();
        T GetController<T>();
    }
}
