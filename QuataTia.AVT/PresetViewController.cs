/*
 * Wraps a native preset controller for managed UI code. Initialize creates the native controller
 * once, attaches it to a histogram view control, and registers managed handlers that native code
 * calls when the presets, the active preset or the window level change, when the histogram needs
 * redrawing, or when a color must be picked. Those handlers raise plain .NET events or redraw the
 * histogram, and a material editor tied to this controller asks for the same redraw. The preset
 * methods forward to the native controller through the pointer held in the base class, and most
 * return an empty or default value until Initialize has run.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace QuataTia.AVT
{
    public unsafe class PresetViewController : ViewController
    {
        #region members \ constructor

        // the host window 
        private ViewControl m_pHistogramViewCtrl;
        private Single3DViewController m_pSingle3DViewController;

        /// <summary>
        /// Created on the first color request by LaunchNativeColorDialog and reused for later ones;
        /// Dispose releases it.
        /// </summary>
        private ColorDialog m_pColorDlg;

        /// <summary>
        /// Created in Initialize, so showing or hiding it does nothing before then.
        /// </summary>
        private MaterialEditor m_pMaterialEditor;

        public PresetViewController()
        {
            // If setup throws, the base cleanup still runs before the exception propagates.
            try
            {
                m_pHistogramViewCtrl = null;
                m_pSingle3DViewController = null;
                m_pMaterialEditor = null;
                m_pColorDlg = null;

                m_pCoreController = null;
            }
            catch
            {
                // failsafe dispose
                base.Dispose(true);
                throw;
            }
        }

        #endregion

        #region initialization

        public override void Initialize(Component pFramework)
        {
            // The component initializes every controller it holds each time; create once.
            if (m_pCoreController != null)
            {
                return;
            }

            // The view control has to exist first because AttachView takes its view; 0 is the
            // index the view is attached at.
            m_pHistogramViewCtrl = new ViewControl();
            m_pCoreController = (QuataTia.ViewController*)QuataTia.PresetViewController.Create(pFramework.GetFramework());
            QuataTia.ViewController.AttachView(m_pCoreController, m_pHistogramViewCtrl.GetView(), 0);
            // The preset-specific registrations need the derived native pointer, while the
            // window-level registration below takes the base pointer.
            QuataTia.PresetViewController* pController = (QuataTia.PresetViewController*)m_pCoreController;
            Module1.SetPresetsChangedCallback(pController, Callback(new FlagsCallback.Delegate(OnPresetsChanged)));
            Module1.SetPresetChangedCallback(pController, Callback(new VoidCallback.Delegate(OnPresetChanged)));
            Module1.SetWindowLevelCallback(m_pCoreController, Callback(new WindowLevelCallback.Delegate(OnWindowLevelChanged)));
            Module1.SetRefreshHistogramCallback(pController, Callback(new VoidCallback.Delegate(OnRefreshHistogram)));
            // Native code calls this when it needs a color and reads the edited components back
            // through the pointers it passed.
            Module1.SetColorDialogCallback(pController, Callback(new ColorCallback.Delegate(LaunchNativeColorDialog)));

            // the editor follows the presets and asks for a histogram refresh after each change
            m_pMaterialEditor = new MaterialEditor();
            m_pMaterialEditor.SetPresetViewControllerParent(this);
            // Editor changes and native refresh requests both end in OnRefreshHistogram, so both
            // redraw the same histogram control.
            m_pMaterialEditor.RefreshHistogramEvent += new MaterialEditor.RefreshHistogramHandler(OnRefreshHistogram);
        }

        #endregion

        #region public properties

        public ViewControl HistogramView
        {
            get
            {
                return m_pHistogramViewCtrl;
            }

            set
            {
                m_pHistogramViewCtrl = value;
            }
        }

        #endregion

        #region public methods
        public void LoadPresets()
        {
            if (m_pCoreController != null)
            {
                // Does nothing before Initialize.
                Module1.LoadPresets((QuataTia.PresetViewController*)m_pCoreController);
            }
        }

        public string GetPresetName(uint nIndex)
        {
            string strName = "";
            if (m_pCoreController != null)
            {
                // Builds a managed string from the null-terminated native text; before Initialize
                // the result is an empty string.
                strName = new string(Module1.GetPresetName((QuataTia.PresetViewController*)m_pCoreController, nIndex));
            }

            return strName;
        }

        public void SetPresetDirectory(string strDirectory)
        {
            if (m_pCoreController != null)
            {
                // The ANSI copy lives only for the duration of the native call and is freed right
                // after it, so native code cannot keep this pointer.
                IntPtr pDirectory = Marshal.StringToHGlobalAnsi(strDirectory);
                Module1.SetPresetDirectory((QuataTia.PresetViewController*)m_pCoreController, (sbyte*)pDirectory);
                Marshal.FreeHGlobal(pDirectory);
            }
        }

        public string GetPresetDirectory()
        {
            string strDirectory = "";
            if (m_pCoreController != null)
            {
                strDirectory = new string(Module1.GetPresetDirectory((QuataTia.PresetViewController*)m_pCoreController));
            }

            return strDirectory;
        }

        // writes the active preset to the file, which becomes its file path
        public bool SaveCurrentPresetToFile(string strFileName)
        {
            bool bSaved = false;
            if (m_pCoreController != null)
            {
                IntPtr pFileName = Marshal.StringToHGlobalAnsi(strFileName);
                // False means either that Initialize has not run or that the native save reported
                // failure.
                bSaved = Module1.SaveCurrentPresetToFile((QuataTia.PresetViewController*)m_pCoreController, (sbyte*)pFileName);
                Marshal.FreeHGlobal(pFileName);
            }

            return bSaved;
        }

        // adds the preset of the file to the presets
        public bool LoadPresetFile(string strFileName)
        {
            bool bLoaded = false;
            if (m_pCoreController != null)
            {
                IntPtr pFileName = Marshal.StringToHGlobalAnsi(strFileName);
                // Same marshaling pattern as saving: the temporary ANSI file name is freed once
                // the native load returns.
                bLoaded = Module1.LoadPresetFile((QuataTia.PresetViewController*)m_pCoreController, (sbyte*)pFileName);
                Marshal.FreeHGlobal(pFileName);
            }

            return bLoaded;
        }

        public uint GetPresetCount()
        {
            uint nPresetCount = 0;
            if (m_pCoreController != null)
            {
                // Zero before Initialize, which callers cannot tell apart from an empty preset
                // list.
                nPresetCount = Module1.GetPresetCount((QuataTia.PresetViewController*)m_pCoreController);
            }

            return nPresetCount;
        }

        public bool SetActivePreset(uint nIndex)
        {
            if (m_pCoreController != null)
            {
                // Returns the native result unchanged; false before Initialize.
                return Module1.SetActivePreset((QuataTia.PresetViewController*)m_pCoreController, nIndex);
            }
            else
            {
                return false;
            }
        }

        public int GetActivePreset()
        {
            if (m_pCoreController != null)
            {
                return Module1.GetActivePreset((QuataTia.PresetViewController*)m_pCoreController);
            }
            else
            {
                // -1 signals that no native controller exists yet.
                return -1;
            }
        }

        // this is the absolute preset index, not a preset material index
        public Preset GetPreset(int nIdx)
        {
            // Initialize must have run first, because the pointer is passed to native code without
            // a null check.
            QuataTia.Preset* pPreset = Module1.GetPreset((QuataTia.PresetViewController*)m_pCoreController, nIdx);
            Preset pPresetObj = null;
            // A null native result, meaning no preset at that index, becomes a null return rather
            // than an empty wrapper.
            if (pPreset != null)
            {
                pPresetObj = new Preset(pPreset);
            }

            return pPresetObj;
        }

        public QuataTia.PresetViewController* GetCoreController()
        {
            // Null before Initialize.
            return (QuataTia.PresetViewController*)m_pCoreController;
        }

        public void ShowMaterialEditor(bool bVisible)
        {
            if (m_pMaterialEditor != null)
            {
                if (bVisible)
                {
                    m_pMaterialEditor.Show();
                }
                else
                {
                    m_pMaterialEditor.Hide();
                }
            }
        }

        /// <summary>
        /// Components arrive and leave as 0..1 floats; the return value tells native code whether
        /// the user confirmed a color.
        /// </summary>
        public bool LaunchNativeColorDialog(float* fRed, float* fGreen, float* fBlue, float* fAlpha)
        {
            if (m_pColorDlg == null)
            {
                m_pColorDlg = new ColorDialog();
                m_pColorDlg.AnyColor = true;
                m_pColorDlg.FullOpen = true;
            }
            // Each component is scaled to 0..255 and truncated, e.g. red 0.5 becomes 127; values
            // outside 0..1 give a component outside 0..255, which Color.FromArgb rejects with an
            // exception.
            System.Drawing.Color defcol = System.Drawing.Color.FromArgb((int)(*fAlpha * 255d),
                                                    (int)(*fRed * 255d), (int)(*fGreen * 255d), (int)(*fBlue * 255d));
            System.Drawing.Color ocol = defcol;

            m_pColorDlg.Color = defcol;

            // ShowDialog blocks until the dialog closes; on cancel the pointed-to values stay as
            // they were.
            if (m_pColorDlg.ShowDialog() == DialogResult.OK)
            {
                // Converts back to 0..1, e.g. 127 becomes about 0.498, so a round trip can shift a
                // component slightly.
                ocol = m_pColorDlg.Color;
                // must ignore the alpha
                *fRed = (float)(ocol.R / 255d);
                *fGreen = (float)(ocol.G / 255d);
                *fBlue = (float)(ocol.B / 255d);

                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region event handlers

        // Event handling/ delegate
        public delegate void WindowLevelEventHandler();
        public event WindowLevelEventHandler WindowLevelChangedEvent;
        // Raise event
        protected void raise_WindowLevelChangedEvent()
        {
            // Copying the event to a local first means a handler removed between the check and the
            // call cannot leave a null delegate to invoke.
            WindowLevelEventHandler Handler = WindowLevelChangedEvent;
            if (Handler != null)
            {
                Handler();
            }
        }

        // Event handling/ delegate
        public delegate void PresetsChangedEventHandler();
        public event PresetsChangedEventHandler PresetsChangedEvent;
        // Raise event
        protected void raise_PresetsChangedEvent()
        {
            PresetsChangedEventHandler Handler = PresetsChangedEvent;
            if (Handler != null)
            {
                Handler();
            }
        }

        // Event handling/ delegate
        public delegate void PresetChangedEventHandler();
        public event PresetChangedEventHandler PresetChangedEvent;
        // Raise event
        protected void raise_PresetChangedEvent()
        {
            PresetChangedEventHandler Handler = PresetChangedEvent;
            if (Handler != null)
            {
                Handler();
            }
        }

        /// <summary>
        /// Width and center are dropped here; subscribers get no values with the event.
        /// </summary>
        private void OnWindowLevelChanged(float fWindowWidth, float fWindowCenter)
        {
            //transmit the window level to the ui so it can update the wl controls
            this.raise_WindowLevelChangedEvent();
        }

        /// <summary>
        /// Renders whichever control HistogramView currently holds; the null check covers the
        /// property having been set to null.
        /// </summary>
        private void OnRefreshHistogram()
        {
            if (m_pHistogramViewCtrl != null)
            {
                m_pHistogramViewCtrl.Render(true);
            }
        }

        /// <summary>
        /// The flags from native code are not passed on; subscribers only learn that the presets
        /// changed.
        /// </summary>
        private void OnPresetsChanged(uint nFlags)
        {
            //transmit the new presets 
            this.raise_PresetsChangedEvent();
        }

        private void OnPresetChanged()
        {
            //transmit the new presets 
            this.raise_PresetChangedEvent();
        }
        #endregion

        #region Dispose

        private void HideMaterialEditor()
        {
            if (m_pMaterialEditor != null)
            {
                m_pMaterialEditor.Hide();
            }
        }

        /// <summary>
        /// The disposing path hides the editor and releases the color dialog; the finalizer path
        /// only runs the base cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    HideMaterialEditor();
                    if (m_pColorDlg != null)
                    {
                        m_pColorDlg.Dispose();
                    }
                }
                finally
                {
                    // Placed in finally so the base cleanup runs even if hiding the editor or
                    // disposing the dialog throws.
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
        #endregion
    }
}
