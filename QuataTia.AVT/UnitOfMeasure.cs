/*
 * Units of measurement. Millimeter is 1, and Pixel takes 2 implicitly.
 */
namespace QuataTia.AVT
{
    public enum UnitOfMeasure : int
    {
        Millimeter = 1, 
	    Pixel
    }
}
