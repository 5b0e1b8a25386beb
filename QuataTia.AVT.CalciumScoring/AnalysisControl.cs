/*
 * Hosts the calcium scoring view and ties it to a toolbar, a vessel score list and a slice slider.
 * The toolbar buttons set the view controller's interaction mode and annotation type, and show or
 * hide the measurement palette. The vessel list shows one row per vessel, then a blank spacer row,
 * then a bold Total row, and is refreshed whenever the vessel manager reports a change. The slider
 * and the controller's slice index are kept in step in both directions. ViewController must be
 * assigned before the control loads, and the screen stays disabled until the assigned Component
 * raises its data changed event.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QuataTia.AVT.Components;

namespace QuataTia.AVT.CalciumScoring
{
    /// <summary>
    /// Keeps the vessel list rows in the same order as the vessel manager's vessels, so a row index
    /// doubles as a vessel index for selection, renaming and score updates.
    /// </summary>
    public class AnalysisControl : UserControl
    {
        private System.ComponentModel.IContainer components;
        private ToolStrip toolStripMain;
        private ToolStripSeparator toolStripSeparator;
        private ToolStripButton toolStripButtonNavigate;
        private ToolStripButton toolStripButtonMeasure;
        private ToolStripButton toolStripButtonAnnotate;
        private ToolStripButton toolStripButtonFreehand;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButtonMark;
        private ToolStripButton toolStripButtonErase;
        private ToolStripButton CaptureBtn;
        private SplitContainer splitContainer1;
        private Panel pnlMain;
        private TrackBar trackBar1;
        private Panel panel1;
        private Label label1;
        private ListView m_VesselView;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;

        private Component m_Component;
        /// <summary>
        /// Must be set before Load, settings loading, slice selection or any toolbar click, because
        /// all of them dereference it without a null check.
        /// </summary>
        private CalciumScoringViewController m_ViewController;
        private ImageDetailsDialog m_dlgImageDetails;
        private ViewControl m_Single2dView;
        private MeasurementDialog m_MeasurementDialog;
        /// <summary>
        /// The one toolbar button currently shown as checked; SetActiveButton unchecks it before
        /// checking the next, so the tool buttons behave like radio buttons.
        /// </summary>
        private ToolStripButton m_ActiveStripButton;
        private ImageList m_VesselColorList;
        /// <summary>
        /// One 16x16 colour swatch per vessel; its index matches the vessel's row and the
        /// ImageIndex given to that row.
        /// </summary>
        private Bitmap[] m_VesselBitmaps;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing)
            {
                m_MeasurementDialog.Dispose();
                m_dlgImageDetails.Dispose();
                if (m_VesselBitmaps != null)
                    foreach (Bitmap pBitmap in m_VesselBitmaps)
                        pBitmap.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The vessel list sits in the fixed left pane and the image host pnlMain in the right
        /// pane, with the slider docked below it. The slider starts disabled and the Navigate
        /// button hidden. pnlCalciumScore is a local variable, so nothing reaches it after layout.
        /// </summary>
        private void InitializeComponent()
        {
            Panel pnlCalciumScore;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnalysisControl));
            this.panel1 = new Panel();
            this.label1 = new Label();
            this.m_VesselView = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.toolStripMain = new ToolStrip();
            this.toolStripButtonMark = new ToolStripButton();
            this.toolStripButtonErase = new ToolStripButton();
            this.toolStripSeparator = new ToolStripSeparator();
            this.toolStripButtonNavigate = new ToolStripButton();
            this.toolStripButtonMeasure = new ToolStripButton();
            this.toolStripButtonAnnotate = new ToolStripButton();
            this.toolStripButtonFreehand = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.CaptureBtn = new ToolStripButton();
            this.splitContainer1 = new SplitContainer();
            this.trackBar1 = new TrackBar();
            this.pnlMain = new Panel();
            pnlCalciumScore = new Panel();
            pnlCalciumScore.SuspendLayout();
            this.panel1.SuspendLayout();
            this.toolStripMain.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlCalciumScore
            // 
            pnlCalciumScore.Controls.Add(this.panel1);
            pnlCalciumScore.Controls.Add(this.m_VesselView);
            pnlCalciumScore.Location = new Point(0, 0);
            pnlCalciumScore.Margin = new Padding(0);
            pnlCalciumScore.Name = "pnlCalciumScore";
            pnlCalciumScore.Size = new Size(261, 251);
            pnlCalciumScore.TabIndex = 3;
            // 
            // panel1
            // 
            this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.BackColor = Color.SteelBlue;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new Point(0, 0);
            this.panel1.Margin = new Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(261, 28);
            this.panel1.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label1.Location = new Point(3, 7);
            this.label1.Name = "label1";
            this.label1.Size = new Size(88, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Calcium Score";
            // 
            // m_VesselView
            // 
            this.m_VesselView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_VesselView.BorderStyle = BorderStyle.None;
            this.m_VesselView.Columns.AddRange(new ColumnHeader[] {
                this.columnHeader1,
                this.columnHeader2,
                this.columnHeader3});
            this.m_VesselView.FullRowSelect = true;
            this.m_VesselView.HideSelection = false;
            this.m_VesselView.LabelEdit = true;
            this.m_VesselView.Location = new Point(-2, 28);
            this.m_VesselView.Margin = new Padding(0);
            this.m_VesselView.MultiSelect = false;
            this.m_VesselView.Name = "m_VesselView";
            this.m_VesselView.Size = new Size(263, 223);
            this.m_VesselView.TabIndex = 0;
            this.m_VesselView.UseCompatibleStateImageBehavior = false;
            this.m_VesselView.View = View.Details;
            this.m_VesselView.SelectedIndexChanged += new EventHandler(this.m_VesselView_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Vessel";
            this.columnHeader1.Width = 100;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Agatston";
            this.columnHeader2.TextAlign = HorizontalAlignment.Center;
            this.columnHeader2.Width = 70;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Volume (mm^3)";
            this.columnHeader3.TextAlign = HorizontalAlignment.Center;
            this.columnHeader3.Width = 90;
            // 
            // toolStripMain
            // 
            this.toolStripMain.AllowItemReorder = true;
            this.toolStripMain.GripMargin = new Padding(0);
            this.toolStripMain.ImageScalingSize = new Size(32, 32);
            this.toolStripMain.Items.AddRange(new ToolStripItem[] {
                this.toolStripButtonMark,
                this.toolStripButtonErase,
                this.toolStripSeparator,
                this.toolStripButtonNavigate,
                this.toolStripButtonMeasure,
                this.toolStripButtonAnnotate,
                this.toolStripButtonFreehand,
                this.toolStripSeparator1,
                this.CaptureBtn});
            this.toolStripMain.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStripMain.Location = new Point(0, 0);
            this.toolStripMain.MinimumSize = new Size(0, 48);
            this.toolStripMain.Name = "toolStripMain";
            this.toolStripMain.Size = new Size(626, 48);
            this.toolStripMain.TabIndex = 5;
            this.toolStripMain.Text = "Tool";
            // 
            // toolStripButtonMark
            // 
            this.toolStripButtonMark.Image = (Image)resources.GetObject("toolStripButtonMark.Image");
            this.toolStripButtonMark.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonMark.Name = "toolStripButtonMark";
            this.toolStripButtonMark.Size = new Size(73, 45);
            this.toolStripButtonMark.Text = "Mark Calcium";
            this.toolStripButtonMark.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonMark.ToolTipText = "Mark calcium regions for the current vessel";
            this.toolStripButtonMark.Click += new EventHandler(this.toolStripButtonMark_Click);
            // 
            // toolStripButtonErase
            // 
            this.toolStripButtonErase.Image = (Image)resources.GetObject("toolStripButtonErase.Image");
            this.toolStripButtonErase.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonErase.Name = "toolStripButtonErase";
            this.toolStripButtonErase.Size = new Size(77, 45);
            this.toolStripButtonErase.Text = "Erase Calcium";
            this.toolStripButtonErase.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonErase.ToolTipText = "Erase calcium regions for the current vessel";
            this.toolStripButtonErase.Click += new EventHandler(this.toolStripButtonErase_Click);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new Size(6, 48);
            // 
            // toolStripButtonNavigate
            // 
            this.toolStripButtonNavigate.Image = (Image)resources.GetObject("toolStripButtonNavigate.Image");
            this.toolStripButtonNavigate.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonNavigate.Name = "toolStripButtonNavigate";
            this.toolStripButtonNavigate.Size = new Size(54, 45);
            this.toolStripButtonNavigate.Text = "Navigate";
            this.toolStripButtonNavigate.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonNavigate.ToolTipText = "Select the current image";
            this.toolStripButtonNavigate.Visible = false;
            this.toolStripButtonNavigate.Click += new EventHandler(this.toolStripButtonNavigate_Click);
            // 
            // toolStripButtonMeasure
            // 
            this.toolStripButtonMeasure.Image = (Image)resources.GetObject("toolStripButtonMeasure.Image");
            this.toolStripButtonMeasure.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonMeasure.Name = "toolStripButtonMeasure";
            this.toolStripButtonMeasure.Size = new Size(52, 45);
            this.toolStripButtonMeasure.Text = "Measure";
            this.toolStripButtonMeasure.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonMeasure.ToolTipText = "Display palette containing measurement tools";
            this.toolStripButtonMeasure.Click += new EventHandler(this.toolStripButtonMeasure_Click);
            // 
            // toolStripButtonAnnotate
            // 
            this.toolStripButtonAnnotate.Image = (Image)resources.GetObject("toolStripButtonAnnotate.Image");
            this.toolStripButtonAnnotate.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonAnnotate.Name = "toolStripButtonAnnotate";
            this.toolStripButtonAnnotate.Size = new Size(56, 45);
            this.toolStripButtonAnnotate.Text = "Annotate";
            this.toolStripButtonAnnotate.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonAnnotate.ToolTipText = "Add text annotations to the image";
            this.toolStripButtonAnnotate.Click += new EventHandler(this.toolStripButtonAnnotate_Click);
            // 
            // toolStripButtonFreehand
            // 
            this.toolStripButtonFreehand.Image = (Image)resources.GetObject("toolStripButtonFreehand.Image");
            this.toolStripButtonFreehand.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonFreehand.Name = "toolStripButtonFreehand";
            this.toolStripButtonFreehand.Size = new Size(57, 45);
            this.toolStripButtonFreehand.Text = "Freehand";
            this.toolStripButtonFreehand.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonFreehand.ToolTipText = "Activate freehand drawing tool";
            this.toolStripButtonFreehand.Click += new EventHandler(this.toolStripButtonFreehand_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 48);
            // 
            // CaptureBtn
            // 
            this.CaptureBtn.Alignment = ToolStripItemAlignment.Right;
            this.CaptureBtn.Image = (Image)resources.GetObject("CaptureBtn.Image");
            this.CaptureBtn.ImageTransparentColor = Color.Magenta;
            this.CaptureBtn.Name = "CaptureBtn";
            this.CaptureBtn.Size = new Size(50, 45);
            this.CaptureBtn.Text = "Capture";
            this.CaptureBtn.TextAlign = ContentAlignment.BottomCenter;
            this.CaptureBtn.TextImageRelation = TextImageRelation.ImageAboveText;
            this.CaptureBtn.ToolTipText = "Capture the current image";
            this.CaptureBtn.Click += new EventHandler(this.CaptureBtn_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.splitContainer1.FixedPanel = FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new Point(0, 48);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(pnlCalciumScore);
            this.splitContainer1.Panel2.Controls.Add(this.trackBar1);
            this.splitContainer1.Panel2.Controls.Add(this.pnlMain);
            this.splitContainer1.Size = new Size(623, 451);
            this.splitContainer1.SplitterDistance = 262;
            this.splitContainer1.TabIndex = 6;
            // 
            // trackBar1
            // 
            this.trackBar1.Dock = DockStyle.Bottom;
            this.trackBar1.Enabled = false;
            this.trackBar1.Location = new Point(0, 406);
            this.trackBar1.Margin = new Padding(0);
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new Size(357, 45);
            this.trackBar1.TabIndex = 4;
            this.trackBar1.Scroll += new EventHandler(this.trackBar1_Scroll);
            // 
            // pnlMain
            // 
            this.pnlMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlMain.Location = new Point(0, 0);
            this.pnlMain.Margin = new Padding(0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new Size(357, 406);
            this.pnlMain.TabIndex = 3;
            // 
            // AnalysisControl
            // 
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStripMain);
            this.Name = "AnalysisControl";
            this.Size = new Size(626, 499);
            this.Load += new EventHandler(this.AnalysisControl_Load);
            pnlCalciumScore.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public Component Component
        {
            get
            {
                return m_Component;
            }
            set
            {
                m_Component = value;
                // Subscribing here is what makes a new data load enable the toolbar and slider.
                // Assigning null throws, because the event is accessed on the new value.
                m_Component.DataChangedEvent += new Component.DataChangedEventHandler(OnDataChanged);
            }
        }

        public CalciumScoringViewController ViewController
        {
            get
            {
                return m_ViewController;
            }
            set
            {
                m_ViewController = value;
            }
        }

        /// <summary>
        /// Mark starts checked, but no interaction mode is sent to the controller here, because the
        /// controller is not assigned yet. The image list is attached to the vessel list before any
        /// rows exist, so the ImageIndex set in PopulateVesselView resolves against it.
        /// </summary>
        public AnalysisControl()
        {
            InitializeComponent();
            SetActiveButton(toolStripButtonMark);
            
            m_MeasurementDialog = new MeasurementDialog();

            m_VesselColorList = new ImageList();
            m_VesselColorList.ColorDepth = ColorDepth.Depth32Bit;
            m_VesselView.SmallImageList = m_VesselColorList;
            m_VesselView.LargeImageList = m_VesselColorList;

            m_VesselView.BeforeLabelEdit += new LabelEditEventHandler(m_VesselView_BeforeLabelEdit);
            m_VesselView.AfterLabelEdit += new LabelEditEventHandler(m_VesselView_AfterLabelEdit);

            m_dlgImageDetails = new ImageDetailsDialog();

            CaptureBtn.Text = "Capture (0)";
            toolStripMain.Enabled = false;
        }

        /// <summary>
        /// The rows are built before the vessels changed event is subscribed, so OnVesselsChanged
        /// never indexes rows that do not exist yet.
        /// </summary>
        private void AnalysisControl_Load(object sender, EventArgs e)
        {
            this.SuspendLayout();

            m_Single2dView = m_ViewController.CalciumScoringViewControl;
            pnlMain.Controls.Add(m_Single2dView);

            this.ResumeLayout(false);

            PopulateVesselView();

            // Tell the MeasurementDialog to register for the view control's annotation events
            m_MeasurementDialog.RegisterForAnnotationEvents(m_ViewController);

            m_ViewController.SliceChangedEvent += new CalciumScoringViewController.SliceChangedHandler(OnSliceChanged);
            m_ViewController.VesselManager.VesselsChangedEvent += new VesselManager.VesselsChangedEventHandler(OnVesselsChanged);
        }

        /// <summary>
        /// Values are read from the running application's AppSettings, while a missing count is
        /// added to the passed config. On the first run, MetadataCount "0" is written and the
        /// dialog falls back to its default selection. Otherwise the selection is cleared and
        /// rebuilt from Metadata0 through Metadata(count-1). A non-numeric count makes int.Parse
        /// throw.
        /// </summary>
        public void LoadSettings(System.Configuration.Configuration config)
        {
            if (System.Configuration.ConfigurationManager.AppSettings["MetadataCount"] == null)
            {
                config.AppSettings.Settings.Add("MetadataCount", "0");
                m_dlgImageDetails.ResetMetadata();
            }
            else
            {
                m_dlgImageDetails.SelectedMetadata.Clear();
                int metadataCount = int.Parse(System.Configuration.ConfigurationManager.AppSettings["MetadataCount"]);
                for (int i = 0; i < metadataCount; i++)
                {
                    string key = "Metadata" + i.ToString();
                    string metadata = System.Configuration.ConfigurationManager.AppSettings[key];
                    m_dlgImageDetails.SelectedMetadata.Add(metadata);
                }
            }

            PopulateVesselView();
        }

        /// <summary>
        /// This relies on MetadataCount already being in config, which LoadSettings adds on a first
        /// run. Otherwise the indexer returns null and the assignment throws. Keys beyond the new
        /// count stay in the file but are ignored. For example, after saving 5 entries and then 3,
        /// Metadata3 and Metadata4 remain, and loading reads only 0 to 2.
        /// </summary>
        public void SaveSettings(System.Configuration.Configuration config)
        {
            config.AppSettings.Settings["MetadataCount"].Value = m_dlgImageDetails.SelectedMetadata.Count.ToString();

            for (int i = 0; i < m_dlgImageDetails.SelectedMetadata.Count; i++)
            {
                string key = "Metadata" + i.ToString();
                string metadata = m_dlgImageDetails.SelectedMetadata[i];

                if (config.AppSettings.Settings[key] == null)
                {
                    config.AppSettings.Settings.Add(key, metadata);
                }
                else
                {
                    config.AppSettings.Settings[key].Value = metadata;
                }
            }
        }

        public void ConfigureImageDetails()
        {
            // The overlay is rebuilt only when the dialog closes with OK; cancelling leaves the
            // overlay as it was.
            if (m_dlgImageDetails.ShowDialog() == DialogResult.OK)
            {
                ResetMetadata();
            }
        }

        /// <summary>
        /// The TrackBar throws ArgumentOutOfRangeException if nSlice is outside Minimum..Maximum.
        /// The controller is then given the value the slider accepted.
        /// </summary>
        public void SelectSlice(int nSlice)
        {
            trackBar1.Value = nSlice;
            m_ViewController.SliceIndex = (uint)trackBar1.Value;
        }

        /// <summary>
        /// Scores are rounded half up for display, so 12.5 shows as 13. Totals add the unrounded
        /// values and round once, so two vessels at 1.4 each show 1 and 1 but a total of 3. The
        /// last row is always the Total row built by PopulateVesselView.
        /// </summary>
        private void OnVesselsChanged()
        {
            VesselManager vesselManager = m_ViewController.VesselManager;
            float fTotalAgatston = 0.0f;
            float fTotalVolume = 0.0f;
            for (int i = 0; i < vesselManager.VesselCount; i++)
            {
                Vessel vessel = vesselManager.GetVessel(i);

                ListViewItem item = m_VesselView.Items[i];

                item.SubItems[1].Text = ((int)(vessel.AgatstonScore + 0.5)).ToString();
                item.SubItems[2].Text = ((int)(vessel.Volume + 0.5)).ToString();

                fTotalAgatston += vessel.AgatstonScore;
                fTotalVolume += vessel.Volume;
            }

            ListViewItem totalItem = m_VesselView.Items[m_VesselView.Items.Count - 1];

            totalItem.SubItems[1].Text = ((int)(fTotalAgatston + 0.5)).ToString();
            totalItem.SubItems[2].Text = ((int)(fTotalVolume + 0.5)).ToString();
        }

        /// <summary>
        /// If GetData does not return an ImageSeries3D, volume is null and reading Depth throws.
        /// The slider range runs from 0 to Depth-1.
        /// </summary>
        public void OnDataChanged()
        {
            ImageSeries3D volume = m_Component.GetData() as ImageSeries3D;

            m_dlgImageDetails.Volume = volume;
            ResetMetadata();

            int nImages = (int)volume.Depth;
            trackBar1.Enabled = true;
            trackBar1.Minimum = 0;
            trackBar1.Maximum = nImages - 1;

            // Tick spacing scales with the slice count. For example, 250 slices give a maximum of
            // 249 with a tick every 10, while 1500 slices give a tick every 100.
            if (nImages > 1000)
            {
                trackBar1.TickFrequency = 100;
            }
            else if (nImages > 100)
            {
                trackBar1.TickFrequency = 10;
            }
            else
            {
                trackBar1.TickFrequency = 1;
            }

            // Maximum is set first so that the controller's current slice index falls inside the
            // range.
            trackBar1.Value = (int)m_ViewController.SliceIndex;

            toolStripMain.Enabled = true;
            // Only the button text is reset to zero here; the report manager's capture count is
            // not touched.
            CaptureBtn.Text = "Capture (0)";

            if (m_VesselView.Items.Count > 0)
            {
                // Selecting the first row raises SelectedIndexChanged, which makes vessel 0 the
                // selected vessel.
                m_VesselView.Items[0].Selected = true;
            }
        }

        /// <summary>
        /// With no row selected, the vessel selection is cleared (-1). Clicking the spacer or Total
        /// row, whose index is at least VesselCount, leaves the previous vessel selected.
        /// </summary>
        private void m_VesselView_SelectedIndexChanged(object sender, EventArgs e)
        {
            VesselManager vesselManager = m_ViewController.VesselManager;

            ListView.SelectedIndexCollection vesselIndices = m_VesselView.SelectedIndices;

            switch (vesselIndices.Count)
            {
                case 0:
                    vesselManager.SelectedIndex = -1;
                    break;
                case 1:
                    if (vesselIndices[0] < vesselManager.VesselCount)
                    {
                        vesselManager.SelectedIndex = vesselIndices[0];
                    }
                    break;
                default:
                    break;
            }
        }

        private void m_VesselView_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            VesselManager vesselManager = m_ViewController.VesselManager;

            // Label is null when an edit is cancelled or left unchanged. The edit is never
            // cancelled here, so the list keeps the typed text.
            if (e.Label != null && e.Item < vesselManager.VesselCount)
            {
                vesselManager.RenameVessel(e.Item, e.Label);
            }
        }

        private void m_VesselView_BeforeLabelEdit(object sender, LabelEditEventArgs e)
        {
            VesselManager vesselManager = m_ViewController.VesselManager;

            // Stops the spacer and Total rows from being edited.
            if (e.Item >= vesselManager.VesselCount)
            {
                e.CancelEdit = true;
            }
        }
        
        /// <summary>
        /// Passing null unchecks the current button but keeps the reference, so the next call
        /// unchecks it again without harm.
        /// </summary>
        private void SetActiveButton(ToolStripButton activeButton)
        {
            if (m_ActiveStripButton != null)
            {
                m_ActiveStripButton.Checked = false;
            }

            if (activeButton != null)
            {
                m_ActiveStripButton = activeButton;
                m_ActiveStripButton.Checked = true;
            }
        }

        void toolStripButtonNavigate_Click(object sender, EventArgs e)
        {
            SetActiveButton(toolStripButtonNavigate);
            m_ViewController.InteractionMode = CalciumScoringToolState.NavigationState;

            if (m_MeasurementDialog != null)
            {
                m_MeasurementDialog.Hide();
            }
        }

        void toolStripButtonMeasure_Click(object sender, EventArgs e)
        {
            SetActiveButton(toolStripButtonMeasure);
            m_ViewController.InteractionMode = CalciumScoringToolState.AnnotationState;
            // The palette's current annotation type is used, so reopening Measure resumes the last
            // chosen measurement tool.
            m_ViewController.SetAnnotationType(m_MeasurementDialog.GetAnnotationType());
            
            if (m_MeasurementDialog != null)
            {
                m_MeasurementDialog.Show();
            }
        }

        void toolStripButtonAnnotate_Click(object sender, EventArgs e)
        {
            SetActiveButton(toolStripButtonAnnotate);
            m_ViewController.InteractionMode = CalciumScoringToolState.AnnotationState;
            m_ViewController.SetAnnotationType(AnnotationType.Text);

            if (m_MeasurementDialog != null)
            {
                m_MeasurementDialog.Hide();
            }
        }

        void toolStripButtonFreehand_Click(object sender, EventArgs e)
        {
            SetActiveButton(toolStripButtonFreehand);
            m_ViewController.InteractionMode = CalciumScoringToolState.AnnotationState;
            // Freehand drawing uses the Freehand annotation type, which OnAnnotationTypeChanged
            // maps back to this button.
            m_ViewController.SetAnnotationType(AnnotationType.Freehand);

            if (m_MeasurementDialog != null)
            {
                m_MeasurementDialog.Hide();
            }
        }

        void toolStripButtonMark_Click(object sender, EventArgs e)
        {
            SetActiveButton(toolStripButtonMark);
            m_ViewController.InteractionMode = CalciumScoringToolState.SelectionState;
            
            if (m_MeasurementDialog != null)
            {
                m_MeasurementDialog.Hide();
            }
        }

        void toolStripButtonErase_Click(object sender, EventArgs e)
        {
            SetActiveButton(toolStripButtonErase);
            m_ViewController.InteractionMode = CalciumScoringToolState.UnSelectionState;
            
            if (m_MeasurementDialog != null)
            {
                m_MeasurementDialog.Hide();
            }
        }

        private void CaptureBtn_Click(object sender, EventArgs e)
        {
            m_ViewController.ReportManager.CaptureCurrentSlice();
            // The label shows the report manager's own count after the capture, not a count kept
            // by this control.
            CaptureBtn.Text = "Capture (" + m_ViewController.ReportManager.ManualCaptureCount.ToString() + ")";
        }

        /// <summary>
        /// The slice number and window/level always go to the bottom right. Selected items are
        /// formatted as "name: %s" and assigned to quadrants by (counter/4)%3, with counter
        /// incremented first. So items 1–3 go top left, 4–7 top right, 8–11 bottom right alongside
        /// the fixed items, and item 12 wraps back to top left.
        /// </summary>
        public void ResetMetadata()
        {
            // Always display these things
            m_ViewController.ClearMetaDataDisplayItems();
            m_ViewController.SetMetadataDisplayItem("#SLICENUMBER", DisplayQuadrant.BottomRightQuadrant, "Slice#: %d/%d");
            m_ViewController.SetMetadataDisplayItem("#WINDOWLEVEL", DisplayQuadrant.BottomRightQuadrant, "Window/Level: %.1f/%.1f");

            int counter = 0;
            foreach (string item in m_dlgImageDetails.SelectedMetadata)
            {
                counter++;
                string key = string.Format("{0}: %s", item);
                DisplayQuadrant quadrant = DisplayQuadrant.TopLeftQuadrant;
                switch ((counter / 4) % 3)
                {
                    case 0:
                        quadrant = DisplayQuadrant.TopLeftQuadrant;
                        break;

                    case 1:
                        quadrant = DisplayQuadrant.TopRightQuadrant;
                        break;

                    case 2:
                        quadrant = DisplayQuadrant.BottomRightQuadrant;
                        break;
                }

                m_ViewController.SetMetadataDisplayItem(item, quadrant, key);
            }

            m_ViewController.MetaDataVisible = true;
        }

        /// <summary>
        /// Scroll is raised only by user input, so the programmatic Value change in OnSliceChanged
        /// does not feed back into the controller.
        /// </summary>
        private void trackBar1_Scroll(object sender, EventArgs e)
        {
            m_ViewController.SliceIndex = (uint)trackBar1.Value;
        }

        private void OnSliceChanged()
        {
            // Throws if the controller moves to a slice outside the slider's current range.
            trackBar1.Value = (int)m_ViewController.SliceIndex;
        }

        /// <summary>
        /// Builds VesselCount+2 rows: the vessels in manager order with alternating Azure and White
        /// backgrounds, then a blank spacer row, then the bold Total row. It finishes by calling
        /// OnVesselsChanged so the scores are filled at once.
        /// </summary>
        private void PopulateVesselView()
        {
            VesselManager vesselManager = m_ViewController.VesselManager;

            // The image list gets this call's swatches only, so row i shows swatch i.
            m_VesselColorList.Images.Clear();
            if (m_VesselBitmaps != null)
                foreach (Bitmap pBitmap in m_VesselBitmaps)
                    pBitmap.Dispose();
            m_VesselBitmaps = new Bitmap[vesselManager.VesselCount];

            m_VesselView.Items.Clear();
            for (int i = 0; i < vesselManager.VesselCount; i++)
            {
                Vessel vessel = vesselManager.GetVessel(i);

                m_VesselBitmaps[i] = new Bitmap(16, 16, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(m_VesselBitmaps[i]);
                g.Clear(vessel.Color);
                g.Dispose();

                m_VesselColorList.Images.Add(m_VesselBitmaps[i]);

                string[] items = new string[3];
                items[0] = vessel.Name;
                items[1] = "";
                items[2] = "";

                var vesselItem = new ListViewItem(items);
                vesselItem.BackColor = i%2 == 0 ? System.Drawing.Color.Azure : System.Drawing.Color.White;
                vesselItem.ImageIndex = i;

                m_VesselView.Items.Add(vesselItem);
            }

            m_VesselView.Items.Add(new ListViewItem(""));

            m_VesselView.Items.Add(new ListViewItem(new string[]
			{
				"Total", "", ""
			}, -1, System.Drawing.Color.Empty, System.Drawing.Color.White, new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0)));

            OnVesselsChanged();
        }

        /// <summary>
        /// Keeps the toolbar in step with an annotation type chosen elsewhere. Point, line and
        /// ROI types check Measure and show the palette, Freehand checks Freehand, and any
        /// other type checks Annotate. The controller's interaction mode is left unchanged.
        /// </summary>
        private void OnAnnotationTypeChanged(AnnotationType eType)
        {
            if (eType == AnnotationType.Point ||
                eType == AnnotationType.Line ||
                eType == AnnotationType.ROI)
            {
                SetActiveButton(toolStripButtonMeasure);

                if (m_MeasurementDialog != null)
                {
                    m_MeasurementDialog.Show();
                }
            }
            else
            {
                // The new annotation isn't a measurement, so hide the MeasurementDialog if it is visible
                if (m_MeasurementDialog != null)
                {
                    m_MeasurementDialog.Hide();
                }

                if (eType == AnnotationType.Freehand)
                {
                    SetActiveButton(toolStripButtonFreehand);
                }
                else
                {
                    SetActiveButton(toolStripButtonAnnotate);
                }
            }
        }
    }
}
