using System;

namespace QuataTia.AVT
{
    #region class wrapper for event handler delegate
    public partial class MaterialCallback
    {
        // Delegate declaration.
        public unsafe delegate void Delegate(UInt32 value0, QuataTia.Material* pMaterial);
    }
    #endregion
}
