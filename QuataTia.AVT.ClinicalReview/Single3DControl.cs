/*
 * Hosts a 3D view and a histogram view in a split panel and keeps a toolbar in step with two
 * controllers: a preset controller that owns the rendering presets, and a 3D view controller built
 * on top of it. Toolbar clicks are forwarded to the controllers. Events coming back from them
 * (preset list changed, clipping or lens switched) update the buttons and the combo box. The Load
 * handler reads the controllers to get their view controls, so the controllers assigned when the
 * control first loads are the ones it shows and listens to. Progress and data calls are passed on
 * to the shared component.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using QuataTia.AVT.Components;

namespace QuataTia.AVT.ClinicalReview
{
    public partial class Single3DControl : UserControl
    {
        /// <summary>
        /// Shared component that runs the controllers. After the parameterless constructor it stays
        /// null until the Component property is assigned, and StartProgress, StopProgress and
        /// SetData all dereference it.
        /// </summary>
        public Component m_Component;
        /// <summary>
        /// Built from m_PresetViewController. Replacing one without the other leaves the 3D view
        /// bound to a different preset controller than the one this control lists presets from.
        /// </summary>
        public Single3DViewController m_Single3DViewController;
        public PresetViewController m_PresetViewController;

        /// <summary>
        /// Registers nothing with a component, so the Component property must be set before
        /// StartProgress, StopProgress or SetData is used.
        /// </summary>
        public Single3DControl()
        {
            InitializeComponent();

            m_PresetViewController = new PresetViewController();
            m_Single3DViewController = new Single3DViewController(m_PresetViewController);
        }

        /// <summary>
        /// Registers the preset controller before the 3D view controller and initializes the
        /// component only after both are added.
        /// </summary>
        public Single3DControl(Component component)
        {
            InitializeComponent();

            m_Component = component;

            m_PresetViewController = new PresetViewController();
            m_Component.AddController(m_PresetViewController);

            m_Single3DViewController = new Single3DViewController(m_PresetViewController);
            m_Component.AddController(m_Single3DViewController);

            m_Component.Initialize();
        }
        
        /// <summary>
        /// View controls fetched from the controllers in the Load handler; they stay null until
        /// Load runs.
        /// </summary>
        private ViewControl m_Single3dView;
        private ViewControl m_HistogramView;

        /// <summary>
        /// Index of the last preset requested through SetCurrentPreset. It starts at 0, the same
        /// value as m_DefaultMIPPreset.
        /// </summary>
        private uint m_CurrentPresetIndex;
        /// <summary>
        /// The MIP button and SetData request index 0 in the preset list; the colour button and the
        /// Load handler request index 1.
        /// </summary>
        private const uint m_DefaultMIPPreset = 0;
        private const uint m_DefaultColorPreset = 1;
        private const uint m_NumberOfDefaultPresets = 2;
        /// <summary>
        /// Lens state kept apart from tbrLens.Checked. tbrLens_CheckedChanged flips it on every
        /// change of the button, so it mirrors the button only while both start in step.
        /// </summary>
        private bool m_bLensEnabled = false;
        
        private void Single3DControl_Load(object sender, EventArgs e)
        {
            // populate the views
            // get a reference to the 3d view control
            m_Single3dView = m_Single3DViewController.Single3DViewControl;

            // get a reference to the histogram view control
            m_HistogramView = m_PresetViewController.HistogramView;

            // add a callback to the preset view controller
            m_PresetViewController.PresetsChangedEvent += new PresetViewController.PresetsChangedEventHandler(PresetViewController_PresetsChangedEvent);

            // The 3D controller's clip and lens events drive the toolbar, so Measure is turned off
            // and disabled whenever either tool is active.
            m_Single3DViewController.ClipStateChanged += new Single3DViewController.ClipStateChangedHandler(Single3DViewController_ClipStateChangedEvent);
            m_Single3DViewController.LensStateChanged += new Single3DViewController.LensStateChangedHandler(Single3DViewController_LensStateChangedEvent);

            // Layout is suspended while both views are added, so no layout pass runs between the
            // two additions.
            this.SuspendLayout();

            // add the 3d view and the preset view to the form
            ViewContainer.Panel1.Controls.Add(m_Single3dView);
            ViewContainer.Panel2.Controls.Add(m_HistogramView);

            this.ResumeLayout(false);
            
            // load any available presets
            LoadPresets();

            // select the color preset as the current preset
            SetCurrentPreset(m_DefaultColorPreset);
        }

        #region Event Handlers

        // callback for preset view controller that is called whenever the list of presets changes
        void PresetViewController_PresetsChangedEvent()
        {
            // get the current list of presets from the view controller
            this.toolStripComboBoxPresets.Items.Clear();

            uint i;
            // The combo box is rebuilt from the controller's count on every call, so its positions
            // always match the controller's preset indices.
            for (i = 0; i < m_PresetViewController.GetPresetCount(); i++)
            {
                string presetName = m_PresetViewController.GetPresetName(i);                
                this.toolStripComboBoxPresets.Items.Add(presetName);
            }

            // if an active pretset exists in the controller, set the active preset index
            int activePresetIndex = m_PresetViewController.GetActivePreset();
            // The controller's active index is signed. Items.Clear has already left the combo box
            // with no selection, and a negative index or one past the list keeps it that way; with
            // three presets, an active index of 3 is ignored.
            if (activePresetIndex >= 0 && toolStripComboBoxPresets.Items.Count > 0 && activePresetIndex < toolStripComboBoxPresets.Items.Count)
            {
                // Changing SelectedIndex raises SelectedIndexChanged, which is wired to
                // toolStripComboBoxPresets_SelectedIndexChanged and passes the same index back to
                // SetCurrentPreset.
                toolStripComboBoxPresets.SelectedIndex = activePresetIndex;
            }

            // get the type of the current preset
            Preset activePreset = m_PresetViewController.GetPreset( m_PresetViewController.GetActivePreset() );
            // GetPreset receives the raw active index, which may be negative; a null result leaves
            // the mode buttons unchanged.
            if ( activePreset != null )
            {
                // Only Color and MIP presets move the mode buttons, each checking its own
                // mode; any other type leaves both buttons as they were.
                switch ( activePreset.Type )
                {
                    case PresetType.ColorPreset :
                        toolStripButtonColorMode.Checked = true;
                        toolStripButtonMIPMode.Checked = false;
                        break;
                    case PresetType.MipPreset :
                        toolStripButtonColorMode.Checked = false;
                        toolStripButtonMIPMode.Checked = true;                        
                        break;
                    default :
                        break;
                }
            }
        }

        /// Start a busy cycle with a user-defined message.
        /// <param name="message">Progress message</param>
        public void StartProgress(string message)
        {
            // Needs m_Component set; after the parameterless constructor that happens only through
            // the Component property.
            m_Component.StartProgress(message);
        }

        /// Ends a busy cycle started with StartProgress.
        public void StopProgress()
        {
            m_Component.StopProgress();
        }

        /// <summary>
        /// Sets the 3D control to display the given ImageSeries3D
        /// </summary>
        /// <param name="pVol">ImageSeries3D to load</param>
        public void SetData(ImageSeries3D pVol)
        {
            // Data goes to the component first, then the MIP preset is requested; SetCurrentPreset
            // skips that request if m_CurrentPresetIndex is already 0.
            m_Component.SetData(pVol);
            SetCurrentPreset(m_DefaultMIPPreset);
        }
        
        /// <summary>
        /// loads all of the presets from the defined preset directory
        /// </summary>
        /// 
        public void LoadPresets()
        {
            // read registry to get the preset path if one exists
            Microsoft.Win32.RegistryKey reg_key;
            // The preset folder comes from a value under the local machine hive. A missing key or
            // a missing value falls back to a fixed root directory.
            reg_key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\ValvoTra\QuataTia");

            if (reg_key != null && reg_key.GetValue("PresetPath") != null)
            {
                // there is a registry entry for the tool
                String val = (String)reg_key.GetValue("PresetPath");
                m_PresetViewController.SetPresetDirectory(val);
            }
            else
            {
                // no registry entry
                m_PresetViewController.SetPresetDirectory("c:\\");
            }

            if (reg_key != null)
            {
                reg_key.Close();
            }

            // Presets are read only after the directory is set, and the combo box is refilled
            // afterwards so it lists what was just loaded.
            m_PresetViewController.LoadPresets();

            // update the histogram dropdown list with the preset names
            UpdatePresetListBox();
        }
               
        /// <summary>
        /// updates the presets listed in the tool strip combo box
        /// </summary>
        private void UpdatePresetListBox()
        {
            // get the current list of prests from the view controller
            this.toolStripComboBoxPresets.Items.Clear();
            // Same rebuild as the change handler, but it always selects the first entry instead of
            // the controller's active preset.
            for (uint i = 0; i < m_PresetViewController.GetPresetCount(); i++)            
            {                
                string presetName = m_PresetViewController.GetPresetName(i);                
                this.toolStripComboBoxPresets.Items.Add(presetName);
            }

            if (toolStripComboBoxPresets.Items.Count > 0)
            {
                // Selecting index 0 raises SelectedIndexChanged, so SetCurrentPreset(0) follows;
                // while m_CurrentPresetIndex is still 0, that call changes nothing.
                toolStripComboBoxPresets.SelectedIndex = 0;
            }
        }

        #endregion Event Handlers

        #region Properties

        /// <summary>
        /// Shows or hides the whole top tool strip; the plugin hides it for its embedded copy.
        /// </summary>
        public bool ShowTopToolBar
        {
            get { return this.toolBarMain.Visible; }
            set { this.toolBarMain.Visible = value; }
        }

        public Component Component
        {
            get { return m_Component; }
            set { m_Component = value; }
        }

        /// <summary>
        /// The setters only swap references. Events subscribed in the Load handler stay on
        /// whichever controllers were present at that time.
        /// </summary>
        public Single3DViewController ViewController
        {
            get { return m_Single3DViewController; }
            set { m_Single3DViewController = value; }
        }

        public PresetViewController PresetViewController
        {
            get { return m_PresetViewController; }
            set { m_PresetViewController = value; }
        }
        #endregion Properties

        private void toolStripContainer1_TopToolStripPanel_Click(object sender, EventArgs e)
        {

        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        #region Click Methods
                
        /// <summary>
        /// Navigate and Measure act as a pair of exclusive buttons. Clearing tbrMeasure.Checked
        /// here raises tbrMeasure_CheckedChanged, which returns the view to navigation.
        /// </summary>
        private void tbrNavigate_Click(object sender, EventArgs e)
        {
            this.tbrNavigate.Checked = true;
            this.tbrMeasure.Checked = false;            
        }

        private void tbrMeasure_Click(object sender, EventArgs e)
        {
            this.tbrNavigate.Checked = false;
            this.tbrMeasure.Checked = true;
        }

        /// <summary>
        /// tbrLens has no CheckOnClick, so the click flips Checked by hand, and
        /// tbrLens_CheckedChanged does the actual lens switch.
        /// </summary>
        private void tbrLens_Click(object sender, EventArgs e)
        {
            tbrLens.Checked = !tbrLens.Checked;
        }

        /// <summary>
        /// Checking Measure selects the 3D measurement annotation mode. Any uncheck, whether from
        /// Navigate or from the clip or lens handlers, goes back to navigation.
        /// </summary>
        private void tbrMeasure_CheckedChanged(object sender, EventArgs e)
        {
            if (this.tbrMeasure.Checked == true)
            {
                m_Single3DViewController.InteractionMode = Single3DToolState.MeasurementState;
                m_Single3DViewController.SetAnnotationType(AnnotationType.Line3D);
            }
            else
            {
                m_Single3DViewController.InteractionMode = Single3DToolState.NavigationState;
            }
        }

        /// <summary>
        /// Update repaints invalidated areas at once, so the lens change shows without waiting for
        /// the next paint cycle.
        /// </summary>
        private void tbrLens_CheckedChanged(object sender, EventArgs e)
        {
            m_bLensEnabled = !m_bLensEnabled;
            m_Single3DViewController.EnableLens(m_bLensEnabled);
            this.Update();
        }

        private void toolStripButtonMIP_Click(object sender, EventArgs e)
        {
            SetCurrentPreset(m_DefaultMIPPreset);
        }

        private void toolStripButtonColorMode_Click(object sender, EventArgs e)
        {
            SetCurrentPreset(m_DefaultColorPreset);
        }

        /// <summary>
        /// Skips the call when the index has not changed. For example, after the colour button sets
        /// 1, pressing it again does nothing, while the MIP button then passes 0 and activates it.
        /// </summary>
        private void SetCurrentPreset(uint nPresetID)
        {
            if (nPresetID != m_CurrentPresetIndex)
            {
                m_CurrentPresetIndex = nPresetID;
                m_PresetViewController.SetActivePreset(m_CurrentPresetIndex);
            }
        }

        private void toolStripComboBoxPresets_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Fed by SelectedIndexChanged. The combo box position is used directly as the preset
            // index, which works because both refill loops add names in index order.
            SetCurrentPreset(Convert.ToUInt32(toolStripComboBoxPresets.SelectedIndex));
        }

        /// <summary>
        /// toolStripButtonClippingPlanes uses CheckOnClick, so Checked already holds the new state
        /// when this runs.
        /// </summary>
        private void toolStripClippingPlanes_Click(object sender, EventArgs e)
        {
            // call the method to change the state of the clipping control
            m_Single3DViewController.EnableClippingPlanes(toolStripButtonClippingPlanes.Checked);            
        }

        private void tsButtonPresetEditor_Click(object sender, EventArgs e)
        {
            // show the material editor
            m_PresetViewController.ShowMaterialEditor(true);
        }

        // callback for the Single3D view controller that is called whenever the state
        // of the cliiping planes state changes
        void Single3DViewController_ClipStateChangedEvent(bool bState)
        {
            // if the mode change is to enable clipping, uncheck barMeasure
            // and change the interaction mode of the 3D view.
            if (bState == true)
            {
                // Enabling clipping forces Navigate and disables Measure. Unchecking Measure
                // raises its CheckedChanged and sets the interaction mode to navigation.
                this.tbrNavigate.Checked = true;
                this.tbrMeasure.Checked = false;
                this.tbrMeasure.Enabled = false;
                this.toolStripButtonClippingPlanes.Checked = true;
            }
            else
            {
                // Measure is re-enabled only when the lens is also off, because either active tool
                // keeps it disabled.
                this.toolStripButtonClippingPlanes.Checked = false;
                // enable the measurement button if lens is disabled
                if (tbrLens.Checked == false)
                    this.tbrMeasure.Enabled = true;
            }
        }

        // callback for the Single3D view controller that is called whenever the state
        // of the lens changes
        void Single3DViewController_LensStateChangedEvent(bool bState)
        {
            if (bState == true)
            {
                // Lens counterpart of the clipping handler, with the same effect on Navigate and
                // Measure.
                this.tbrNavigate.Checked = true;
                this.tbrMeasure.Checked = false;
                this.tbrMeasure.Enabled = false;
                // If the button was not already checked, this raises tbrLens_CheckedChanged, which
                // flips m_bLensEnabled and calls EnableLens again.
                this.tbrLens.Checked = true;
            }
            else
            {
                // If the button was checked, this also raises tbrLens_CheckedChanged, with the
                // same flag flip and EnableLens call.
                this.tbrLens.Checked = false;
                // enable the measurement button if clipping is disabled
                if (this.toolStripButtonClippingPlanes.Checked == false)
                    this.tbrMeasure.Enabled = true;
            }          
        }

        #endregion Click Methods

    }
}
