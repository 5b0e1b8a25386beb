/*
 * Declares a parameterless callback delegate nested in an empty class.
 */
using System;

namespace QuataTia.AVT
{
	public class CallbackHolder
	{
		public delegate void Delegate();
	}
}
