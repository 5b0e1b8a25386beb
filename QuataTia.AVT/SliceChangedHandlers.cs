/*
 * Declares the two-integer delegate the view controller registers for slice changes.
 */
using System;

namespace QuataTia.AVT
{
	public class SliceChangedHandlers
	{
		public delegate void Delegate(int nCurrentIndex, int nMaxValue);
	}
}
