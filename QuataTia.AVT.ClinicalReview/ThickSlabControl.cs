/*
 * Hosts the thick-slab controller's three views, the acquired slice and the oblique cut stacked on
 * the left and the slab on the right, between two toolbars. The top toolbar picks the interaction
 * mode (thick slab, annotation, or measurement with the measurement dialog shown) and the slab
 * render mode; the bottom toolbar sets the slab thickness and plays or stops the cinematic at the
 * chosen frames per second. Changes coming back from the controller (thickness, render mode,
 * cinematic state) update the toolbars. The Load handler reads the controller to get its view
 * controls, so the controller assigned when the control first loads is the one it shows and
 * listens to.
 */
using System;
using System.Windows.Forms;
using QuataTia.AVT.Components;

namespace QuataTia.AVT.ClinicalReview
{
    public partial class ThickSlabControl : UserControl
    {
        /// <summary>
        /// Shared component that runs the controller; set through the Component property.
        /// </summary>
        public Component m_Component;
        public ThickSlabViewController m_ThickSlabViewController;

        /// <summary>
        /// Palette and results of the measurement tools; set through SetMeasurementDialog before
        /// the control loads.
        /// </summary>
        private MeasurementDialog m_MeasurementDialog;

        /// <summary>
        /// View controls fetched from the controller in the Load handler.
        /// </summary>
        private ViewControl m_AcquisitionView;
        private ViewControl m_ObliqueView;
        private ViewControl m_ThickSlabView;

        public ThickSlabControl()
        {
            InitializeComponent();
        }

        private void ThickSlabControl_Load(object sender, EventArgs e)
        {
            // get references to the acquisition, oblique and slab view controls
            m_AcquisitionView = m_ThickSlabViewController.AcquisitionView;
            m_ObliqueView = m_ThickSlabViewController.ObliqueView;
            m_ThickSlabView = m_ThickSlabViewController.ThickSlabView;
            m_AcquisitionView.Dock = DockStyle.Fill;
            m_ObliqueView.Dock = DockStyle.Fill;
            m_ThickSlabView.Dock = DockStyle.Fill;

            this.SuspendLayout();

            // add the views to the form
            ViewContainerLeft.Panel1.Controls.Add(m_AcquisitionView);
            ViewContainerLeft.Panel2.Controls.Add(m_ObliqueView);
            ViewContainer.Panel2.Controls.Add(m_ThickSlabView);

            this.ResumeLayout(false);

            // Tell the MeasurementDialog to register for the view controller's annotation events
            if (m_MeasurementDialog != null)
            {
                m_MeasurementDialog.RegisterForAnnotationEvents(m_ThickSlabViewController);
            }

            m_ThickSlabViewController.ThicknessChangedEvent += new ThickSlabViewController.ThicknessEventHandler(ThickSlabViewController_ThicknessChangedEvent);
            m_ThickSlabViewController.SlabRenderModeChangedEvent += new ThickSlabViewController.SlabRenderModeEventHandler(ThickSlabViewController_SlabRenderModeChangedEvent);
            m_ThickSlabViewController.CinematicChangedEvent += new ThickSlabViewController.CinematicEventHandler(ThickSlabViewController_CinematicChangedEvent);

            // show the controller's current settings in the toolbars
            ThickSlabViewController_ThicknessChangedEvent();
            ThickSlabViewController_SlabRenderModeChangedEvent();
            ThickSlabViewController_CinematicChangedEvent(m_ThickSlabViewController.CinematicMode, m_ThickSlabViewController.CinematicFPS);
        }

        /// <summary>
        /// Sets the dialog that Measure shows and that reports this view's measurements.
        /// </summary>
        public void SetMeasurementDialog(MeasurementDialog pDialog)
        {
            m_MeasurementDialog = pDialog;
        }

        #region Event Handlers

        // Setting a toolbar value to what it already holds raises no change event, so these
        // updates do not call the controller back.
        void ThickSlabViewController_ThicknessChangedEvent()
        {
            numericUpDownThickness.Value = (decimal)m_ThickSlabViewController.SlabThickness;
        }

