using System;
using System.Drawing;

using QuataTia; //ViewController class
using static QuataTia.NativeMethods;

namespace QuataTia.AVT
{
    public partial class CalciumScoringViewController : ViewController
    {
        /// <summary>
        /// Delegate for WindowLevel change events
        /// </summary>
        public delegate void WindowLevelEventHandler();

        /// <summary>
        /// Delegate for slice change events
        /// </summary>
        public delegate void SliceChangedHandler();

        /// <summary>
        /// Occurs when Window/Level values have changed
        /// </summary>
        public event WindowLevelEventHandler WindowLevelChangedEvent;

        /// <summary>
        /// Occurs when the current 2d view slice has changed
        /// </summary>
        public event SliceChangedHandler SliceChangedEvent;

        private ViewControl m_pSingle2dViewCtrl;
        
        /// <summary>
        /// Called when Window/Level values have changed
        /// </summary>
        /// <param name="fWindowWidth"> Window width </param> 
        /// <param name="fWindowCenter"> Window center </param>
        private void OnWindowLevelChanged(float fWindowWidth, float fWindowCenter)
        {
            // Check if user is listening for WindowLevel change events
            if (WindowLevelChangedEvent != null)
                WindowLevelChangedEvent();
        }

        /// <summary>
        /// Called when the rendered slice has changed
        /// </summary>
        /// <param name="nCurrentIndex"> Current 2d view slice index</param> 
        /// <param name="nNumSlices"> Number of slices available in the current 2d view</param> 
        private void OnSliceChanged(Int32 nCurrentIndex, Int32 nNumSlices)
        {
            // Check if user is listening for slice change events
            if (SliceChangedEvent != null)
                SliceChangedEvent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        unsafe public CalciumScoringViewController()
        {
            bool bSuccess = false;

            try
            {
                m_pSingle2dViewCtrl = null;
                m_pCoreController = null;
                m_bEnableCalciumHighlighting = false;
                bSuccess = true;
            }
            finally
            {
                if (bSuccess == false)
                {
                    base.Dispose(true);
                }
            }
        }


        /// <summary>
        /// Creates the native controller and its view control on the component's framework
        /// </summary>
        unsafe public override void Initialize(Component pFramework)
        {
            // The component initializes every controller it holds each time; create once.
            if (m_pCoreController != null)
            {
                return;
            }

            m_pSingle2dViewCtrl = new ViewControl();
            m_pCSViewController = CalciumScoringViewController_Create(pFramework.GetFramework());
            m_pCoreController = (QuataTia.ViewController*)m_pCSViewController;
            QuataTia.ViewController.AttachView(m_pCoreController, m_pSingle2dViewCtrl.GetView(), 0);
            CalciumScoringViewController_SetWindowLevelCallback(m_pCSViewController, Callback(new WindowLevelHandlers.Delegate(OnWindowLevelChanged)));
            CalciumScoringViewController_SetSliceCallback(m_pCSViewController, Callback(new SliceChangedHandlers.Delegate(OnSliceChanged)));
            RegisterAnnotationCallbacks();
        }

    #region Dispose Pattern Implementation
    
        /// <summary>
        /// Dispose any disposable objects that may have been allocated.
        /// </summary>
        /// <param name="disposing">indicates user has called Dispose or IL finalizer</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                try
                {
                    //User requested object's destruction so clean up current object
                }
                finally
                {
                    // Always call down the stack so our parents release their resources
                    base.Dispose(true);
                }
            }
            else // Dispose called via the IL Finalizer(unknown stack) so Only release native objects
            {
                base.Dispose(false);
            }

            return;
        }

    #endregion


    #region Properties

        /// <summary>
        /// Gets or Sets the view control this CalciumScoring controller is responsible for
        /// </summary>
        public ViewControl CalciumScoringViewControl
        {
            get
            {
                return m_pSingle2dViewCtrl;
            }
            set
            {
                m_pSingle2dViewCtrl = value;
            }
        }

        /// <summary>
        /// Gets the VesselManager
        /// </summary>
        unsafe public VesselManager VesselManager
        {
            get
            {
                return new VesselManager(CalciumScoringViewController_GetVesselManager(m_pCSViewController));  
            }
        }

        /// <summary>
        /// Gets the ReportManager
        /// </summary>
        unsafe public ReportManager ReportManager
        {
            get
            {
                return new ReportManager(CalciumScoringViewController_GetReportManager(m_pCSViewController));  
            }
        }

        /// <summary>
        /// Gets the 2d view slice that is currently being rendered
        /// </summary>
        unsafe public UInt32 SliceIndex
        {
            get
            {
                return CalciumScoringViewController_GetSliceIndex(m_pCSViewController); 
            }
            set
            {
                CalciumScoringViewController_SetSliceIndex(m_pCSViewController, value);
            }
        }

