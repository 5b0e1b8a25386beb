/*
 * Exposes a native thick-slab controller, held in m_pCoreController and driven through Module1, as
 * managed properties, methods and events. Initialize creates three view controls and the native
 * controller once, attaches each view under its ViewType index and registers native callbacks that
 * the private On... handlers turn into the public events. The cinematic, thickness, window-level,
 * render-mode and quality properties keep no state of their own and read or write the native
 * controller on each access. The slab series methods request slabs of a given thickness and
 * spacing and wrap the returned native pointers in managed image series objects.
 */
using System;
using System.Windows.Forms;
using QuataTia.AVT;

namespace QuataTia.AVT
{
    public class ThickSlabViewController : ViewController
    {
        /// <summary>
        /// Initialize replaces these three fields with new controls and attaches those to the
        /// native controller under the ViewType indices 0, 1 and 2.
        /// </summary>
        private ViewControl m_pAcquisitionViewCtrl;
        private ViewControl m_pObliqueViewCtrl;
        private ViewControl m_pThickSlabViewCtrl;

        #region public events

        /// <summary>
        /// Each event below is raised by a private On... handler that Initialize registers with the
        /// native controller; with no subscribers, raising it does nothing.
        /// </summary>
        public delegate void ThicknessEventHandler();
        public event ThicknessEventHandler ThicknessChangedEvent;
        
        public delegate void WindowLevelEventHandler();
        public event WindowLevelEventHandler WindowLevelChangedEvent;
        
        public delegate void SlabRenderModeEventHandler();
        public event SlabRenderModeEventHandler SlabRenderModeChangedEvent;

        public delegate void SlabSeriesProgressEventHandler(float fProgress);
        public event SlabSeriesProgressEventHandler SlabSeriesProgressChangedEvent;
        
        public delegate void CinematicEventHandler(bool bIsPlaying, float fFramesPerSec);
        public event CinematicEventHandler CinematicChangedEvent;
        
        #endregion

        #region Get Slab Series Methods

        /// <summary>
        /// Passes the thickness again as the spacing, e.g. GetSlabSeries(5) asks for
        /// GetSlabSeries(5, 5).
        /// </summary>
        public ImageSeries3D GetSlabSeries(float fSlabThickness)
        {
            return GetSlabSeries(fSlabThickness, fSlabThickness);
        }
        
        /// <summary>
        /// Same shortcut for the per-slab 2D form: the spacing equals the thickness.
        /// </summary>
        public ImageSeries2D[] GetSlabSeries2D(float fSlabThickness)
        {
            return GetSlabSeries2D(fSlabThickness, fSlabThickness);
        }

        /// <summary>
        /// Asks the native controller for one 3D series of slabs; a null native pointer becomes a
        /// null return, otherwise the pointer is wrapped in a managed ImageSeries3D.
        /// </summary>
        public ImageSeries3D GetSlabSeries(float fSlabThickness, float fSlabSpacing)
        {
            unsafe
            {
                QuataTia.ImageSeries3D* pSlabs = Module1.GetSlabSeries(m_pCoreController, fSlabThickness, fSlabSpacing);
                if (pSlabs == null)
                    return null;
                return new ImageSeries3D(pSlabs);
            }
        }

        public ImageSeries2D[] GetSlabSeries2D(float fSlabThickness, float fSlabSpacing)
        {
            unsafe
            {
                // The array is sized from GetNumSlabs with the same thickness and spacing that
                // GetSlabSeries2D then receives, so the two native calls have to agree on the
                // count.
                QuataTia.ImageSeries2D*[] ppSlabs = new QuataTia.ImageSeries2D*[Module1.GetNumSlabs(m_pCoreController, fSlabThickness, fSlabSpacing)];
                // fixed pins the pointer array so the native call can write into it; when the
                // count is zero, C# yields a null pp.
                fixed (QuataTia.ImageSeries2D** pp = ppSlabs)
                {
                    // On a false result the method returns null, so callers never get the
                    // partially filled array.
                    if (!Module1.GetSlabSeries2D(m_pCoreController, fSlabThickness, fSlabSpacing, pp))
                        return null;
                }
                ImageSeries2D[] pSlabs = new ImageSeries2D[ppSlabs.Length];
                // Each native pointer is wrapped one-to-one, keeping the native order in the
                // managed array.
                for (int i = 0; i < ppSlabs.Length; i++)
                    pSlabs[i] = new ImageSeries2D(ppSlabs[i]);
                return pSlabs;
            }
        }

