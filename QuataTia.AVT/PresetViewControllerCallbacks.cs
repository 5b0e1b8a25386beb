/*
 * Declares the delegate shapes PresetViewController passes to native code: parameterless, with a
 * 32-bit flags value, and a color one whose bool result is marshaled as one byte.
 */
using System;
using System.Runtime.InteropServices;

namespace QuataTia.AVT
{
    #region class wrapper for parameterless callbacks
    public class VoidCallback
    {
        // Delegate declaration.
        public delegate void Delegate();
    }
    #endregion

    #region class wrapper for presets changed callback
    public class FlagsCallback
    {
        // Delegate declaration.
        public delegate void Delegate(UInt32 flags);
    }

    #endregion

    #region class wrapper for color editor callback

    public class ColorCallback
    {
        // Delegate declaration.
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe delegate bool Delegate(float* fRed, float* fGreen, float* fBlue, float* fAlpha);
    }

    #endregion
}
