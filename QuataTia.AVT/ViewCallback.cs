/*
 * Delegate type for callbacks that receive a pointer to a native view.
 */
using System;
using CSI;

namespace QuataTia.AVT
{
    public class ViewCallback
    {
        public unsafe delegate void Delegate(View* pView);
    }
}