        #endregion

        #region ThickSlabModule specific tools

        /// <summary>
        /// Write-only; switches between the slab tool set and the annotation tool by popping and
        /// pushing ThickSlabToolType numbers, not ThickSlabToolState numbers.
        /// </summary>
        public ThickSlabToolState InteractionMode
        {
            set
            {
                // ThickSlabToolState.WindowLevel matches no case, so assigning it changes nothing.
                switch (value)
                {
                    case ThickSlabToolState.ThickSlab:
                        // Annotation is popped first; then WindowLevel and ThickSlab are pushed,
                        // in that order.
                        PopToolState((int)ThickSlabToolType.Annotation);

                        PushToolState((int)ThickSlabToolType.WindowLevel);
                        PushToolState((int)ThickSlabToolType.ThickSlab);
                        break;

                    case ThickSlabToolState.Annotation:
                        // Pops ThickSlab, then WindowLevel, the reverse of the order in which the
                        // ThickSlab case pushes them, before pushing Annotation.
                        PopToolState((int)ThickSlabToolType.ThickSlab);
                        PopToolState((int)ThickSlabToolType.WindowLevel);

                        PushToolState((int)ThickSlabToolType.Annotation);
                        break;
                }
            }
        }
        
        /// <summary>
        /// Values 0, 1, 2 by position; only used to pick a case in InteractionMode and never passed
        /// on as a number.
        /// </summary>
        public enum ThickSlabToolState
        {
            ThickSlab,
            Annotation,
            WindowLevel
        }

        /// <summary>
        /// These numbers are what PushToolState and PopToolState receive; WindowLevel is 3, so 2 is
        /// unused, and they differ from ThickSlabToolState, where WindowLevel is 2.
        /// </summary>
        public enum ThickSlabToolType
        {
            ThickSlab = 0,
            Annotation = 1,
            WindowLevel = 3
        }
        
        
        #endregion

        #region view controls
        
        /// <summary>
        /// Plain field accessors; a setter only swaps the field and does not attach the new control
        /// to the native controller, which happens only in Initialize.
        /// </summary>
        public ViewControl AcquisitionView
        {
            set
            {
                m_pAcquisitionViewCtrl = value;
            }
            get
            {
                return m_pAcquisitionViewCtrl;
            }
        }

        public ViewControl ObliqueView
        {
            set
            {
                m_pObliqueViewCtrl = value;
            }
            get
            {
                return m_pObliqueViewCtrl;
            }
        }

        public ViewControl ThickSlabView
        {
            set
            {
                m_pThickSlabViewCtrl = value;
            }
            get
            {
                return m_pThickSlabViewCtrl;
            }
        }
        
        #endregion

        #region Cinematic Properties

        /// <summary>
        /// The cinematic properties keep no managed copy: each get and set goes straight to the
        /// native controller, so a get after a set returns whatever the native side stored.
        /// </summary>
        public float CinematicFPS
        {
            set
            {
                unsafe
                {
                    Module1.SetCinematicFPS(m_pCoreController, value);
                }
            }
            get
            {
                unsafe
                {
                    return Module1.GetCinematicFPS(m_pCoreController);
                }
            }
        }

