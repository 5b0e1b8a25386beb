// Stand-in for O2S.Components.PDFRender4NET: the print settings the plug-in hands to Print.
using System.Drawing.Printing;

namespace O2S.Components.PDFRender4NET.Printing
{
    public enum PageScaling { None, FitToPrinterMargins, FitToPaper }

    public class PDFPrintSettings
    {
        public PDFPrintSettings(PrinterSettings settings)
        {
            PrinterSettings = settings;
        }

        public PrinterSettings PrinterSettings { get; private set; }

        public PageScaling PageScaling { get; set; }
    }
}
