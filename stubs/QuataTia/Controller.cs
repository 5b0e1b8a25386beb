// Stand-in for the native QuataTia engine: the framework, the generic view controller (tool
// states, annotation measurements, metadata overlay) and the 2D slice controller.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using CSI;

namespace QuataTia
{
    /// <summary>Calls the function pointers the wrappers hand in.</summary>
    public static unsafe class Cb
    {
        public static void Void(IntPtr f) { if (f != IntPtr.Zero) ((delegate* unmanaged[Cdecl]<void>)f)(); }
        public static void Float2(IntPtr f, float a, float b) { if (f != IntPtr.Zero) ((delegate* unmanaged[Cdecl]<float, float, void>)f)(a, b); }
        public static void Int2(IntPtr f, int a, int b) { if (f != IntPtr.Zero) ((delegate* unmanaged[Cdecl]<int, int, void>)f)(a, b); }
        public static void Float(IntPtr f, float a) { if (f != IntPtr.Zero) ((delegate* unmanaged[Cdecl]<float, void>)f)(a); }
        public static void Byte(IntPtr f, bool a) { if (f != IntPtr.Zero) ((delegate* unmanaged[Cdecl]<byte, void>)f)(a ? (byte)1 : (byte)0); }
        public static void UInt(IntPtr f, uint a) { if (f != IntPtr.Zero) ((delegate* unmanaged[Cdecl]<uint, void>)f)(a); }
        public static void UIntPtr(IntPtr f, uint a, void* p) { if (f != IntPtr.Zero) ((delegate* unmanaged[Cdecl]<uint, void*, void>)f)(a, p); }
    }

    /// <summary>The engine's root: the shown volume and the controllers working on it.</summary>
    public class FrameworkState
    {
        public VolumeState Volume;
        public List<ControllerState> Controllers = new List<ControllerState>();
        public bool Cancel;
    }

    public unsafe struct Framework
    {
        public IntPtr h;
        public static FrameworkState State(Framework* p) { return Native.Get<FrameworkState>(p); }
        public static Framework* Create() { return Native.New<Framework>(new FrameworkState()); }
        public static void Destroy(Framework* p) { Native.Unbind(p); System.Runtime.InteropServices.Marshal.FreeHGlobal((IntPtr)p); }

        public static void SetImageSeries3D(Framework* p, ImageSeries3D* series, int nIndex)
        {
            FrameworkState f = State(p);
            f.Volume = ImageSeries3D.State(series);
            foreach (ControllerState c in f.Controllers.ToArray())
                c.OnData();
        }

        public static void PrescanImageSeries(Framework* p) { }
        public static void InvalidateImageSeries(Framework* p) { foreach (ControllerState c in State(p).Controllers) c.OnData(); }
        public static void Render(Framework* p) { foreach (ControllerState c in State(p).Controllers) c.RenderAll(); }
        public static void CancelProgress(Framework* p) { State(p).Cancel = true; }
        public static void StartProgress(Framework* p) { State(p).Cancel = false; }
    }

    /// <summary>Overlay text settings of one view.</summary>
    public class MetaState
    {
        public bool Visible;
        public List<Tuple<string, int, string>> Items = new List<Tuple<string, int, string>>();
        public Color Color = Color.White;
        public float Spacing = 14;
        public int Font = 6;
    }

    /// <summary>A finished annotation: its type, the slice it was made on, its image points and text.</summary>
    public class AnnotationState
    {
        public int Type, Slice;
        public List<PointF> Points = new List<PointF>();
        public string Text = "";
    }

    /// <summary>State of a native view controller; subclasses draw and interact.</summary>
    public unsafe class ControllerState
    {
        public FrameworkState Framework;
        public List<ViewState> Views = new List<ViewState>();
        public List<int> Tools = new List<int>();
        public int AnnotationType = 5;
        public IntPtr PointCb, LineCb, RoiCb, TextCb, FreehandCb, WindowLevelCb, Native;
        public Dictionary<int, IntPtr> Styles = new Dictionary<int, IntPtr>();
        public int LinearUnit = 1, RoiUnit = 1;
        public MetaState[] Meta = { new MetaState(), new MetaState(), new MetaState() };

