/*
 * Delegate type for native callbacks that receive an annotation style and three float values.
 */
using System;
using CSI;

namespace QuataTia.AVT
{
    public class AnnotationSizeCallback
    {
        public unsafe delegate void Delegate(AnnotationStyle* pStyle, float fX, float fY, float fZ);
    }
}
