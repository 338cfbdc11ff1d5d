/*
 * Toggleable unit bound to an ISwapProcessor that exposes its SwapCheckerData.
 */
using UnityEngine;

namespace Norvelix
{
	public interface ISwapUnit: IToggleableUnit
	{
		void Setup(ISwapProcessor processor);
		SwapCheckerData GetSwapCheckerData();
	}
}
