// Stand-in for the native QuataTia engine: the thick-slab controller.
using System;
using System.Collections.Generic;
using System.Drawing;
using CinematicConstants.CinematicControl;
using CSI;
using RenderingConstants.SlabRenderMode;

namespace QuataTia
{
    /// <summary>
    /// Thick slab: view 0 shows the acquired slice, view 1 a coronal cut through the centre row
    /// (the current slice marked), view 2 the slab of Thickness mm around the current slice.
    ///
    /// Slab rule: slice i's centre lies z_i = (i + 1/2) * dz behind the volume's front face (dz the
    /// slice spacing). A slab of thickness T centred at z holds the slices with
    /// z - T/2 <= z_i < z + T/2 (none: the slice holding z); its pixel is the maximum, minimum or
    /// mean HU of those slices at that pixel. Slab k of a series is centred at z_k = T/2 + k * S
    /// (S the spacing), for every k with z_k + T/2 <= depth * dz (at least one slab). E.g. 12 slices
    /// 3 mm apart, T = 6, S = 3: 11 slabs, slab k made of slices k and k + 1. The slab view shows
    /// the slab centred on the current slice's centre.
    /// </summary>
    public unsafe class ThickSlabState : SliceState
    {
        public float Thickness = 6, DefaultThickness = 6, Fps = 10, FullQuality = 1, InteractiveQuality = 0.5f;
        public SlabRenderMode Mode = SlabRenderMode.Maximum;
        public bool CinematicVisible, ThicknessVisible;
        public CinematicSize Size = CinematicSize.Medium;
        public CinematicSnapTo SnapTo = CinematicSnapTo.BottomRight;
        public float PosX, PosY;
        public IntPtr ThicknessCb, RenderModeCb, ProgressCb, CinematicCb;
        System.Windows.Forms.Timer m_Timer;

        public bool Playing { get { return m_Timer != null && m_Timer.Enabled; } }
        int Interval { get { return Math.Max(1, (int)(1000 / Math.Max(Fps, 0.001f))); } }

        public void SetThickness(float t) { Thickness = t; RenderAll(); Cb.Void(ThicknessCb); }
        public void SetMode(SlabRenderMode m) { Mode = m; RenderAll(); Cb.Void(RenderModeCb); }

        public void SetFps(float f)
        {
            Fps = f;
            if (m_Timer != null) m_Timer.Interval = Interval;
            RaiseCinematic();
        }

        /// <summary>Starts or stops stepping the slice at Fps frames per second.</summary>
        public void Play(bool b)
        {
            if (b == Playing) return;
            if (m_Timer == null)
            {
                m_Timer = new System.Windows.Forms.Timer();
                m_Timer.Tick += delegate { Step(); };
            }
            m_Timer.Interval = Interval;
            m_Timer.Enabled = b;
            RaiseCinematic();
        }

        /// <summary>One cinematic frame: the next slice, the first after the last.</summary>
        public void Step() { if (Depth > 0) SetSlice((Slice + 1) % Depth); }

        void RaiseCinematic()
        {
            if (CinematicCb != IntPtr.Zero) ((delegate* unmanaged[Cdecl]<int, float, void>)CinematicCb)(Playing ? 1 : 0, Fps);
        }

        /// <summary>HU values of the slab of thickness t centred z mm behind the front face.</summary>
        public float[] Slab(double z, double t)
        {
            VolumeState v = Volume;
            int n = v.Width * v.Height;
            var slices = new List<int>();
            for (int i = 0; i < v.Depth; i++)
            {
                double zi = (i + 0.5) * v.SpacingZ;
                if (zi >= z - t / 2 - 1e-4 && zi < z + t / 2 - 1e-4) slices.Add(i);
            }
            if (slices.Count == 0) slices.Add(Math.Max(0, Math.Min(v.Depth - 1, (int)Math.Floor(z / v.SpacingZ))));
            float[] img = new float[n];
            for (int p = 0; p < n; p++)
            {
                float acc = Mode == SlabRenderMode.Maximum ? float.MinValue : Mode == SlabRenderMode.Minimum ? float.MaxValue : 0;
                foreach (int i in slices)
                {
                    float hu = (float)(v.Stored[i * n + p] * v.Slope + v.Intercept);
                    acc = Mode == SlabRenderMode.Maximum ? Math.Max(acc, hu) : Mode == SlabRenderMode.Minimum ? Math.Min(acc, hu) : acc + hu;
                }
                img[p] = Mode == SlabRenderMode.Mean ? acc / slices.Count : acc;
            }
            return img;
        }

