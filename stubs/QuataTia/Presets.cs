// Stand-in for the native QuataTia engine: presets, materials and nodes, the 3D view and the
// histogram view.
//
// Presets: 0 "MIP" (grey maximum-intensity projection through the preset's window) and 1 "Color"
// (the same projection tinted by the colour and opacity its visible materials give each value),
// then one preset per *.mx file of the preset directory. A material is a run of nodes (position in
// HU, colour, opacity); between two nodes the left node's interpolator shapes the blend. An .mx
// file is plain text, one "Key=value" line each: Name, Type (Color or Mip), Window (width centre),
// EdgeEnhancement, LightingVector (x y z), LightingCoefficients (ambient diffuse specular
// exponent), then per material a Material=name line, Visible, and one Node line per node
// (position r g b a interpolator strength).
//
// Native preset, material and node pointers are handles, one per Get call: the wrapper that asked
// for it registers its change callback on it and destroys and deletes it when disposed.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using CSI;
using PresetConstants.NodeInterpolator;

namespace QuataTia
{
    public unsafe struct Single3DViewController
    {
        public IntPtr h;

        /// <summary>The 3D view of the volume rendered through the active preset of pPresets.</summary>
        public static Single3DViewController* Create(Framework* f, PresetViewController* pPresets)
        {
            var s = new Single3DState { Presets = Native.Get<PresetsState>(pPresets) };
            s.Presets.Renderers.Add(s);
            return ViewController.Create<Single3DViewController>(f, s);
        }
    }

    public unsafe struct PresetViewController
    {
        public IntPtr h;

        /// <summary>The preset list, its active preset and the histogram view.</summary>
        public static PresetViewController* Create(Framework* f) { return ViewController.Create<PresetViewController>(f, new PresetsState()); }
    }

    public struct Preset { public IntPtr h; }
    public struct Material { public IntPtr h; }
    public struct MaterialNode { public IntPtr h; }

    /// <summary>One handle on a preset, material or node, with the change callback set on it.</summary>
    public class ObjectRef
    {
        public Changeable Target;
        public IntPtr Callback, Native;
    }

    /// <summary>An object whose changes reach the callbacks of its handles as (flags, handle).</summary>
    public unsafe class Changeable
    {
        // The flags (the wrapper's AVTNotifyFlags).
        public const uint ResetAll = 1, Reset = 2, NodeSelection = 4;

        public List<ObjectRef> Refs = new List<ObjectRef>();
        public IntPtr NameBuffer;

        public T* NewHandle<T>() where T : unmanaged
        {
            var r = new ObjectRef { Target = this };
            T* p = QuataTia.Native.New<T>(r);
            r.Native = (IntPtr)p;
            return p;
        }

        public static S Of<S>(void* p) where S : Changeable
        {
            ObjectRef r = QuataTia.Native.Get<ObjectRef>(p);
            return r == null ? null : r.Target as S;
        }

        public void Raise(uint nFlags)
        {
            foreach (ObjectRef r in Refs.ToArray())
                Cb.UIntPtr(r.Callback, nFlags, (void*)r.Native);
        }
    }

    public class NodeState : Changeable
    {
        public MaterialState Material;
        public float Position, R, G, B, A;
        public NodeInterpolator Interpolator = NodeInterpolator.Linear;
        public double Strength = 1;

        public NodeState(float pos, float r, float g, float b, float a)
        {
            Position = pos; R = r; G = g; B = b; A = a;
        }

        /// <summary>Shapes the blend fraction t towards the next node.</summary>
        public float Shape(float t)
        {
            double s = Math.Max(Strength, 1e-3);
            switch (Interpolator)
            {
                case NodeInterpolator.Logarithmic: return (float)(Math.Log(1 + s * t) / Math.Log(1 + s));
                case NodeInterpolator.Exponential: return (float)((Math.Exp(s * t) - 1) / (Math.Exp(s) - 1));
                default: return t;
            }
        }

        public void Changed() { Raise(0); if (Material != null) Material.Changed(false); }
    }

    public class MaterialState : Changeable
    {
        public PresetState Preset;
        public string Name = "";
        public bool Visible = true;
        public List<NodeState> Nodes = new List<NodeState>();
        public int Current = -1;

        public NodeState CurrentNode { get { return Current >= 0 && Current < Nodes.Count ? Nodes[Current] : null; } }

