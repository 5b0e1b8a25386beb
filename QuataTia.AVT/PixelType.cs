/*
 * Integer codes for pixel sample formats. They run from signed byte at 0 through RGBA float at 13,
 * with ptUnknown as 14.
 */
namespace QuataTia.AVT
{
    public enum PixelType : int
    {
        ptSignedByte = 0,
        ptUnsignedByte = 1,
        ptSignedShort = 2,
        ptUnsignedShort = 3,
        ptSignedInt = 4,
        ptUnsignedInt = 5,
        ptFloat = 6,
        ptDouble = 7,
        ptRGB8 = 8,
        ptRGBA8 = 9,
        ptRGB16 = 10,
        ptRGBA16 = 11,
        ptRGBFloat = 12,
        ptRGBAFloat = 13,
        ptUnknown = 14
    }
}