        public int NumSlabs(float t, float s)
        {
            return Volume == null ? 0 : Math.Max(1, (int)Math.Floor((Volume.Depth * Volume.SpacingZ - t) / s + 1e-4) + 1);
        }

        /// <summary>The slabs of a series as images in the source's pixel type and rescale; the
        /// progress callback after each, null once the framework's progress is cancelled.</summary>
        public List<VolumeState> Slabs(float t, float s)
        {
            VolumeState v = Volume;
            var slabs = new List<VolumeState>();
            int count = NumSlabs(t, s);
            for (int k = 0; k < count; k++)
            {
                float[] hu = Slab(t / 2.0 + k * s, t), stored = new float[hu.Length];
                for (int p = 0; p < hu.Length; p++)
                {
                    stored[p] = (float)((hu[p] - v.Intercept) / v.Slope);
                    if (v.PixelType <= 3) stored[p] = (float)Math.Round(stored[p]);
                }
                slabs.Add(new VolumeState(v.Width, v.Height, 1, stored)
                {
                    PixelType = v.PixelType, Slope = v.Slope, Intercept = v.Intercept, WindowCenter = v.WindowCenter, WindowWidth = v.WindowWidth,
                    SpacingX = v.SpacingX, SpacingY = v.SpacingY, SpacingZ = s, Metadata = new List<KeyValuePair<string, string>>(v.Metadata),
                    Position = new[] { v.Position[0], v.Position[1], v.Position[2] - v.SpacingZ / 2 + t / 2.0 + k * s },
                });
                Cb.Float(ProgressCb, (k + 1) / (float)count);
                if (Framework.Cancel)
                    return null;
            }
            return slabs;
        }

        public override float[] Image(int nIndex, out int w, out int h, out double sx, out double sy)
        {
            if (nIndex == 0)
                return base.Image(nIndex, out w, out h, out sx, out sy);
            VolumeState v = Volume;
            w = v.Width; sx = v.SpacingX;
            if (nIndex == 2)
            {
                h = v.Height; sy = v.SpacingY;
                return Slab((Slice + 0.5) * v.SpacingZ, Thickness);
            }
            h = v.Depth; sy = v.SpacingZ;
            float[] img = new float[w * h];
            for (int z = 0; z < h; z++)
                for (int x = 0; x < w; x++)
                    img[z * w + x] = v.HU(x, v.Height / 2, z);
            return img;
        }

        public override void Render(ViewState v, Graphics g)
        {
            base.Render(v, g);
            if (Volume == null) return;
            if (v.Index == 1)
            {
                RectangleF r = Fit(v, Volume.Width, Volume.Depth, Volume.SpacingX, Volume.SpacingZ);
                float y = r.Y + (Slice + 0.5f) * r.Height / Volume.Depth;
                using (var pen = new Pen(Color.Yellow)) g.DrawLine(pen, r.Left, y, r.Right, y);
            }
            if (v.Index != 2) return;
            using (var font = new Font("DejaVu Sans", 7f + 2 * (int)Size))
            {
                if (ThicknessVisible)
                    g.DrawString(Printf("Slab %.1f mm", Thickness), font, Brushes.Yellow, 4, v.Height - 2 * font.Height - 8);
                if (CinematicVisible)
                {
                    string s = Printf(Playing ? "|| %.0f fps" : "> %.0f fps", Fps);
                    SizeF size = g.MeasureString(s, font);
                    bool right = SnapTo == CinematicSnapTo.BottomRight || SnapTo == CinematicSnapTo.TopRight;
                    bool top = SnapTo == CinematicSnapTo.TopLeft || SnapTo == CinematicSnapTo.TopRight;
                    PointF at = SnapTo == CinematicSnapTo.Floating ? new PointF(PosX, PosY)
                        : new PointF(right ? v.Width - size.Width - 4 : 4, top ? 4 : v.Height - size.Height - 4);
                    g.DrawString(s, font, Brushes.Yellow, at);
                }
            }
        }
    }

    public static unsafe partial class Module1
    {
        static ThickSlabState TS(ViewController* p) { return Native.Get<ThickSlabState>(p); }

        public static ViewController* CreateThickSlabController(Framework* f) { return ViewController.Create<ViewController>(f, new ThickSlabState()); }
        public static void SetThicknessCallback(ViewController* p, IntPtr fn) { TS(p).ThicknessCb = fn; }
        public static void SetSlabRenderModeCallback(ViewController* p, IntPtr fn) { TS(p).RenderModeCb = fn; }
        public static void SetSlabProgressCallback(ViewController* p, IntPtr fn) { TS(p).ProgressCb = fn; }
        public static void SetCinematicCallback(ViewController* p, IntPtr fn) { TS(p).CinematicCb = fn; }

