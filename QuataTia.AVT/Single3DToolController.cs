/*
 * Enums for 3D tool types and tool states, preset kinds and node interpolation curves; explicit
 * values fix each member's underlying integer.
 */
namespace QuataTia.AVT
{
    #region
    public enum Single3DToolType
    {
        WindowLevel = 2,
        Navigation = 0,
        Annotation = 1,
        Lens = 3
    }
    #endregion
    
    #region
    /// <summary>
    /// Members are listed out of numeric order; a cast to int yields the stated value, e.g.
    /// ClipState gives 4.
    /// </summary>
    public enum Single3DToolState
    {
        WindowLevelState = 2,
        MeasurementState = 1,
        NavigationState = 0,
        LensState = 3,
        ClipState = 4
    }
    #endregion

    #region
    public enum PresetType
    {
        ColorPreset,
        MipPreset,
        Unknown
    }
    #endregion

    #region
    public enum NodeInterpolatorType
    {
        Linear,
        Logarithmic,
        Exponential
    }
    #endregion
}
