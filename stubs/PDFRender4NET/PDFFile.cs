// Stand-in for O2S.Components.PDFRender4NET: holds a PDF document's bytes, "prints" it (to the
// print file when PrintToFile is set) and renders a page image through Debian's pdftoppm.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using O2S.Components.PDFRender4NET.Printing;

namespace O2S.Components.PDFRender4NET
{
    public class PDFFile : IDisposable
    {
        private byte[] m_Bytes;

        /// <summary>Stored only; the stand-in checks no licence.</summary>
        public string SerialNumber { get; set; }

        public static PDFFile Open(Stream stream)
        {
            MemoryStream copy = new MemoryStream();
            stream.CopyTo(copy);
            return new PDFFile { m_Bytes = copy.ToArray() };
        }

        /// <summary>Sends the document to the printer: with PrintToFile set, the PDF itself is
        /// written to PrintFileName; the stand-in knows no other printer.</summary>
        public void Print(PDFPrintSettings settings)
        {
            if (settings.PrinterSettings.PrintToFile)
                File.WriteAllBytes(settings.PrinterSettings.PrintFileName, m_Bytes);
        }

        /// <summary>Page nPage (0-based) rendered at fDpi by pdftoppm.</summary>
        public Bitmap GetPageImage(int nPage, float fDpi)
        {
            string strPdf = Path.GetTempFileName();
            string strPng = strPdf + "-page";
            File.WriteAllBytes(strPdf, m_Bytes);
            ProcessStartInfo info = new ProcessStartInfo("pdftoppm", string.Format(CultureInfo.InvariantCulture,
                "-png -singlefile -f {0} -l {0} -r {1} \"{2}\" \"{3}\"", nPage + 1, fDpi, strPdf, strPng));
            info.UseShellExecute = false;
            using (Process p = Process.Start(info))
                p.WaitForExit();
            try
            {
                using (Bitmap png = new Bitmap(strPng + ".png"))
                    return new Bitmap(png);
            }
            finally
            {
                File.Delete(strPdf);
                File.Delete(strPng + ".png");
            }
        }

        public void Dispose()
        {
            m_Bytes = null;
        }
    }
}
