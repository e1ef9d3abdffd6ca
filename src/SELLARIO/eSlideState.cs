/*
 * Four slide phases, numbered 0 to 3 from Closed through Closing.
 */
using UnityEngine;

namespace SELLARIO
{
	public enum eSlideState
	{
		Closed = 0,
		Opening = 1,
		Opened = 2,
		Closing = 3
	};
}
