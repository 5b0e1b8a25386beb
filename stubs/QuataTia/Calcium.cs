// Stand-in for the native QuataTia engine: the calcium-scoring controller and its vessels.
// Marking is real: a click in SelectionState adds the 4-connected region of pixels >= 130 HU on the
// shown slice to the selected vessel, a click in UnSelectionState removes the marked region under
// it, and each vessel's Agatston score and volume are computed from its marked voxels.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using CSI;

namespace QuataTia
{
    public struct CalciumScoringViewController { public IntPtr h; }
    public struct Vessel { public IntPtr h; }
    public struct VesselManager { public IntPtr h; }
    public static class CalciumScoringToolState
    {
        public enum ToolState { SelectionState = 0, UnSelectionState = 1, NavigationState = 3, AnnotationState = 4, MeasurementState = 5, WindowLevelState = 6 }
    }

    /// <summary>One vessel: its name, colour and per-slice score and marked voxel count.</summary>
    public unsafe class VesselState
    {
        public CalciumState Owner;
        public string Name;
        public Color Color;
        public double[] Score = new double[0];
        public int[] Voxels = new int[0];
        public IntPtr Native, NameBuffer;

        public double Agatston { get { double s = 0; foreach (double d in Score) s += d; return s; } }

        public double Volume
        {
            get
            {
                long n = 0;
                foreach (int c in Voxels) n += c;
                VolumeState v = Owner.Volume;
                return v == null ? 0 : n * v.SpacingX * v.SpacingY * v.SpacingZ;
            }
        }

        public sbyte* NameString()
        {
            if (NameBuffer != IntPtr.Zero) Marshal.FreeHGlobal(NameBuffer);
            NameBuffer = (IntPtr)QuataTia.Native.AnsiString(Name);
            return (sbyte*)NameBuffer;
        }
    }

    /// <summary>The calcium-scoring controller: a slice view with per-voxel vessel labels.</summary>
    public unsafe class CalciumState : SliceState
    {
        public const float Threshold = 130;
        public int Tool;                                 // CalciumScoringToolState.ToolState
        public byte[] Labels = new byte[0];              // 0 unmarked, else vessel index + 1
        public VolumeState LabelVolume;
        public List<VesselState> Vessels = new List<VesselState>();
        public int Selected;
        public bool Highlight;
        public Color CalciumColor = Color.FromArgb(255, 255, 0, 255), SelectionColor = Color.FromArgb(255, 0, 255, 255);
        public List<IntPtr> VesselCbs = new List<IntPtr>();
        public IntPtr VesselManagerNative;
        public ReportState Report;

        public CalciumState()
        {
            MeasureTool = 4;
            string[] names = { "LM", "LAD", "LCX", "RCA" };
            Color[] colors = { Color.FromArgb(255, 0, 0), Color.FromArgb(0, 220, 0), Color.FromArgb(0, 128, 255), Color.FromArgb(255, 200, 0) };
            for (int i = 0; i < names.Length; i++)
                Vessels.Add(new VesselState { Owner = this, Name = names[i], Color = colors[i] });
            Report = new ReportState(this);
        }

        public override void OnData()
        {
            VolumeState v = Volume;
            if (v != null && v != LabelVolume)
            {
                // A new volume starts with nothing marked and an empty report.
                LabelVolume = v;
                Labels = new byte[v.Width * v.Height * v.Depth];
                foreach (VesselState s in Vessels)
                {
                    s.Score = new double[v.Depth];
                    s.Voxels = new int[v.Depth];
                }
                Report.Clear();
                RaiseVessels();
            }
            base.OnData();
        }

        public void SetTool(int nTool)
        {
            Tool = nTool;
            Tools.Clear();
            if (nTool == 4 || nTool == 5)
                Tools.Add(MeasureTool);
            CSI.Cursor c = nTool == 0 ? CSI.Cursor.CrossHairAdd : nTool == 1 ? CSI.Cursor.CrossHairRemove : nTool >= 4 && nTool <= 5 ? CSI.Cursor.CrossHair : CSI.Cursor.Default;
            foreach (ViewState v in Views)
                v.SetCursor(c);
        }

        public void RaiseVessels()
        {
            foreach (IntPtr f in VesselCbs.ToArray())
                Cb.Void(f);
        }

        public int Label(int slice, int x, int y) { return Labels[(slice * LabelVolume.Height + y) * LabelVolume.Width + x]; }

        /// <summary>Colour of an image pixel: with marks, marked pixels in their vessel's colour
        /// and other calcium in the calcium colour; otherwise grey through the window.</summary>
        public int Pixel(int slice, int x, int y, float hu, bool marks)
        {
            if (marks && LabelVolume != null)
            {
                int l = Label(slice, x, y);
                if (l > 0) return Vessels[l - 1].Color.ToArgb() | unchecked((int)0xFF000000);
                if (hu >= Threshold) return CalciumColor.ToArgb() | unchecked((int)0xFF000000);
            }
            return base.Colour(0, x, y, hu);
        }

