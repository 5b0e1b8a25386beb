/*
 * Wraps a native 2D view controller. Initialize creates it once, attaches it to its own view
 * control at index 0 and registers the window-level and annotation callbacks. Window width and
 * center are read and written straight through to native code, and the metadata overlay methods
 * forward to the base class with the same index 0. Setting InteractionMode reorders the tool-state
 * stack, and a native window-level change is raised as a parameterless .NET event.
 */
namespace QuataTia.AVT
{
    public unsafe class Single2DViewController : ViewController
    {
        #region members \ constructor

        // the view control
        private ViewControl m_pSingle2dViewCtrl;

        public Single2DViewController()
        {
            // If setup throws, the base cleanup still runs before the exception is rethrown.
            try
            {
                m_pSingle2dViewCtrl = null;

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

            // The view control must exist before AttachView, which takes its view at index 0.
            m_pSingle2dViewCtrl = new ViewControl();
            m_pCoreController = (QuataTia.ViewController*)QuataTia.Single2DViewController.Create(pFramework.GetFramework());
            QuataTia.ViewController.AttachView(m_pCoreController, m_pSingle2dViewCtrl.GetView(), 0);
            Module1.SetWindowLevelCallback(m_pCoreController, Callback(new WindowLevelCallback.Delegate(OnWindowLevelChanged)));
            // Annotation callbacks are registered only after the native controller exists and is
            // attached.
            RegisterAnnotationCallbacks();
        }

        #endregion

        #region public properties
        public ViewControl Single2DViewControl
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
        /// Reads and writes go straight to native code with no null check, so Initialize must have
        /// run first.
        /// </summary>
        public float WindowWidth
        {
            get
            {
                return Module1.GetWindowWidth((QuataTia.Single2DViewController*)m_pCoreController);
            }
            set
            {
                Module1.SetWindowWidth((QuataTia.Single2DViewController*)m_pCoreController, value);
            }
        }

        public float WindowCenter
        {
            get
            {
                return Module1.GetWindowCenter((QuataTia.Single2DViewController*)m_pCoreController);
            }
            set
            {
                Module1.SetWindowCenter((QuataTia.Single2DViewController*)m_pCoreController, value);
            }
        }

        /// <summary>
        /// The index 0 here and in the metadata methods below matches the index the view was
        /// attached at in Initialize.
        /// </summary>
        public bool MetaDataVisible
        {
            get
            {
                return base.GetMetaDataVisible(0);
            }
            set
            {
                base.SetMetaDataVisible(value, 0);
            }
        }
        #endregion

        #region public interaction methods

        /// <summary>
        /// Write-only; each mode first pops states from the other mode, then pushes its own.
        /// </summary>
        public Single2DToolState InteractionMode
        {
            set
            {
                switch (value)
                {
                    // Measurement is removed, then navigation and clip are pushed, so clip ends up
                    // last.
                    case Single2DToolState.NavigationState:
                        {
                            PopToolState(Single3DToolState.MeasurementState);
                            PushToolState(Single3DToolState.NavigationState);
                            PushToolState(Single3DToolState.ClipState);
                        }
                        break;

                    // Clip is popped and pushed again after measurement, so clip stays last on the
                    // stack.
                    case Single2DToolState.AnnotationState:
                        {
                            PopToolState(Single3DToolState.NavigationState);
                            PopToolState(Single3DToolState.ClipState);
                            PushToolState(Single3DToolState.MeasurementState);
                            PushToolState(Single3DToolState.ClipState);
                        }
                        break;
                }
            }
        }

        public void SetMetadataDisplayItem(string strKey, DisplayQuadrant eQuadrant, string strFormat)
        {
            base.SetMetadataDisplayItem(strKey, eQuadrant, strFormat, 0);
        }

        public void SetMetadataTextFont(TextFont textFont)
        {
            base.SetMetadataTextFont(textFont, 0);
        }

        public void SetMetaDataTextVerticalSpacing(float fCharHeight)
        {
            base.SetMetaDataTextVerticalSpacing(fCharHeight, 0);
        }

        public void SetMetaDataTextColor(float fRed, float fGreen, float fBlue, float fAlpha)
        {
            base.SetMetaDataTextColor(fRed, fGreen, fBlue, fAlpha, 0);
        }

        public void ClearMetaDataDisplayItems()
        {
            base.ClearMetaDataDisplayItems(0);
        }
        #endregion

        #region event handlers

        // Event handling/ delegate
        public delegate void WindowLevelEventHandler();
        public event WindowLevelEventHandler WindowLevelChangedEvent;
        // Raise event
        protected void raise_WindowLevelChangedEvent()
        {
            // Copying to a local keeps a handler removed mid-call from leaving a null delegate.
            WindowLevelEventHandler Handler = WindowLevelChangedEvent;
            if (Handler != null)
            {
                Handler();
            }
        }

        /// <summary>
        /// The new width and center are not passed on; subscribers can read WindowWidth and
        /// WindowCenter instead.
        /// </summary>
        private void OnWindowLevelChanged(float fWindowWidth, float fWindowCenter)
        {
            //transmit the window level to the ui so it can update the wl controls
            this.raise_WindowLevelChangedEvent();
        }

        #endregion

        #region Dispose
        /// <summary>
        /// Both branches pass the same flag to the base class, which does all the cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                base.Dispose(true);
            }
            else
            {
                base.Dispose(false);
            }
        }
        #endregion
    }
}