        public MaterialState Add(NodeState n)
        {
            n.Material = this;
            Nodes.Add(n);
            return this;
        }

        /// <summary>Colour and opacity the material gives a value; null outside its nodes.</summary>
        public float[] At(float hu)
        {
            List<NodeState> ns = Nodes.OrderBy(n => n.Position).ToList();
            if (ns.Count == 0 || hu < ns[0].Position || hu > ns[ns.Count - 1].Position)
                return null;
            int i = 0;
            while (i < ns.Count - 2 && hu > ns[i + 1].Position) i++;
            NodeState a = ns[i], b = ns[Math.Min(i + 1, ns.Count - 1)];
            float t = b.Position > a.Position ? a.Shape((hu - a.Position) / (b.Position - a.Position)) : 0;
            return new[] { a.R + (b.R - a.R) * t, a.G + (b.G - a.G) * t, a.B + (b.B - a.B) * t, a.A + (b.A - a.A) * t };
        }

        public void Changed(bool bRaise) { if (bRaise) Raise(0); if (Preset != null) Preset.Changed(); }
    }

    public class PresetState : Changeable
    {
        public const int ColorType = 0, MipType = 1;    // the wrapper's PresetType values

        public PresetsState Owner;
        public string Name = "", FilePath = "";
        public int Type = ColorType;
        public float WW = 400, WC = 40;
        public bool EdgeEnhancement;
        public float[] Light = { 0, 0, 1 }, Coefficients = { 0, 1, 1, 100 };
        public List<MaterialState> Materials = new List<MaterialState>();
        public int Current = -1;
        public IntPtr FilePathBuffer;

        public MaterialState CurrentMaterial { get { return Current >= 0 && Current < Materials.Count ? Materials[Current] : null; } }

        public PresetState Add(MaterialState m)
        {
            m.Preset = this;
            Materials.Add(m);
            return this;
        }

        public void Changed() { if (Owner != null) Owner.Changed(); }

        /// <summary>Pixel of a projected value: its grey through the window, tinted by the visible
        /// materials of a colour preset.</summary>
        public int Colour(float hu)
        {
            float grey = Math.Max(0, Math.Min(1, (hu - (WC - WW / 2)) / WW));
            float r = grey, g = grey, b = grey;
            if (Type == ColorType)
            {
                foreach (MaterialState m in Materials.Where(m => m.Visible))
                {
                    float[] c = m.At(hu);
                    if (c == null) continue;
                    float a = Math.Max(0, Math.Min(1, c[3]));
                    r = r * (1 - a) + c[0] * a; g = g * (1 - a) + c[1] * a; b = b * (1 - a) + c[2] * a;
                }
            }
            return Color.FromArgb(255, Byte(r), Byte(g), Byte(b)).ToArgb();
        }

        static int Byte(float f) { return (int)Math.Max(0, Math.Min(255, Math.Round(f * 255))); }

        static string F(float f) { return f.ToString("R", CultureInfo.InvariantCulture); }
        static string F(double f) { return f.ToString("R", CultureInfo.InvariantCulture); }

        public void Save(string path)
        {
            var lines = new List<string>
            {
                "Name=" + Name,
                "Type=" + (Type == MipType ? "Mip" : "Color"),
                "Window=" + F(WW) + " " + F(WC),
                "EdgeEnhancement=" + EdgeEnhancement,
                "LightingVector=" + string.Join(" ", Light.Select(F)),
                "LightingCoefficients=" + string.Join(" ", Coefficients.Select(F)),
            };
            foreach (MaterialState m in Materials)
            {
                lines.Add("Material=" + m.Name);
                lines.Add("Visible=" + m.Visible);
                foreach (NodeState n in m.Nodes)
                    lines.Add("Node=" + string.Join(" ", new[] { n.Position, n.R, n.G, n.B, n.A }.Select(F)) + " " + n.Interpolator + " " + F(n.Strength));
            }
            File.WriteAllLines(path, lines);
        }

