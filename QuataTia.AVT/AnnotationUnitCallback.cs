/*
 * Delegate type for callbacks that receive an annotation style, a length and the length's unit.
 */
using System;
using CSI;

namespace QuataTia.AVT
{
    public class AnnotationUnitCallback
    {
        public unsafe delegate void Delegate(AnnotationStyle* pStyle, float fLength, MeasurementConstants.UnitOfMeasure.UnitOfMeasure nUnits);
    }
}