        public override int Colour(int nIndex, int x, int y, float hu) { return Pixel(Slice, x, y, hu, Highlight); }

        public override void Mouse(ViewState v, int kind, int x, int y, int arg, int modifiers)
        {
            // Marking and erasing take clicks; the wheel still steps the slice.
            if (Volume != null && Tool <= 1 && kind <= 2)
            {
                if (kind == 0)
                    Mark(v, x, y);
                return;
            }
            base.Mouse(v, kind, x, y, arg, modifiers);
        }

        /// <summary>Adds (SelectionState) or removes (UnSelectionState) the region under the click.</summary>
        void Mark(ViewState v, int x, int y)
        {
            VolumeState vol = Volume;
            PointF p = ToImage(v, x, y);
            int px = (int)Math.Floor(p.X), py = (int)Math.Floor(p.Y), w = vol.Width, h = vol.Height, z = Slice;
            if (px < 0 || py < 0 || px >= w || py >= h)
                return;
            int start = (z * h + py) * w + px;
            if (Tool == 0 ? (Selected < 0 || Selected >= Vessels.Count || vol.HU(px, py, z) < Threshold) : Labels[start] == 0)
                return;
            byte label = (byte)(Tool == 0 ? Selected + 1 : 0);
            Func<int, int, bool> inside = Tool == 0 ? (Func<int, int, bool>)((qx, qy) => vol.HU(qx, qy, z) >= Threshold) : (qx, qy) => Label(z, qx, qy) != 0;
            foreach (int i in Region(px, py, w, h, inside))
                Labels[z * w * h + i] = label;
            Rescore(z);
            RenderAll();
            RaiseVessels();
            Report.Update(z);
        }

        /// <summary>Pixel indices (y * w + x) of the 4-connected region around (x, y).</summary>
        static List<int> Region(int x, int y, int w, int h, Func<int, int, bool> inside)
        {
            var region = new List<int>();
            var seen = new bool[w * h];
            var stack = new Stack<int>();
            stack.Push(y * w + x);
            seen[y * w + x] = true;
            while (stack.Count > 0)
            {
                int i = stack.Pop(), cx = i % w, cy = i / w;
                region.Add(i);
                int[] next = { cx > 0 ? i - 1 : -1, cx < w - 1 ? i + 1 : -1, cy > 0 ? i - w : -1, cy < h - 1 ? i + w : -1 };
                foreach (int n in next)
                    if (n >= 0 && !seen[n] && inside(n % w, n / w))
                    {
                        seen[n] = true;
                        stack.Push(n);
                    }
            }
            return region;
        }

        /// <summary>Agatston weight of a lesion's peak HU.</summary>
        public static int Weight(float peak)
        {
            return peak >= 400 ? 4 : peak >= 300 ? 3 : peak >= 200 ? 2 : 1;
        }

        /// <summary>Scores one slice: each lesion (4-connected pixels of one vessel) adds its area
        /// in mm^2 times the weight of its peak HU, lesions under 1 mm^2 left out.</summary>
        public void Rescore(int z)
        {
            VolumeState vol = Volume;
            int w = vol.Width, h = vol.Height;
            foreach (VesselState s in Vessels)
            {
                s.Score[z] = 0;
                s.Voxels[z] = 0;
            }
            var done = new bool[w * h];
            for (int i = 0; i < w * h; i++)
            {
                int l = Labels[z * w * h + i];
                if (l == 0 || done[i])
                    continue;
                float peak = float.MinValue;
                List<int> lesion = Region(i % w, i / w, w, h, (qx, qy) => Label(z, qx, qy) == l);
                foreach (int j in lesion)
                {
                    done[j] = true;
                    peak = Math.Max(peak, vol.HU(j % w, j / w, z));
                }
                double area = lesion.Count * vol.SpacingX * vol.SpacingY;
                VesselState s = Vessels[l - 1];
                s.Voxels[z] += lesion.Count;
                if (area >= 1)
                    s.Score[z] += area * Weight(peak);
            }
        }

        public bool SliceHasCalcium(int z)
        {
            foreach (VesselState s in Vessels)
                if (s.Voxels.Length > z && s.Voxels[z] > 0)
                    return true;
            return false;
        }

        public static CalciumState Of(void* p) { return QuataTia.Native.Get<CalciumState>(p); }
    }

    public static unsafe partial class NativeMethods
    {
        static CalciumState CS(CalciumScoringViewController* p) { return CalciumState.Of(p); }

