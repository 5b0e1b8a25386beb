namespace QuataTia.AVT
{
    partial class MaterialEditor
    {
        private System.ComponentModel.Container components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.buttonImport = new System.Windows.Forms.Button();
            this.buttonSaveAs = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.comboBoxPreset = new System.Windows.Forms.ComboBox();
            this.groupBoxMaterial = new System.Windows.Forms.GroupBox();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.checkBoxVisible = new System.Windows.Forms.CheckBox();
            this.labelName = new System.Windows.Forms.Label();
            this.groupBoxNode = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.nudInterpStrength = new System.Windows.Forms.NumericUpDown();
            this.comboBoxInterpType = new System.Windows.Forms.ComboBox();
            this.labelLeftInterp = new System.Windows.Forms.Label();
            this.groupBoxLighting = new System.Windows.Forms.GroupBox();
            this.labelSpecularExpValue = new System.Windows.Forms.Label();
            this.labelSpecularValue = new System.Windows.Forms.Label();
            this.labelDiffuseValue = new System.Windows.Forms.Label();
            this.labelAmbientValue = new System.Windows.Forms.Label();
            this.trackBarSpecularExp = new System.Windows.Forms.TrackBar();
            this.trackBarSpecular = new System.Windows.Forms.TrackBar();
            this.trackBarDiffuse = new System.Windows.Forms.TrackBar();
            this.trackBarAmbient = new System.Windows.Forms.TrackBar();
            this.labelLightZ = new System.Windows.Forms.Label();
            this.labelLightY = new System.Windows.Forms.Label();
            this.labelLightX = new System.Windows.Forms.Label();
            this.trackBarVecZ = new System.Windows.Forms.TrackBar();
            this.trackBarVecY = new System.Windows.Forms.TrackBar();
            this.trackBarVecX = new System.Windows.Forms.TrackBar();
            this.labelVecZ = new System.Windows.Forms.Label();
            this.labelVecY = new System.Windows.Forms.Label();
            this.labelVecX = new System.Windows.Forms.Label();
            this.labelSpecularExp = new System.Windows.Forms.Label();
            this.labelDiffuse = new System.Windows.Forms.Label();
            this.labelSpecular = new System.Windows.Forms.Label();
            this.labelAmbient = new System.Windows.Forms.Label();
            this.checkBoxEdgeEnhancement = new System.Windows.Forms.CheckBox();
            this.groupBoxPreset = new System.Windows.Forms.GroupBox();
            this.textBoxPresetName = new System.Windows.Forms.TextBox();
            this.labelPresetName = new System.Windows.Forms.Label();
            this.groupBoxMaterial.SuspendLayout();
            this.groupBoxNode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudInterpStrength)).BeginInit();
            this.groupBoxLighting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSpecularExp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSpecular)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarDiffuse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarAmbient)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVecZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVecY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVecX)).BeginInit();
            this.groupBoxPreset.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonImport
            // 
            this.buttonImport.Location = new System.Drawing.Point(216, 41);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(93, 23);
            this.buttonImport.TabIndex = 3;
            this.buttonImport.Text = "Import From File";
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // buttonSaveAs
            // 
            this.buttonSaveAs.Location = new System.Drawing.Point(117, 41);
            this.buttonSaveAs.Name = "buttonSaveAs";
            this.buttonSaveAs.Size = new System.Drawing.Size(93, 23);
            this.buttonSaveAs.TabIndex = 4;
            this.buttonSaveAs.Text = "Save As";
            this.buttonSaveAs.UseVisualStyleBackColor = true;
            this.buttonSaveAs.Click += new System.EventHandler(this.buttonSaveAs_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(18, 41);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(93, 23);
            this.buttonSave.TabIndex = 5;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // comboBoxPreset
            // 
            this.comboBoxPreset.FormattingEnabled = true;
            this.comboBoxPreset.Location = new System.Drawing.Point(15, 12);
            this.comboBoxPreset.Name = "comboBoxPreset";
            this.comboBoxPreset.Size = new System.Drawing.Size(487, 21);
            this.comboBoxPreset.TabIndex = 6;
            this.comboBoxPreset.SelectedIndexChanged += new System.EventHandler(this.comboBoxPreset_SelectedIndexChanged);
            // 
            // groupBoxMaterial
            // 
            this.groupBoxMaterial.Controls.Add(this.textBoxName);
            this.groupBoxMaterial.Controls.Add(this.checkBoxVisible);
            this.groupBoxMaterial.Controls.Add(this.labelName);
            this.groupBoxMaterial.Location = new System.Drawing.Point(18, 119);
            this.groupBoxMaterial.Name = "groupBoxMaterial";
            this.groupBoxMaterial.Size = new System.Drawing.Size(484, 45);
            this.groupBoxMaterial.TabIndex = 10;
            this.groupBoxMaterial.TabStop = false;
            this.groupBoxMaterial.Text = "Selected Material";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(90, 18);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(180, 20);
            this.textBoxName.TabIndex = 8;
            this.textBoxName.Leave += new System.EventHandler(this.textBoxName_Leave);
            this.textBoxName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxName_KeyPress);
            // 
            // checkBoxVisible
            // 
            this.checkBoxVisible.AutoSize = true;
            this.checkBoxVisible.Location = new System.Drawing.Point(294, 21);
            this.checkBoxVisible.Name = "checkBoxVisible";
            this.checkBoxVisible.Size = new System.Drawing.Size(56, 17);
            this.checkBoxVisible.TabIndex = 5;
            this.checkBoxVisible.Text = "Visible";
            this.checkBoxVisible.UseVisualStyleBackColor = true;
            this.checkBoxVisible.CheckedChanged += new System.EventHandler(this.checkBoxVisible_CheckedChanged);
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(8, 21);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(35, 13);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name";
            // 
            // groupBoxNode
            // 
            this.groupBoxNode.Controls.Add(this.label4);
            this.groupBoxNode.Controls.Add(this.nudInterpStrength);
            this.groupBoxNode.Controls.Add(this.comboBoxInterpType);
            this.groupBoxNode.Controls.Add(this.labelLeftInterp);
            this.groupBoxNode.Location = new System.Drawing.Point(18, 174);
            this.groupBoxNode.Name = "groupBoxNode";
            this.groupBoxNode.Size = new System.Drawing.Size(484, 45);
            this.groupBoxNode.TabIndex = 11;
            this.groupBoxNode.TabStop = false;
            this.groupBoxNode.Text = "Selected Node";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(242, 20);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(108, 13);
            this.label4.TabIndex = 23;
            this.label4.Text = "Interpolation Strength";
            // 
            // nudInterpStrength
            // 
            this.nudInterpStrength.Location = new System.Drawing.Point(357, 16);
            this.nudInterpStrength.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudInterpStrength.Name = "nudInterpStrength";
            this.nudInterpStrength.Size = new System.Drawing.Size(120, 20);
            this.nudInterpStrength.TabIndex = 22;
            this.nudInterpStrength.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudInterpStrength.ValueChanged += new System.EventHandler(this.nudInterpStrength_ValueChanged);
            // 
            // comboBoxInterpType
            // 
            this.comboBoxInterpType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxInterpType.FormattingEnabled = true;
            this.comboBoxInterpType.Location = new System.Drawing.Point(105, 16);
            this.comboBoxInterpType.Name = "comboBoxInterpType";
            this.comboBoxInterpType.Size = new System.Drawing.Size(130, 21);
            this.comboBoxInterpType.TabIndex = 21;
            this.comboBoxInterpType.SelectedIndexChanged += new System.EventHandler(this.comboBoxInterpType_SelectedIndexChanged);
            // 
            // labelLeftInterp
            // 
            this.labelLeftInterp.AutoSize = true;
            this.labelLeftInterp.Location = new System.Drawing.Point(6, 20);
            this.labelLeftInterp.Name = "labelLeftInterp";
            this.labelLeftInterp.Size = new System.Drawing.Size(93, 13);
            this.labelLeftInterp.TabIndex = 20;
            this.labelLeftInterp.Text = "Right Interpolation";
            // 
            // groupBoxLighting
            // 
            this.groupBoxLighting.Controls.Add(this.labelSpecularExpValue);
            this.groupBoxLighting.Controls.Add(this.labelSpecularValue);
            this.groupBoxLighting.Controls.Add(this.labelDiffuseValue);
            this.groupBoxLighting.Controls.Add(this.labelAmbientValue);
            this.groupBoxLighting.Controls.Add(this.trackBarSpecularExp);
            this.groupBoxLighting.Controls.Add(this.trackBarSpecular);
            this.groupBoxLighting.Controls.Add(this.trackBarDiffuse);
            this.groupBoxLighting.Controls.Add(this.trackBarAmbient);
            this.groupBoxLighting.Controls.Add(this.labelLightZ);
            this.groupBoxLighting.Controls.Add(this.labelLightY);
            this.groupBoxLighting.Controls.Add(this.labelLightX);
            this.groupBoxLighting.Controls.Add(this.trackBarVecZ);
            this.groupBoxLighting.Controls.Add(this.trackBarVecY);
            this.groupBoxLighting.Controls.Add(this.trackBarVecX);
            this.groupBoxLighting.Controls.Add(this.labelVecZ);
            this.groupBoxLighting.Controls.Add(this.labelVecY);
            this.groupBoxLighting.Controls.Add(this.labelVecX);
            this.groupBoxLighting.Controls.Add(this.labelSpecularExp);
            this.groupBoxLighting.Controls.Add(this.labelDiffuse);
            this.groupBoxLighting.Controls.Add(this.labelSpecular);
            this.groupBoxLighting.Controls.Add(this.labelAmbient);
            this.groupBoxLighting.Controls.Add(this.checkBoxEdgeEnhancement);
            this.groupBoxLighting.Location = new System.Drawing.Point(18, 229);
            this.groupBoxLighting.Name = "groupBoxLighting";
            this.groupBoxLighting.Size = new System.Drawing.Size(484, 162);
            this.groupBoxLighting.TabIndex = 12;
            this.groupBoxLighting.TabStop = false;
            this.groupBoxLighting.Text = "Lighting";
            // 
            // labelSpecularExpValue
            // 
            this.labelSpecularExpValue.AutoSize = true;
            this.labelSpecularExpValue.Location = new System.Drawing.Point(442, 124);
            this.labelSpecularExpValue.Name = "labelSpecularExpValue";
            this.labelSpecularExpValue.Size = new System.Drawing.Size(22, 13);
            this.labelSpecularExpValue.TabIndex = 25;
            this.labelSpecularExpValue.Text = "0.0";
            // 
            // labelSpecularValue
            // 
            this.labelSpecularValue.AutoSize = true;
            this.labelSpecularValue.Location = new System.Drawing.Point(442, 91);
            this.labelSpecularValue.Name = "labelSpecularValue";
            this.labelSpecularValue.Size = new System.Drawing.Size(22, 13);
            this.labelSpecularValue.TabIndex = 24;
            this.labelSpecularValue.Text = "0.0";
            // 
            // labelDiffuseValue
            // 
            this.labelDiffuseValue.AutoSize = true;
            this.labelDiffuseValue.Location = new System.Drawing.Point(442, 59);
            this.labelDiffuseValue.Name = "labelDiffuseValue";
            this.labelDiffuseValue.Size = new System.Drawing.Size(22, 13);
            this.labelDiffuseValue.TabIndex = 23;
            this.labelDiffuseValue.Text = "0.0";
            // 
            // labelAmbientValue
            // 
            this.labelAmbientValue.AutoSize = true;
            this.labelAmbientValue.Location = new System.Drawing.Point(442, 27);
            this.labelAmbientValue.Name = "labelAmbientValue";
            this.labelAmbientValue.Size = new System.Drawing.Size(22, 13);
            this.labelAmbientValue.TabIndex = 22;
            this.labelAmbientValue.Text = "0.0";
            // 
            // trackBarSpecularExp
            // 
            this.trackBarSpecularExp.Location = new System.Drawing.Point(331, 120);
            this.trackBarSpecularExp.Maximum = 100;
            this.trackBarSpecularExp.Name = "trackBarSpecularExp";
            this.trackBarSpecularExp.Size = new System.Drawing.Size(105, 45);
            this.trackBarSpecularExp.TabIndex = 21;
            this.trackBarSpecularExp.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarSpecularExp.Value = 100;
            this.trackBarSpecularExp.Scroll += new System.EventHandler(this.trackBarLightingCoefficients_Scroll);
            // 
            // trackBarSpecular
            // 
            this.trackBarSpecular.Location = new System.Drawing.Point(331, 87);
            this.trackBarSpecular.Maximum = 1000;
            this.trackBarSpecular.Name = "trackBarSpecular";
            this.trackBarSpecular.Size = new System.Drawing.Size(105, 45);
            this.trackBarSpecular.TabIndex = 20;
            this.trackBarSpecular.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarSpecular.Value = 1000;
            this.trackBarSpecular.Scroll += new System.EventHandler(this.trackBarLightingCoefficients_Scroll);
            // 
            // trackBarDiffuse
            // 
            this.trackBarDiffuse.Location = new System.Drawing.Point(331, 55);
            this.trackBarDiffuse.Maximum = 1000;
            this.trackBarDiffuse.Name = "trackBarDiffuse";
            this.trackBarDiffuse.Size = new System.Drawing.Size(105, 45);
            this.trackBarDiffuse.TabIndex = 19;
            this.trackBarDiffuse.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarDiffuse.Value = 1000;
            this.trackBarDiffuse.Scroll += new System.EventHandler(this.trackBarLightingCoefficients_Scroll);
            // 
            // trackBarAmbient
            // 
            this.trackBarAmbient.Location = new System.Drawing.Point(331, 23);
            this.trackBarAmbient.Maximum = 1000;
            this.trackBarAmbient.Name = "trackBarAmbient";
            this.trackBarAmbient.Size = new System.Drawing.Size(105, 45);
            this.trackBarAmbient.TabIndex = 18;
            this.trackBarAmbient.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarAmbient.Scroll += new System.EventHandler(this.trackBarLightingCoefficients_Scroll);
            // 
            // labelLightZ
            // 
            this.labelLightZ.AutoSize = true;
            this.labelLightZ.Location = new System.Drawing.Point(154, 122);
            this.labelLightZ.Name = "labelLightZ";
            this.labelLightZ.Size = new System.Drawing.Size(22, 13);
            this.labelLightZ.TabIndex = 17;
            this.labelLightZ.Text = "0.0";
            // 
            // labelLightY
            // 
            this.labelLightY.AutoSize = true;
            this.labelLightY.Location = new System.Drawing.Point(154, 87);
            this.labelLightY.Name = "labelLightY";
            this.labelLightY.Size = new System.Drawing.Size(22, 13);
            this.labelLightY.TabIndex = 16;
            this.labelLightY.Text = "0.0";
            // 
            // labelLightX
            // 
            this.labelLightX.AutoSize = true;
            this.labelLightX.Location = new System.Drawing.Point(154, 50);
            this.labelLightX.Name = "labelLightX";
            this.labelLightX.Size = new System.Drawing.Size(22, 13);
            this.labelLightX.TabIndex = 15;
            this.labelLightX.Text = "0.0";
            // 
            // trackBarVecZ
            // 
            this.trackBarVecZ.Location = new System.Drawing.Point(44, 117);
            this.trackBarVecZ.Maximum = 32767;
            this.trackBarVecZ.Minimum = -32767;
            this.trackBarVecZ.Name = "trackBarVecZ";
            this.trackBarVecZ.Size = new System.Drawing.Size(105, 45);
            this.trackBarVecZ.TabIndex = 14;
            this.trackBarVecZ.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarVecZ.Scroll += new System.EventHandler(this.trackBarLightingVector_Scroll);
            // 
            // trackBarVecY
            // 
            this.trackBarVecY.Location = new System.Drawing.Point(44, 83);
            this.trackBarVecY.Maximum = 32767;
            this.trackBarVecY.Minimum = -32767;
            this.trackBarVecY.Name = "trackBarVecY";
            this.trackBarVecY.Size = new System.Drawing.Size(105, 45);
            this.trackBarVecY.TabIndex = 13;
            this.trackBarVecY.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarVecY.Scroll += new System.EventHandler(this.trackBarLightingVector_Scroll);
            // 
            // trackBarVecX
            // 
            this.trackBarVecX.Location = new System.Drawing.Point(44, 46);
            this.trackBarVecX.Maximum = 32767;
            this.trackBarVecX.Minimum = -32767;
            this.trackBarVecX.Name = "trackBarVecX";
            this.trackBarVecX.Size = new System.Drawing.Size(105, 45);
            this.trackBarVecX.TabIndex = 12;
            this.trackBarVecX.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarVecX.Scroll += new System.EventHandler(this.trackBarLightingVector_Scroll);
            // 
            // labelVecZ
            // 
            this.labelVecZ.AutoSize = true;
            this.labelVecZ.Location = new System.Drawing.Point(14, 127);
            this.labelVecZ.Name = "labelVecZ";
            this.labelVecZ.Size = new System.Drawing.Size(14, 13);
            this.labelVecZ.TabIndex = 11;
            this.labelVecZ.Text = "Z";
            // 
            // labelVecY
            // 
            this.labelVecY.AutoSize = true;
            this.labelVecY.Location = new System.Drawing.Point(14, 87);
            this.labelVecY.Name = "labelVecY";
            this.labelVecY.Size = new System.Drawing.Size(14, 13);
            this.labelVecY.TabIndex = 10;
            this.labelVecY.Text = "Y";
            // 
            // labelVecX
            // 
            this.labelVecX.AutoSize = true;
            this.labelVecX.Location = new System.Drawing.Point(14, 52);
            this.labelVecX.Name = "labelVecX";
            this.labelVecX.Size = new System.Drawing.Size(14, 13);
            this.labelVecX.TabIndex = 9;
            this.labelVecX.Text = "X";
            // 
            // labelSpecularExp
            // 
            this.labelSpecularExp.AutoSize = true;
            this.labelSpecularExp.Location = new System.Drawing.Point(217, 127);
            this.labelSpecularExp.Name = "labelSpecularExp";
            this.labelSpecularExp.Size = new System.Drawing.Size(97, 13);
            this.labelSpecularExp.TabIndex = 7;
            this.labelSpecularExp.Text = "Specular Exponent";
            // 
            // labelDiffuse
            // 
            this.labelDiffuse.AutoSize = true;
            this.labelDiffuse.Location = new System.Drawing.Point(217, 63);
            this.labelDiffuse.Name = "labelDiffuse";
            this.labelDiffuse.Size = new System.Drawing.Size(93, 13);
            this.labelDiffuse.TabIndex = 3;
            this.labelDiffuse.Text = "Diffuse Coefficient";
            // 
            // labelSpecular
            // 
            this.labelSpecular.AutoSize = true;
            this.labelSpecular.Location = new System.Drawing.Point(217, 95);
            this.labelSpecular.Name = "labelSpecular";
            this.labelSpecular.Size = new System.Drawing.Size(102, 13);
            this.labelSpecular.TabIndex = 2;
            this.labelSpecular.Text = "Specular Coefficient";
            // 
            // labelAmbient
            // 
            this.labelAmbient.AutoSize = true;
            this.labelAmbient.Location = new System.Drawing.Point(217, 33);
            this.labelAmbient.Name = "labelAmbient";
            this.labelAmbient.Size = new System.Drawing.Size(98, 13);
            this.labelAmbient.TabIndex = 1;
            this.labelAmbient.Text = "Ambient Coefficient";
            // 
            // checkBoxEdgeEnhancement
            // 
            this.checkBoxEdgeEnhancement.AutoSize = true;
            this.checkBoxEdgeEnhancement.Location = new System.Drawing.Point(15, 23);
            this.checkBoxEdgeEnhancement.Name = "checkBoxEdgeEnhancement";
            this.checkBoxEdgeEnhancement.Size = new System.Drawing.Size(120, 17);
            this.checkBoxEdgeEnhancement.TabIndex = 0;
            this.checkBoxEdgeEnhancement.Text = "Edge Enhancement";
            this.checkBoxEdgeEnhancement.UseVisualStyleBackColor = true;
            this.checkBoxEdgeEnhancement.CheckedChanged += new System.EventHandler(this.checkBoxEdgeEnhancement_CheckedChanged);
            // 
            // groupBoxPreset
            // 
            this.groupBoxPreset.Controls.Add(this.textBoxPresetName);
            this.groupBoxPreset.Controls.Add(this.labelPresetName);
            this.groupBoxPreset.Location = new System.Drawing.Point(19, 68);
            this.groupBoxPreset.Name = "groupBoxPreset";
            this.groupBoxPreset.Size = new System.Drawing.Size(483, 45);
            this.groupBoxPreset.TabIndex = 13;
            this.groupBoxPreset.TabStop = false;
            this.groupBoxPreset.Text = "Selected Preset";
            // 
            // textBoxPresetName
            // 
            this.textBoxPresetName.AcceptsReturn = true;
            this.textBoxPresetName.Location = new System.Drawing.Point(88, 16);
            this.textBoxPresetName.Name = "textBoxPresetName";
            this.textBoxPresetName.Size = new System.Drawing.Size(181, 20);
            this.textBoxPresetName.TabIndex = 10;
            this.textBoxPresetName.Leave += new System.EventHandler(this.textBoxPresetName_Leave);
            this.textBoxPresetName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxPresetName_KeyPress);
            // 
            // labelPresetName
            // 
            this.labelPresetName.AutoSize = true;
            this.labelPresetName.Location = new System.Drawing.Point(7, 19);
            this.labelPresetName.Name = "labelPresetName";
            this.labelPresetName.Size = new System.Drawing.Size(35, 13);
            this.labelPresetName.TabIndex = 9;
            this.labelPresetName.Text = "Name";
            // 
            // MaterialEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(516, 401);
            this.Controls.Add(this.groupBoxPreset);
            this.Controls.Add(this.groupBoxLighting);
            this.Controls.Add(this.groupBoxNode);
            this.Controls.Add(this.groupBoxMaterial);
            this.Controls.Add(this.comboBoxPreset);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonSaveAs);
            this.Controls.Add(this.buttonImport);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "MaterialEditor";
            this.Text = "MaterialEditor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MaterialEditor_FormClosing);
            this.groupBoxMaterial.ResumeLayout(false);
            this.groupBoxMaterial.PerformLayout();
            this.groupBoxNode.ResumeLayout(false);
            this.groupBoxNode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudInterpStrength)).EndInit();
            this.groupBoxLighting.ResumeLayout(false);
            this.groupBoxLighting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSpecularExp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSpecular)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarDiffuse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarAmbient)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVecZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVecY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVecX)).EndInit();
            this.groupBoxPreset.ResumeLayout(false);
            this.groupBoxPreset.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxNode;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown nudInterpStrength;
        private System.Windows.Forms.ComboBox comboBoxInterpType;
        private System.Windows.Forms.Label labelLeftInterp;
        private System.Windows.Forms.GroupBox groupBoxLighting;
        private System.Windows.Forms.CheckBox checkBoxEdgeEnhancement;
        private System.Windows.Forms.Label labelAmbient;
        private System.Windows.Forms.Label labelDiffuse;
        private System.Windows.Forms.Label labelSpecular;
        private System.Windows.Forms.Label labelSpecularExp;
        private System.Windows.Forms.Label labelVecZ;
        private System.Windows.Forms.Label labelVecY;
        private System.Windows.Forms.Label labelVecX;
        private System.Windows.Forms.TrackBar trackBarVecX;
        private System.Windows.Forms.TrackBar trackBarVecY;
        private System.Windows.Forms.TrackBar trackBarVecZ;
        private System.Windows.Forms.Label labelLightX;
        private System.Windows.Forms.Label labelLightZ;
        private System.Windows.Forms.Label labelLightY;
        private System.Windows.Forms.Label labelSpecularExpValue;
        private System.Windows.Forms.Label labelSpecularValue;
        private System.Windows.Forms.Label labelDiffuseValue;
        private System.Windows.Forms.Label labelAmbientValue;
        private System.Windows.Forms.TrackBar trackBarSpecularExp;
        private System.Windows.Forms.TrackBar trackBarSpecular;
        private System.Windows.Forms.TrackBar trackBarDiffuse;
        private System.Windows.Forms.TrackBar trackBarAmbient;
        private System.Windows.Forms.GroupBox groupBoxPreset;
        private System.Windows.Forms.TextBox textBoxPresetName;
        private System.Windows.Forms.Label labelPresetName;
        private System.Windows.Forms.Button buttonImport;
        private System.Windows.Forms.Button buttonSaveAs;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.ComboBox comboBoxPreset;
        private System.Windows.Forms.GroupBox groupBoxMaterial;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.CheckBox checkBoxVisible;
        private System.Windows.Forms.TextBox textBoxName;
    }
}
