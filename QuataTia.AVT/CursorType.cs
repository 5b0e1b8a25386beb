/*
 * Integer codes for twelve cursor kinds, numbered 0 through 11. MouseCursors loads a bitmap for
 * every kind except Busy.
 */
namespace QuataTia.AVT
{
    public enum CursorType : int
    {
        Rotate = 0,
        Translate = 1,
        WindowLevel = 2,
        Busy = 3,
        OpenHand = 4,
        PointedHand = 5,
        ClosedHand = 6,
        CrossHair = 7,
        TextCursor = 8,
        FreeHand = 9,
        CrossHairAdd = 10,
        CrossHairRemove = 11,
    }
}