        public static CalciumScoringViewController* CalciumScoringViewController_Create(Framework* f) { return ViewController.Create<CalciumScoringViewController>(f, new CalciumState()); }
        public static void CalciumScoringViewController_SetWindowLevelCallback(CalciumScoringViewController* p, IntPtr fn) { CS(p).WindowLevelCb = fn; }
        public static void CalciumScoringViewController_SetSliceCallback(CalciumScoringViewController* p, IntPtr fn) { CS(p).SliceCb = fn; }
        public static VesselManager* CalciumScoringViewController_GetVesselManager(CalciumScoringViewController* p) { return Native.Of<VesselManager>(ref CS(p).VesselManagerNative, CS(p)); }
        public static ReportManager* CalciumScoringViewController_GetReportManager(CalciumScoringViewController* p) { return Native.Of<ReportManager>(ref CS(p).Report.Native, CS(p).Report); }
        public static uint CalciumScoringViewController_GetSliceIndex(CalciumScoringViewController* p) { return (uint)CS(p).Slice; }
        public static void CalciumScoringViewController_SetSliceIndex(CalciumScoringViewController* p, uint n) { CS(p).SetSlice((int)Math.Min(n, int.MaxValue)); }
        public static void CalciumScoringViewController_SetToolState(CalciumScoringViewController* p, CalciumScoringToolState.ToolState s) { CS(p).SetTool((int)s); }
        public static float CalciumScoringViewController_GetWindowWidth(CalciumScoringViewController* p) { return CS(p).WW; }
        public static void CalciumScoringViewController_SetWindowWidth(CalciumScoringViewController* p, float v) { CS(p).SetWindow(v, CS(p).WC); }
        public static float CalciumScoringViewController_GetWindowCenter(CalciumScoringViewController* p) { return CS(p).WC; }
        public static void CalciumScoringViewController_SetWindowCenter(CalciumScoringViewController* p, float v) { CS(p).SetWindow(CS(p).WW, v); }
        public static void CalciumScoringViewController_SetActualCalciumHighlighting(CalciumScoringViewController* p, bool b) { CS(p).Highlight = b; CS(p).RenderAll(); }

        public static void CalciumScoringViewController_SetCalciumColor(CalciumScoringViewController* p, float r, float g, float b, float a) { CS(p).CalciumColor = ToColor(r, g, b, a); CS(p).RenderAll(); }
        public static void CalciumScoringViewController_GetCalciumColor(CalciumScoringViewController* p, float* r, float* g, float* b, float* a) { FromColor(CS(p).CalciumColor, r, g, b, a); }
        public static void CalciumScoringViewController_SetSelectionColor(CalciumScoringViewController* p, float r, float g, float b, float a) { CS(p).SelectionColor = ToColor(r, g, b, a); CS(p).RenderAll(); }
        public static void CalciumScoringViewController_GetSelectionColor(CalciumScoringViewController* p, float* r, float* g, float* b, float* a) { FromColor(CS(p).SelectionColor, r, g, b, a); }

        static Color ToColor(float r, float g, float b, float a)
        {
            Func<float, int> c = f => (int)Math.Round(Math.Max(0, Math.Min(1, f)) * 255);
            return Color.FromArgb(c(a), c(r), c(g), c(b));
        }

        static void FromColor(Color c, float* r, float* g, float* b, float* a)
        {
            *r = c.R / 255f; *g = c.G / 255f; *b = c.B / 255f; *a = c.A / 255f;
        }

        // Vessels and the vessel manager.
        static VesselState VS(Vessel* p) { return Native.Get<VesselState>(p); }
        static Vessel* Of(VesselState s) { return Native.Of<Vessel>(ref s.Native, s); }

        public static void VesselSetColor(Vessel* p, float r, float g, float b, float a)
        {
            VesselState s = VS(p);
            s.Color = ToColor(r, g, b, a);
            s.Owner.RenderAll();
            s.Owner.Report.UpdateAll();
        }
        public static void VesselGetColor(Vessel* p, float* r, float* g, float* b, float* a) { FromColor(VS(p).Color, r, g, b, a); }
        public static float VesselGetAgatstonScore(Vessel* p) { return (float)VS(p).Agatston; }
        public static float VesselGetVolume(Vessel* p) { return (float)VS(p).Volume; }
        public static sbyte* VesselGetName(Vessel* p) { return VS(p).NameString(); }
        public static void VesselSetName(Vessel* p, sbyte* s) { VS(p).Name = new string(s); }

        public static uint VesselGetCount(VesselManager* p) { return (uint)CalciumState.Of(p).Vessels.Count; }
        public static void VesselSetSelectedIndex(VesselManager* p, int n) { CalciumState.Of(p).Selected = n; }
        public static Vessel* VesselGetSelectedVesselAddress(VesselManager* p) { return VesselGetAddressByIndex(p, unchecked((uint)CalciumState.Of(p).Selected)); }
        public static Vessel* VesselGetAddressByIndex(VesselManager* p, uint n)
        {
            CalciumState s = CalciumState.Of(p);
            return n < s.Vessels.Count ? Of(s.Vessels[(int)n]) : null;
        }
        public static void VesselRename(VesselManager* p, uint n, sbyte* s)
        {
            Vessel* v = VesselGetAddressByIndex(p, n);
            if (v != null) VesselSetName(v, s);
        }

        /// <summary>Adds a parameterless callback called after each marking change.</summary>
        public static void VesselAddCallback(VesselManager* p, IntPtr fn) { CalciumState.Of(p).VesselCbs.Add(fn); }
        public static void VesselRemoveCallback(VesselManager* p, IntPtr fn) { CalciumState.Of(p).VesselCbs.Remove(fn); }
    }
}