        public VolumeState Volume { get { return Framework == null ? null : Framework.Volume; } }
        public bool HasTool(int n) { return Tools.Contains(n); }
        public virtual void Render(ViewState v, Graphics g) { }
        public virtual void Mouse(ViewState v, int kind, int x, int y, int arg, int modifiers) { }
        public virtual void Key(ViewState v, int ch) { }
        public virtual void OnData() { RenderAll(); }
        public virtual string MetaValue(string key, int view, string format) { return null; }

        public void RenderAll()
        {
            foreach (ViewState v in Views.ToArray())
                v.Invalidate();
        }

        /// <summary>Draws the visible overlay items of a view in their quadrants.</summary>
        public void DrawMeta(ViewState v, Graphics g)
        {
            MetaState m = Meta[Math.Min(v.Index, Meta.Length - 1)];
            if (!m.Visible)
                return;
            using (var font = new Font("DejaVu Sans", m.Font >= 8 ? 11f : 8f))
            using (var brush = new SolidBrush(m.Color))
            {
                for (int q = 1; q <= 4; q++)
                {
                    string[] lines = m.Items.Where(i => i.Item2 == q).Select(i => MetaValue(i.Item1, v.Index, i.Item3)).Where(s => s != null).ToArray();
                    for (int i = 0; i < lines.Length; i++)
                    {
                        SizeF size = g.MeasureString(lines[i], font);
                        float x = q == 1 || q == 4 ? 4 : v.Width - size.Width - 4;
                        float y = q <= 2 ? 4 + i * m.Spacing : v.Height - 4 - (lines.Length - i) * m.Spacing;
                        g.DrawString(lines[i], font, brush, x, y);
                    }
                }
            }
        }

        /// <summary>A small printf: %d, %i, %s, %f and %.Nf take the arguments in order.</summary>
        public static string Printf(string format, params object[] args)
        {
            int n = 0;
            // Unlike C printf, only an optional precision is matched here, so a flag or width such
            // as %5d or %-8s is left in the text as written rather than padding the value.
            return Regex.Replace(format, @"%(\.(\d+))?([difs%])", m =>
            {
                if (m.Groups[3].Value == "%") return "%";
                object a = n < args.Length ? args[n++] : "";
                if (m.Groups[3].Value == "f")
                    return Convert.ToDouble(a).ToString("F" + (m.Groups[2].Success ? m.Groups[2].Value : "6"), CultureInfo.InvariantCulture);
                if (m.Groups[3].Value == "s") return Convert.ToString(a, CultureInfo.InvariantCulture);
                // Unlike C printf, which needs an integer argument for %d and %i, any number is
                // taken here: it goes through double and Convert.ToInt64, which rounds half to
                // even, so 2.5 prints 2 and 3.5 prints 4.
                return Convert.ToInt64(Convert.ToDouble(a, CultureInfo.InvariantCulture)).ToString(CultureInfo.InvariantCulture);
            });
        }

        public void* Style(int type)
        {
            IntPtr s;
            return Styles.TryGetValue(type, out s) ? (void*)s : null;
        }

        public void RaisePoint(float x, float y, float value)
        {
            if (PointCb != IntPtr.Zero) ((delegate* unmanaged[Cdecl]<void*, float, float, float, void>)PointCb)(Style(4), x, y, value);
        }

        public void RaiseLine(int type, float length)
        {
            if (LineCb != IntPtr.Zero) ((delegate* unmanaged[Cdecl]<void*, float, int, void>)LineCb)(Style(type), length, LinearUnit);
        }

        public void RaiseRoi(float mean, float std, float area)
        {
            if (RoiCb != IntPtr.Zero) ((delegate* unmanaged[Cdecl]<void*, float, float, float, int, void>)RoiCb)(Style(7), mean, std, area, RoiUnit);
        }

        public void RaiseText(string text)
        {
            if (TextCb == IntPtr.Zero) return;
            NativeString s = new NativeString();
            ImageSeries3D.Assign(&s, text);
            ((delegate* unmanaged[Cdecl]<void*, NativeString*, void>)TextCb)(Style(2), &s);
            System.Runtime.InteropServices.Marshal.FreeHGlobal((IntPtr)s.p);
        }

        public void RaiseFreehand()
        {
            if (FreehandCb != IntPtr.Zero) ((delegate* unmanaged[Cdecl]<void*, void>)FreehandCb)(Style(3));
        }
    }

