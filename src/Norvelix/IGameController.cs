/*
 * Controller that takes an IGameStarter in InitGameController and has a separate
 * StartGameController step.
 */
using UnityEngine;

namespace Norvelix
{
    public interface IGameController
    {
        void InitGameController(IGameStarter gameStarter);
        void StartGameController();
    }
}