        public bool CinematicMode
        {
            set
            {
                unsafe
                {
                    Module1.SetCinematicMode(m_pCoreController, value);
                }
            }
            get
            {
                unsafe
                {
                    return Module1.GetCinematicMode(m_pCoreController);
                }
            }
        }

        public CinematicSize CinematicControlSize
		{
            set
            {
                unsafe
                {
                    // A cast between the two enums keeps the numeric value, so Small 0, Medium 1
                    // and Large 2 must line up with the native CinematicSize members.
                    Module1.SetCinematicControlSize(m_pCoreController, (CinematicConstants.CinematicControl.CinematicSize)value);
                }
            }
            get
            {
                unsafe
                {
                    return (CinematicSize)Module1.GetCinematicControlSize(m_pCoreController);
                }
            }
        }

        public enum CinematicSize
        {
            Small,
            Medium,
            Large
        }

        public bool CinematicVisible
        {
            set
            {
                unsafe
                {
                    Module1.SetCinematicVisible(m_pCoreController, value);
                }
            }
            get
            {
                unsafe
                {
                    return Module1.GetCinematicVisible(m_pCoreController);
                }
            }
        }

        public bool SlabThicknessVisible
        {
            set
            {
                unsafe
                {
                    Module1.SetSlabThicknessVisible(m_pCoreController, value);
                }

            }
            get
            {
                unsafe
                {
                    return Module1.GetSlabThicknessVisible(m_pCoreController);
                }
            }
        }

        /// <summary>
        /// The snap mode is converted by value, like CinematicSize; fXPos and fYPos are passed on
        /// unchanged.
        /// </summary>
        public void SetCinematicPosition(float fXPos, float fYPos, CinematicSnapTo eSnapTo)
        {
            unsafe
            {
                Module1.SetCinematicPosition(m_pCoreController, fXPos, fYPos, (CinematicConstants.CinematicControl.CinematicSnapTo)eSnapTo);
            }
        }

        /// <summary>
        /// BottomLeft 0 through Floating 4 by position, matched by number to the native
        /// CinematicSnapTo.
        /// </summary>
        public enum CinematicSnapTo
        {
            BottomLeft,
            TopLeft,
            BottomRight,
            TopRight,
            Floating
        }

        #endregion

        #region Common Properties

        /// <summary>
        /// SlabThickness and SlabDefaultThickness are separate native values; setting one does
        /// nothing here to the other.
        /// </summary>
        public float SlabThickness
        {
            set
            {
                unsafe
                {
                    Module1.SetSlabThickness(m_pCoreController, value);
                }
            }
            get
            {
                unsafe
                {
                    return Module1.GetSlabThickness(m_pCoreController);
                }
            }
        }

        public float SlabDefaultThickness
        {
            set
            {
                unsafe
                {
                    Module1.SetSlabDefaultThickness(m_pCoreController, value);
                }
            }
            get
            {
                unsafe
                {
                    return Module1.GetSlabDefaultThickness(m_pCoreController);
                }
            }
        }

        /// <summary>
        /// Width and center are read and written separately; WindowLevelChangedEvent carries no
        /// values, so subscribers read these properties to get the new window.
        /// </summary>
        public float WindowWidth
        {
            set
            {
                unsafe
                {
                    Module1.SetWindowWidth(m_pCoreController, value);
                }
            }
            get
            {
                unsafe
                {
                    return Module1.GetWindowWidth(m_pCoreController);
                }
            }
        }

        public float WindowCenter
        {
            set
            {
                unsafe
                {
                    Module1.SetWindowCenter(m_pCoreController, value);
                }
            }
            get
            {
                unsafe
                {
                    return Module1.GetWindowCenter(m_pCoreController);
                }
            }
        }

        /// <summary>
        /// Metadata visibility goes through the base class with the ViewType index: Acquisition 0,
        /// Oblique 1, Slabbing 2, the same indices the views were attached under.
        /// </summary>
        public bool AcquisitionMetaDataVisible
        {
            set
            {
                SetMetaDataVisible(value, (int)ViewType.vtAcquisition);
            }
            get
            {
                return GetMetaDataVisible((int)ViewType.vtAcquisition);
            }
        }

