/*
 * Builds a three-tab review control holding a 2D view, a thick-slab view and a 3D view, each a
 * child control paired with its own view controller. The controllers and controls are created
 * once, when the plugin is constructed. Assigning the Component property then registers every
 * controller with that component, initializes it, and hands the component and controllers to the
 * matching controls. On the 3D tab, the 3D view controller and the 3D control share one preset
 * controller, so both see the same presets.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuataTia.AVT.Components;

namespace QuataTia.AVT.ClinicalReview
{
    public class ClinicalReviewPlugin : UserControl
    {
        /// <summary>
        /// Set only through the Component property, whose setter also registers all the view
        /// controllers.
        /// </summary>
        public Component m_Component;

        // add a variable for the single2D view controller
        private Single2DViewController m_Single2DViewController;
        // add a variable for the single2D view control
        private Single2DControl m_Single2DControl;
        // add a variable for the ThickSlab view controller
        private ThickSlabViewController m_ThickSlabViewController;
        // add a variable for the ThickSlab view control
        private ThickSlabControl m_ThickSlabControl;
        // add variables for the measurement dialogs for the views
        // add a measurement dialog for the single2d view
        private MeasurementDialog m_MeasurementDialogSingle2D;
        // add a measurement dialog for the ThickSlab view
        private MeasurementDialog m_MeasurementDialogThickSlab;
        // add a variable for the preset view controller
        public PresetViewController m_PresetViewController;
        /// <summary>
        /// Built from m_PresetViewController; both are passed to m_Single3DControl together in
        /// AddSingle3DToComponent.
        /// </summary>
        public Single3DViewController m_Single3DViewController;
        private Single3DControl m_Single3DControl;
        private IContainer components;
        private TabControl m_TabControl;
        private TabPage m_TabSingle2DView;
        private TabPage m_TabThickSlabView;
        private TabPage m_TabSingle3DView;

        #region Constructors

        /// <summary>
        /// InitializeComponent must run first, because InitializeViewControllers adds controls to
        /// the tab pages it creates. The new component is assigned through the property, so the
        /// controllers are registered at once.
        /// </summary>
        public ClinicalReviewPlugin()
        {
            this.InitializeComponent();

            InitializeViewControllers();

            this.Component = new Component();
        }

        /// <summary>
        /// Constructor taking the component to use
        /// </summary>
        public ClinicalReviewPlugin(Component pComponent)
        {
            InitializeComponent();

            // initialize view controllers and controls
            InitializeViewControllers();
            
            // entry point requires the use of m_Component

            this.Component = pComponent;
        }

        /// <summary>
        /// The preset controller is created before the 3D view controller, which takes it as a
        /// constructor argument.
        /// </summary>
        private void InitializeViewControllers()
        {
            // add a variable for the single2D view controller
            m_Single2DViewController = new Single2DViewController();
            // add a variable for the ThickSlab view controller
            m_ThickSlabViewController = new ThickSlabViewController();
            // add a variable for the preset view controller
            m_PresetViewController = new PresetViewController();            
            // add a variable for the single3d view controller
            m_Single3DViewController = new Single3DViewController( m_PresetViewController );

            #region Initialize Single2D View

            // add a variable for the single2D view control
            m_Single2DControl = new Single2DControl();
            // Each view gets its own dialog instance, so the 2D and thick-slab views never share
            // one.
            m_MeasurementDialogSingle2D = new MeasurementDialog();
            m_Single2DControl.SetMeasurementDialog(m_MeasurementDialogSingle2D);
            m_Single2DControl.ShowTopToolBar = false;
            m_Single2DControl.Dock = DockStyle.Fill;
            m_TabSingle2DView.Controls.Add(m_Single2DControl);

            #endregion Initialize Single2D View

            #region Initialize ThickSlab View
            
            // add a variable for the ThickSlab view control
            m_ThickSlabControl = new ThickSlabControl();
            m_MeasurementDialogThickSlab = new MeasurementDialog();
            m_ThickSlabControl.SetMeasurementDialog(m_MeasurementDialogThickSlab);
            // The thick-slab control has both its top and bottom tool strips hidden; the 2D and 3D
            // controls hide only the top one.
            m_ThickSlabControl.ShowTopToolBar = false;
            m_ThickSlabControl.ShowBottomToolBar = false;
            m_ThickSlabControl.Dock = DockStyle.Fill;
            m_TabThickSlabView.Controls.Add(m_ThickSlabControl);

            #endregion Initialize ThickSlab View

            #region Initialize Single3D View

            // add a variable for the single3d view control
            m_Single3DControl = new Single3DControl();
            // The 3D control's parameterless constructor makes its own controllers; they are
            // replaced through its properties once a component is assigned.
            m_Single3DControl.ShowTopToolBar = false;
            m_Single3DControl.Dock = DockStyle.Fill;
            m_TabSingle3DView.Controls.Add(m_Single3DControl);

            #endregion Initialize Single3D View
        }
        
        #endregion Constructors

        #region Methods

        private void AddSingle2DToComponent()
        {
            // add the single2d view controller to the plugin component
            m_Component.AddController(m_Single2DViewController);
            // Initialize is called after each controller group is added, not once at the end, so
            // one Component assignment initializes the component three times.
            m_Component.Initialize();

            // assign the component and the view controller to the corresponding control object
            m_Single2DControl.Component = m_Component;
            m_Single2DControl.ViewController = m_Single2DViewController;

        }

        private void AddSingle3DToComponent()
        {
            // add the preset and single3d view controllers to the plugin component
            m_Component.AddController(m_PresetViewController);
            // The preset controller is added before the 3D view controller, the same order
            // Single3DControl's own constructor uses.
            m_Component.AddController(m_Single3DViewController);
            m_Component.Initialize();

            // assign the component and the view controller to the corresponding control object
            m_Single3DControl.Component = m_Component;
            // These must be set before the 3D control first loads, because its Load handler reads
            // the views and subscribes to events on whatever controllers it holds then.
            m_Single3DControl.PresetViewController = m_PresetViewController;
            m_Single3DControl.ViewController = m_Single3DViewController;
        }

        private void AddThickSlabToComponent()
        {
            // add the ThickSlab view controller to the plugin component
            m_Component.AddController(m_ThickSlabViewController);
            m_Component.Initialize();

            // assign the component and the view controller to the corresponding control object
            m_ThickSlabControl.Component = m_Component;
            m_ThickSlabControl.ViewController = m_ThickSlabViewController;
        }

        private void AddViewControllersToComponent()
        {
            //
            // for every view controller add a command and then
            // initialize the component with all added view controllers and commands.
            //

            AddSingle2DToComponent();
            // The order is 2D, thick slab, then 3D. Each step adds its controllers and initializes
            // the component before wiring the control.
            AddThickSlabToComponent();
            AddSingle3DToComponent();
        }
        #endregion Methods

        #region Properties

        /// <summary>
        /// Entry point for CR to pass a component to this plug in
        /// </summary>
        public Component Component
        {
            get { return m_Component; }
            set
            {
                m_Component = value;
                // Every assignment runs the full add sequence again with the same controller
                // instances, so a second assignment adds them once more.
                AddViewControllersToComponent();
            }
        }

        public Single2DControl CRSingle2DControl
        {
            get
            {
                return m_Single2DControl;
            }
        }

        public Single3DControl CRSingle3DControl
        {
            get
            {
                return m_Single3DControl;
            }
        }

        public ThickSlabControl CRThickSlabControl
        {
            get
            {
                return m_ThickSlabControl;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Properties

        private void InitializeComponent()
        {
            this.m_TabControl = new System.Windows.Forms.TabControl();
            this.m_TabSingle2DView = new System.Windows.Forms.TabPage();
            this.m_TabThickSlabView = new System.Windows.Forms.TabPage();
            this.m_TabSingle3DView = new System.Windows.Forms.TabPage();
            this.m_TabControl.SuspendLayout();
            this.SuspendLayout();
            //
            // m_TabControl
            //
            this.m_TabControl.Controls.Add(this.m_TabSingle2DView);
            this.m_TabControl.Controls.Add(this.m_TabThickSlabView);
            this.m_TabControl.Controls.Add(this.m_TabSingle3DView);
            this.m_TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TabControl.ItemSize = new System.Drawing.Size(100, 25);
            this.m_TabControl.Location = new System.Drawing.Point(0, 0);
            this.m_TabControl.Margin = new System.Windows.Forms.Padding(0);
            this.m_TabControl.Name = "m_TabControl";
            this.m_TabControl.Padding = new System.Drawing.Point(0, 0);
            this.m_TabControl.SelectedIndex = 0;
            this.m_TabControl.Size = new System.Drawing.Size(680, 500);
            this.m_TabControl.TabIndex = 0;
            //
            // m_TabSingle2DView
            //
            this.m_TabSingle2DView.BackColor = System.Drawing.SystemColors.Control;
            this.m_TabSingle2DView.Location = new System.Drawing.Point(4, 29);
            this.m_TabSingle2DView.Margin = new System.Windows.Forms.Padding(0);
            this.m_TabSingle2DView.Name = "m_TabSingle2DView";
            this.m_TabSingle2DView.Size = new System.Drawing.Size(672, 467);
            this.m_TabSingle2DView.TabIndex = 0;
            this.m_TabSingle2DView.Text = "Single2D View";
            this.m_TabSingle2DView.ToolTipText = "Show Single2D View";
            //
            // m_TabThickSlabView
            //
            this.m_TabThickSlabView.BackColor = System.Drawing.SystemColors.Control;
            this.m_TabThickSlabView.Location = new System.Drawing.Point(4, 29);
            this.m_TabThickSlabView.Margin = new System.Windows.Forms.Padding(0);
            this.m_TabThickSlabView.Name = "m_TabThickSlabView";
            this.m_TabThickSlabView.Size = new System.Drawing.Size(672, 467);
            this.m_TabThickSlabView.TabIndex = 1;
            this.m_TabThickSlabView.Text = "ThickSlab View";
            //
            // m_TabSingle3DView
            //
            this.m_TabSingle3DView.BackColor = System.Drawing.SystemColors.Control;
            this.m_TabSingle3DView.Location = new System.Drawing.Point(4, 29);
            this.m_TabSingle3DView.Margin = new System.Windows.Forms.Padding(0);
            this.m_TabSingle3DView.Name = "m_TabSingle3DView";
            this.m_TabSingle3DView.Size = new System.Drawing.Size(672, 467);
            this.m_TabSingle3DView.TabIndex = 2;
            this.m_TabSingle3DView.Text = "Single3D View";
            //
            // ClinicalReviewPlugin
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_TabControl);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "ClinicalReviewPlugin";
            this.Size = new System.Drawing.Size(680, 500);
            this.m_TabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
