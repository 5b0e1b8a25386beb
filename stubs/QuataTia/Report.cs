// Stand-in for the native QuataTia engine: the calcium-scoring report and its captures.
// An auto capture is kept for each slice holding marked calcium, manual captures are taken of the
// shown slice, and the summary PDF (vessel table, risk category, info block, description, notes,
// summary image) is written with PdfSharpCore. Changes reach the wrapper through parameterless
// callbacks, after which it reads the event arguments.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using MigraDocCore.DocumentObjectModel.MigraDoc.DocumentObjectModel.Shapes;
using PdfSharpCore.Drawing;
using PdfSharpCore.Drawing.Layout;
using PdfSharpCore.Fonts;
using PdfSharpCore.Pdf;
using PdfSharpCore.Utils;

namespace QuataTia
{
    /// <summary>
    /// Keeps the calcium report's state in a ReportState reached from the native handle, and the
    /// NativeMethods entry points resolve that handle and forward to it. Raise stores the event
    /// arguments before it calls each registered callback, so ReportGetEventArgs returns the latest
    /// change. Captures are drawn from the owner's volume as bottom-up, padded BGR rows. Native
    /// copies of captures, texts, info items, risk categories and the PDF are held in unmanaged
    /// memory, which the report frees on the next read or when the item is replaced, depending on
    /// the item. When no description has been set, it is built from the summed Agatston score and
    /// the risk range that holds that total once rounded.
    /// </summary>
    public struct ReportManager
    {
        public IntPtr h;
        public enum ImageCaptureType { eAutoCapture = 1, eManualCapture = 2 }
        public struct EventArgs { public int eType; public int nIndex; }
    }

    public unsafe struct ReportImageCapture
    {
        public int nWidth, nHeight;
        public byte* buffer;
        public NativeString m_Description;
        public int sliceIndex, captureIndex;
    }
}

namespace QuataTia
{
    /// <summary>Native info-block item and risk category records.</summary>
    public struct ReportInfoItem { public NativeString label, tag; }
    public struct ReportRiskCategory { public int nMin, nMax; public NativeString description; }

    /// <summary>One capture: the slice it shows and its picture, 24-bit BGR rows bottom-up, each
    /// padded to 4 bytes.</summary>
    public class CaptureState
    {
        public int Slice, Width, Height;
        public string Name;
        public byte[] Pixels;
        public IntPtr Record;
    }

    /// <summary>The report of a calcium-scoring controller.</summary>
    public unsafe class ReportState
    {
        // Event types: 0 new report, 1 summary changed, 2 new auto capture, 3 auto capture update,
        // 4 new manual capture.
        public CalciumState Owner;
        public IntPtr Native, DescriptionBuffer, NoteBuffer, InfoItems, RiskItems, PdfBuffer;
        public List<IntPtr> Callbacks = new List<IntPtr>();
        public ReportManager.EventArgs Args;
        public List<CaptureState> Auto = new List<CaptureState>(), Manual = new List<CaptureState>();
        public CaptureState Summary;
        public string Description;                     // null: the default, which follows the scores
        public string Note = "";
        public List<string[]> Info = new List<string[]>();
        public List<Tuple<int, int, string>> Risks = new List<Tuple<int, int, string>>();

        static ReportState()
        {
            GlobalFontSettings.FontResolver = new DejaVuFonts();
            ImageSource.ImageSourceImpl = new ImageSharpImageSource<SixLabors.ImageSharp.PixelFormats.Rgba32>();
        }

        public ReportState(CalciumState owner)
        {
            Owner = owner;
            ResetInfo();
            ResetRisks();
        }

        public void Raise(int type, int index)
        {
            Args = new ReportManager.EventArgs { eType = type, nIndex = index };
            foreach (IntPtr f in Callbacks.ToArray())
                Cb.Void(f);
        }

        /// <summary>A new volume: no captures, default texts.</summary>
        public void Clear()
        {
            Auto.Clear();
            Manual.Clear();
            Summary = null;
            Description = null;
            Note = "";
            Raise(0, 0);
        }

