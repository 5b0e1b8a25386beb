/*
 * Hosts the single 2D view under a toolbar with two exclusive buttons, Navigate and Measure, the
 * two interaction states the 2D view controller handles. Measure switches the controller to
 * annotation with the measurement tool picked in the measurement dialog and shows the dialog;
 * Navigate goes back to navigation and hides it. The Load handler reads the controller to get its
 * view control and registers the dialog for the controller's measurement events, so the controller
 * and dialog assigned when the control first loads are the ones it shows and reports.
 */
using System;
using System.Windows.Forms;
using QuataTia.AVT.Components;

namespace QuataTia.AVT.ClinicalReview
{
    public partial class Single2DControl : UserControl
    {
        /// <summary>
        /// Shared component that runs the controller; set through the Component property.
        /// </summary>
        public Component m_Component;
        public Single2DViewController m_Single2DViewController;

        /// <summary>
        /// Palette and results of the measurement tools; set through SetMeasurementDialog before
        /// the control loads.
        /// </summary>
        private MeasurementDialog m_MeasurementDialog;

        /// <summary>
        /// View control fetched from the controller in the Load handler.
        /// </summary>
        private ViewControl m_Single2dView;

        public Single2DControl()
        {
            InitializeComponent();
        }

        private void Single2DControl_Load(object sender, EventArgs e)
        {
            // get a reference to the 2d view control and add it to the form
            m_Single2dView = m_Single2DViewController.Single2DViewControl;
            m_Single2dView.Dock = DockStyle.Fill;

            this.SuspendLayout();
            this.toolStripContainer1.ContentPanel.Controls.Add(m_Single2dView);
            this.ResumeLayout(false);

            // Tell the MeasurementDialog to register for the view controller's annotation events
            if (m_MeasurementDialog != null)
            {
                m_MeasurementDialog.RegisterForAnnotationEvents(m_Single2DViewController);
            }
        }

        /// <summary>
        /// Sets the dialog that Measure shows and that reports this view's measurements.
        /// </summary>
        public void SetMeasurementDialog(MeasurementDialog pDialog)
        {
            m_MeasurementDialog = pDialog;
        }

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

        public Single2DViewController ViewController
        {
            get { return m_Single2DViewController; }
            set { m_Single2DViewController = value; }
        }

        #endregion Properties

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
        /// Checking Measure selects annotation with the dialog's measurement tool and shows the
        /// dialog; unchecking goes back to navigation and hides it.
        /// </summary>
        private void tbrMeasure_CheckedChanged(object sender, EventArgs e)
        {
            if (this.tbrMeasure.Checked == true)
            {
                m_Single2DViewController.InteractionMode = Single2DToolState.AnnotationState;
                m_Single2DViewController.SetAnnotationType(m_MeasurementDialog.GetAnnotationType());
                m_MeasurementDialog.Show();
            }
            else
            {
                m_Single2DViewController.InteractionMode = Single2DToolState.NavigationState;
                m_MeasurementDialog.Hide();
            }
        }

        #endregion Click Methods
    }
}