        public static PresetState Load(string path)
        {
            var p = new PresetState { FilePath = path };
            MaterialState m = null;
            string[] lines = File.ReadAllLines(path);
            if (!lines.Any(l => l.StartsWith("Name=") || l.StartsWith("Type=")))
                throw new InvalidDataException(path + " holds no preset");
            foreach (string line in lines)
            {
                int eq = line.IndexOf('=');
                if (eq < 0) continue;
                string key = line.Substring(0, eq), value = line.Substring(eq + 1);
                string[] w = value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                Func<int, float> f = i => float.Parse(w[i], CultureInfo.InvariantCulture);
                switch (key)
                {
                    case "Name": p.Name = value; break;
                    case "Type": p.Type = value == "Mip" ? MipType : ColorType; break;
                    case "Window": p.WW = f(0); p.WC = f(1); break;
                    case "EdgeEnhancement": p.EdgeEnhancement = bool.Parse(value); break;
                    case "LightingVector": p.Light = new[] { f(0), f(1), f(2) }; break;
                    case "LightingCoefficients": p.Coefficients = new[] { f(0), f(1), f(2), f(3) }; break;
                    case "Material": p.Add(m = new MaterialState { Name = value }); break;
                    case "Visible": m.Visible = bool.Parse(value); break;
                    case "Node":
                        m.Add(new NodeState(f(0), f(1), f(2), f(3), f(4))
                        {
                            Interpolator = (NodeInterpolator)Enum.Parse(typeof(NodeInterpolator), w[5]),
                            Strength = double.Parse(w[6], CultureInfo.InvariantCulture)
                        });
                        break;
                }
            }
            return p;
        }
    }

    /// <summary>
    /// The preset controller: the preset list with its active preset, and the histogram view (the
    /// volume's histogram, log scaled, with the active preset's nodes at their position and
    /// opacity). A click selects the nearest node, a double-click asks for its colour.
    /// </summary>
    public unsafe class PresetsState : ControllerState
    {
        public List<PresetState> Presets = new List<PresetState>();
        public int Active;
        public string Directory = "";
        public IntPtr PresetsCb, PresetCb, RefreshCb, ColorCb, NameBuffer, DirectoryBuffer;
        public List<ControllerState> Renderers = new List<ControllerState>();

        public PresetsState() { SetPresets(BuiltIn()); }

        public PresetState ActivePreset { get { return Active >= 0 && Active < Presets.Count ? Presets[Active] : null; } }

        static List<PresetState> BuiltIn()
        {
            var mip = new PresetState { Name = "MIP", Type = PresetState.MipType, WW = 400, WC = 40 };
            var color = new PresetState { Name = "Color", Type = PresetState.ColorType, WW = 2000, WC = 0 };
            color.Add(new MaterialState { Name = "Soft Tissue" }
                .Add(new NodeState(-300, 0.6f, 0.2f, 0.1f, 0))
                .Add(new NodeState(0, 0.9f, 0.5f, 0.4f, 0.4f))
                .Add(new NodeState(100, 1, 0.7f, 0.6f, 0.2f)));
            color.Add(new MaterialState { Name = "Bone" }
                .Add(new NodeState(130, 1, 1, 0.85f, 0))
                .Add(new NodeState(400, 1, 1, 1, 0.8f))
                .Add(new NodeState(1000, 1, 1, 1, 1)));
            return new List<PresetState> { mip, color };
        }

        void SetPresets(List<PresetState> presets)
        {
            Presets = presets;
            foreach (PresetState p in presets) p.Owner = this;
        }

        public void Changed()
        {
            RenderAll();
            foreach (ControllerState c in Renderers) c.RenderAll();
        }

        /// <summary>The two built-in presets, then each *.mx file of the preset directory.</summary>
        public void Load()
        {
            List<PresetState> presets = BuiltIn();
            if (System.IO.Directory.Exists(Directory))
            {
                foreach (string file in System.IO.Directory.GetFiles(Directory, "*.mx").OrderBy(f => f, StringComparer.Ordinal))
                {
                    try { presets.Add(PresetState.Load(file)); }
                    catch (Exception) { }   // not a preset file: skipped
                }
            }
            SetPresets(presets);
            if (Active >= Presets.Count) Active = 0;
            Cb.UInt(PresetsCb, Changeable.ResetAll);
            Changed();
        }

        public bool Import(string path)
        {
            PresetState p;
            try { p = PresetState.Load(path); }
            catch (Exception) { return false; }
            p.Owner = this;
            Presets.Add(p);
            Cb.UInt(PresetsCb, 0);
            return true;
        }

