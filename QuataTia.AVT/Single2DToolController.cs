/*
 * Two 2D enums: tool types numbered 0 to 2 by position, and tool states with explicit values 3
 * down to 0.
 */
namespace QuataTia.AVT
{
    public enum Single2DToolType
    {
        WindowLevel,
        Navigation,
        Annotation
    }

    public enum Single2DToolState
    {
        WindowLevelState = 3,
        MeasurementState = 2,
        AnnotationState = 1,
        NavigationState = 0
    }
}
