namespace QuataTia.AVT.CalciumScoring.Components
{
    partial class ReportControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ListView m_ThumbnailView;
        private System.Windows.Forms.ImageList m_ThumbnailImages;
        private System.Windows.Forms.Button m_SummaryButton;
        private System.Windows.Forms.Label m_DescriptionLabel;
        private System.Windows.Forms.TextBox m_DescriptionBox;
        private System.Windows.Forms.Label m_NoteLabel;
        private System.Windows.Forms.TextBox m_NoteBox;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.m_ThumbnailView = new System.Windows.Forms.ListView();
            this.m_ThumbnailImages = new System.Windows.Forms.ImageList(this.components);
            this.m_SummaryButton = new System.Windows.Forms.Button();
            this.m_DescriptionLabel = new System.Windows.Forms.Label();
            this.m_DescriptionBox = new System.Windows.Forms.TextBox();
            this.m_NoteLabel = new System.Windows.Forms.Label();
            this.m_NoteBox = new System.Windows.Forms.TextBox();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.m_ThumbnailView);
            this.splitContainer1.Panel2.Controls.Add(this.m_NoteBox);
            this.splitContainer1.Panel2.Controls.Add(this.m_NoteLabel);
            this.splitContainer1.Panel2.Controls.Add(this.m_DescriptionBox);
            this.splitContainer1.Panel2.Controls.Add(this.m_DescriptionLabel);
            this.splitContainer1.Panel2.Controls.Add(this.m_SummaryButton);
            this.splitContainer1.Size = new System.Drawing.Size(626, 499);
            this.splitContainer1.SplitterDistance = 386;
            this.splitContainer1.TabIndex = 0;
            // 
            // m_ThumbnailView
            // 
            this.m_ThumbnailView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ThumbnailView.HideSelection = false;
            this.m_ThumbnailView.LargeImageList = this.m_ThumbnailImages;
            this.m_ThumbnailView.Location = new System.Drawing.Point(0, 0);
            this.m_ThumbnailView.Name = "m_ThumbnailView";
            this.m_ThumbnailView.Size = new System.Drawing.Size(386, 499);
            this.m_ThumbnailView.TabIndex = 0;
            this.m_ThumbnailView.UseCompatibleStateImageBehavior = false;
            this.m_ThumbnailView.Click += new System.EventHandler(this.m_ThumbnailView_Click);
            // 
            // m_ThumbnailImages
            // 
            this.m_ThumbnailImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.m_ThumbnailImages.ImageSize = new System.Drawing.Size(96, 96);
            this.m_ThumbnailImages.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // m_SummaryButton
            // 
            this.m_SummaryButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_SummaryButton.Location = new System.Drawing.Point(6, 6);
            this.m_SummaryButton.Name = "m_SummaryButton";
            this.m_SummaryButton.Size = new System.Drawing.Size(224, 23);
            this.m_SummaryButton.TabIndex = 0;
            this.m_SummaryButton.Text = "Use as Summary Image";
            this.m_SummaryButton.UseVisualStyleBackColor = true;
            this.m_SummaryButton.Click += new System.EventHandler(this.m_SummaryButton_Click);
            // 
            // m_DescriptionLabel
            // 
            this.m_DescriptionLabel.AutoSize = true;
            this.m_DescriptionLabel.Location = new System.Drawing.Point(3, 40);
            this.m_DescriptionLabel.Name = "m_DescriptionLabel";
            this.m_DescriptionLabel.Size = new System.Drawing.Size(60, 13);
            this.m_DescriptionLabel.TabIndex = 1;
            this.m_DescriptionLabel.Text = "Description";
            // 
            // m_DescriptionBox
            // 
            this.m_DescriptionBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_DescriptionBox.Location = new System.Drawing.Point(6, 56);
            this.m_DescriptionBox.Multiline = true;
            this.m_DescriptionBox.Name = "m_DescriptionBox";
            this.m_DescriptionBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.m_DescriptionBox.Size = new System.Drawing.Size(224, 180);
            this.m_DescriptionBox.TabIndex = 2;
            this.m_DescriptionBox.TextChanged += new System.EventHandler(this.m_DescriptionBox_TextChanged);
            // 
            // m_NoteLabel
            // 
            this.m_NoteLabel.AutoSize = true;
            this.m_NoteLabel.Location = new System.Drawing.Point(3, 246);
            this.m_NoteLabel.Name = "m_NoteLabel";
            this.m_NoteLabel.Size = new System.Drawing.Size(35, 13);
            this.m_NoteLabel.TabIndex = 3;
            this.m_NoteLabel.Text = "Notes";
            // 
            // m_NoteBox
            // 
            this.m_NoteBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_NoteBox.Location = new System.Drawing.Point(6, 262);
            this.m_NoteBox.Multiline = true;
            this.m_NoteBox.Name = "m_NoteBox";
            this.m_NoteBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.m_NoteBox.Size = new System.Drawing.Size(224, 231);
            this.m_NoteBox.TabIndex = 4;
            this.m_NoteBox.TextChanged += new System.EventHandler(this.m_NoteBox_TextChanged);
            // 
            // ReportControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "ReportControl";
            this.Size = new System.Drawing.Size(626, 499);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
