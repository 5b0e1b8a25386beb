/*
 * Integer codes for three controller types, numbered 0 through 2.
 */
namespace QuataTia.AVT
{
    public enum ControllerType : int
    {
        Single2D = 0,
        Ortho2D = 1,
        ThickSlab = 2
    }
}
