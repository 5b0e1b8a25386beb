// Stand-in for the native QuataTia engine: a view renders its controller's picture into a
// 32-bit buffer and passes mouse and key input to that controller.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using QuataTia;

namespace CSI
{
    public enum Cursor { Rotate, Translate, WindowLevel, Busy, OpenHand, PointedHand, ClosedHand, CrossHair, TextCursor, FreeHand, CrossHairAdd, CrossHairRemove, Default }

    /// <summary>State of one native view.</summary>
    public unsafe class ViewState
    {
        public int Width = 1, Height = 1;
        public IntPtr Buffer, RenderCallback, CursorCallback, Native;
        public Bitmap Bitmap, Overlay;
        public ControllerState Controller;
        public int Index;
        public bool Dirty = true;
        public Cursor Cursor = Cursor.Default;
        public List<AnnotationState> Annotations = new List<AnnotationState>();

        public void Resize(int w, int h)
        {
            w = Math.Max(w, 1); h = Math.Max(h, 1);
            if (Buffer != IntPtr.Zero && w == Width && h == Height)
                return;
            Free();
            Width = w; Height = h;
            Buffer = Marshal.AllocHGlobal(w * h * 4);
            Bitmap = new Bitmap(w, h, PixelFormat.Format32bppArgb);
            Dirty = true;
        }

        public void Free()
        {
            if (Bitmap != null) Bitmap.Dispose();
            if (Buffer != IntPtr.Zero) Marshal.FreeHGlobal(Buffer);
            Bitmap = null; Buffer = IntPtr.Zero;
        }

        /// <summary>Marks the picture stale and tells the owner that a new frame is ready.</summary>
        public void Invalidate()
        {
            Dirty = true;
            if (RenderCallback != IntPtr.Zero)
                ((delegate* unmanaged[Cdecl]<void*, void>)RenderCallback)((void*)Native);
        }

        public void SetCursor(Cursor c)
        {
            if (c == Cursor)
                return;
            Cursor = c;
            if (CursorCallback != IntPtr.Zero)
                ((delegate* unmanaged[Cdecl]<void*, int, void>)CursorCallback)((void*)Native, (int)c);
        }

        public void Draw()
        {
            if (Buffer == IntPtr.Zero)
                Resize(Width, Height);
            using (Graphics g = Graphics.FromImage(Bitmap))
            {
                g.Clear(Color.Black);
                if (Controller != null)
                    Controller.Render(this, g);
                if (Overlay != null)
                    g.DrawImage(Overlay, 0, 0, Width, Height);
            }
            // libgdiplus draws into its own copy of the pixels: copy them to the buffer.
            BitmapData d = Bitmap.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            for (int y = 0; y < Height; y++)
                System.Buffer.MemoryCopy((byte*)d.Scan0 + y * d.Stride, (byte*)Buffer + y * Width * 4, Width * 4, Width * 4);
            Bitmap.UnlockBits(d);
            Dirty = false;
        }
    }

    public unsafe struct View
    {
        public IntPtr h;
        static ViewState S(View* p) { return Native.Get<ViewState>(p); }
        public static ViewState State(View* p) { return S(p); }

        public static View* Create()
        {
            var v = new ViewState();
            return Native.Of<View>(ref v.Native, v);
        }

        public static void Destroy(View* p)
        {
            ViewState v = S(p);
            if (v == null) return;
            if (v.Controller != null) v.Controller.Views.Remove(v);
            v.Free();
            Native.Unbind(p);
            Marshal.FreeHGlobal((IntPtr)p);
        }

        public static void SetRenderCallback(View* p, IntPtr fn) { S(p).RenderCallback = fn; }
        public static void SetCursorCallback(View* p, IntPtr fn) { S(p).CursorCallback = fn; }
        public static void Resize(View* p, int w, int h) { S(p).Resize(w, h); S(p).Invalidate(); }
        public static void Render(View* p) { S(p).Invalidate(); }

        /// <summary>The current frame, drawn first when stale; 32-bit BGRA, top-down rows.</summary>
        public static int* GetPixels(View* p, int* w, int* h)
        {
            ViewState v = S(p);
            if (v.Dirty || v.Buffer == IntPtr.Zero)
                v.Draw();
            *w = v.Width; *h = v.Height;
            return (int*)v.Buffer;
        }

        public static void MouseDown(View* p, int x, int y, int button, int modifiers) { Input(p, 0, x, y, button, modifiers); }
        public static void MouseMove(View* p, int x, int y, int button, int modifiers) { Input(p, 1, x, y, button, modifiers); }
        public static void MouseUp(View* p, int x, int y, int button, int modifiers) { Input(p, 2, x, y, button, modifiers); }
        public static void MouseWheel(View* p, int x, int y, int delta, int modifiers) { Input(p, 3, x, y, delta, modifiers); }
        public static void MouseDoubleClick(View* p, int x, int y, int button, int modifiers) { Input(p, 4, x, y, button, modifiers); }
        public static void MouseEnter(View* p) { Input(p, 5, 0, 0, 0, 0); }
        public static void MouseLeave(View* p) { Input(p, 6, 0, 0, 0, 0); }

        /// <summary>Key input: a released arrow key steps the slice like the wheel.</summary>
        public static void KeyUp(View* p, int key, int modifiers)
        {
            if (key == 264 || key == 266) Input(p, 3, 0, 0, 120, modifiers);
            if (key == 265 || key == 267) Input(p, 3, 0, 0, -120, modifiers);
        }

        /// <summary>A typed character goes to the view's controller.</summary>
        public static void KeyPress(View* p, int ch, int modifiers)
        {
            ViewState v = S(p);
            if (v != null && v.Controller != null)
                v.Controller.Key(v, ch);
        }

        static void Input(View* p, int kind, int x, int y, int arg, int modifiers)
        {
            ViewState v = S(p);
            if (v != null && v.Controller != null)
                v.Controller.Mouse(v, kind, x, y, arg, modifiers);
        }
    }
}

namespace QuataTia
{
    public static unsafe partial class NativeMethods
    {
        /// <summary>Draws a 32-bit image of nWidth x nHeight over the view until cleared.</summary>
        public static void AVT_SetOverlay(CSI.View* p, int nWidth, int nHeight, void* pPixels)
        {
            CSI.ViewState v = CSI.View.State(p);
            using (var src = new Bitmap(nWidth, nHeight, nWidth * 4, PixelFormat.Format32bppArgb, (IntPtr)pPixels))
                v.Overlay = new Bitmap(src);
            v.Invalidate();
        }

        public static void AVT_ClearOverlay(CSI.View* p)
        {
            CSI.View.State(p).Overlay = null;
            CSI.View.State(p).Invalidate();
        }
    }
}
