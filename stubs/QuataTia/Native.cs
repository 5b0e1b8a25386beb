// Stand-in for the native QuataTia 2D/3D engine, which is not part of this repository.
// Native objects are unmanaged structs holding a handle to a managed state object; callbacks are
// the function pointers the wrappers hand in, called back through unmanaged function pointers.
using System;
using System.Runtime.InteropServices;

namespace QuataTia
{
    /// <summary>Handle plumbing shared by every stand-in object.</summary>
    public static unsafe class Native
    {
        public static T* New<T>(object state) where T : unmanaged
        {
            T* p = (T*)Marshal.AllocHGlobal(Math.Max(sizeof(T), IntPtr.Size));
            Bind(p, state);
            return p;
        }

        public static void Bind(void* p, object state)
        {
            *(IntPtr*)p = GCHandle.ToIntPtr(GCHandle.Alloc(state));
        }

        public static S Get<S>(void* p) where S : class
        {
            if (p == null || *(IntPtr*)p == IntPtr.Zero)
                return null;
            return GCHandle.FromIntPtr(*(IntPtr*)p).Target as S;
        }

        public static void Unbind(void* p)
        {
            if (p != null && *(IntPtr*)p != IntPtr.Zero)
            {
                GCHandle.FromIntPtr(*(IntPtr*)p).Free();
                *(IntPtr*)p = IntPtr.Zero;
            }
        }

        /// <summary>Returns the one native struct bound to a state object, creating it once.</summary>
        public static T* Of<T>(ref IntPtr slot, object state) where T : unmanaged
        {
            if (slot == IntPtr.Zero)
                slot = (IntPtr)New<T>(state);
            return (T*)slot;
        }

        public static sbyte* AnsiString(string s)
        {
            return (sbyte*)Marshal.StringToHGlobalAnsi(s ?? "");
        }
    }

    /// <summary>A std::string stand-in: an owned ANSI buffer.</summary>
    public unsafe struct NativeString
    {
        public sbyte* p;

        public static void Assign(NativeString* os, sbyte* s)
        {
            if (os->p != null)
                Marshal.FreeHGlobal((IntPtr)os->p);
            os->p = Native.AnsiString(s == null ? "" : new string(s));
        }

        public override string ToString()
        {
            return p == null ? "" : new string(p);
        }
    }

    /// <summary>Annotation style record the measurement callbacks pass back.</summary>
    public struct AnnotationStyle
    {
        public IntPtr h;
    }
}

namespace MeasurementConstants.UnitOfMeasure
{
    public enum UnitOfMeasure { Millimeter = 1, Pixel }
}

namespace AnnotationConstants.AnnotationType
{
    public enum AnnotationType { Text = 2, Freehand = 3, Point = 4, Line = 5, Line3D = 6, ROI = 7 }
}

namespace AnnotationConstants.DisplayLocation
{
    public enum DisplayLocation { dlNone, dlTopLeftQuadrant, dlTopRightQuadrant, dlBottomRightQuadrant, dlBottomLeftQuadrant }
}

namespace PresetConstants.NodeInterpolator
{
    public enum NodeInterpolator { Linear, Logarithmic, Exponential }
}

namespace CinematicConstants.CinematicControl
{
    public enum CinematicSize { Small, Medium, Large }
    public enum CinematicSnapTo { BottomLeft, TopLeft, BottomRight, TopRight, Floating }
}

namespace RenderingConstants.SlabRenderMode
{
    public enum SlabRenderMode { Maximum, Minimum, Mean }
}
