/*
 * Receives the current keys as one string, for display.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Norvelix
{
	public interface IPuzzleKeyboardListener 
	{
		void ShowCurKeys(string curKeys);
    }
}
