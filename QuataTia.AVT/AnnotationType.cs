/*
 * Integer codes for the six annotation kinds, numbered 2 through 7.
 */
namespace QuataTia.AVT
{
    public enum AnnotationType : int
    {
        Text = 2,
        Freehand = 3,
        Point = 4,
        Line = 5,
        Line3D = 6,
        ROI = 7
    }
}
