/*
 * Delegate type for callbacks that receive an annotation style, minimum, maximum and mean values,
 * and a unit.
 */
using System;
using CSI;

namespace QuataTia.AVT
{
    public class AnnotationSizeUnitCallback
    {
        public unsafe delegate void Delegate(AnnotationStyle* pStyle, float fMin, float fMax, float fMean, MeasurementConstants.UnitOfMeasure.UnitOfMeasure nUnits);
    }
}
