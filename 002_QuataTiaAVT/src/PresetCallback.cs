using System;

namespace QuataTia.AVT
{
    #region class wrapper for event handler delegate
    public partial class PresetCallback
    {
        // Delegate declaration.
        public unsafe delegate void Delegate(UInt32 value0, QuataTia.Preset* pPreset);
    }
    #endregion
}
