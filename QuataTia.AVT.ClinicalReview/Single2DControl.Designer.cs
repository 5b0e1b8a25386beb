namespace QuataTia.AVT.ClinicalReview
{
    partial class Single2DControl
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
            this.tbrNavigate = new System.Windows.Forms.ToolStripButton();
            this.tbrMeasure = new System.Windows.Forms.ToolStripButton();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.toolBarMain.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.SuspendLayout();
            //
            // toolBarMain
            //
            this.toolBarMain.Dock = System.Windows.Forms.DockStyle.None;
            this.toolBarMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbrNavigate,
            this.tbrMeasure});
            this.toolBarMain.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolBarMain.Location = new System.Drawing.Point(0, 0);
            this.toolBarMain.Name = "toolBarMain";
            this.toolBarMain.Size = new System.Drawing.Size(792, 25);
            this.toolBarMain.Stretch = true;
            this.toolBarMain.TabIndex = 4;
            this.toolBarMain.Text = "Tool";
            //
            // tbrNavigate
            //
            this.tbrNavigate.Checked = true;
            this.tbrNavigate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tbrNavigate.Name = "tbrNavigate";
            this.tbrNavigate.Size = new System.Drawing.Size(54, 22);
            this.tbrNavigate.Text = "Navigate";
            this.tbrNavigate.Click += new System.EventHandler(this.tbrNavigate_Click);
            //
            // tbrMeasure
            //
            this.tbrMeasure.Name = "tbrMeasure";
            this.tbrMeasure.Size = new System.Drawing.Size(52, 22);
            this.tbrMeasure.Text = "Measure";
            this.tbrMeasure.CheckedChanged += new System.EventHandler(this.tbrMeasure_CheckedChanged);
            this.tbrMeasure.Click += new System.EventHandler(this.tbrMeasure_Click);
            //
            // toolStripContainer1
            //
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(792, 540);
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
            // Single2DControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "Single2DControl";
            this.Size = new System.Drawing.Size(792, 565);
            this.Load += new System.EventHandler(this.Single2DControl_Load);
            this.toolBarMain.ResumeLayout(false);
            this.toolBarMain.PerformLayout();
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolBarMain;
        private System.Windows.Forms.ToolStripButton tbrNavigate;
        private System.Windows.Forms.ToolStripButton tbrMeasure;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
    }
}