        /// <summary>
        /// Sets the current interaction mode of the calcium scoring view controller
        /// </summary>
        unsafe public CalciumScoringToolState InteractionMode
        {
            set
            {
                CalciumScoringViewController_SetToolState(m_pCSViewController, (QuataTia.CalciumScoringToolState.ToolState)value);
            }
        }

        /// <summary>
        /// Gets or Sets the window-width
        /// </summary>
        unsafe public float WindowWidth
        {
            get
            {
                return CalciumScoringViewController_GetWindowWidth(m_pCSViewController);
            }
            set
            {
                CalciumScoringViewController_SetWindowWidth(m_pCSViewController, value);
            }
        }

        /// <summary>
        /// Gets or Sets the window-center
        /// </summary>
        unsafe public float WindowCenter
        {
            get
            {
                return CalciumScoringViewController_GetWindowCenter(m_pCSViewController);
            }
            set
            {
                CalciumScoringViewController_SetWindowCenter(m_pCSViewController, value);
            }
        }

        /// <summary>
        /// Gets or Sets whether the View MetaData is Visible or Not
        /// </summary>
        public new bool MetaDataVisible
        {
            get
            {
                return GetMetaDataVisible(0); 
            }
            set
            {
                SetMetaDataVisible(value, 0);
            }
        }

        /// <summary>
        /// Sets the Calcium Color
        /// </summary>
        unsafe public System.Drawing.Color CalciumColor
        {
            get
            {
                float fRed, fGreen, fBlue, fAlpha;
                CalciumScoringViewController_GetCalciumColor(m_pCSViewController, &fRed, &fGreen, &fBlue, &fAlpha);
                return System.Drawing.Color.FromArgb((int)(fAlpha * 255.0f + 0.5f), (int)(fRed * 255.0f + 0.5f), (int)(fGreen * 255.0f + 0.5f), (int)(fBlue * 255.0f + 0.5f));
            }
            set
            {
                CalciumScoringViewController_SetCalciumColor(m_pCSViewController, value.R / 255.0f, value.G / 255.0f, value.B / 255.0f, value.A / 255.0f);
            }
        }

        /// <summary>
        /// Sets the Selection Color
        /// </summary>
        unsafe public System.Drawing.Color SelectionColor
        {
            get
            {
                float fRed, fGreen, fBlue, fAlpha;
                CalciumScoringViewController_GetSelectionColor(m_pCSViewController, &fRed, &fGreen, &fBlue, &fAlpha);
                return System.Drawing.Color.FromArgb((int)(fAlpha * 255.0f + 0.5f), (int)(fRed * 255.0f + 0.5f), (int)(fGreen * 255.0f + 0.5f), (int)(fBlue * 255.0f + 0.5f));
            }
            set
            {
                CalciumScoringViewController_SetSelectionColor(m_pCSViewController, value.R / 255.0f, value.G / 255.0f, value.B / 255.0f, value.A / 255.0f);
            }
        }

        private bool m_bEnableCalciumHighlighting;
        /// <summary>
        /// Gets or Sets EnableCalciumHighlighting
        /// </summary>
        unsafe public bool EnableCalciumHighlighting
        {
            get
            {
                return m_bEnableCalciumHighlighting;
            }
            set
            {
                CalciumScoringViewController_SetActualCalciumHighlighting(m_pCSViewController, value);
                m_bEnableCalciumHighlighting = value;
            }
        }

    #endregion

    #region Functions

        /// <summary>
        /// Sets a metadata display item of the view
        /// </summary>
        public void SetMetadataDisplayItem(string strKey, DisplayQuadrant eQuadrant, string strFormat)
        { 
            SetMetadataDisplayItem(strKey, eQuadrant, strFormat, 0);
        }

        public void SetMetadataTextFont(TextFont textFont)
        {            
            SetMetadataTextFont(textFont, 0);
        }

        public void SetMetaDataTextVerticalSpacing(float fCharHeight)
        {
            SetMetaDataTextVerticalSpacing(fCharHeight, 0);
        }

        public void SetMetaDataTextColor(float fRed, float fGreen, float fBlue, float fAlpha)
        {
             SetMetaDataTextColor(fRed, fGreen, fBlue, fAlpha, 0);
        }
 

        public void ClearMetaDataDisplayItems()
        {
             ClearMetaDataDisplayItems(0);
        }

        unsafe private QuataTia.CalciumScoringViewController* m_pCSViewController;

    #endregion
    }
}