    public struct AnnotationToolManager
    {
        public IntPtr h;
        public static unsafe void SetAnnotationType(AnnotationToolManager* p, AnnotationConstants.AnnotationType.AnnotationType t)
        {
            Native.Get<ControllerState>(p).AnnotationType = (int)t;
        }
    }

    /// <summary>Calls every controller kind answers; all controller structs share this layout.</summary>
    public unsafe struct ViewController
    {
        public IntPtr h;
        public static ControllerState State(void* p) { return Native.Get<ControllerState>(p); }

        public static T* Create<T>(Framework* f, ControllerState s) where T : unmanaged
        {
            s.Framework = QuataTia.Framework.State(f);
            s.Framework.Controllers.Add(s);
            return Native.Of<T>(ref s.Native, s);
        }

        public static void Destroy(ViewController* p)
        {
            ControllerState s = State(p);
            if (s == null) return;
            if (s.Framework != null) s.Framework.Controllers.Remove(s);
            Native.Unbind(p);
            System.Runtime.InteropServices.Marshal.FreeHGlobal((IntPtr)p);
        }

        /// <summary>Shows the controller's picture number nIndex in the view.</summary>
        public static void AttachView(ViewController* p, View* pView, int nIndex)
        {
            ViewState v = View.State(pView);
            v.Controller = State(p);
            v.Index = nIndex;
            State(p).Views.Add(v);
            v.Invalidate();
        }

        public static void ResetToolState(ViewController* p) { State(p).Tools.Clear(); }
        public static void PushToolState(ViewController* p, int n) { if (!State(p).Tools.Contains(n)) State(p).Tools.Add(n); }
        public static void PopToolState(ViewController* p, int n) { State(p).Tools.Remove(n); }
        public static AnnotationToolManager* GetAnnotationToolManager(ViewController* p) { return (AnnotationToolManager*)p; }

        public static void SetPointMeasurementStyle(ViewController* p, AnnotationStyle* s) { State(p).Styles[4] = (IntPtr)s; }
        public static void SetLinearMeasurementStyle(ViewController* p, AnnotationStyle* s) { State(p).Styles[5] = (IntPtr)s; }
        public static void SetLinearMeasurement3DStyle(ViewController* p, AnnotationStyle* s) { State(p).Styles[6] = (IntPtr)s; }
        public static void SetROIMeasurementStyle(ViewController* p, AnnotationStyle* s) { State(p).Styles[7] = (IntPtr)s; }
        public static void SetTextAnnotationStyle(ViewController* p, AnnotationStyle* s) { State(p).Styles[2] = (IntPtr)s; }
        public static void SetFreehandAnnotationStyle(ViewController* p, AnnotationStyle* s) { State(p).Styles[3] = (IntPtr)s; }
        public static void SetLineAnnotationStyle(ViewController* p, AnnotationStyle* s) { State(p).Styles[-5] = (IntPtr)s; }
        public static void SetPointAnnotationStyle(ViewController* p, AnnotationStyle* s) { State(p).Styles[-4] = (IntPtr)s; }
        public static void SetLinearUnitOfMeasure(ViewController* p, MeasurementConstants.UnitOfMeasure.UnitOfMeasure u) { State(p).LinearUnit = (int)u; }
        public static void SetROIUnitOfMeasure(ViewController* p, MeasurementConstants.UnitOfMeasure.UnitOfMeasure u) { State(p).RoiUnit = (int)u; }

        /// <summary>Measurement callbacks: point (style, x, y, value), line (style, length, unit),
        /// ROI (style, mean, std dev, area, unit), text (style, string), freehand (style).</summary>
        public static void SetAnnotationCallbacks(ViewController* p, IntPtr point, IntPtr line, IntPtr roi, IntPtr text, IntPtr freehand)
        {
            ControllerState s = State(p);
            s.PointCb = point; s.LineCb = line; s.RoiCb = roi; s.TextCb = text; s.FreehandCb = freehand;
        }

