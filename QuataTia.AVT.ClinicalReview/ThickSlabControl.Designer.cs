namespace QuataTia.AVT.ClinicalReview
{
    partial class ThickSlabControl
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
            this.toolBarMain = new System.Windows.Forms.ToolStrip();
            this.tbrThickSlab = new System.Windows.Forms.ToolStripButton();
            this.tbrAnnotate = new System.Windows.Forms.ToolStripButton();
            this.tbrMeasure = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabelRenderMode = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBoxRenderMode = new System.Windows.Forms.ToolStripComboBox();
            this.toolBarBottom = new System.Windows.Forms.ToolStrip();
            this.toolStripLabelThickness = new System.Windows.Forms.ToolStripLabel();
            this.numericUpDownThickness = new System.Windows.Forms.NumericUpDown();
            this.toolStripThickness = new System.Windows.Forms.ToolStripControlHost(this.numericUpDownThickness);
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tbrPlay = new System.Windows.Forms.ToolStripButton();
            this.numericUpDownFPS = new System.Windows.Forms.NumericUpDown();
            this.toolStripFPS = new System.Windows.Forms.ToolStripControlHost(this.numericUpDownFPS);
            this.toolStripLabelFPS = new System.Windows.Forms.ToolStripLabel();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.ViewContainer = new System.Windows.Forms.SplitContainer();
            this.ViewContainerLeft = new System.Windows.Forms.SplitContainer();
            this.toolBarMain.SuspendLayout();
            this.toolBarBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownThickness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFPS)).BeginInit();
            this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.ViewContainer.Panel1.SuspendLayout();
            this.ViewContainer.SuspendLayout();
            this.ViewContainerLeft.SuspendLayout();
            this.SuspendLayout();
            //
            // toolBarMain
            //
            this.toolBarMain.Dock = System.Windows.Forms.DockStyle.None;
            this.toolBarMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbrThickSlab,
            this.tbrAnnotate,
            this.tbrMeasure,
            this.toolStripSeparator1,
            this.toolStripLabelRenderMode,
            this.toolStripComboBoxRenderMode});
            this.toolBarMain.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolBarMain.Location = new System.Drawing.Point(0, 0);
            this.toolBarMain.Name = "toolBarMain";
            this.toolBarMain.Size = new System.Drawing.Size(792, 25);
            this.toolBarMain.Stretch = true;
            this.toolBarMain.TabIndex = 4;
            this.toolBarMain.Text = "Tool";
            //
            // tbrThickSlab
            //
            this.tbrThickSlab.Checked = true;
            this.tbrThickSlab.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tbrThickSlab.Name = "tbrThickSlab";
            this.tbrThickSlab.Size = new System.Drawing.Size(64, 22);
            this.tbrThickSlab.Text = "Thick Slab";
            this.tbrThickSlab.Click += new System.EventHandler(this.tbrThickSlab_Click);
            //
            // tbrAnnotate
            //
            this.tbrAnnotate.Name = "tbrAnnotate";
            this.tbrAnnotate.Size = new System.Drawing.Size(56, 22);
            this.tbrAnnotate.Text = "Annotate";
            this.tbrAnnotate.Click += new System.EventHandler(this.tbrAnnotate_Click);
            //
            // tbrMeasure
            //
            this.tbrMeasure.Name = "tbrMeasure";
            this.tbrMeasure.Size = new System.Drawing.Size(52, 22);
            this.tbrMeasure.Text = "Measure";
            this.tbrMeasure.Click += new System.EventHandler(this.tbrMeasure_Click);
            //
            // toolStripSeparator1
            //
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            //
            // toolStripLabelRenderMode
            //
            this.toolStripLabelRenderMode.Name = "toolStripLabelRenderMode";
            this.toolStripLabelRenderMode.Size = new System.Drawing.Size(76, 22);
            this.toolStripLabelRenderMode.Text = "Render Mode";
            //
            // toolStripComboBoxRenderMode
            //
            this.toolStripComboBoxRenderMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxRenderMode.Items.AddRange(new object[] {
            "Maximum",
            "Minimum",
            "Mean"});
            this.toolStripComboBoxRenderMode.Name = "toolStripComboBoxRenderMode";
            this.toolStripComboBoxRenderMode.Size = new System.Drawing.Size(100, 25);
            this.toolStripComboBoxRenderMode.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxRenderMode_SelectedIndexChanged);
            //
            // toolBarBottom
            //
            this.toolBarBottom.Dock = System.Windows.Forms.DockStyle.None;
            this.toolBarBottom.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelThickness,
            this.toolStripThickness,
            this.toolStripSeparator2,
            this.tbrPlay,
            this.toolStripFPS,
            this.toolStripLabelFPS});
            this.toolBarBottom.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolBarBottom.Location = new System.Drawing.Point(0, 0);
            this.toolBarBottom.Name = "toolBarBottom";
            this.toolBarBottom.Size = new System.Drawing.Size(792, 26);
            this.toolBarBottom.Stretch = true;
            this.toolBarBottom.TabIndex = 5;
            this.toolBarBottom.Text = "Slab";
            //
            // toolStripLabelThickness
            //
            this.toolStripLabelThickness.Name = "toolStripLabelThickness";
            this.toolStripLabelThickness.Size = new System.Drawing.Size(110, 23);
            this.toolStripLabelThickness.Text = "Slab Thickness (mm)";
            //
            // numericUpDownThickness
            //
            this.numericUpDownThickness.DecimalPlaces = 1;
            this.numericUpDownThickness.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numericUpDownThickness.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.numericUpDownThickness.MinimumSize = new System.Drawing.Size(60, 0);
            this.numericUpDownThickness.Name = "numericUpDownThickness";
            this.numericUpDownThickness.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownThickness.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.numericUpDownThickness.ValueChanged += new System.EventHandler(this.numericUpDownThickness_ValueChanged);
            //
            // toolStripThickness
            //
            this.toolStripThickness.Name = "toolStripThickness";
            this.toolStripThickness.Size = new System.Drawing.Size(60, 23);
            //
            // toolStripSeparator2
            //
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 26);
            //
            // tbrPlay
            //
            this.tbrPlay.CheckOnClick = true;
            this.tbrPlay.Name = "tbrPlay";
            this.tbrPlay.Size = new System.Drawing.Size(33, 23);
            this.tbrPlay.Text = "Play";
            this.tbrPlay.ToolTipText = "Play or stop the cinematic";
            this.tbrPlay.CheckedChanged += new System.EventHandler(this.tbrPlay_CheckedChanged);
            //
            // numericUpDownFPS
            //
            this.numericUpDownFPS.DecimalPlaces = 1;
            this.numericUpDownFPS.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numericUpDownFPS.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownFPS.MinimumSize = new System.Drawing.Size(45, 0);
            this.numericUpDownFPS.Name = "numericUpDownFPS";
            this.numericUpDownFPS.Size = new System.Drawing.Size(45, 20);
            this.numericUpDownFPS.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownFPS.ValueChanged += new System.EventHandler(this.numericUpDownFPS_ValueChanged);
            //
            // toolStripFPS
            //
            this.toolStripFPS.Name = "toolStripFPS";
            this.toolStripFPS.Size = new System.Drawing.Size(45, 23);
            //
            // toolStripLabelFPS
            //
            this.toolStripLabelFPS.Name = "toolStripLabelFPS";
            this.toolStripLabelFPS.Size = new System.Drawing.Size(24, 23);
            this.toolStripLabelFPS.Text = "fps";
            //
            // toolStripContainer1
            //
            //
            // toolStripContainer1.BottomToolStripPanel
            //
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.toolBarBottom);
            //
            // toolStripContainer1.ContentPanel
            //
            this.toolStripContainer1.ContentPanel.Controls.Add(this.ViewContainer);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(792, 514);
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
            //
            // ViewContainer
            //
            this.ViewContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ViewContainer.Location = new System.Drawing.Point(0, 0);
            this.ViewContainer.Name = "ViewContainer";
            //
            // ViewContainer.Panel1
            //
            this.ViewContainer.Panel1.Controls.Add(this.ViewContainerLeft);
            this.ViewContainer.Size = new System.Drawing.Size(792, 514);
            this.ViewContainer.SplitterDistance = 264;
            this.ViewContainer.TabIndex = 2;
            //
            // ViewContainerLeft
            //
            this.ViewContainerLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ViewContainerLeft.Location = new System.Drawing.Point(0, 0);
            this.ViewContainerLeft.Name = "ViewContainerLeft";
            this.ViewContainerLeft.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.ViewContainerLeft.Size = new System.Drawing.Size(264, 514);
            this.ViewContainerLeft.SplitterDistance = 255;
            this.ViewContainerLeft.TabIndex = 0;
            //
            // ThickSlabControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "ThickSlabControl";
            this.Size = new System.Drawing.Size(792, 565);
            this.Load += new System.EventHandler(this.ThickSlabControl_Load);
            this.toolBarMain.ResumeLayout(false);
            this.toolBarMain.PerformLayout();
            this.toolBarBottom.ResumeLayout(false);
            this.toolBarBottom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownThickness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFPS)).EndInit();
            this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.ViewContainer.Panel1.ResumeLayout(false);
            this.ViewContainer.ResumeLayout(false);
            this.ViewContainerLeft.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolBarMain;
        private System.Windows.Forms.ToolStripButton tbrThickSlab;
        private System.Windows.Forms.ToolStripButton tbrAnnotate;
        private System.Windows.Forms.ToolStripButton tbrMeasure;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel toolStripLabelRenderMode;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxRenderMode;
        private System.Windows.Forms.ToolStrip toolBarBottom;
        private System.Windows.Forms.ToolStripLabel toolStripLabelThickness;
        private System.Windows.Forms.NumericUpDown numericUpDownThickness;
        private System.Windows.Forms.ToolStripControlHost toolStripThickness;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tbrPlay;
        private System.Windows.Forms.NumericUpDown numericUpDownFPS;
        private System.Windows.Forms.ToolStripControlHost toolStripFPS;
        private System.Windows.Forms.ToolStripLabel toolStripLabelFPS;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.SplitContainer ViewContainer;
        private System.Windows.Forms.SplitContainer ViewContainerLeft;
    }
}