        public static void SetCinematicFPS(ViewController* p, float f) { TS(p).SetFps(f); }
        public static float GetCinematicFPS(ViewController* p) { return TS(p).Fps; }
        public static void SetCinematicMode(ViewController* p, bool b) { TS(p).Play(b); }
        public static bool GetCinematicMode(ViewController* p) { return TS(p).Playing; }
        public static void SetCinematicControlSize(ViewController* p, CinematicSize s) { TS(p).Size = s; TS(p).RenderAll(); }
        public static CinematicSize GetCinematicControlSize(ViewController* p) { return TS(p).Size; }
        public static void SetCinematicVisible(ViewController* p, bool b) { TS(p).CinematicVisible = b; TS(p).RenderAll(); }
        public static bool GetCinematicVisible(ViewController* p) { return TS(p).CinematicVisible; }
        public static void SetSlabThicknessVisible(ViewController* p, bool b) { TS(p).ThicknessVisible = b; TS(p).RenderAll(); }
        public static bool GetSlabThicknessVisible(ViewController* p) { return TS(p).ThicknessVisible; }
        public static void SetCinematicPosition(ViewController* p, float x, float y, CinematicSnapTo s)
        {
            TS(p).PosX = x; TS(p).PosY = y; TS(p).SnapTo = s; TS(p).RenderAll();
        }
        public static void SetSlabThickness(ViewController* p, float t) { TS(p).SetThickness(t); }
        public static float GetSlabThickness(ViewController* p) { return TS(p).Thickness; }
        public static void SetSlabDefaultThickness(ViewController* p, float t) { TS(p).DefaultThickness = t; }
        public static float GetSlabDefaultThickness(ViewController* p) { return TS(p).DefaultThickness; }
        public static void SetWindowWidth(ViewController* p, float f) { TS(p).SetWindow(f, TS(p).WC); }
        public static float GetWindowWidth(ViewController* p) { return TS(p).WW; }
        public static void SetWindowCenter(ViewController* p, float f) { TS(p).SetWindow(TS(p).WW, f); }
        public static float GetWindowCenter(ViewController* p) { return TS(p).WC; }
        public static void SetRenderMode(ViewController* p, SlabRenderMode m) { TS(p).SetMode(m); }
        public static SlabRenderMode GetRenderMode(ViewController* p) { return TS(p).Mode; }
        public static void SetFullQuality(ViewController* p, float f) { TS(p).FullQuality = f; }
        public static float GetFullQuality(ViewController* p) { return TS(p).FullQuality; }
        public static void SetInteractiveQuality(ViewController* p, float f) { TS(p).InteractiveQuality = f; }
        public static float GetInteractiveQuality(ViewController* p) { return TS(p).InteractiveQuality; }

        /// <summary>The slab series as one volume, a slab per slice; null when cancelled.</summary>
        public static ImageSeries3D* GetSlabSeries(ViewController* p, float fThickness, float fSpacing)
        {
            List<VolumeState> slabs = TS(p).Volume == null ? null : TS(p).Slabs(fThickness, fSpacing);
            if (slabs == null)
                return null;
            VolumeState f = slabs[0];
            float[] stored = new float[f.Stored.Length * slabs.Count];
            for (int k = 0; k < slabs.Count; k++)
                Array.Copy(slabs[k].Stored, 0, stored, k * f.Stored.Length, f.Stored.Length);
            var v = new VolumeState(f.Width, f.Height, slabs.Count, stored)
            {
                PixelType = f.PixelType, Slope = f.Slope, Intercept = f.Intercept, WindowCenter = f.WindowCenter, WindowWidth = f.WindowWidth,
                SpacingX = f.SpacingX, SpacingY = f.SpacingY, SpacingZ = fSpacing, Position = f.Position, Metadata = f.Metadata,
            };
            v.ComputeMinMax();
            return ImageSeries3D.Of(v);
        }

        public static int GetNumSlabs(ViewController* p, float fThickness, float fSpacing) { return TS(p).NumSlabs(fThickness, fSpacing); }

        /// <summary>Fills ppSlabs (GetNumSlabs long) with one image per slab; false when cancelled.</summary>
        public static bool GetSlabSeries2D(ViewController* p, float fThickness, float fSpacing, ImageSeries2D** ppSlabs)
        {
            List<VolumeState> slabs = TS(p).Volume == null ? new List<VolumeState>() : TS(p).Slabs(fThickness, fSpacing);
            if (slabs == null)
                return false;
            for (int k = 0; k < slabs.Count; k++)
            {
                slabs[k].ComputeMinMax();
                ppSlabs[k] = ImageSeries2D.Of(slabs[k]);
            }
            return true;
        }
    }
}
