// Stand-in for the native QuataTia engine: image series and the DICOM folder loader.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace QuataTia
{
    /// <summary>Pixel data and geometry of a 2D image or a 3D volume.</summary>
    public unsafe class VolumeState
    {
        public int Width, Height, Depth = 1, PixelType = 2;
        public float[] Stored;              // stored values, slice after slice
        public double Slope = 1, Intercept, WindowCenter = 40, WindowWidth = 400, Min, Max;
        public double SpacingX = 1, SpacingY = 1, SpacingZ = 1;
        public double[] Position = new double[3], Orientation = { 1, 0, 0, 0, 1, 0 };
        public List<KeyValuePair<string, string>> Metadata = new List<KeyValuePair<string, string>>();
        public Dictionary<int, List<KeyValuePair<string, string>>> SliceMetadata = new Dictionary<int, List<KeyValuePair<string, string>>>();
        public IntPtr Pixels, Native;

        public VolumeState(int w, int h, int d, float[] stored)
        {
            Width = w; Height = h; Depth = d; Stored = stored;
            ComputeMinMax();
        }

        public void ComputeMinMax()
        {
            Min = Stored.Length == 0 ? 0 : Stored.Min() * Slope + Intercept;
            Max = Stored.Length == 0 ? 0 : Stored.Max() * Slope + Intercept;
        }

        public float HU(int x, int y, int z)
        {
            return (float)(Stored[(z * Height + y) * Width + x] * Slope + Intercept);
        }

        public int BytesPerPixel { get { return PixelType <= 1 ? 1 : PixelType <= 3 ? 2 : 4; } }

        /// <summary>The stored values in the series' own pixel type, kept in unmanaged memory.</summary>
        public byte* GetPixels(int nFirst, int nCount)
        {
            if (Pixels == IntPtr.Zero)
            {
                Pixels = Marshal.AllocHGlobal(Stored.Length * BytesPerPixel);
                for (int i = 0; i < Stored.Length; i++)
                {
                    switch (PixelType)
                    {
                        case 0: ((sbyte*)Pixels)[i] = (sbyte)Stored[i]; break;
                        case 1: ((byte*)Pixels)[i] = (byte)Stored[i]; break;
                        case 2: ((short*)Pixels)[i] = (short)Stored[i]; break;
                        case 3: ((ushort*)Pixels)[i] = (ushort)Stored[i]; break;
                        default: ((float*)Pixels)[i] = Stored[i]; break;
                    }
                }
            }
            return (byte*)Pixels + (long)nFirst * Width * Height * BytesPerPixel;
        }
    }

    public unsafe struct ImageSeries3D
    {
        public IntPtr h;
        static VolumeState S(ImageSeries3D* p) { return Native.Get<VolumeState>(p); }
        public static ImageSeries3D* Of(VolumeState v) { return Native.Of<ImageSeries3D>(ref v.Native, v); }
        public static VolumeState State(ImageSeries3D* p) { return S(p); }
        public static int GetPixelType(ImageSeries3D* p) { return S(p).PixelType; }
        public static uint GetWidth(ImageSeries3D* p) { return (uint)S(p).Width; }
        public static uint GetHeight(ImageSeries3D* p) { return (uint)S(p).Height; }
        public static uint GetNumSlices(ImageSeries3D* p) { return (uint)S(p).Depth; }
        public static void SetMinMaxIntensity(ImageSeries3D* p, double min, double max) { S(p).Min = min; S(p).Max = max; }
        public static double GetMinIntensity(ImageSeries3D* p) { return S(p).Min; }
        public static double GetMaxIntensity(ImageSeries3D* p) { return S(p).Max; }
        public static double GetDefaultWindowWidth(ImageSeries3D* p) { return S(p).WindowWidth; }
        public static void SetDefaultWindowWidth(ImageSeries3D* p, double v) { S(p).WindowWidth = v; }
        public static double GetDefaultWindowCenter(ImageSeries3D* p) { return S(p).WindowCenter; }
        public static void SetDefaultWindowCenter(ImageSeries3D* p, double v) { S(p).WindowCenter = v; }
        public static double GetRescaleSlope(ImageSeries3D* p) { return S(p).Slope; }
        public static void SetRescaleSlope(ImageSeries3D* p, double v) { S(p).Slope = v; S(p).ComputeMinMax(); }
        public static double GetRescaleIntercept(ImageSeries3D* p) { return S(p).Intercept; }
        public static void SetRescaleIntercept(ImageSeries3D* p, double v) { S(p).Intercept = v; S(p).ComputeMinMax(); }
        public static void SetImagePositionPatient(ImageSeries3D* p, double x, double y, double z) { S(p).Position = new[] { x, y, z }; }
        public static void SetImageOrientationPatient(ImageSeries3D* p, double rx, double ry, double rz, double cx, double cy, double cz) { S(p).Orientation = new[] { rx, ry, rz, cx, cy, cz }; }
        public static double GetWidthSpacingInMM(ImageSeries3D* p) { return S(p).SpacingX; }
        public static double GetHeightSpacingInMM(ImageSeries3D* p) { return S(p).SpacingY; }
        public static double GetSliceSpacingInMM(ImageSeries3D* p) { return S(p).SpacingZ; }
        public static void SetSpacing(ImageSeries3D* p, double x, double y, double z) { S(p).SpacingX = x; S(p).SpacingY = y; S(p).SpacingZ = z; }
        public static int GetNumVolumeMetaDataItems(ImageSeries3D* p) { return S(p).Metadata.Count; }
        public static int GetNumSliceMetaDataItems(ImageSeries3D* p, int nSlice)
        {
            List<KeyValuePair<string, string>> l;
            return S(p).SliceMetadata.TryGetValue(nSlice, out l) ? l.Count : 0;
        }
        public static void AddVolumeMetadataItem(ImageSeries3D* p, sbyte* key, sbyte* value) { S(p).Metadata.Add(new KeyValuePair<string, string>(new string(key), new string(value))); }
        public static void AddSliceMetadataItem(ImageSeries3D* p, int nSlice, sbyte* key, sbyte* value)
        {
            List<KeyValuePair<string, string>> l;
            if (!S(p).SliceMetadata.TryGetValue(nSlice, out l))
                S(p).SliceMetadata[nSlice] = l = new List<KeyValuePair<string, string>>();
            l.Add(new KeyValuePair<string, string>(new string(key), new string(value)));
        }
        /// <summary>Key and value of volume metadata item nIdx; false past the end.</summary>
        public static bool GetVolumeMetadataItem(ImageSeries3D* p, int nIdx, NativeString* key, NativeString* value)
        {
            if (nIdx < 0 || nIdx >= S(p).Metadata.Count)
                return false;
            Assign(key, S(p).Metadata[nIdx].Key);
            Assign(value, S(p).Metadata[nIdx].Value);
            return true;
        }
        internal static void Assign(NativeString* s, string v)
        {
            sbyte* a = Native.AnsiString(v);
            NativeString.Assign(s, a);
            Marshal.FreeHGlobal((IntPtr)a);
        }
        public static void Destroy(ImageSeries3D* p)
        {
            VolumeState v = S(p);
            if (v != null && v.Pixels != IntPtr.Zero) { Marshal.FreeHGlobal(v.Pixels); v.Pixels = IntPtr.Zero; }
        }
    }

    public unsafe struct ImageSeries2D
    {
        public IntPtr h;
        static VolumeState S(ImageSeries2D* p) { return Native.Get<VolumeState>(p); }
        public static ImageSeries2D* Of(VolumeState v) { return Native.New<ImageSeries2D>(v); }
        public static VolumeState State(ImageSeries2D* p) { return S(p); }
        public static int GetPixelType(ImageSeries2D* p) { return S(p).PixelType; }
        public static uint GetWidth(ImageSeries2D* p) { return (uint)S(p).Width; }
        public static uint GetHeight(ImageSeries2D* p) { return (uint)S(p).Height; }
        public static void SetMinMaxIntensity(ImageSeries2D* p, double min, double max) { S(p).Min = min; S(p).Max = max; }
        public static double GetMinIntensity(ImageSeries2D* p) { return S(p).Min; }
        public static double GetMaxIntensity(ImageSeries2D* p) { return S(p).Max; }
        public static double GetDefaultWindowWidth(ImageSeries2D* p) { return S(p).WindowWidth; }
        public static void SetDefaultWindowWidth(ImageSeries2D* p, double v) { S(p).WindowWidth = v; }
        public static double GetDefaultWindowCenter(ImageSeries2D* p) { return S(p).WindowCenter; }
        public static void SetDefaultWindowCenter(ImageSeries2D* p, double v) { S(p).WindowCenter = v; }
        public static double GetRescaleSlope(ImageSeries2D* p) { return S(p).Slope; }
        public static void SetRescaleSlope(ImageSeries2D* p, double v) { S(p).Slope = v; S(p).ComputeMinMax(); }
        public static double GetRescaleIntercept(ImageSeries2D* p) { return S(p).Intercept; }
        public static void SetRescaleIntercept(ImageSeries2D* p, double v) { S(p).Intercept = v; S(p).ComputeMinMax(); }
        public static void SetImagePositionPatient(ImageSeries2D* p, double x, double y, double z) { S(p).Position = new[] { x, y, z }; }
        public static void SetImageOrientationPatient(ImageSeries2D* p, double rx, double ry, double rz, double cx, double cy, double cz) { S(p).Orientation = new[] { rx, ry, rz, cx, cy, cz }; }
        public static double GetWidthSpacingInMM(ImageSeries2D* p) { return S(p).SpacingX; }
        public static double GetHeightSpacingInMM(ImageSeries2D* p) { return S(p).SpacingY; }
        public static void SetSpacing(ImageSeries2D* p, double x, double y) { S(p).SpacingX = x; S(p).SpacingY = y; }
        public static int GetNumImageMetaDataItems(ImageSeries2D* p) { return S(p).Metadata.Count; }
        public static void AddImageMetadataItem(ImageSeries2D* p, sbyte* key, sbyte* value) { S(p).Metadata.Add(new KeyValuePair<string, string>(new string(key), new string(value))); }
        public static void* GetPixels(ImageSeries2D* p) { return S(p).GetPixels(0, 1); }
        public static int GetNumBytes(ImageSeries2D* p) { return S(p).Stored.Length * S(p).BytesPerPixel; }
        public static void Destroy(ImageSeries2D* p)
        {
            VolumeState v = S(p);
            if (v != null && v.Pixels != IntPtr.Zero) { Marshal.FreeHGlobal(v.Pixels); v.Pixels = IntPtr.Zero; }
            Native.Unbind(p);
            Marshal.FreeHGlobal((IntPtr)p);
        }
    }

    /// <summary>Reads a folder of uncompressed little-endian DICOM files into a volume.</summary>
    public unsafe struct ImageLoader
    {
        public IntPtr h;

        class State
        {
            public VolumeState Volume;
            public int Count;
        }

        static readonly Dictionary<uint, string> s_Tags = new Dictionary<uint, string>
        {
            { 0x00100010, "PatientName" }, { 0x00100020, "PatientID" }, { 0x00100030, "PatientBirthDate" },
            { 0x00100040, "PatientSex" }, { 0x00080020, "StudyDate" }, { 0x00080030, "StudyTime" },
            { 0x00081030, "StudyDescription" }, { 0x0008103E, "SeriesDescription" }, { 0x00080060, "Modality" },
            { 0x00080080, "InstitutionName" }, { 0x00080070, "Manufacturer" }, { 0x0020000D, "StudyInstanceUID" },
            { 0x0020000E, "SeriesInstanceUID" }, { 0x00180050, "SliceThickness" },
        };

        State S() { fixed (ImageLoader* p = &this) return Native.Get<State>(p); }

        public ImageLoader* Construct()
        {
            fixed (ImageLoader* p = &this)
            {
                Native.Bind(p, new State());
                return p;
            }
        }

        public void Destroy()
        {
            fixed (ImageLoader* p = &this) Native.Unbind(p);
        }

        /// <summary>
        /// Loads every DICOM file in the folder; the progress function (float -> bool) is called
        /// after each file and stops the load, returning null, when it answers false.
        /// </summary>
        public ImageSeries3D* Load(sbyte* folder, IntPtr progress)
        {
            string dir = new string(folder);
            string[] files = Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).ToArray();
            var slices = new List<Slice>();
            for (int i = 0; i < files.Length; i++)
            {
                Slice s = Slice.Read(files[i]);
                if (s != null)
                    slices.Add(s);
                if (progress != IntPtr.Zero && ((delegate* unmanaged[Cdecl]<float, byte>)progress)((i + 1) / (float)files.Length) == 0)
                    return null;
            }
            if (slices.Count == 0)
                return null;
            slices = slices.OrderBy(s => s.Z).ToList();
            Slice f0 = slices[0];
            int n = f0.Cols * f0.Rows;
            float[] data = new float[n * slices.Count];
            for (int i = 0; i < slices.Count; i++)
                Array.Copy(slices[i].Values, 0, data, i * n, n);
            var v = new VolumeState(f0.Cols, f0.Rows, slices.Count, data)
            {
                PixelType = f0.Bits == 8 ? (f0.Signed ? 0 : 1) : (f0.Signed ? 2 : 3),
                Slope = f0.Slope, Intercept = f0.Intercept, WindowCenter = f0.WC, WindowWidth = f0.WW,
                SpacingX = f0.SpacingX, SpacingY = f0.SpacingY,
                SpacingZ = slices.Count > 1 ? Math.Abs(slices[1].Z - f0.Z) : (f0.Spacing > 0 ? f0.Spacing : f0.Thickness),
                Position = f0.Position,
            };
            if (v.SpacingZ <= 0) v.SpacingZ = f0.Spacing > 0 ? f0.Spacing : Math.Max(f0.Thickness, 1);
            v.ComputeMinMax();
            foreach (var kv in f0.Strings)
                v.Metadata.Add(new KeyValuePair<string, string>(kv.Key, kv.Value));
            for (int i = 0; i < slices.Count; i++)
                v.SliceMetadata[i] = new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("InstanceNumber", slices[i].Instance) };
            S().Volume = v;
            S().Count = slices.Count;
            return ImageSeries3D.Of(v);
        }

        public int GetWidth() { return S().Volume == null ? 0 : S().Volume.Width; }
        public int GetHeight() { return S().Volume == null ? 0 : S().Volume.Height; }
        public int GetCount() { return S().Count; }
        public int GetImageSize() { return GetWidth() * GetHeight() * (S().Volume == null ? 0 : S().Volume.BytesPerPixel); }
        public int GetPixelType() { return S().Volume == null ? 14 : S().Volume.PixelType; }
        public void* GetImageData(int nIdx) { return S().Volume == null ? null : S().Volume.GetPixels(nIdx, 1); }
        public double GetRescaleSlope() { return S().Volume == null ? 1 : S().Volume.Slope; }
        public double GetRescaleIntercept() { return S().Volume == null ? 0 : S().Volume.Intercept; }
        public double GetWindowCenter() { return S().Volume == null ? 0 : S().Volume.WindowCenter; }
        public double GetWindowWidth() { return S().Volume == null ? 0 : S().Volume.WindowWidth; }
        public bool IsContiguous() { return true; }
        public int GetMetadataCount() { return S().Volume == null ? 0 : S().Volume.Metadata.Count; }
        public int GetImageMetadataCount(int nImage)
        {
            List<KeyValuePair<string, string>> l;
            return S().Volume != null && S().Volume.SliceMetadata.TryGetValue(nImage, out l) ? l.Count : 0;
        }

        /// <summary>One parsed DICOM file.</summary>
        class Slice
        {
            public int Rows, Cols, Bits = 16;
            public bool Signed;
            public double Slope = 1, Intercept, WC = 40, WW = 400, SpacingX = 1, SpacingY = 1, Thickness, Spacing, Z;
            public double[] Position = new double[3];
            public string Instance = "";
            public float[] Values;
            public Dictionary<string, string> Strings = new Dictionary<string, string>();

            public static Slice Read(string path)
            {
                byte[] b = File.ReadAllBytes(path);
                if (b.Length < 132 || Encoding.ASCII.GetString(b, 128, 4) != "DICM")
                    return null;
                var s = new Slice();
                int pos = 132;
                bool explicitVR = true;
                byte[] pixels = null;
                while (pos + 8 <= b.Length)
                {
                    ushort group = BitConverter.ToUInt16(b, pos), elem = BitConverter.ToUInt16(b, pos + 2);
                    bool expl = group == 2 || explicitVR;
                    uint len;
                    if (expl)
                    {
                        string vr = Encoding.ASCII.GetString(b, pos + 4, 2);
                        if (vr == "OB" || vr == "OW" || vr == "OF" || vr == "SQ" || vr == "UT" || vr == "UN")
                        {
                            len = BitConverter.ToUInt32(b, pos + 8);
                            pos += 12;
                        }
                        else
                        {
                            len = BitConverter.ToUInt16(b, pos + 6);
                            pos += 8;
                        }
                    }
                    else
                    {
                        len = BitConverter.ToUInt32(b, pos + 4);
                        pos += 8;
                    }
                    if (len == 0xFFFFFFFF || pos + len > b.Length)
                        return null;    // undefined lengths (sequences, encapsulation) are not read
                    uint tag = ((uint)group << 16) | elem;
                    string str = Encoding.ASCII.GetString(b, pos, (int)len).TrimEnd('\0', ' ');
                    switch (tag)
                    {
                        case 0x00020010: explicitVR = str != "1.2.840.10008.1.2"; break;
                        case 0x00280010: s.Rows = BitConverter.ToUInt16(b, pos); break;
                        case 0x00280011: s.Cols = BitConverter.ToUInt16(b, pos); break;
                        case 0x00280100: s.Bits = BitConverter.ToUInt16(b, pos); break;
                        case 0x00280103: s.Signed = BitConverter.ToUInt16(b, pos) == 1; break;
                        case 0x00281053: s.Slope = Num(str, 0, 1); break;
                        case 0x00281052: s.Intercept = Num(str, 0, 0); break;
                        case 0x00281050: s.WC = Num(str, 0, 40); break;
                        case 0x00281051: s.WW = Num(str, 0, 400); break;
                        case 0x00280030: s.SpacingY = Num(str, 0, 1); s.SpacingX = Num(str, 1, s.SpacingY); break;
                        case 0x00180050: s.Thickness = Num(str, 0, 0); break;
                        case 0x00180088: s.Spacing = Num(str, 0, 0); break;
                        case 0x00200032: s.Position = new[] { Num(str, 0, 0), Num(str, 1, 0), Num(str, 2, 0) }; s.Z = s.Position[2]; break;
                        case 0x00200013: s.Instance = str; break;
                        case 0x7FE00010: pixels = new byte[len]; Array.Copy(b, pos, pixels, 0, len); break;
                    }
                    string name;
                    if (s_Tags.TryGetValue(tag, out name))
                        s.Strings[name] = str;
                    pos += (int)len;
                }
                if (pixels == null || s.Rows == 0 || s.Cols == 0)
                    return null;
                int n = s.Rows * s.Cols;
                s.Values = new float[n];
                for (int i = 0; i < n; i++)
                {
                    if (s.Bits == 8)
                        s.Values[i] = s.Signed ? (sbyte)pixels[i] : pixels[i];
                    else
                        s.Values[i] = s.Signed ? BitConverter.ToInt16(pixels, 2 * i) : BitConverter.ToUInt16(pixels, 2 * i);
                }
                return s;
            }

            static double Num(string s, int idx, double def)
            {
                string[] parts = s.Split('\\');
                double d;
                return idx < parts.Length && double.TryParse(parts[idx].Trim(), System.Globalization.NumberStyles.Float,
                    System.Globalization.CultureInfo.InvariantCulture, out d) ? d : def;
            }
        }
    }
}