        void ThickSlabViewController_SlabRenderModeChangedEvent()
        {
            toolStripComboBoxRenderMode.SelectedIndex = (int)m_ThickSlabViewController.RenderMode;
        }

        void ThickSlabViewController_CinematicChangedEvent(bool bIsPlaying, float fFramesPerSec)
        {
            tbrPlay.Checked = bIsPlaying;
            tbrPlay.Text = bIsPlaying ? "Stop" : "Play";
            numericUpDownFPS.Value = (decimal)fFramesPerSec;
        }

        #endregion Event Handlers

        #region Properties

        /// <summary>
        /// Show or hide the whole top or bottom tool strip; the plugin hides both for its embedded
        /// copy.
        /// </summary>
        public bool ShowTopToolBar
        {
            get { return this.toolBarMain.Visible; }
            set { this.toolBarMain.Visible = value; }
        }

        public bool ShowBottomToolBar
        {
            get { return this.toolBarBottom.Visible; }
            set { this.toolBarBottom.Visible = value; }
        }

        public Component Component
        {
            get { return m_Component; }
            set { m_Component = value; }
        }

        public ThickSlabViewController ViewController
        {
            get { return m_ThickSlabViewController; }
            set { m_ThickSlabViewController = value; }
        }

        #endregion Properties

        #region Click Methods

        /// <summary>
        /// Thick Slab, Annotate and Measure act as a group of exclusive buttons.
        /// </summary>
        private void SetActiveButton(ToolStripButton activeButton)
        {
            this.tbrThickSlab.Checked = activeButton == this.tbrThickSlab;
            this.tbrAnnotate.Checked = activeButton == this.tbrAnnotate;
            this.tbrMeasure.Checked = activeButton == this.tbrMeasure;
        }

        private void tbrThickSlab_Click(object sender, EventArgs e)
        {
            SetActiveButton(tbrThickSlab);
            m_ThickSlabViewController.InteractionMode = ThickSlabViewController.ThickSlabToolState.ThickSlab;
            m_MeasurementDialog.Hide();
        }

        private void tbrAnnotate_Click(object sender, EventArgs e)
        {
            SetActiveButton(tbrAnnotate);
            m_ThickSlabViewController.InteractionMode = ThickSlabViewController.ThickSlabToolState.Annotation;
            m_ThickSlabViewController.SetAnnotationType(AnnotationType.Text);
            m_MeasurementDialog.Hide();
        }

        /// <summary>
        /// The palette's current measurement tool is used, so reopening Measure resumes the last
        /// chosen one.
        /// </summary>
        private void tbrMeasure_Click(object sender, EventArgs e)
        {
            SetActiveButton(tbrMeasure);
            m_ThickSlabViewController.InteractionMode = ThickSlabViewController.ThickSlabToolState.Annotation;
            m_ThickSlabViewController.SetAnnotationType(m_MeasurementDialog.GetAnnotationType());
            m_MeasurementDialog.Show();
        }

        private void toolStripComboBoxRenderMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The items are listed in the order of SlabRenderMode, so the position is the mode.
            m_ThickSlabViewController.RenderMode = (ThickSlabViewController.SlabRenderMode)toolStripComboBoxRenderMode.SelectedIndex;
        }

        private void numericUpDownThickness_ValueChanged(object sender, EventArgs e)
        {
            m_ThickSlabViewController.SlabThickness = (float)numericUpDownThickness.Value;
        }

        /// <summary>
        /// tbrPlay uses CheckOnClick, so Checked already holds the new state when this runs.
        /// </summary>
        private void tbrPlay_CheckedChanged(object sender, EventArgs e)
        {
            m_ThickSlabViewController.CinematicMode = tbrPlay.Checked;
        }

        private void numericUpDownFPS_ValueChanged(object sender, EventArgs e)
        {
            m_ThickSlabViewController.CinematicFPS = (float)numericUpDownFPS.Value;
        }

        #endregion Click Methods
    }
}