        public bool SaveActive(string path)
        {
            PresetState p = ActivePreset;
            if (p == null) return false;
            try { p.Save(path); }
            catch (Exception) { return false; }
            p.FilePath = path;
            return true;
        }

        /// <summary>Activates preset n; an unchanged index changes nothing.</summary>
        public bool SetActive(int n)
        {
            if (n < 0 || n >= Presets.Count) return false;
            if (n == Active) return true;
            Active = n;
            Cb.UInt(PresetsCb, 0);
            Cb.Void(PresetCb);
            Changed();
            return true;
        }

        public void SetWindow(float ww, float wc)
        {
            PresetState p = ActivePreset;
            p.WW = Math.Max(1, ww); p.WC = wc;
            Changed();
            Cb.Float2(WindowLevelCb, p.WW, p.WC);
        }

        // Histogram axis: the volume's values and every node position of the active preset.
        void Range(out float lo, out float hi)
        {
            List<float> ends = new List<float>();
            if (Volume != null) { ends.Add((float)Volume.Min); ends.Add((float)Volume.Max); }
            if (ActivePreset != null) ends.AddRange(ActivePreset.Materials.SelectMany(m => m.Nodes).Select(n => n.Position));
            if (ends.Count == 0) ends.AddRange(new float[] { -1024, 3071 });
            lo = ends.Min(); hi = Math.Max(ends.Max(), lo + 1);
        }

        PointF At(ViewState v, NodeState n, float lo, float hi)
        {
            return new PointF(5 + (n.Position - lo) / (hi - lo) * (v.Width - 11), 5 + (1 - n.A) * (v.Height - 11));
        }

        public override void Render(ViewState v, Graphics g)
        {
            float lo, hi;
            Range(out lo, out hi);
            if (Volume != null)
            {
                int[] bins = new int[Math.Max(1, v.Width - 10)];
                foreach (float s in Volume.Stored)
                    bins[Math.Max(0, Math.Min(bins.Length - 1, (int)(((s * Volume.Slope + Volume.Intercept) - lo) / (hi - lo) * bins.Length)))]++;
                double top = Math.Log(1 + bins.Max());
                using (var pen = new Pen(Color.Gray))
                    for (int i = 0; i < bins.Length; i++)
                        if (bins[i] > 0)
                            g.DrawLine(pen, 5 + i, v.Height - 5, 5 + i, (float)(v.Height - 5 - Math.Log(1 + bins[i]) / top * (v.Height - 10)));
            }
            PresetState p = ActivePreset;
            if (p == null) return;
            foreach (MaterialState m in p.Materials)
            {
                PointF[] pts = m.Nodes.OrderBy(n => n.Position).Select(n => At(v, n, lo, hi)).ToArray();
                using (var pen = new Pen(m.Visible ? Color.White : Color.DimGray))
                    if (pts.Length > 1) g.DrawLines(pen, pts);
                foreach (NodeState n in m.Nodes)
                {
                    PointF c = At(v, n, lo, hi);
                    using (var brush = new SolidBrush(Color.FromArgb(255, (int)(n.R * 255), (int)(n.G * 255), (int)(n.B * 255))))
                        g.FillRectangle(brush, c.X - 4, c.Y - 4, 8, 8);
                    if (m == p.CurrentMaterial && n == m.CurrentNode)
                        g.DrawRectangle(Pens.Yellow, c.X - 6, c.Y - 6, 12, 12);
                }
            }
        }

        public override void Mouse(ViewState v, int kind, int x, int y, int arg, int modifiers)
        {
            if (kind != 0 && kind != 4) return;
            NodeState n = Pick(v, x, y);
            if (n != null && kind == 4)
                AskColour(n);
        }

        /// <summary>Selects the node nearest the view point: the old node and material are reset,
        /// the preset reports a new current material, the material its node selection.</summary>
        NodeState Pick(ViewState v, int x, int y)
        {
            PresetState p = ActivePreset;
            if (p == null) return null;
            float lo, hi;
            Range(out lo, out hi);
            NodeState n = p.Materials.SelectMany(m => m.Nodes)
                .OrderBy(q => { PointF c = At(v, q, lo, hi); return (c.X - x) * (c.X - x) + (c.Y - y) * (c.Y - y); })
                .FirstOrDefault();
            if (n == null) return null;
            MaterialState om = p.CurrentMaterial, m = n.Material;
            NodeState on = om == null ? null : om.CurrentNode;
            if (on != null && on != n) on.Raise(Changeable.Reset);
            if (om != null && om != m) { om.Current = -1; om.Raise(Changeable.Reset); }
            p.Current = p.Materials.IndexOf(m);
            m.Current = m.Nodes.IndexOf(n);
            if (om != m) p.Raise(Changeable.NodeSelection);
            m.Raise(Changeable.NodeSelection);
            Cb.Void(RefreshCb);
            Changed();
            return n;
        }

