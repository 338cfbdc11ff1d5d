/*
 * System that is initialized with the GameEngine, started, and told the new scene index when the
 * scene changes.
 */
using UnityEngine;

namespace Norvelix
{
    public interface ISystem
    {
        void InitSystem(GameEngine gameEngine);
        void StartSystem();
        void OnChangeScene(int index);
    }

}
