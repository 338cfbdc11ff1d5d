/*
 * Diary view, set up from an IGameStarter, that shows a diary by ID or the last one.
 */
using UnityEngine;

namespace Norvelix
{
    public interface IDiaryView
    {
        void SetupDiary(IGameStarter gameStarter);
        void ShowDiary(string id);
        void ShowLastDiary();
    }
}