        public SlabRenderMode RenderMode
        {
            set
            {
                unsafe
                {
                    // Converted by value: Maximum 0, Minimum 1 and Mean 2 map onto the native
                    // SlabRenderMode numbers.
                    Module1.SetRenderMode(m_pCoreController, (RenderingConstants.SlabRenderMode.SlabRenderMode)value);
                }
            }
            get
            {
                unsafe
                {
                    return (SlabRenderMode)Module1.GetRenderMode(m_pCoreController);
                }
            }
        }

        public bool ObliqueMetaDataVisible
        {
            set
            {
                SetMetaDataVisible(value, (int)ViewType.vtOblique);
            }
            get
            {
                return GetMetaDataVisible((int)ViewType.vtOblique);
            }
        }

        public bool SlabMetaDataVisible
        {
            set
            {
                SetMetaDataVisible(value, (int)ViewType.vtSlabbing);
            }
            get
            {
                return GetMetaDataVisible((int)ViewType.vtSlabbing);
            }
        }

        /// <summary>
        /// Full and interactive quality are two separate native settings, forwarded unchanged with
        /// no range check here.
        /// </summary>
        public float FullQuality
        {
            set
            {
                unsafe
                {
                    Module1.SetFullQuality(m_pCoreController, value);
                }
            }
            get
            {
                unsafe
                {
                    return Module1.GetFullQuality(m_pCoreController);
                }
            }
        }

        public float InteractiveQuality
        {
            set
            {
                unsafe
                {
                    Module1.SetInteractiveQuality(m_pCoreController, value);
                }
            }
            get
            {
                unsafe
                {
                    return Module1.GetInteractiveQuality(m_pCoreController);
                }
            }
        }

        /// <summary>
        /// Each overload below converts ViewType to int and calls the version that takes a view
        /// index; without the int cast the call would bind back to this overload and recurse.
        /// </summary>
        public void SetMetadataDisplayItem(String strKey, DisplayQuadrant eQuadrant, String strFormat, ViewType viewType)
        {
            SetMetadataDisplayItem(strKey, eQuadrant, strFormat, (int)viewType);
        }
        
        public void SetMetadataTextFont(TextFont textFont, ViewType viewType)
        {
            SetMetadataTextFont(textFont, (int)viewType);
        }
        
        public void SetMetaDataTextVerticalSpacing(float fCharHeight, ViewType viewType)
        {
            SetMetaDataTextVerticalSpacing(fCharHeight, (int)viewType);
        }
        
        public void SetMetaDataTextColor(float fRed, float fGreen, float fBlue, float fAlpha, ViewType viewType)
        {
            SetMetaDataTextColor(fRed, fGreen, fBlue, fAlpha, (int)viewType);
        }
        
        public void ClearMetaDataDisplayItems(ViewType viewType)
        {
            ClearMetaDataDisplayItems((int)viewType);
        }

        /// <summary>
        /// The numbers 0, 1, 2 are the view indices passed to AttachView and to the metadata
        /// methods, so reordering members would remap views.
        /// </summary>
        public enum ViewType
        {
            vtAcquisition,
            vtOblique,
            vtSlabbing
        }
        
        #endregion

        /// <summary>
        /// Leaves every view and the native controller null; Initialize reads that null to tell
        /// whether it has already run.
        /// </summary>
        public ThickSlabViewController()
            : base()
        {
            

            m_pAcquisitionViewCtrl = null;
            m_pObliqueViewCtrl = null;
            m_pThickSlabViewCtrl= null;
            
            unsafe { this.m_pCoreController = null; }	// first assignment necessary for proper Dispose 
                            
        }
        
