/*
 * Drives a native single 3D view. Initialize creates the native controller from the framework and
 * from the preset view controller given at construction, attaches a new ViewControl, and registers
 * clip, lens and annotation callbacks. Until then m_pCoreController is null: the methods that
 * check it do nothing, and Get3DViewController returns null. InteractionMode switches between the
 * navigation tools and measurement by popping and pushing tool states. Native clip and lens
 * notifications come back as ClipStateChanged and LensStateChanged. Dispose leaves release of the
 * native controller to the base class.
 */
namespace QuataTia.AVT
{
    public unsafe class Single3DViewController : ViewController
    {
        #region members \ constructor
        private PresetViewController m_pPresetViewController;

        // the view controls
        private ViewControl m_pSingle3dViewCtrl;

        public Single3DViewController(PresetViewController pPresetViewController)
        {
            try
            {
                m_pPresetViewController = pPresetViewController;
                m_pSingle3dViewCtrl = null;

                // The native controller stays null here and is created in Initialize.
                m_pCoreController = null;
            }
            catch
            {
                // failsafe dispose
                base.Dispose(true);
                // If construction throws, the base class releases what it holds before the
                // exception is rethrown.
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

            m_pSingle3dViewCtrl = new ViewControl();
            // The native controller is built on the framework's native object and on the core
            // controller of the preset view controller passed to the constructor.
            m_pCoreController = (QuataTia.ViewController*)QuataTia.Single3DViewController.Create(pFramework.GetFramework(), m_pPresetViewController.GetCoreController());
            QuataTia.ViewController.AttachView(m_pCoreController, m_pSingle3dViewCtrl.GetView(), 0);
            // Callback stores each delegate in the base class list, so the function pointers stay
            // valid for this controller's life. These calls and RegisterAnnotationCallbacks all
            // use m_pCoreController, so they must follow Create.
            Module1.SetClipStateCallback((QuataTia.Single3DViewController*)m_pCoreController, Callback(new BoolCallback.Delegate(OnClipStateChanged)));
            Module1.SetLensStateCallback((QuataTia.Single3DViewController*)m_pCoreController, Callback(new BoolCallback.Delegate(OnLensStateChanged)));
            RegisterAnnotationCallbacks();
        }

        #endregion

        #region public properties
        public ViewControl Single3DViewControl
        {
            get
            {
                return m_pSingle3dViewCtrl;
            }
            set
            {
                // The setter only replaces the managed reference; the view attached to the native
                // controller in Initialize stays attached.
                m_pSingle3dViewCtrl = value;
            }
        }
        #endregion

        #region public interaction methods

        public Single3DToolState InteractionMode
        {
            set
            {
                switch (value)
                {
                    // Navigation and lens select the same set: measurement is removed, and
                    // navigation, clip and lens are pushed together.
                    case Single3DToolState.NavigationState:
                    case Single3DToolState.LensState:
                        {
                            PopToolState(Single3DToolState.MeasurementState);
                            PushToolState(Single3DToolState.NavigationState);
                            PushToolState(Single3DToolState.ClipState);
                            PushToolState(Single3DToolState.LensState);
                        }
                        break;

                    // Measurement removes all three navigation tools before pushing itself. Any
                    // other value changes nothing.
                    case Single3DToolState.MeasurementState:
                        {
                            PopToolState(Single3DToolState.NavigationState);
                            PopToolState(Single3DToolState.ClipState);
                            PopToolState(Single3DToolState.LensState);
                            PushToolState(Single3DToolState.MeasurementState);
                        }
                        break;
                }
            }
        }

        // toggle the clipping planes
        public void EnableClippingPlanes(bool bTurnOnClippingPlanes)
        {
            if (m_pCoreController != null)
            {
                Module1.EnableClippingPlanes((QuataTia.Single3DViewController*)m_pCoreController, bTurnOnClippingPlanes);
            }
        }

        // toggle the lens
        public void EnableLens(bool bEnabled)
        {
            if (m_pCoreController != null)
            {
                Module1.EnableLens((QuataTia.Single3DViewController*)m_pCoreController, bEnabled);
            }
        }

        public QuataTia.Single3DViewController* Get3DViewController()
        {
            return (QuataTia.Single3DViewController*)m_pCoreController;
        }

        public void SetInteractiveQuality(float quality)
        {
            if (m_pCoreController != null)
            {
                Module1.SetInteractiveQuality((QuataTia.Single3DViewController*)m_pCoreController, quality);
            }
        }
        #endregion

        #region event handlers

        private void ReleaseManaged()
        {
        }

        //Event handling/ delegate
        public delegate void ClipStateChangedHandler(bool bState);
        // clip state changed e.g. on / off
        public event ClipStateChangedHandler ClipStateChanged;
        protected void raise_ClipStateChanged(bool bState)
        {
            // Copying the event to a local avoids invoking a handler list that became null after
            // the check.
            ClipStateChangedHandler Handler = ClipStateChanged;
            if (Handler != null)
            {
                Handler(bState);
            }
        }

        public delegate void LensStateChangedHandler(bool bState);
        public event LensStateChangedHandler LensStateChanged;
        protected void raise_LensStateChanged(bool bState)
        {
            LensStateChangedHandler Handler = LensStateChanged;
            if (Handler != null)
            {
                Handler(bState);
            }
        }

        /// <summary>
        /// Native code calls this through the delegate registered in Initialize.
        /// </summary>
        private void OnClipStateChanged(bool bState)
        {
            this.raise_ClipStateChanged(bState);
        }

        void OnLensStateChanged(bool bState)
        {
            this.raise_LensStateChanged(bState);
        }

        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The finally block makes the base class release the native controller even if the
                // managed cleanup throws.
                try
                {
                    ReleaseManaged();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // With disposing false, the base Dispose releases nothing.
                base.Dispose(false);
            }
        }
        #endregion
    }
}
