/*
 * Integer codes for the four display quadrants, with None as 0.
 */
namespace QuataTia.AVT
{
    public enum DisplayQuadrant : int
    {
        None = 0,
        TopLeftQuadrant = 1,
        TopRightQuadrant = 2,
        BottomRightQuadrant = 3,
        BottomLeftQuadrant = 4
    }
}