        void AskColour(NodeState n)
        {
            if (ColorCb == IntPtr.Zero) return;
            float r = n.R, g = n.G, b = n.B, a = n.A;
            if (((delegate* unmanaged[Cdecl]<float*, float*, float*, float*, byte>)ColorCb)(&r, &g, &b, &a) == 0)
                return;
            n.R = r; n.G = g; n.B = b;
            n.Changed();
            Cb.Void(RefreshCb);
        }
    }

    /// <summary>
    /// The 3D view: the maximum-intensity projection of the volume along its slices, coloured by
    /// the active preset. A drag changes the active preset's window; with the measurement tool a
    /// drag measures a line between the two projected voxels (the first maximum seen from the
    /// front), in mm. Clipping planes and the lens only draw their frame.
    /// </summary>
    public unsafe class Single3DState : SliceState
    {
        public PresetsState Presets;
        public bool Clip, Lens;
        public float Quality = 1;
        public IntPtr ClipCb, LensCb;
        int[] m_Depth;

        public override float[] Image(int nIndex, out int w, out int h, out double sx, out double sy)
        {
            VolumeState v = Volume;
            w = v.Width; h = v.Height; sx = v.SpacingX; sy = v.SpacingY;
            float[] img = new float[w * h];
            m_Depth = new int[w * h];
            for (int i = 0; i < img.Length; i++)
            {
                img[i] = float.MinValue;
                for (int z = 0; z < v.Depth; z++)
                {
                    float hu = (float)(v.Stored[z * w * h + i] * v.Slope + v.Intercept);
                    if (hu > img[i]) { img[i] = hu; m_Depth[i] = z; }
                }
            }
            return img;
        }

        public override int Colour(int nIndex, int x, int y, float hu)
        {
            PresetState p = Presets.ActivePreset;
            return p == null ? base.Colour(nIndex, x, y, hu) : p.Colour(hu);
        }

        public override void Render(ViewState v, Graphics g)
        {
            base.Render(v, g);
            if (Clip) g.DrawRectangle(Pens.Cyan, v.Width / 8, v.Height / 8, v.Width * 3 / 4, v.Height * 3 / 4);
            if (Lens) g.DrawEllipse(Pens.Orange, v.Width / 3, v.Height / 3, v.Width / 3, v.Height / 3);
        }

        public override void Mouse(ViewState v, int kind, int x, int y, int arg, int modifiers)
        {
            if (kind == 3) return;                      // a projection has no slice to step
            if (kind == 1 && Dragging && !Measuring && Presets.ActivePreset != null)
            {
                PresetState p = Presets.ActivePreset;
                Presets.SetWindow(p.WW + (x - LastX) * 2, p.WC + (y - LastY) * 2);
                LastX = x; LastY = y;
                return;
            }
            base.Mouse(v, kind, x, y, arg, modifiers);
        }

        protected override void Measure(ViewState v, int x, int y)
        {
            if (AnnotationType != 6)
            {
                base.Measure(v, x, y);
                return;
            }
            int w, h; double sx, sy;
            Image(v.Index, out w, out h, out sx, out sy);
            RectangleF r = Fit(v, w, h, sx, sy);
            PointF a = ToImage(r, w, h, new Point(DownX, DownY)), b = ToImage(r, w, h, new Point(x, y));
            double sz = Volume.SpacingZ;
            if (LinearUnit == 2) sx = sy = sz = 1;
            double dx = (b.X - a.X) * sx, dy = (b.Y - a.Y) * sy, dz = (DepthAt(b, w, h) - DepthAt(a, w, h)) * sz;
            KeepLine(v, a, b, (float)Math.Sqrt(dx * dx + dy * dy + dz * dz));
        }