        public override void Initialize(Component pFramework)
        {
            // The component initializes every controller it holds each time; create once.
            unsafe
            {
                // A repeat call returns here and keeps the views and callbacks from the first
                // call.
                if (m_pCoreController != null)
                {
                    return;
                }

                // The views are created before the native controller, and both exist before
                // AttachView, because each AttachView call needs the controller and a view.
                m_pAcquisitionViewCtrl = new ViewControl();
                m_pObliqueViewCtrl = new ViewControl();
                m_pThickSlabViewCtrl = new ViewControl();
                m_pCoreController = Module1.CreateThickSlabController(pFramework.GetFramework());
                // Each view is attached under its ViewType number, which the metadata methods
                // later use to address it.
                QuataTia.ViewController.AttachView(m_pCoreController, m_pAcquisitionViewCtrl.GetView(), (int)ViewType.vtAcquisition);
                QuataTia.ViewController.AttachView(m_pCoreController, m_pObliqueViewCtrl.GetView(), (int)ViewType.vtOblique);
                QuataTia.ViewController.AttachView(m_pCoreController, m_pThickSlabViewCtrl.GetView(), (int)ViewType.vtSlabbing);
                // Five native callbacks are registered, each wrapping one private On... handler
                // through Callback; the core controller must already exist because every setter
                // receives it.
                Module1.SetThicknessCallback(m_pCoreController, Callback(new VoidCallback.Delegate(OnThicknessChanged)));
                Module1.SetWindowLevelCallback(m_pCoreController, Callback(new WindowLevelCallback.Delegate(OnWindowLevelChanged)));
                Module1.SetSlabRenderModeCallback(m_pCoreController, Callback(new VoidCallback.Delegate(OnSlabRenderModeChanged)));
                Module1.SetSlabProgressCallback(m_pCoreController, Callback(new SlabProgressHandlers.Delegate(OnSlabSeriesProgressChanged)));
                Module1.SetCinematicCallback(m_pCoreController, Callback(new CinematicHandlers.Delegate(OnCinematicChanged)));
                // Annotation callbacks are registered last, once the core controller is set.
                RegisterAnnotationCallbacks();
            }
        }

        private void OnThicknessChanged()
        {
            // Copying the event to a local before the null check means a subscriber removed
            // between the check and the call cannot cause a null invocation; the other handlers
            // follow the same pattern.
            ThicknessEventHandler handler = ThicknessChangedEvent;
            if (handler != null)
                handler();
        }

        /// <summary>
        /// The native callback supplies width and center, but the event is raised without them.
        /// </summary>
        private void OnWindowLevelChanged(float fWindowWidth, float fWindowCenter)
        {
            WindowLevelEventHandler handler = WindowLevelChangedEvent;
            if (handler != null)
                handler();
        }
        
        private void OnSlabRenderModeChanged()
        {
            SlabRenderModeEventHandler handler = SlabRenderModeChangedEvent;
            if (handler != null)
                handler();
        }

        /// <summary>
        /// Progress is passed through unchanged; its range is whatever the native side reports.
        /// </summary>
        private void OnSlabSeriesProgressChanged(float fProgress)
        {
            SlabSeriesProgressEventHandler handler = SlabSeriesProgressChangedEvent;
            if (handler != null)
                handler(fProgress);
        }
        
        private void OnCinematicChanged(bool bIsPlaying, float fFramesPerSec)
        {
            CinematicEventHandler handler = CinematicChangedEvent;
            if (handler != null)
                handler(bIsPlaying, fFramesPerSec);
        }

        /// <summary>
        /// Maximum 0, Minimum 1 and Mean 2 by position, cast by value to and from the native render
        /// mode in RenderMode.
        /// </summary>
        public enum SlabRenderMode
        {
            Maximum,
            Minimum,
            Mean
        }
        
        /// <summary>
        /// Both branches end in base.Dispose with the same disposing flag; the finally makes the
        /// true call run even if the try block throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
       
    }
}
