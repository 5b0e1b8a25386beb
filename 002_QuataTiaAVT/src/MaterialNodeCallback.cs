using System;

namespace QuataTia.AVT
{
    #region class wrapper for event handler delegate
    public partial class MaterialNodeCallback
    {
        // Delegate declaration.
        public unsafe delegate void Delegate(UInt32 value0, QuataTia.MaterialNode* pNode);
    }
    #endregion
}