        int DepthAt(PointF p, int w, int h)
        {
            int px = Math.Max(0, Math.Min(w - 1, (int)Math.Floor(p.X))), py = Math.Max(0, Math.Min(h - 1, (int)Math.Floor(p.Y)));
            return m_Depth[py * w + px];
        }

        public void SetClip(bool b) { if (b == Clip) return; Clip = b; RenderAll(); Cb.Byte(ClipCb, b); }
        public void SetLens(bool b) { if (b == Lens) return; Lens = b; RenderAll(); Cb.Byte(LensCb, b); }
    }

    public static unsafe partial class Module1
    {
        static PresetsState PS(void* p) { return Native.Get<PresetsState>(p); }
        static Single3DState S3(void* p) { return Native.Get<Single3DState>(p); }
        static PresetState P(Preset* p) { return Changeable.Of<PresetState>(p); }
        static MaterialState M(Material* p) { return Changeable.Of<MaterialState>(p); }
        static NodeState N(MaterialNode* p) { return Changeable.Of<NodeState>(p); }

        static sbyte* Str(ref IntPtr buffer, string s)
        {
            if (buffer != IntPtr.Zero) Marshal.FreeHGlobal(buffer);
            buffer = (IntPtr)Native.AnsiString(s);
            return (sbyte*)buffer;
        }

        static void SetHandler(void* p, IntPtr fn)
        {
            ObjectRef r = Native.Get<ObjectRef>(p);
            r.Callback = fn;
            if (fn == IntPtr.Zero) r.Target.Refs.Remove(r);
            else if (!r.Target.Refs.Contains(r)) r.Target.Refs.Add(r);
        }

        static void Destroy(void* p)
        {
            SetHandler(p, IntPtr.Zero);
            Native.Unbind(p);
        }

        /// <summary>Frees a handle's memory (after its Destroy call).</summary>
        public static void delete(void* p) { Marshal.FreeHGlobal((IntPtr)p); }

        // preset controller
        public static void SetPresetsChangedCallback(PresetViewController* p, IntPtr fn) { PS(p).PresetsCb = fn; }
        public static void SetPresetChangedCallback(PresetViewController* p, IntPtr fn) { PS(p).PresetCb = fn; }
        public static void SetRefreshHistogramCallback(PresetViewController* p, IntPtr fn) { PS(p).RefreshCb = fn; }
        public static void SetColorDialogCallback(PresetViewController* p, IntPtr fn) { PS(p).ColorCb = fn; }
        public static void LoadPresets(PresetViewController* p) { PS(p).Load(); }
        public static uint GetPresetCount(PresetViewController* p) { return (uint)PS(p).Presets.Count; }
        public static bool SetActivePreset(PresetViewController* p, uint n) { return PS(p).SetActive((int)n); }
        public static int GetActivePreset(PresetViewController* p) { return PS(p).Active; }
        public static sbyte* GetPresetName(PresetViewController* p, uint n) { return n < PS(p).Presets.Count ? Str(ref PS(p).NameBuffer, PS(p).Presets[(int)n].Name) : null; }
        public static void SetPresetDirectory(PresetViewController* p, sbyte* s) { PS(p).Directory = new string(s); }
        public static sbyte* GetPresetDirectory(PresetViewController* p) { return Str(ref PS(p).DirectoryBuffer, PS(p).Directory); }
        public static bool SaveCurrentPresetToFile(PresetViewController* p, sbyte* s) { return PS(p).SaveActive(new string(s)); }
        public static bool LoadPresetFile(PresetViewController* p, sbyte* s) { return PS(p).Import(new string(s)); }

        /// <summary>A new handle on preset n, null past the end.</summary>
        public static Preset* GetPreset(PresetViewController* p, int n) { return n >= 0 && n < PS(p).Presets.Count ? PS(p).Presets[n].NewHandle<Preset>() : null; }

        // 3D controller
        public static void SetClipStateCallback(Single3DViewController* p, IntPtr fn) { S3(p).ClipCb = fn; }
        public static void SetLensStateCallback(Single3DViewController* p, IntPtr fn) { S3(p).LensCb = fn; }
        public static void EnableClippingPlanes(Single3DViewController* p, bool b) { S3(p).SetClip(b); }
        public static void EnableLens(Single3DViewController* p, bool b) { S3(p).SetLens(b); }
        public static void SetInteractiveQuality(Single3DViewController* p, float f) { S3(p).Quality = f; }