        /// <summary>Brings the auto capture of slice z in line with its marked calcium.</summary>
        public void Update(int z)
        {
            int i = Auto.FindIndex(c => c.Slice == z);
            if (!Owner.SliceHasCalcium(z))
            {
                // The slice lost its calcium: its capture goes and the indices after it move up.
                if (i >= 0)
                {
                    Auto.RemoveAt(i);
                    Raise(0, 0);
                }
                return;
            }
            if (i < 0)
            {
                Auto.Add(Capture(new CaptureState { Slice = z, Name = "Slice " + (z + 1) }, true));
                Raise(2, Auto.Count - 1);
            }
            else
            {
                Capture(Auto[i], true);
                Raise(3, i);
            }
        }

        public void UpdateAll()
        {
            for (int i = 0; i < Auto.Count; i++)
            {
                Capture(Auto[i], true);
                Raise(3, i);
            }
        }

        public void CheckForChanges()
        {
            for (int z = 0; Owner.Volume != null && z < Owner.Volume.Depth; z++)
                if (Owner.SliceHasCalcium(z) != Auto.Exists(c => c.Slice == z))
                    Update(z);
        }

        public void CaptureCurrentSlice()
        {
            if (Owner.Volume == null)
                return;
            Manual.Add(Capture(new CaptureState { Slice = Owner.Slice, Name = "Capture " + (Manual.Count + 1) + " (slice " + (Owner.Slice + 1) + ")" }, Owner.Highlight));
            Raise(4, Manual.Count - 1);
        }

        /// <summary>Draws the capture's slice at a whole multiple of the image size (at least 256
        /// pixels across where the image is smaller), marked calcium coloured when marks is set.</summary>
        CaptureState Capture(CaptureState c, bool marks)
        {
            VolumeState v = Owner.Volume;
            int k = Math.Max(1, 256 / Math.Max(v.Width, v.Height));
            c.Width = v.Width * k;
            c.Height = v.Height * k;
            int stride = (c.Width * 3 + 3) & ~3;
            c.Pixels = new byte[stride * c.Height];
            for (int y = 0; y < c.Height; y++)
                for (int x = 0; x < c.Width; x++)
                {
                    int argb = Owner.Pixel(c.Slice, x / k, y / k, v.HU(x / k, y / k, c.Slice), marks);
                    int o = (c.Height - 1 - y) * stride + x * 3;
                    c.Pixels[o] = (byte)argb;
                    c.Pixels[o + 1] = (byte)(argb >> 8);
                    c.Pixels[o + 2] = (byte)(argb >> 16);
                }
            return c;
        }

        /// <summary>A native record of capture n, valid until the next read of that capture.</summary>
        public static ReportImageCapture* Record(List<CaptureState> list, int n)
        {
            if (n < 0 || n >= list.Count)
                return null;
            CaptureState c = list[n];
            var r = (ReportImageCapture*)c.Record;
            if (r != null)
            {
                Marshal.FreeHGlobal((IntPtr)r->buffer);
                Marshal.FreeHGlobal((IntPtr)r->m_Description.p);
            }
            else
                c.Record = (IntPtr)(r = (ReportImageCapture*)Marshal.AllocHGlobal(sizeof(ReportImageCapture)));
            *r = new ReportImageCapture { nWidth = c.Width, nHeight = c.Height, sliceIndex = c.Slice, captureIndex = n };
            r->buffer = (byte*)Marshal.AllocHGlobal(c.Pixels.Length);
            Marshal.Copy(c.Pixels, 0, (IntPtr)r->buffer, c.Pixels.Length);
            ImageSeries3D.Assign(&r->m_Description, c.Name);
            return r;
        }

        public double Total { get { return Owner.Vessels.Sum(s => s.Agatston); } }

        /// <summary>The risk category whose range holds the total rounded to a whole score.</summary>
        public string Risk
        {
            get
            {
                int t = (int)Math.Floor(Total + 0.5);
                Tuple<int, int, string> r = Risks.FirstOrDefault(c => c.Item1 <= t && t <= c.Item2);
                return r == null ? "" : r.Item3;
            }
        }

        public string DescriptionText
        {
            get { return Description ?? string.Format(CultureInfo.InvariantCulture, "Total Agatston score {0:0.#}. Risk category: {1}.", Total, Risk); }
        }

        public void ResetInfo()
        {
            Info = new List<string[]>
            {
                new[] { "Patient Name", "PatientName" }, new[] { "Patient ID", "PatientID" },
                new[] { "Birth Date", "PatientBirthDate" }, new[] { "Study Date", "StudyDate" },
                new[] { "Study", "StudyDescription" }, new[] { "Institution", "InstitutionName" },
            };
        }

