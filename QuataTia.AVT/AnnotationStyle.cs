/*
 * Integer-backed enums for annotation text fonts and text sizes. Font values start at 2 and size
 * values start at 0.
 */
namespace QuataTia.AVT
{
    public enum TextFont : int
    {
        Bitmap_9_By_15 = 2,
        Bitmap_8_By_13 = 3,
        TimesRoman_10 = 4,
        TimesRoman_24 = 5,
        Helvetica_10 = 6,
        Helvetica_12 = 7,
        Helvetica_18 = 8,
    }

    public enum TextSize : int
    {
        Small = 0,
        Mediume = 1,
        Large = 2
    }
}
