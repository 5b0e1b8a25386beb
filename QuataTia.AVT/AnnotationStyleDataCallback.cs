/*
 * Delegate type for callbacks that receive an annotation style pointer and a native string
 * pointer.
 */
using System;
using CSI;

namespace QuataTia.AVT
{
    public class AnnotationStyleDataCallback
    {
        public unsafe delegate void Delegate(AnnotationStyle* anp_style, NativeString* p_txt);
    }
}
