/*
 * Processes an ISwapUnit under a type argument T and returns a bool.
 */
using UnityEngine;

namespace Norvelix
{
	public interface ISwapProcessor  
	{
		bool Process<T>(ISwapUnit unit);
	}

}
