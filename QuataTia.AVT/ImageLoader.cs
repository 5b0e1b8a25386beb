/*
 * Wraps a native loader object that lives in unmanaged memory and exposes its image sizes, pixel
 * data, rescale and window values and metadata counts. The constructor allocates and constructs
 * the native object, and Dispose destroys it and frees the memory. Load passes the folder to the
 * native loader together with a function pointer to a static callback. While Load runs, the static
 * s_ImageLoader field routes each native progress report to this instance's LoadProgressEvent
 * handlers, so only one Load at a time can report progress correctly.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace QuataTia.AVT
{
    public unsafe class ImageLoader : IDisposable
    {
        /// <summary>
        /// Set only for the duration of Load so the static native callback can find the instance
        /// that is loading; null at all other times.
        /// </summary>
        public static ImageLoader s_ImageLoader;

        public delegate void LoadProgressEventHandler(object sender, LoadProgressEvent e);

        private LoadProgressEventHandler m_LoadProgressHandler;

        /// <summary>
        /// Owned by this instance: allocated in the constructor with AllocHGlobal and released in
        /// Dispose.
        /// </summary>
        private unsafe QuataTia.ImageLoader* m_pLoader;

        public ImageLoader()
        {
            // The native object's memory is allocated here and then initialised in place by
            // Construct.
            QuataTia.ImageLoader* p = (QuataTia.ImageLoader*)Marshal.AllocHGlobal(sizeof(QuataTia.ImageLoader));
            bool constructed = false;

            try
            {
                m_pLoader = p != null ? p->Construct() : null;
                constructed = true;
            }
            finally
            {
                // Construct threw, so the raw block is freed here to avoid leaking it; on success
                // ownership passes to m_pLoader.
                if (!constructed)
                {
                    Marshal.FreeHGlobal((IntPtr)p);
                }
            }
        }

        // class destructor - not your typical .NET Finalize function
        private void DestroyLoader()
        {
            if (m_pLoader != null)
            {
                m_pLoader->Destroy();
                Marshal.FreeHGlobal((IntPtr)m_pLoader);
            }
        }

        public event LoadProgressEventHandler LoadProgressEvent
        {
            // Synchronized locks on the instance, so concurrent adds and removes cannot lose a
            // combined delegate.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_LoadProgressHandler = (LoadProgressEventHandler)
                   System.Delegate.Combine(m_LoadProgressHandler,
                                           value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_LoadProgressHandler = (LoadProgressEventHandler)
                    System.Delegate.Remove(m_LoadProgressHandler,
                                           value);
            }
        }

        protected void RaiseLoadProgressEvent(object sender, LoadProgressEvent e)
        {
            // Copying the delegate first means a concurrent remove cannot turn it null between the
            // check and the call.
            LoadProgressEventHandler handler = m_LoadProgressHandler;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// These getters read straight from the native object, so they are valid only while
        /// m_pLoader is non-null, that is, before Dispose.
        /// </summary>
        public int Width { get { return m_pLoader->GetWidth(); } }

        public int Height { get { return m_pLoader->GetHeight(); } }

        public int Count { get { return m_pLoader->GetCount(); } }

        public int ImageSize { get { return m_pLoader->GetImageSize(); } }

        public PixelType GetPixelType() { return (PixelType)m_pLoader->GetPixelType(); }

        public IntPtr GetImageData(int nIdx) { return (IntPtr)m_pLoader->GetImageData(nIdx); }

        /// <summary>
        /// These values are only passed through; in DICOM a stored value of 1000 with slope 1 and
        /// intercept -1024 maps to -24.
        /// </summary>
        public double RescaleSlope { get { return m_pLoader->GetRescaleSlope(); } }
        public double RescaleIntercept { get { return m_pLoader->GetRescaleIntercept(); } }
        public double DefaultWindowCenter { get { return m_pLoader->GetWindowCenter(); } }
        public double DefaultWindowWidth { get { return m_pLoader->GetWindowWidth(); } }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsContiguous() { return m_pLoader->IsContiguous(); }

        public int GetMetadataCount() { return m_pLoader->GetMetadataCount(); }

        public int GetImageMetadataCount(int nImage) { return m_pLoader->GetImageMetadataCount(nImage); }

        // Native progress function: reaches the loader that is loading now.
        private delegate bool ProgressCallback(float f);
        /// <summary>
        /// A static readonly delegate stays reachable, so the function pointer handed to native
        /// code is not invalidated by garbage collection during Load.
        /// </summary>
        private static readonly ProgressCallback s_ProgressCallback = OnNativeLoadProgress;

        [return: MarshalAs(UnmanagedType.U1)]
        private static bool OnNativeLoadProgress(float f)
        {
            // With no loader registered, it returns true, so the native load continues.
            return s_ImageLoader == null || s_ImageLoader.OnLoadProgress(f);
        }

        /// <summary>
        /// Loads the DICOM series in the folder; null when nothing was loaded or a
        /// LoadProgressEvent handler cancelled.
        /// </summary>
        public ImageSeries3D Load(string strFolder)
        {
            // Must be set before calling native Load, because progress callbacks arrive during
            // that call.
            s_ImageLoader = this;
            IntPtr pFolder = Marshal.StringToHGlobalAnsi(strFolder);
            try
            {
                QuataTia.ImageSeries3D* pVolume = m_pLoader->Load((sbyte*)pFolder, Marshal.GetFunctionPointerForDelegate(s_ProgressCallback));
                // A null native result yields null rather than an empty series.
                return pVolume != null ? new ImageSeries3D(pVolume) : null;
            }
            finally
            {
                Marshal.FreeHGlobal(pFolder);
                s_ImageLoader = null;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool OnLoadProgress(float f)
        {
            LoadProgressEvent e = new LoadProgressEvent();
            e.bCancel = false;
            e.fProgress = f;

            LoadProgressEventHandler handler = m_LoadProgressHandler;
            if (handler != null)
            {
                handler(this, e);
            }

            // True means continue and false means cancel, decided by bCancel after every handler
            // has run.
            return (!e.bCancel);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                if (m_pLoader != null)
                {
                    m_pLoader->Destroy();
                    Marshal.FreeHGlobal((IntPtr)m_pLoader);
                    // Clearing the pointer makes a second Dispose a no-op instead of a double
                    // free.
                    m_pLoader = null;
                }
            }
        }
        #region IDisposable Members
        /// <summary>
        /// Implements the .NET IDisposeable interface
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
