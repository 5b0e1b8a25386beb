namespace QuataTia.AVT.ClinicalReview
{
    partial class Single3DControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Single3DControl));
            this.toolBarMain = new System.Windows.Forms.ToolStrip();
            this.tbrNavigate = new System.Windows.Forms.ToolStripButton();
            this.tbrMeasure = new System.Windows.Forms.ToolStripButton();
            this.tbrLens = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonClippingPlanes = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonMIPMode = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonColorMode = new System.Windows.Forms.ToolStripButton();
            this.toolStripComboBoxPresets = new System.Windows.Forms.ToolStripComboBox();
            this.tsButtonPresetEditor = new System.Windows.Forms.ToolStripButton();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.ViewContainer = new System.Windows.Forms.SplitContainer();
            this.toolBarMain.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.ViewContainer.SuspendLayout();
            this.SuspendLayout();
            //
            // toolBarMain
            //
            this.toolBarMain.AllowItemReorder = true;
            this.toolBarMain.Dock = System.Windows.Forms.DockStyle.None;
            this.toolBarMain.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolBarMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbrNavigate,
            this.tbrMeasure,
            this.tbrLens,
            this.toolStripButtonClippingPlanes,
            this.toolStripButtonMIPMode,
            this.toolStripButtonColorMode,
            this.toolStripComboBoxPresets,
            this.tsButtonPresetEditor});
            this.toolBarMain.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolBarMain.Location = new System.Drawing.Point(0, 0);
            this.toolBarMain.MinimumSize = new System.Drawing.Size(0, 48);
            this.toolBarMain.Name = "toolBarMain";
            this.toolBarMain.Size = new System.Drawing.Size(792, 52);
            this.toolBarMain.Stretch = true;
            this.toolBarMain.TabIndex = 4;
            this.toolBarMain.Text = "Tool";
            //
            // tbrNavigate
            //
            this.tbrNavigate.Checked = true;
            this.tbrNavigate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tbrNavigate.Image = ((System.Drawing.Image)(resources.GetObject("tbrNavigate.Image")));
            this.tbrNavigate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbrNavigate.Name = "tbrNavigate";
            this.tbrNavigate.Size = new System.Drawing.Size(54, 49);
            this.tbrNavigate.Text = "Navigate";
            this.tbrNavigate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tbrNavigate.Click += new System.EventHandler(this.tbrNavigate_Click);
            //
            // tbrMeasure
            //
            this.tbrMeasure.Image = ((System.Drawing.Image)(resources.GetObject("tbrMeasure.Image")));
            this.tbrMeasure.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbrMeasure.Name = "tbrMeasure";
            this.tbrMeasure.Size = new System.Drawing.Size(52, 49);
            this.tbrMeasure.Text = "Measure";
            this.tbrMeasure.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tbrMeasure.CheckedChanged += new System.EventHandler(this.tbrMeasure_CheckedChanged);
            this.tbrMeasure.Click += new System.EventHandler(this.tbrMeasure_Click);
            //
            // tbrLens
            //
            this.tbrLens.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbrLens.Image = ((System.Drawing.Image)(resources.GetObject("tbrLens.Image")));
            this.tbrLens.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbrLens.Name = "tbrLens";
            this.tbrLens.Size = new System.Drawing.Size(36, 49);
            this.tbrLens.Text = "Enable Lens Tool";
            this.tbrLens.CheckedChanged += new System.EventHandler(this.tbrLens_CheckedChanged);
            this.tbrLens.Click += new System.EventHandler(this.tbrLens_Click);
            //
            // toolStripButtonClippingPlanes
            //
            this.toolStripButtonClippingPlanes.CheckOnClick = true;
            this.toolStripButtonClippingPlanes.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonClippingPlanes.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonClippingPlanes.Image")));
            this.toolStripButtonClippingPlanes.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonClippingPlanes.Name = "toolStripButtonClippingPlanes";
            this.toolStripButtonClippingPlanes.Size = new System.Drawing.Size(36, 49);
            this.toolStripButtonClippingPlanes.Text = "Enable Clipping Planes";
            this.toolStripButtonClippingPlanes.Click += new System.EventHandler(this.toolStripClippingPlanes_Click);
            //
            // toolStripButtonMIPMode
            //
            this.toolStripButtonMIPMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonMIPMode.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonMIPMode.Image")));
            this.toolStripButtonMIPMode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonMIPMode.Name = "toolStripButtonMIPMode";
            this.toolStripButtonMIPMode.Size = new System.Drawing.Size(36, 49);
            this.toolStripButtonMIPMode.Text = "MIP Mode";
            this.toolStripButtonMIPMode.Click += new System.EventHandler(this.toolStripButtonMIP_Click);
            //
            // toolStripButtonColorMode
            //
            this.toolStripButtonColorMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonColorMode.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonColorMode.Image")));
            this.toolStripButtonColorMode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonColorMode.Name = "toolStripButtonColorMode";
            this.toolStripButtonColorMode.Size = new System.Drawing.Size(36, 49);
            this.toolStripButtonColorMode.Text = "Colored Mode";
            this.toolStripButtonColorMode.ToolTipText = "Color Rendering Mode";
            this.toolStripButtonColorMode.Click += new System.EventHandler(this.toolStripButtonColorMode_Click);
            //
            // toolStripComboBoxPresets
            //
            this.toolStripComboBoxPresets.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxPresets.Margin = new System.Windows.Forms.Padding(5, 0, 1, 0);
            this.toolStripComboBoxPresets.Name = "toolStripComboBoxPresets";
            this.toolStripComboBoxPresets.Size = new System.Drawing.Size(250, 52);
            this.toolStripComboBoxPresets.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxPresets_SelectedIndexChanged);
            //
            // tsButtonPresetEditor
            //
            this.tsButtonPresetEditor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsButtonPresetEditor.Image = ((System.Drawing.Image)(resources.GetObject("tsButtonPresetEditor.Image")));
            this.tsButtonPresetEditor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsButtonPresetEditor.Name = "tsButtonPresetEditor";
            this.tsButtonPresetEditor.Size = new System.Drawing.Size(36, 49);
            this.tsButtonPresetEditor.Text = "Histogram Editor";
            this.tsButtonPresetEditor.Click += new System.EventHandler(this.tsButtonPresetEditor_Click);
            //
            // toolStripContainer1
            //
            //
            // toolStripContainer1.ContentPanel
            //
            this.toolStripContainer1.ContentPanel.Controls.Add(this.ViewContainer);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(792, 513);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(792, 565);
            this.toolStripContainer1.TabIndex = 1;
            this.toolStripContainer1.Text = "toolStripContainer1";
            //
            // toolStripContainer1.TopToolStripPanel
            //
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolBarMain);
            this.toolStripContainer1.TopToolStripPanel.Click += new System.EventHandler(this.toolStripContainer1_TopToolStripPanel_Click);
            //
            // ViewContainer
            //
            this.ViewContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ViewContainer.Location = new System.Drawing.Point(0, 0);
            this.ViewContainer.Name = "ViewContainer";
            this.ViewContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.ViewContainer.Size = new System.Drawing.Size(792, 513);
            this.ViewContainer.SplitterDistance = 410;
            this.ViewContainer.TabIndex = 2;
            //
            // Single3DControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "Single3DControl";
            this.Size = new System.Drawing.Size(792, 565);
            this.Load += new System.EventHandler(this.Single3DControl_Load);
            this.toolBarMain.ResumeLayout(false);
            this.toolBarMain.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.ViewContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolBarMain;
        private System.Windows.Forms.ToolStripButton tbrNavigate;
        private System.Windows.Forms.ToolStripButton tbrMeasure;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxPresets;
        private System.Windows.Forms.ToolStripButton toolStripButtonColorMode;
        private System.Windows.Forms.ToolStripButton toolStripButtonMIPMode;
        private System.Windows.Forms.ToolStripButton tbrLens;
        private System.Windows.Forms.ToolStripButton tsButtonPresetEditor;
        private System.Windows.Forms.ToolStripButton toolStripButtonClippingPlanes;
        private System.Windows.Forms.SplitContainer ViewContainer;
    }
}
