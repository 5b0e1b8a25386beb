/*
 * Declares the delegate native code uses to report a new window width and center.
 */
using System;

namespace QuataTia.AVT
{
    #region class wrapper for event handler delegate
    public class WindowLevelCallback
    {
        // Delegate declaration.
        public delegate void Delegate(float fWindowWidth, float fWindowCenter);
    }
    #endregion
}