        public void ResetRisks()
        {
            Risks = new List<Tuple<int, int, string>>
            {
                Tuple.Create(0, 0, "No identifiable plaque"), Tuple.Create(1, 10, "Minimal plaque"),
                Tuple.Create(11, 100, "Mild plaque"), Tuple.Create(101, 400, "Moderate plaque"),
                Tuple.Create(401, int.MaxValue, "Severe plaque"),
            };
        }

        public string MetadataValue(string tag)
        {
            VolumeState v = Owner.Volume;
            return v == null ? "" : v.Metadata.FirstOrDefault(kv => kv.Key == tag).Value ?? "";
        }

        /// <summary>The summary as a one-page PDF.</summary>
        public byte[] Pdf()
        {
            var doc = new PdfDocument();
            PdfPage page = doc.AddPage();
            page.Size = PdfSharpCore.PageSize.A4;
            var title = new XFont("DejaVu Sans", 16, XFontStyle.Bold);
            var font = new XFont("DejaVu Sans", 10);
            var bold = new XFont("DejaVu Sans", 10, XFontStyle.Bold);
            CultureInfo ci = CultureInfo.InvariantCulture;
            using (XGraphics g = XGraphics.FromPdfPage(page))
            {
                double x = 50, y = 60, w = page.Width.Point - 100;
                g.DrawString("Calcium Scoring Report", title, XBrushes.Black, x, y);
                y += 28;
                foreach (string[] item in Info)
                {
                    g.DrawString(item[0] + ": " + MetadataValue(item[1]), font, XBrushes.Black, x, y);
                    y += 14;
                }
                y += 14;
                Action<string, string, string, XFont> row = (a, b, c, f) =>
                {
                    g.DrawString(a, f, XBrushes.Black, x, y);
                    g.DrawString(b, f, XBrushes.Black, x + 150, y);
                    g.DrawString(c, f, XBrushes.Black, x + 250, y);
                    y += 14;
                };
                row("Vessel", "Agatston", "Volume (mm³)", bold);
                foreach (VesselState s in Owner.Vessels)
                    row(s.Name, s.Agatston.ToString("0.#", ci), s.Volume.ToString("0.#", ci), font);
                row("Total", Total.ToString("0.#", ci), Owner.Vessels.Sum(s => s.Volume).ToString("0.#", ci), bold);
                y += 10;
                g.DrawString("Risk category: " + Risk, bold, XBrushes.Black, x, y);
                y += 24;
                var tf = new XTextFormatter(g);
                var left = new TextFormatAlignment { Horizontal = XParagraphAlignment.Left, Vertical = PdfSharpCore.Drawing.Layout.enums.XVerticalAlignment.Top };
                foreach (string[] block in new[] { new[] { "Description", DescriptionText }, new[] { "Notes", Note } })
                {
                    g.DrawString(block[0], bold, XBrushes.Black, x, y);
                    tf.DrawString(block[1] ?? "", font, XBrushes.Black, new XRect(x, y + 6, w, 70), left);
                    y += 84;
                }
                if (Summary != null && (Auto.Contains(Summary) || Manual.Contains(Summary)))
                {
                    byte[] png = Png(Summary);
                    XImage img = XImage.FromStream(() => new MemoryStream(png));
                    double iw = Math.Min(w, 250), ih = iw * Summary.Height / Summary.Width;
                    g.DrawImage(img, x, y, iw, ih);
                }
            }
            using (var ms = new MemoryStream())
            {
                doc.Save(ms, false);
                return ms.ToArray();
            }
        }

