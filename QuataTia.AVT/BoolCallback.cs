/*
 * Declares a callback delegate for one on/off state; its bool argument marshals as one byte
 * instead of the default four-byte Win32 BOOL.
 */
using System;
using System.Runtime.InteropServices;

namespace QuataTia.AVT
{
    #region class wrapper for clip / lens state callbacks
    public class BoolCallback
    {
        // Delegate declaration.
        public delegate void Delegate([MarshalAs(UnmanagedType.U1)] bool bState);
    }
    #endregion
}