        public static bool GetMetaDataVisible(ViewController* p, int nView) { return State(p).Meta[nView].Visible; }
        public static void SetMetaDataVisible(ViewController* p, bool b, int nView) { State(p).Meta[nView].Visible = b; State(p).RenderAll(); }
        public static void SetMetadataDisplayItem(ViewController* p, sbyte* key, AnnotationConstants.DisplayLocation.DisplayLocation loc, sbyte* format, int nView)
        {
            MetaState m = State(p).Meta[nView];
            string k = new string(key);
            m.Items.RemoveAll(i => i.Item1 == k);
            if (loc != AnnotationConstants.DisplayLocation.DisplayLocation.dlNone)
                m.Items.Add(Tuple.Create(k, (int)loc, new string(format)));
            State(p).RenderAll();
        }
        public static void SetMetadataTextFont(ViewController* p, int font, int nView) { State(p).Meta[nView].Font = font; State(p).RenderAll(); }
        public static void SetMetaDataTextVerticalSpacing(ViewController* p, float f, int nView) { State(p).Meta[nView].Spacing = f; State(p).RenderAll(); }
        public static void SetMetaDataTextColor(ViewController* p, float r, float g, float b, float a, int nView)
        {
            State(p).Meta[nView].Color = Color.FromArgb((int)(a * 255), (int)(r * 255), (int)(g * 255), (int)(b * 255));
            State(p).RenderAll();
        }
        public static void ClearMetaDataDisplayItems(ViewController* p, int nView) { State(p).Meta[nView].Items.Clear(); State(p).RenderAll(); }
    }

    /// <summary>
    /// A controller showing one slice of the volume through a window: wheel and arrow keys step
    /// the slice, a drag changes the window, and with the measurement tool pushed the mouse
    /// measures a point, a line or an elliptical ROI.
    /// </summary>
    public unsafe class SliceState : ControllerState
    {
        public int Slice;
        public float WW = 400, WC = 40;
        public IntPtr SliceCb;
        public int MeasureTool = 1;             // tool number that means "measure" for this controller
        protected int DownX, DownY, LastX, LastY;
        protected bool Dragging;
        protected List<Point> Path = new List<Point>();
        AnnotationState m_Typing;

        public override void OnData()
        {
            if (Volume != null)
            {
                Slice = Math.Min(Slice, Volume.Depth - 1);
                WW = (float)Volume.WindowWidth; WC = (float)Volume.WindowCenter;
            }
            RenderAll();
        }

        public int Depth { get { return Volume == null ? 0 : Volume.Depth; } }

        public void SetSlice(int n)
        {
            if (Volume == null) return;
            n = Math.Max(0, Math.Min(Depth - 1, n));
            if (n == Slice) return;
            Slice = n;
            RenderAll();
            Cb.Int2(SliceCb, Slice, Depth);
        }

        public void SetWindow(float ww, float wc)
        {
            WW = Math.Max(1, ww); WC = wc;
            RenderAll();
            Cb.Float2(WindowLevelCb, WW, WC);
        }

        /// <summary>HU values of the picture this controller shows in view nIndex.</summary>
        public virtual float[] Image(int nIndex, out int w, out int h, out double sx, out double sy)
        {
            VolumeState v = Volume;
            w = v.Width; h = v.Height; sx = v.SpacingX; sy = v.SpacingY;
            float[] img = new float[w * h];
            for (int i = 0; i < img.Length; i++)
                img[i] = (float)(v.Stored[Slice * w * h + i] * v.Slope + v.Intercept);
            return img;
        }

        /// <summary>Where the image of w x h pixels (sx x sy mm each) is drawn in the view.</summary>
        public static RectangleF Fit(ViewState v, int w, int h, double sx, double sy)
        {
            double mw = w * sx, mh = h * sy;
            double scale = Math.Min(v.Width / mw, v.Height / mh);
            float dw = (float)(mw * scale), dh = (float)(mh * scale);
            return new RectangleF((v.Width - dw) / 2, (v.Height - dh) / 2, dw, dh);
        }

        /// <summary>Image pixel under a view point.</summary>
        public PointF ToImage(ViewState v, int x, int y)
        {
            int w, h; double sx, sy;
            Image(v.Index, out w, out h, out sx, out sy);
            return ToImage(Fit(v, w, h, sx, sy), w, h, new Point(x, y));
        }

        /// <summary>Image pixel under a view point, for an image of w x h pixels drawn in r.</summary>
        public static PointF ToImage(RectangleF r, int w, int h, Point p)
        {
            return new PointF((p.X - r.X) * w / r.Width, (p.Y - r.Y) * h / r.Height);
        }

        public virtual int Colour(int nIndex, int x, int y, float hu)
        {
            int g = (int)Math.Max(0, Math.Min(255, ((hu - (WC - WW / 2)) / WW) * 255));
            return unchecked((int)0xFF000000) | (g << 16) | (g << 8) | g;
        }

