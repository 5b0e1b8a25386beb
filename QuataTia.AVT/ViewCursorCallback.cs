/*
 * Delegate type for callbacks that receive a view pointer and a cursor value.
 */
using System;
using CSI;

namespace QuataTia.AVT
{
    public class ViewCursorCallback
    {
        public unsafe delegate void Delegate(View* pView, Cursor nCursor);
    }
}