        static byte[] Png(CaptureState c)
        {
            using (var bmp = new Bitmap(c.Width, c.Height, PixelFormat.Format24bppRgb))
            using (var ms = new MemoryStream())
            {
                BitmapData data = bmp.LockBits(new Rectangle(0, 0, c.Width, c.Height), ImageLockMode.WriteOnly, bmp.PixelFormat);
                int stride = (c.Width * 3 + 3) & ~3;
                for (int y = 0; y < c.Height; y++)
                    Marshal.Copy(c.Pixels, (c.Height - 1 - y) * stride, data.Scan0 + y * data.Stride, c.Width * 3);
                bmp.UnlockBits(data);
                bmp.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        public bool Save(string path)
        {
            byte[] pdf = Pdf();
            try
            {
                File.WriteAllBytes(path, pdf);
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
            {
                return false;
            }
        }

        public static ReportState Of(void* p) { return QuataTia.Native.Get<ReportState>(p); }
    }

    /// <summary>Gives PdfSharpCore the DejaVu Sans faces of fonts-dejavu-core.</summary>
    class DejaVuFonts : IFontResolver
    {
        const string Folder = "/usr/share/fonts/truetype/dejavu/";
        public string DefaultFontName { get { return "DejaVu Sans"; } }
        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic) { return new FontResolverInfo(isBold ? "DejaVuSans-Bold" : "DejaVuSans"); }
        public byte[] GetFont(string faceName) { return File.ReadAllBytes(Folder + faceName + ".ttf"); }
    }

    public static unsafe partial class NativeMethods
    {
        static ReportState RS(ReportManager* p) { return ReportState.Of(p); }

        /// <summary>Adds a parameterless callback; the arguments of the change are read after it
        /// with ReportGetEventArgs.</summary>
        public static void ReportAddCallback(ReportManager* p, IntPtr fn) { RS(p).Callbacks.Add(fn); }
        public static void ReportRemoveCallback(ReportManager* p, IntPtr fn) { RS(p).Callbacks.Remove(fn); }
        public static ReportManager.EventArgs* ReportGetEventArgs(ReportManager* p, ReportManager.EventArgs* args) { *args = RS(p).Args; return args; }

        public static int ReportGetAutoCaptureCount(ReportManager* p) { return RS(p).Auto.Count; }
        public static ReportImageCapture* ReportGetAutoCaptureByIndex(ReportManager* p, int n) { return ReportState.Record(RS(p).Auto, n); }
        public static int ReportGetManualCaptureCount(ReportManager* p) { return RS(p).Manual.Count; }
        public static ReportImageCapture* ReportGetManualCaptureByIndex(ReportManager* p, int n) { return ReportState.Record(RS(p).Manual, n); }
        public static sbyte* ReportCaptureGetImageName(NativeString* s) { return s->p; }
        public static void ReportCaptureCurrentSlice(ReportManager* p) { RS(p).CaptureCurrentSlice(); }
        public static void ReportCheckForChanges(ReportManager* p) { RS(p).CheckForChanges(); }

        static sbyte* Text(ref IntPtr buffer, string s)
        {
            if (buffer != IntPtr.Zero) Marshal.FreeHGlobal(buffer);
            buffer = (IntPtr)Native.AnsiString(s);
            return (sbyte*)buffer;
        }

        public static sbyte* ReportGetDescriptionText(ReportManager* p) { return Text(ref RS(p).DescriptionBuffer, RS(p).DescriptionText); }
        public static void ReportSetDescriptionText(ReportManager* p, sbyte* s) { RS(p).Description = s == null ? "" : new string(s); }
        public static void ReportResetDescriptionText(ReportManager* p) { RS(p).Description = null; }
        public static sbyte* ReportGetNoteText(ReportManager* p) { return Text(ref RS(p).NoteBuffer, RS(p).Note); }
        public static void ReportSetNoteText(ReportManager* p, sbyte* s) { RS(p).Note = s == null ? "" : new string(s); }

        public static bool ReportSetSummaryImage(ReportManager* p, ReportManager.ImageCaptureType t, int n)
        {
            List<CaptureState> list = t == ReportManager.ImageCaptureType.eAutoCapture ? RS(p).Auto : RS(p).Manual;
            if (n < 0 || n >= list.Count)
                return false;
            RS(p).Summary = list[n];
            RS(p).Raise(1, n);
            return true;
        }

        public static void ReportResetSummaryImage(ReportManager* p) { RS(p).Summary = null; RS(p).Raise(1, -1); }

        public static bool ReportSavePDF(ReportManager* p, sbyte* path) { return RS(p).Save(new string(path)); }

        /// <summary>The summary PDF in a buffer the report keeps until the next call.</summary>
        public static bool ReportGetPDF(ReportManager* p, byte** data, int* size)
        {
            ReportState r = RS(p);
            byte[] pdf = r.Pdf();
            if (r.PdfBuffer != IntPtr.Zero) Marshal.FreeHGlobal(r.PdfBuffer);
            r.PdfBuffer = Marshal.AllocHGlobal(pdf.Length);
            Marshal.Copy(pdf, 0, r.PdfBuffer, pdf.Length);
            *data = (byte*)r.PdfBuffer;
            *size = pdf.Length;
            return true;
        }

        // Info-block tags and risk categories: read as a native array the report keeps until the
        // next change, set from the caller's array.
        public static int ReportGetInfoBlockTagCount(ReportManager* p) { return RS(p).Info.Count; }
        public static ReportInfoItem* ReportGetInfoBlockTag(ReportManager* p, int n)
        {
            ReportState r = RS(p);
            if (r.InfoItems == IntPtr.Zero)
            {
                r.InfoItems = Marshal.AllocHGlobal(Math.Max(1, r.Info.Count) * sizeof(ReportInfoItem));
                for (int i = 0; i < r.Info.Count; i++)
                {
                    ReportInfoItem* item = (ReportInfoItem*)r.InfoItems + i;
                    *item = new ReportInfoItem();
                    ImageSeries3D.Assign(&item->label, r.Info[i][0]);
                    ImageSeries3D.Assign(&item->tag, r.Info[i][1]);
                }
            }
            return n >= 0 && n < r.Info.Count ? (ReportInfoItem*)r.InfoItems + n : null;
        }
        public static bool ReportSetInfoBlockTags(ReportManager* p, ReportInfoItem* items, int n)
        {
            var info = new List<string[]>();
            for (int i = 0; i < n; i++)
                info.Add(new[] { items[i].label.ToString(), items[i].tag.ToString() });
            DropInfoItems(RS(p));
            RS(p).Info = info;
            return true;
        }
        public static void ReportResetInfoBlockTags(ReportManager* p) { DropInfoItems(RS(p)); RS(p).ResetInfo(); }

        static void DropInfoItems(ReportState r)
        {
            if (r.InfoItems == IntPtr.Zero) return;
            for (int i = 0; i < r.Info.Count; i++)
            {
                Marshal.FreeHGlobal((IntPtr)((ReportInfoItem*)r.InfoItems)[i].label.p);
                Marshal.FreeHGlobal((IntPtr)((ReportInfoItem*)r.InfoItems)[i].tag.p);
            }
            Marshal.FreeHGlobal(r.InfoItems);
            r.InfoItems = IntPtr.Zero;
        }

        public static int ReportGetRiskCategoryCount(ReportManager* p) { return RS(p).Risks.Count; }
        public static ReportRiskCategory* ReportGetRiskCategory(ReportManager* p, int n)
        {
            ReportState r = RS(p);
            if (r.RiskItems == IntPtr.Zero)
            {
                r.RiskItems = Marshal.AllocHGlobal(Math.Max(1, r.Risks.Count) * sizeof(ReportRiskCategory));
                for (int i = 0; i < r.Risks.Count; i++)
                {
                    ReportRiskCategory* item = (ReportRiskCategory*)r.RiskItems + i;
                    *item = new ReportRiskCategory { nMin = r.Risks[i].Item1, nMax = r.Risks[i].Item2 };
                    ImageSeries3D.Assign(&item->description, r.Risks[i].Item3);
                }
            }
            return n >= 0 && n < r.Risks.Count ? (ReportRiskCategory*)r.RiskItems + n : null;
        }
        public static bool ReportSetRiskCategories(ReportManager* p, ReportRiskCategory* items, int n)
        {
            var risks = new List<Tuple<int, int, string>>();
            for (int i = 0; i < n; i++)
                risks.Add(Tuple.Create(items[i].nMin, items[i].nMax, items[i].description.ToString()));
            DropRiskItems(RS(p));
            RS(p).Risks = risks;
            return true;
        }
        public static void ReportResetRiskCategories(ReportManager* p) { DropRiskItems(RS(p)); RS(p).ResetRisks(); }

        static void DropRiskItems(ReportState r)
        {
            if (r.RiskItems == IntPtr.Zero) return;
            for (int i = 0; i < r.Risks.Count; i++)
                Marshal.FreeHGlobal((IntPtr)((ReportRiskCategory*)r.RiskItems)[i].description.p);
            Marshal.FreeHGlobal(r.RiskItems);
            r.RiskItems = IntPtr.Zero;
        }
    }
}