        public override void Render(ViewState v, Graphics g)
        {
            if (Volume != null)
            {
                int w, h; double sx, sy;
                float[] img = Image(v.Index, out w, out h, out sx, out sy);
                RectangleF r = Fit(v, w, h, sx, sy);
                using (var bmp = new Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
                {
                    var data = bmp.LockBits(new Rectangle(0, 0, w, h), System.Drawing.Imaging.ImageLockMode.WriteOnly, bmp.PixelFormat);
                    for (int y = 0; y < h; y++)
                        for (int x = 0; x < w; x++)
                            ((int*)data.Scan0)[y * (data.Stride / 4) + x] = Colour(v.Index, x, y, img[y * w + x]);
                    bmp.UnlockBits(data);
                    g.InterpolationMode = InterpolationMode.NearestNeighbor;
                    g.PixelOffsetMode = PixelOffsetMode.Half;
                    g.DrawImage(bmp, r);
                }
                if (Dragging && HasTool(MeasureTool))
                {
                    using (var pen = new Pen(Color.Yellow))
                    {
                        if (AnnotationType == 7)
                            g.DrawEllipse(pen, Math.Min(DownX, LastX), Math.Min(DownY, LastY), Math.Abs(LastX - DownX), Math.Abs(LastY - DownY));
                        else if (AnnotationType == 5 || AnnotationType == 6)
                            g.DrawLine(pen, DownX, DownY, LastX, LastY);
                        else if (AnnotationType == 3 && Path.Count > 1)
                            g.DrawLines(pen, Path.ToArray());
                    }
                }
                DrawAnnotations(v, g, r, w, h);
            }
            DrawMeta(v, g);
        }

        /// <summary>Draws the finished annotations of the current slice.</summary>
        void DrawAnnotations(ViewState v, Graphics g, RectangleF r, int w, int h)
        {
            using (var pen = new Pen(Color.Yellow))
            using (var font = new Font("DejaVu Sans", 9f))
            {
                foreach (AnnotationState a in v.Annotations.Where(a => a.Slice == Slice))
                {
                    PointF[] pts = a.Points.Select(p => new PointF(r.X + p.X * r.Width / w, r.Y + p.Y * r.Height / h)).ToArray();
                    if (pts.Length > 1)
                        g.DrawLines(pen, pts);
                    g.DrawString(a.Text, font, Brushes.Yellow, pts[pts.Length - 1]);
                }
            }
        }

        /// <summary>Typed characters go to the last text annotation; Backspace takes one off.</summary>
        public override void Key(ViewState v, int ch)
        {
            if (m_Typing == null || !Measuring || AnnotationType != 2)
                return;
            if (ch == 8)
                m_Typing.Text = m_Typing.Text.Length == 0 ? "" : m_Typing.Text.Substring(0, m_Typing.Text.Length - 1);
            else if (ch >= 32)
                m_Typing.Text += (char)ch;
            else
                return;
            RenderAll();
            RaiseText(m_Typing.Text);
        }

        public override string MetaValue(string key, int view, string format)
        {
            if (Volume == null) return null;
            if (key == "#SLICENUMBER") return Printf(format, Slice + 1, Depth);
            if (key == "#WINDOWLEVEL") return Printf(format, WW, WC);
            var item = Volume.Metadata.FirstOrDefault(kv => kv.Key == key);
            return item.Key == null ? null : Printf(format, item.Value);
        }

        /// <summary>Drag in any state but measurement changes the window.</summary>
        protected virtual bool Measuring { get { return HasTool(MeasureTool); } }

        public override void Mouse(ViewState v, int kind, int x, int y, int arg, int modifiers)
        {
            if (Volume == null) return;
            switch (kind)
            {
                case 0:
                    DownX = LastX = x; DownY = LastY = y; Dragging = true;
                    Path = new List<Point> { new Point(x, y) };
                    if (!Measuring) v.SetCursor(CSI.Cursor.WindowLevel);
                    break;
                case 1:
                    if (Dragging && !Measuring)
                        SetWindow(WW + (x - LastX) * 2, WC + (y - LastY) * 2);
                    LastX = x; LastY = y;
                    if (Dragging)
                    {
                        Path.Add(new Point(x, y));
                        RenderAll();
                    }
                    break;
                case 2:
                    if (Dragging && Measuring)
                        Measure(v, x, y);
                    Dragging = false;
                    v.SetCursor(Measuring ? CSI.Cursor.CrossHair : CSI.Cursor.Default);
                    RenderAll();
                    break;
                case 3:
                    SetSlice(Slice + (arg > 0 ? 1 : -1));
                    break;
            }
        }

        /// <summary>Completes the measurement of the current annotation type.</summary>
        protected virtual void Measure(ViewState v, int x, int y)
        {
            int w, h; double sx, sy;
            float[] img = Image(v.Index, out w, out h, out sx, out sy);
            RectangleF r = Fit(v, w, h, sx, sy);
            PointF a = ToImage(r, w, h, new Point(DownX, DownY)), b = ToImage(r, w, h, new Point(x, y));
            switch (AnnotationType)
            {
                case 4:
                    {
                        int px = (int)Math.Floor(b.X), py = (int)Math.Floor(b.Y);
                        if (px >= 0 && py >= 0 && px < w && py < h)
                            RaisePoint(px, py, img[py * w + px]);
                        break;
                    }
                case 5:
                case 6:
                    {
                        double dx = (b.X - a.X) * (LinearUnit == 2 ? 1 : sx), dy = (b.Y - a.Y) * (LinearUnit == 2 ? 1 : sy);
                        KeepLine(v, a, b, (float)Math.Sqrt(dx * dx + dy * dy));
                        break;
                    }
                case 7:
                    {
                        double cx = (a.X + b.X) / 2, cy = (a.Y + b.Y) / 2, rx = Math.Abs(b.X - a.X) / 2, ry = Math.Abs(b.Y - a.Y) / 2;
                        var vals = new List<double>();
                        for (int py = 0; py < h; py++)
                            for (int px = 0; px < w; px++)
                            {
                                double ex = (px + 0.5 - cx) / rx, ey = (py + 0.5 - cy) / ry;
                                if (rx > 0 && ry > 0 && ex * ex + ey * ey <= 1)
                                    vals.Add(img[py * w + px]);
                            }
                        double mean = vals.Count == 0 ? 0 : vals.Average();
                        double std = vals.Count == 0 ? 0 : Math.Sqrt(vals.Sum(q => (q - mean) * (q - mean)) / vals.Count);
                        double area = Math.PI * rx * ry * (RoiUnit == 2 ? 1 : sx * sy);
                        RaiseRoi((float)mean, (float)std, (float)area);
                        break;
                    }
                case 2:
                    m_Typing = Keep(v, 2, b);
                    RenderAll();
                    break;
                case 3:
                    Keep(v, 3, Path.Select(p => ToImage(r, w, h, p)).ToArray());
                    RaiseFreehand();
                    break;
            }
        }

        /// <summary>Keeps a finished annotation on the view with the current slice.</summary>
        protected AnnotationState Keep(ViewState v, int type, params PointF[] points)
        {
            var a = new AnnotationState { Type = type, Slice = Slice };
            a.Points.AddRange(points);
            v.Annotations.Add(a);
            return a;
        }

        /// <summary>Keeps a finished line with its length beside it and raises the line measurement.</summary>
        protected void KeepLine(ViewState v, PointF a, PointF b, float length)
        {
            Keep(v, AnnotationType, a, b).Text = length.ToString("0.0", CultureInfo.InvariantCulture) + (LinearUnit == 2 ? " px" : " mm");
            RaiseLine(AnnotationType, length);
        }
    }

    public unsafe struct Single2DViewController
    {
        public IntPtr h;
        public static Single2DViewController* Create(Framework* f) { return ViewController.Create<Single2DViewController>(f, new SliceState()); }
    }

    public static unsafe partial class Module1
    {
        static SliceState Slice(void* p) { return Native.Get<SliceState>(p); }
        public static float GetWindowWidth(Single2DViewController* p) { return Slice(p).WW; }
        public static void SetWindowWidth(Single2DViewController* p, float v) { Slice(p).SetWindow(v, Slice(p).WC); }
        public static float GetWindowCenter(Single2DViewController* p) { return Slice(p).WC; }
        public static void SetWindowCenter(Single2DViewController* p, float v) { Slice(p).SetWindow(Slice(p).WW, v); }
        public static void SetWindowLevelCallback(void* p, IntPtr fn) { ViewController.State(p).WindowLevelCb = fn; }
    }
}
