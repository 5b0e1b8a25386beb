/*
 * Declares the width-and-center delegate registered for window/level change callbacks.
 */
using System;

namespace QuataTia.AVT
{
	public class WindowLevelHandlers
	{
		public delegate void Delegate(float fWindowWidth, float fWindowCenter);
	}
}
