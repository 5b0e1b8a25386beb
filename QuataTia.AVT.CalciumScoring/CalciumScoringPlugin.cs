/*
 * Hosts the calcium scoring panel: a tab control whose Analysis and Report pages are filled at
 * construction with an analysis control and a report control, both wired to one shared view
 * controller. Assigning a model component registers that controller with it, initializes it, and
 * hands the component, controller and report manager to the two child controls. Settings flow both
 * ways through the application configuration: this class handles vessel names, highlighting and
 * colours, then passes the configuration on to each child. Report output goes through the report
 * manager, either as a saved PDF or as a PDF stream printed with PDFRender4NET. Clicking a report
 * thumbnail jumps to that slice on the analysis tab.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Configuration;
using System.IO;
using System.Drawing.Printing;

using System.ComponentModel.Design;

using QuataTia.AVT.Components;
using QuataTia.AVT.CalciumScoring.Components;
using O2S.Components.PDFRender4NET;//PDF Reader


namespace QuataTia.AVT.CalciumScoring
{
	/// <summary>
	/// Calcium scoring plugin control with analysis and report tabs.
	/// </summary>
	public class CalciumScoringPlugin : System.Windows.Forms.UserControl
	{

		// Member variable declarations
		// __________________________________________________________________________

		// Model component
		private Component                      m_Component;

		// View controller
		private CalciumScoringViewController                m_CalciumScoringViewController;

		private AnalysisControl                m_AnalysisControl;

		private ReportControl                  m_ReportControl;

        
        /// <summary>
        /// Window handle passed to PBActivateInGrid on mouse-down; it stays zero until SetHwnd is
        /// called.
        /// </summary>
        public IntPtr hwnd = IntPtr.Zero;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ToolStripContainer toolStripContainer1;
		private System.Windows.Forms.TabControl m_TabControl;
		private System.Windows.Forms.TabPage AnalysisTab;
		private System.Windows.Forms.TabPage ReportTab;
		#region public PDF output

        public Image GetReportPDFAsImage()
        {
            return m_ReportControl.GetReportPDFAsImage();
        }
        public Image[] GetSelectedReportImages()
        {
            return m_ReportControl.GetSelectedReportImages();
        }
		#endregion

        /// <summary>
        /// 
        /// </summary>
        private string m_sUUID = "";

	    /// <summary>
        /// [DllImport("pbuilder.exe", EntryPoint = "PBActivateInGrid")]
        /// </summary>
        /// <param name="hWnd"></param>
        [DllImport("pbuilder.exe", EntryPoint = "PBActivateInGrid")]
        public static extern void PBActivateInGrid(IntPtr hWnd);

        public CalciumScoringPlugin()
		{
			// Order matters: InitializeComponent creates the tab pages that
			// InitializeViewController fills, and the Component setter then needs the controller
			// and child controls that InitializeViewController creates.
			InitializeComponent();

			// Initialize view controllers
			InitializeViewController();

			// Initialize component with no data
			Component = new Component();
		}


        /// <summary>
        /// This method uses the passed in Component
        /// </summary>
        /// <param name="component"></param>
        public CalciumScoringPlugin(Component component)
		{
			// Same order as the parameterless constructor, because the Component setter uses the
			// controller and child controls created just before it.
			InitializeComponent();

			// Initialize view controllers
			InitializeViewController();

            // Assign passed in component
			Component = component;
		}

	
		/// <summary>
		/// 
		/// </summary>
		private void InitializeViewController()
		{
			// Only one view controller is created per panel, so the same controller and its report
			// manager are reused by every component assigned later.
			m_CalciumScoringViewController = new CalciumScoringViewController();

			m_AnalysisControl = new AnalysisControl();
			m_AnalysisControl.Dock = DockStyle.Fill;
			AnalysisTab.Controls.Add(m_AnalysisControl);

			m_ReportControl = new ReportControl();
			m_ReportControl.Dock = DockStyle.Fill;
			ReportTab.Controls.Add(m_ReportControl);
			// Thumbnail clicks on the report page come back through OnThumbnailSelected, which
			// switches to the analysis tab.
			m_ReportControl.ThumbnailSelected += new ReportControl.ThumbnailSelectedHandler(OnThumbnailSelected);
		}

        /// <summary>
        /// 
        /// </summary>
        public string UUID
        {
            get
            {
                return m_sUUID;
            }
            set
            {
                m_sUUID = value;
            }
        }

		/// <summary>
		/// 
		/// </summary>
		public Component Component
		{
			get
			{
				return m_Component;
			}
			set
			{
				// The controller is added before Initialize is called, and the child controls are
				// linked only after that, so they receive a component that already has its
				// controller.
				m_Component = value;

				// Add controllers to the new component
                m_Component.AddController(m_CalciumScoringViewController);

				// Notify model that controllers have been added
				m_Component.Initialize();

				// Changed component -> link up to the analysis control
				m_AnalysisControl.Component = m_Component;
                m_AnalysisControl.ViewController = m_CalciumScoringViewController;

				// Link the report control to the report manager
				m_ReportControl.ReportManager = m_CalciumScoringViewController.ReportManager;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		public CalciumScoringViewController ViewController
		{
			get
			{
				return m_CalciumScoringViewController;
			}
		}

	
		/// <summary>
		/// 
		/// </summary>
        public ReportManager ReportManager
		{
			get
			{
				return m_CalciumScoringViewController.ReportManager;
			}
		}

		/// <summary>
		/// 
		/// </summary>
        public VesselManager VesselManager
		{
			get
			{
				return m_CalciumScoringViewController.VesselManager;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		public AnalysisControl AnalysisControl
		{
			get
			{
				return m_AnalysisControl;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		public ReportControl ReportControl
		{
			get
			{
				return m_ReportControl;
			}
		}

		#region Methods

		/// <summary>
		/// 
		/// </summary>
		/// <param name="config"></param>
        public void LoadSettings(System.Configuration.Configuration config)
		{
			// Archive the configurable information for each vessel.
            VesselManager VesselManager = m_CalciumScoringViewController.VesselManager;
			// Vessel i maps to the key VesselName followed by i, so the third vessel uses
			// VesselName2. A missing key is added to config with the vessel's current name as its
			// value, while an existing key renames the vessel. Values are read from the running
			// application's AppSettings, while new keys go into the passed config.
			for(int i=0; i < VesselManager.VesselCount; i++)
			{
				string vesselnameid = "VesselName" + i.ToString();
                Vessel v = VesselManager.GetVessel(i);
				string sValue = System.Configuration.ConfigurationManager.AppSettings[vesselnameid];
				if (sValue == null)
				{
					config.AppSettings.Settings.Add(vesselnameid, v.Name);
				}
				else
				{
					v.Name = sValue;
				}
			}

			// Authoring customizations
			string str;
            const string EnableCalciumHighlightingKey = "EnableCalciumHighlighting";
            str = System.Configuration.ConfigurationManager.AppSettings[EnableCalciumHighlightingKey];
			// The flag is stored as bool.ToString text such as "True", which bool.Parse reads
			// back; any other text makes bool.Parse throw a FormatException.
			if(str==null)
			{
				config.AppSettings.Settings.Add(EnableCalciumHighlightingKey, m_CalciumScoringViewController.EnableCalciumHighlighting.ToString());
			}
			else
			{
				m_CalciumScoringViewController.EnableCalciumHighlighting = bool.Parse(str);
			}
			// selection color
            const string SelectionColorKey = "SelectionColor";
            str = System.Configuration.ConfigurationManager.AppSettings[SelectionColorKey];
			if(str==null)
			{
				// Colours are stored as the signed ARGB integer, so opaque red, 0xFFFF0000, is
				// written as -65536, and Color.FromArgb(-65536) restores it.
				config.AppSettings.Settings.Add(SelectionColorKey, m_CalciumScoringViewController.SelectionColor.ToArgb().ToString());
			}
			else
			{
				m_CalciumScoringViewController.SelectionColor = Color.FromArgb(int.Parse(str));
			}			
			// calcium color
            const string CalciumColorKey = "CalciumColor";
            str = System.Configuration.ConfigurationManager.AppSettings[CalciumColorKey];
			if(str==null)
			{
				config.AppSettings.Settings.Add(CalciumColorKey, m_CalciumScoringViewController.CalciumColor.ToArgb().ToString());
			}
			else
			{
				m_CalciumScoringViewController.CalciumColor = Color.FromArgb(int.Parse(str));
			}
			// analysis control
			m_AnalysisControl.LoadSettings(config);
			// report control
			m_ReportControl.LoadSettings(config);

		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="config"></param>
        public void SaveSettings(System.Configuration.Configuration config)
		{
			// Archive the configurable information for each vessel.
            VesselManager VesselManager = m_CalciumScoringViewController.VesselManager;
			// Writes go through the config indexer, which relies on each key already being
			// present, as LoadSettings adds them. Only vessel names that differ from the running
			// AppSettings value are written.
			for(int i=0; i < VesselManager.VesselCount; i++)
			{
				string vesselnameid = "VesselName" + i.ToString();
                Vessel v = VesselManager.GetVessel(i);
				if (System.Configuration.ConfigurationManager.AppSettings[vesselnameid] != v.Name)
				{
					config.AppSettings.Settings[vesselnameid].Value = v.Name ;
				}                
			}

			// authoring customizations                 
			if(System.Configuration.ConfigurationManager.AppSettings["EnableCalciumHighlighting"] != m_CalciumScoringViewController.EnableCalciumHighlighting.ToString())
			{
				config.AppSettings.Settings["EnableCalciumHighlighting"].Value = m_CalciumScoringViewController.EnableCalciumHighlighting.ToString();
			}
			// selection color
			config.AppSettings.Settings["SelectionColor"].Value = m_CalciumScoringViewController.SelectionColor.ToArgb().ToString();

			// calcium color
			config.AppSettings.Settings["CalciumColor"].Value = m_CalciumScoringViewController.CalciumColor.ToArgb().ToString();

			// analysis control
			m_AnalysisControl.SaveSettings(config);
			// report control
			m_ReportControl.SaveSettings(config);
		}

        /// <summary>
        /// 
        /// </summary>
        /// <param name="strPath"></param>
        /// <returns></returns>
        public bool SaveSummary(string strPath)
        {
            // Returns the report manager's success flag for writing the summary PDF to strPath.
            return m_CalciumScoringViewController.ReportManager.SaveReportSummaryAsPDF( strPath );
        }

        /// <summary>
        /// Prints the report summary PDF to the given printer.
        /// </summary>
        /// <param name="settings"></param>
        public void PrintSummary(PrinterSettings settings)
        {
            // A null stream means the summary PDF could not be generated, so the user gets a
            // message box and nothing is printed.
            using Stream pdf_Stream = m_CalciumScoringViewController.ReportManager.GetReportSummaryAsPDF();
            if (pdf_Stream != null)
            {
                using O2S.Components.PDFRender4NET.PDFFile pdfFile = O2S.Components.PDFRender4NET.PDFFile.Open(pdf_Stream);

                pdfFile.SerialNumber = "YOUR-PDFRENDER4NET-SERIAL-NUMBER";

                O2S.Components.PDFRender4NET.Printing.PDFPrintSettings pdf_printSettings =
                    new O2S.Components.PDFRender4NET.Printing.PDFPrintSettings(settings);

                // Each PDF page is scaled to fit inside the printer's margins, using the printer
                // chosen in the passed settings.
                pdf_printSettings.PageScaling = O2S.Components.PDFRender4NET.Printing.PageScaling.FitToPrinterMargins;

                pdfFile.Print(pdf_printSettings);
            }
            else
                MessageBox.Show("Error Generating Report Summary PDF", "Report Summary Error", MessageBoxButtons.OK);
            
        }
        
        /// <summary>
		/// 
		/// </summary>
		/// <param name="h"></param>
		public void SetHwnd(IntPtr h)
        {
            hwnd = h;
        }
 

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MyMouseDown(object sender, MouseEventArgs e)
		{
			// Calls PBActivateInGrid, exported by pbuilder.exe, with the handle last given to
			// SetHwnd.
			PBActivateInGrid(this.hwnd);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MyGotFocus(object sender, EventArgs e)
		{
			PBActivateInGrid(this.hwnd);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Plugin_Load(object sender, System.EventArgs e)
		{
			// Runs on the control's Load event, so select mode and highlighting-on replace any
			// values set on the controller before then. The mouse-down hooks cover the panel, the
			// report control and the calcium scoring view control, so a click on any of them calls
			// PBActivateInGrid.
			m_CalciumScoringViewController.InteractionMode= CalciumScoringToolState.SelectionState;
			m_CalciumScoringViewController.EnableCalciumHighlighting = true;

			this.MouseDown += new MouseEventHandler(this.MyMouseDown);
			m_ReportControl.MouseDown += new MouseEventHandler(this.MyMouseDown);
			m_CalciumScoringViewController.CalciumScoringViewControl.MouseDown += new MouseEventHandler(this.MyMouseDown);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="nIdx"></param>
		private void OnThumbnailSelected(object sender, int nIdx)
		{
			// nIdx is passed unchanged as the slice index, and the slice is selected before the
			// tab switches, so the analysis tab opens on that slice.
			m_AnalysisControl.SelectSlice(nIdx);
			m_TabControl.SelectedTab = AnalysisTab;
		}

		#endregion


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
			this.m_TabControl = new System.Windows.Forms.TabControl();
			this.AnalysisTab = new System.Windows.Forms.TabPage();
			this.ReportTab = new System.Windows.Forms.TabPage();
			this.toolStripContainer1.ContentPanel.SuspendLayout();
			this.toolStripContainer1.SuspendLayout();
			this.m_TabControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStripContainer1
			// 
			this.toolStripContainer1.BottomToolStripPanelVisible = false;
			// 
			// toolStripContainer1.ContentPanel
			// 
			this.toolStripContainer1.ContentPanel.Controls.Add(this.m_TabControl);
			this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(800, 675);
			this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.toolStripContainer1.LeftToolStripPanelVisible = false;
			this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
			this.toolStripContainer1.Name = "toolStripContainer1";
			this.toolStripContainer1.RightToolStripPanelVisible = false;
			this.toolStripContainer1.Size = new System.Drawing.Size(800, 700);
			this.toolStripContainer1.TabIndex = 4;
			this.toolStripContainer1.Text = "toolStripContainer1";
			// 
			// m_TabControl
			// 
			this.m_TabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_TabControl.Controls.Add(this.AnalysisTab);
			this.m_TabControl.Controls.Add(this.ReportTab);
			this.m_TabControl.Location = new System.Drawing.Point(0, 0);
			this.m_TabControl.Margin = new System.Windows.Forms.Padding(0);
			this.m_TabControl.Name = "m_TabControl";
			this.m_TabControl.SelectedIndex = 0;
			this.m_TabControl.Size = new System.Drawing.Size(800, 657);
			this.m_TabControl.TabIndex = 5;
			// 
			// AnalysisTab
			// 
			this.AnalysisTab.Location = new System.Drawing.Point(4, 22);
			this.AnalysisTab.Margin = new System.Windows.Forms.Padding(0);
			this.AnalysisTab.Name = "AnalysisTab";
			this.AnalysisTab.Size = new System.Drawing.Size(792, 631);
			this.AnalysisTab.TabIndex = 0;
			this.AnalysisTab.Text = "Analysis";
			this.AnalysisTab.UseVisualStyleBackColor = true;
			// 
			// ReportTab
			// 
			this.ReportTab.Location = new System.Drawing.Point(4, 22);
			this.ReportTab.Margin = new System.Windows.Forms.Padding(0);
			this.ReportTab.Name = "ReportTab";
			this.ReportTab.Size = new System.Drawing.Size(792, 531);
			this.ReportTab.TabIndex = 1;
			this.ReportTab.Text = "Report";
			this.ReportTab.UseVisualStyleBackColor = true;
			// 
			// CalciumScoringPlugin
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.toolStripContainer1);
			this.MinimumSize = new System.Drawing.Size(400, 400);
			this.Name = "CalciumScoringPlugin";
			this.Size = new System.Drawing.Size(800, 700);
			this.Load += new System.EventHandler(this.Plugin_Load);
			this.toolStripContainer1.ContentPanel.ResumeLayout(false);
			this.toolStripContainer1.ResumeLayout(false);
			this.toolStripContainer1.PerformLayout();
			this.m_TabControl.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}

	/// <summary>
	/// 
	/// </summary>
	public class ListViewItemSorter : IComparer
	{
		/// <summary>
		/// 
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		int IComparer.Compare (Object x, Object y)
		{
			// Orders items by their current Index in the list view, so items at index 2 and 5
			// compare as -1. Arguments that are not ListViewItems throw InvalidCastException.
			ListViewItem a = (ListViewItem)x;
			ListViewItem b = (ListViewItem)y;
       
			if(a.Index < b.Index) 
				return -1;
			if(a.Index > b.Index)
				return 1;
			else
				return 0;
		}
	}
}