        // preset
        public static void SetPresetChangedEventHandler(Preset* p, IntPtr fn) { SetHandler(p, fn); }
        public static void DestroyPreset(Preset* p) { Destroy(p); }
        public static int GetPresetType(Preset* p) { return P(p).Type; }
        public static sbyte* GetPresetName(Preset* p) { return Str(ref P(p).NameBuffer, P(p).Name); }
        public static void SetPresetName(Preset* p, sbyte* s)
        {
            P(p).Name = new string(s);
            if (P(p).Owner != null) Cb.UInt(P(p).Owner.PresetsCb, 0);
        }
        public static sbyte* GetPresetFilePath(Preset* p) { return Str(ref P(p).FilePathBuffer, P(p).FilePath); }
        public static int GetMaterialCount(Preset* p) { return P(p).Materials.Count; }
        public static bool GetEdgeEnhancement(Preset* p) { return P(p).EdgeEnhancement; }
        public static void SetEdgeEnhancement(Preset* p, bool b) { P(p).EdgeEnhancement = b; P(p).Changed(); }
        public static int GetCurrentMaterialIndex(Preset* p) { return P(p).Current; }
        public static bool SetLightingVector(Preset* p, float x, float y, float z) { P(p).Light = new[] { x, y, z }; P(p).Changed(); return true; }
        public static bool SetLightingCoefficients(Preset* p, float ambient, float diffuse, float specular, float exponent)
        {
            P(p).Coefficients = new[] { ambient, diffuse, specular, exponent };
            P(p).Changed();
            return true;
        }

        /// <summary>A new handle on material n, null past the end.</summary>
        public static Material* GetMaterial(Preset* p, int n) { return n >= 0 && n < P(p).Materials.Count ? P(p).Materials[n].NewHandle<Material>() : null; }

        // material
        public static void SetMaterialChangedEventHandler(Material* p, IntPtr fn) { SetHandler(p, fn); }
        public static void ClearMaterialChangedEventHandler(Material* p) { SetHandler(p, IntPtr.Zero); }
        public static void DestroyMaterial(Material* p) { Destroy(p); }
        public static sbyte* GetMaterialName(Material* p) { return Str(ref M(p).NameBuffer, M(p).Name); }
        public static void SetMaterialName(Material* p, sbyte* s) { M(p).Name = new string(s); M(p).Changed(true); }
        public static bool GetVisible(Material* p) { return M(p).Visible; }
        public static void SetVisible(Material* p, bool b) { M(p).Visible = b; M(p).Changed(true); }
        public static int GetNodeCount(Material* p) { return M(p).Nodes.Count; }
        public static MaterialNode* GetMaterialNode(Material* p, int n) { return n >= 0 && n < M(p).Nodes.Count ? M(p).Nodes[n].NewHandle<MaterialNode>() : null; }
        public static MaterialNode* GetCurrentNode(Material* p) { return M(p).CurrentNode == null ? null : M(p).CurrentNode.NewHandle<MaterialNode>(); }

        // node
        public static void SetNodeChangedEventHandler(MaterialNode* p, IntPtr fn) { SetHandler(p, fn); }
        public static void ClearNodeChangedEventHandler(MaterialNode* p) { SetHandler(p, IntPtr.Zero); }
        public static void DestroyMaterialNode(MaterialNode* p) { Destroy(p); }
        public static float Position(MaterialNode* p) { return N(p).Position; }
        public static void SetPosition(MaterialNode* p, float f) { N(p).Position = f; N(p).Changed(); }
        public static void SetColor(MaterialNode* p, float r, float g, float b, float a) { NodeState n = N(p); n.R = r; n.G = g; n.B = b; n.A = a; n.Changed(); }
        public static void GetColor(MaterialNode* p, float* r, float* g, float* b, float* a) { NodeState n = N(p); *r = n.R; *g = n.G; *b = n.B; *a = n.A; }
        public static NodeInterpolator InterpolatorType(MaterialNode* p) { return N(p).Interpolator; }
        public static void SetInterpolatorType(MaterialNode* p, NodeInterpolator t) { N(p).Interpolator = t; N(p).Changed(); }
        public static double InterpolatorStrength(MaterialNode* p) { return N(p).Strength; }
        public static void SetInterpolatorStrength(MaterialNode* p, double f) { N(p).Strength = f; N(p).Changed(); }
    }
}
