/*
 * Delegate type for callbacks that receive only a pointer to an annotation style.
 */
using System;
using CSI;

namespace QuataTia.AVT
{
    public class AnnotationStyleCallback
    {
        public unsafe delegate void Delegate(AnnotationStyle* pStyle);
    }
}
