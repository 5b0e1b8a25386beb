/*
 * Lets managed code read and edit a native report held in m_this. Strings cross the boundary as
 * ANSI buffers that are allocated, passed and freed around each call. Captures come back as native
 * records and become ReportImageCapture objects holding a 24-bit Bitmap, a name, a slice index and
 * a capture index. The summary image is chosen by capture series and index, and each reset
 * forwards to one native call.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace QuataTia.AVT
{
    public class ReportManager : IDisposable
    {
        public delegate void ReportChangedEventHandler(object sender, ReportEventArgs e);
        public event ReportChangedEventHandler ReportChangedEvent;
        public unsafe ReportManager(QuataTia.ReportManager* pManager)
        {
            m_this = pManager;
            // The native report calls OnReportChanged after each change. The handle keeps this
            // wrapper, and so its listeners, alive while the callback is registered.
            m_Callback = new CallbackHolder.Delegate(OnReportChanged);
            m_hCallback = GCHandle.Alloc(m_Callback);
            m_pCallback = Marshal.GetFunctionPointerForDelegate(m_Callback);
            NativeMethods.ReportAddCallback(m_this, m_pCallback);
        }
        private void OnReportChanged()
        {
            ReportEventArgs args = new ReportEventArgs();
            unsafe
            {
                // The callback carries no arguments; what changed is read from the native report.
                QuataTia.ReportManager.EventArgs nativeArgs;
                NativeMethods.ReportGetEventArgs(m_this, &nativeArgs);
                args.eType = (ReportEventType)nativeArgs.eType;
                args.nIndex = nativeArgs.nIndex;
            }
            ReportChangedEventHandler handler = ReportChangedEvent;
            if (handler != null)
                handler(this, args);
        }
        private void Dealloc()
        {
            unsafe
            {
                if (m_hCallback.IsAllocated)
                {
                    NativeMethods.ReportRemoveCallback(m_this, m_pCallback);
                    m_hCallback.Free();
                }
            }
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public bool SaveReportSummaryAsPDF(string strFileName)
        {
            bool bRet;
            unsafe
            {
                // The path is copied into a fresh ANSI buffer in the system code page, and
                // characters it cannot hold are replaced. The buffer is freed as soon as the
                // native call returns, so it is valid only during that call.
                IntPtr pPath = Marshal.StringToHGlobalAnsi(strFileName);
                bRet = NativeMethods.ReportSavePDF(m_this, (sbyte*)pPath.ToPointer());
                Marshal.FreeHGlobal(pPath);
            }
            return bRet;
        }
        public Stream GetReportSummaryAsPDF()
        {
            unsafe
            {
                // The native buffer is only valid until the next call, so the bytes are copied
                // into a stream of their own. Returns null when the native side makes no PDF.
                byte* pData;
                int nSize;
                if (!NativeMethods.ReportGetPDF(m_this, &pData, &nSize))
                    return null;
                byte[] data = new byte[nSize];
                Marshal.Copy(new IntPtr(pData), data, 0, nSize);
                return new MemoryStream(data);
            }
        }
        public int AutoCaptureCount
        {
            get
            { unsafe { return NativeMethods.ReportGetAutoCaptureCount(m_this); } }
        }
        public ReportImageCapture GetAutoCaptureImage(int nIndex)
        {
            ReportImageCapture capture = null;
            unsafe
            {
                // Returns null when the native side has no capture at this index; otherwise each
                // call builds a new capture object.
                QuataTia.ReportImageCapture* pCapture = NativeMethods.ReportGetAutoCaptureByIndex(m_this, nIndex);
                if (pCapture != null)
                {
                    // GDI+ starts each 24-bit row on a 4-byte boundary, so the stride is the row's
                    // byte length rounded up to a multiple of 4. Width 101 gives 303 bytes, 303 %
                    // 4 = 3, a pad of 1 and a stride of 304; width 100 gives 300 with no pad.
                    int nRowBytes = pCapture->nWidth * 3;
                    int nRemainder = nRowBytes % 4;
                    int nPad = 0;
                    if (nRemainder != 0)
                        nPad = (4 - nRemainder);
                    int nStride = nRowBytes + nPad;
                    capture = new ReportImageCapture();
                    capture.Image = CopyCaptureImage(pCapture, nStride);
                    // Rotating 180 degrees and then flipping horizontally amounts to a vertical
                    // flip. The rows come out in reverse order, and each row keeps its
                    // left-to-right order.
                    capture.Image.RotateFlip(RotateFlipType.Rotate180FlipX);
                    // The name is read as a null-terminated byte string from the capture's
                    // description.
                    capture.Name = new string(NativeMethods.ReportCaptureGetImageName(&pCapture->m_Description));
                    capture.SliceIndex = pCapture->sliceIndex;
                    capture.CaptureIndex = pCapture->captureIndex;
                    capture.Series = ImageCaptureType.AutoCapture;
                }
            }
            return capture;
        }
        public int ManualCaptureCount
        {
            get
            { unsafe { return NativeMethods.ReportGetManualCaptureCount(m_this); } }
        }
        public ReportImageCapture GetManualCaptureImage(int nIndex)
        {
            ReportImageCapture capture = null;
            unsafe
            {
                QuataTia.ReportImageCapture* pCapture = NativeMethods.ReportGetManualCaptureByIndex(m_this, nIndex);
                if (pCapture != null)
                {
                    // Uses the same stride and flip as automatic captures; only the native lookup
                    // and the ManualCapture series tag differ.
                    int nRowBytes = pCapture->nWidth * 3;
                    int nRemainder = nRowBytes % 4;
                    int nPad = 0;
                    if (nRemainder != 0)
                        nPad = (4 - nRemainder);
                    int nStride = nRowBytes + nPad;
                    capture = new ReportImageCapture();
                    capture.Image = CopyCaptureImage(pCapture, nStride);
                    capture.Image.RotateFlip(RotateFlipType.Rotate180FlipX);
                    capture.Name = new string(NativeMethods.ReportCaptureGetImageName(&pCapture->m_Description));
                    capture.SliceIndex = pCapture->sliceIndex;
                    capture.CaptureIndex = pCapture->captureIndex;
                    capture.Series = ImageCaptureType.ManualCapture;
                }
            }
            return capture;
        }
        // libgdiplus reads a 24-bit Bitmap over outside memory as 32-bit pixels, so the rows are
        // copied into a Bitmap of its own.
        private static unsafe Bitmap CopyCaptureImage(QuataTia.ReportImageCapture* pCapture, int nStride)
        {
            Bitmap pImage = new Bitmap(pCapture->nWidth, pCapture->nHeight, PixelFormat.Format24bppRgb);
            BitmapData pData = pImage.LockBits(new Rectangle(0, 0, pImage.Width, pImage.Height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            for (int y = 0; y < pImage.Height; y++)
                Buffer.MemoryCopy(pCapture->buffer + y * nStride, (byte*)pData.Scan0 + y * pData.Stride, pData.Stride, pCapture->nWidth * 3);
            pImage.UnlockBits(pData);
            return pImage;
        }
        public void CaptureCurrentSlice()
        {
            unsafe { NativeMethods.ReportCaptureCurrentSlice(m_this); }
        }
        public void ResetDescriptionText()
        {
            unsafe { NativeMethods.ReportResetDescriptionText(m_this); }
        }
        public string DescriptionText
        {
            get
            {
                unsafe
                {
                    // A null native pointer gives a null string, not an empty one.
                    IntPtr pStr = new IntPtr(NativeMethods.ReportGetDescriptionText(m_this));
                    return Marshal.PtrToStringAnsi(pStr);
                }
            }
            set
            {
                unsafe
                {
                    // The value goes into a temporary ANSI buffer that is freed right after the
                    // native call, and a null value passes a zero pointer.
                    IntPtr pStr = Marshal.StringToHGlobalAnsi(value);
                    NativeMethods.ReportSetDescriptionText(m_this, (sbyte*)pStr.ToPointer());
                    Marshal.FreeHGlobal(pStr);
                }
            }
        }
        public string NoteText
        {
            get
            {
                unsafe
                {
                    // Read the same way as DescriptionText, so a null pointer gives null.
                    IntPtr pStr = new IntPtr(NativeMethods.ReportGetNoteText(m_this));
                    return Marshal.PtrToStringAnsi(pStr);
                }
            }
            set
            {
                unsafe
                {
                    // Uses the same buffer handling as the DescriptionText setter.
                    IntPtr pStr = Marshal.StringToHGlobalAnsi(value);
                    NativeMethods.ReportSetNoteText(m_this, (sbyte*)pStr.ToPointer());
                    Marshal.FreeHGlobal(pStr);
                }
            }
        }
        public void ResetInfoBlockTags()
        {
            unsafe { NativeMethods.ReportResetInfoBlockTags(m_this); }
        }
        public int MaxInfoBlockTags
        {
            // Fixed at 8 on the managed side and not read from the native report.
            get { return 8; }
        }
        public ReportInfoItem[] GetInfoBlockTags()
        {
            unsafe
            {
                // At most MaxInfoBlockTags items are read.
                ReportInfoItem[] items = new ReportInfoItem[Math.Min(NativeMethods.ReportGetInfoBlockTagCount(m_this), MaxInfoBlockTags)];
                for (int i = 0; i < items.Length; i++)
                {
                    QuataTia.ReportInfoItem* pItem = NativeMethods.ReportGetInfoBlockTag(m_this, i);
                    items[i].sDisplayLabel = new string(pItem->label.p);
                    items[i].sMetadataTag = new string(pItem->tag.p);
                }
                return items;
            }
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public bool SetInfoBlockTags(ReportInfoItem[] items)
        {
            unsafe
            {
                // Only the first MaxInfoBlockTags items are sent. Their strings go into ANSI
                // buffers that are freed right after the native call.
                int nCount = Math.Min(items.Length, MaxInfoBlockTags);
                QuataTia.ReportInfoItem* pItems = stackalloc QuataTia.ReportInfoItem[nCount];
                for (int i = 0; i < nCount; i++)
                {
                    pItems[i].label.p = (sbyte*)Marshal.StringToHGlobalAnsi(items[i].sDisplayLabel).ToPointer();
                    pItems[i].tag.p = (sbyte*)Marshal.StringToHGlobalAnsi(items[i].sMetadataTag).ToPointer();
                }
                bool bRet = NativeMethods.ReportSetInfoBlockTags(m_this, pItems, nCount);
                for (int i = 0; i < nCount; i++)
                {
                    Marshal.FreeHGlobal(new IntPtr(pItems[i].label.p));
                    Marshal.FreeHGlobal(new IntPtr(pItems[i].tag.p));
                }
                return bRet;
            }
        }
        public ReportRiskCategory[] GetRiskCategories()
        {
            unsafe
            {
                // At most MaxRiskCategories categories are read.
                ReportRiskCategory[] categories = new ReportRiskCategory[Math.Min(NativeMethods.ReportGetRiskCategoryCount(m_this), MaxRiskCategories)];
                for (int i = 0; i < categories.Length; i++)
                {
                    QuataTia.ReportRiskCategory* pCategory = NativeMethods.ReportGetRiskCategory(m_this, i);
                    categories[i].nMinAgatstonScore = pCategory->nMin;
                    categories[i].nMaxAgatstonScore = pCategory->nMax;
                    categories[i].sDescription = new string(pCategory->description.p);
                }
                return categories;
            }
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public bool SetRiskCategories(ReportRiskCategory[] categories)
        {
            unsafe
            {
                // Only the first MaxRiskCategories categories are sent, with the same buffer
                // handling as SetInfoBlockTags.
                int nCount = Math.Min(categories.Length, MaxRiskCategories);
                QuataTia.ReportRiskCategory* pCategories = stackalloc QuataTia.ReportRiskCategory[nCount];
                for (int i = 0; i < nCount; i++)
                {
                    pCategories[i].nMin = categories[i].nMinAgatstonScore;
                    pCategories[i].nMax = categories[i].nMaxAgatstonScore;
                    pCategories[i].description.p = (sbyte*)Marshal.StringToHGlobalAnsi(categories[i].sDescription).ToPointer();
                }
                bool bRet = NativeMethods.ReportSetRiskCategories(m_this, pCategories, nCount);
                for (int i = 0; i < nCount; i++)
                    Marshal.FreeHGlobal(new IntPtr(pCategories[i].description.p));
                return bRet;
            }
        }
        public void ResetRiskCategories()
        {
            unsafe { NativeMethods.ReportResetRiskCategories(m_this); }
        }
        public int MaxRiskCategories
        {
            // Fixed at 12 here, and likewise not asked of the native side.
            get { return 12; }
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public bool SetReportSummaryImage(ImageCaptureType eType, int nIndex)
        {
            unsafe
            {
                QuataTia.ReportManager.ImageCaptureType eSummaryType;
                // Only the two known series map to native values. Any other enum value, such as a
                // cast integer, returns false without a native call.
                switch (eType)
                {
                    case ImageCaptureType.AutoCapture:
                        eSummaryType = QuataTia.ReportManager.ImageCaptureType.eAutoCapture;
                        break;
                    case ImageCaptureType.ManualCapture:
                        eSummaryType = QuataTia.ReportManager.ImageCaptureType.eManualCapture;
                        break;
                    default:
                        return false;
                }
                return NativeMethods.ReportSetSummaryImage(m_this, eSummaryType, nIndex);
            }
        }
        public void ResetSummaryImage()
        {
            unsafe { NativeMethods.ReportResetSummaryImage(m_this); }
        }
        public void CheckForChanges()
        {
            // Only forwards to the native check; this method does not raise ReportChangedEvent
            // itself.
            unsafe { NativeMethods.ReportCheckForChanges(m_this); }
        }
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]
			bool bDisposing)
        {
            // Dispose(true) runs Dealloc, and a call with false does nothing.
            if (bDisposing)
                Dealloc();
        }
        public void Dispose()
        {
            unsafe
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }

        private unsafe QuataTia.ReportManager* m_this;
        private CallbackHolder.Delegate m_Callback;
        private GCHandle m_hCallback;
        private IntPtr m_pCallback;
    }
}
