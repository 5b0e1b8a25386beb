using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace QuataTia.AVT
{
    #region class wrapper for event handler delegate
    public partial class MaterialNodeCallback
    {
        // Delegate declaration.
        public unsafe delegate void Delegate(UInt32 nFlags, QuataTia.MaterialNode* pNode);

        // Handlers handed to the native side, kept alive as long as it may call them.
        private static readonly List<Delegate> s_Handlers = new List<Delegate>();

        // Function pointer of the handler, for the native change callback.
        public static IntPtr Handler(Delegate pHandler)
        {
            lock (s_Handlers)
            {
                s_Handlers.Add(pHandler);
            }
            return Marshal.GetFunctionPointerForDelegate(pHandler);
        }
    }
    #endregion
}
