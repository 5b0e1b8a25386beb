/*
 * Edits the active preset of a PresetViewController: the preset's name, edge enhancement, lighting
 * vector and coefficients, the name and visibility of its current material, and the interpolation
 * of that material's current node. Model changes come in through chained subscriptions:
 * PresetsChangedEvent rebinds the preset, PresetChangedEvent rebinds the material, and
 * MaterialChangedEvent rebinds the node, with each handler unhooking the old object before hooking
 * the new one. Control edits go out by writing straight to those objects and raising
 * RefreshHistogramEvent. SetPresetViewControllerParent must be called before any other use,
 * because nearly every path dereferences the controller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuataTia.AVT
{
    public partial class MaterialEditor : Form
    {
        /// <summary>
        /// Raised after each control edit that is written to the preset, material or node, except
        /// the two name text boxes.
        /// </summary>
        public delegate
        void RefreshHistogramHandler();
        public event RefreshHistogramHandler RefreshHistogramEvent;

        /// <summary>
        /// Enum.GetNames orders names by underlying value, so combo index i holds the i-th value;
        /// the casts between SelectedIndex and NodeInterpolatorType elsewhere hold only while those
        /// values run 0, 1, 2 without gaps.
        /// </summary>
        public MaterialEditor()
        {
            InitializeComponent();

            // the interpolator types in their enum order
            comboBoxInterpType.Items.AddRange(Enum.GetNames(typeof(NodeInterpolatorType)));
        }
        
        //---------------------------------------------------------------
        // Public Methods. Can be accessed by this and other objects.
        //---------------------------------------------------------------
        public void SetPresetViewControllerParent(PresetViewController pParent)
        {
            // Call this once: a second call adds a second subscription, and OnPresetsChanged would
            // then run twice per change.
            this.m_pPresetViewController = pParent;
            pParent.PresetsChangedEvent += new PresetViewController.PresetsChangedEventHandler(OnPresetsChanged);
        }

        public void OnPresetsChanged() // onPresetsChanged
        {
            // Rebuilds the list index for index from the controller, so a combo index equals a
            // controller preset index.
            comboBoxPreset.Items.Clear();
            for (uint i = 0; i < m_pPresetViewController.GetPresetCount(); ++i)
            {
                string name = m_pPresetViewController.GetPresetName(i);
                comboBoxPreset.Items.Add(name);
            }

            // Stops comboBoxPreset_SelectedIndexChanged from echoing the selection set below back
            // to the controller as SetActivePreset; it is switched back on at the end.
            Signal(false);
            if (m_pPreset != null)
            {
                // Delegates compare by target and method, so a new delegate removes the one added
                // earlier; both are removed because which one was added depended on the old
                // preset's type.
                m_pPreset.PresetChangedEvent -= new Preset.PresetChangedEventHandler(OnColorPresetChanged);
                m_pPreset.PresetChangedEvent -= new Preset.PresetChangedEventHandler(OnMipPresetChanged);
                m_pPreset = null;
            }

            if (m_pMaterial != null)
            {
                m_pMaterial = null;
            }

            if (m_pNode != null)
            {
                m_pNode = null;
            }

            // All editing groups start disabled, and UpdateDialog and the change handlers
            // re-enable only those backed by a live object.
            groupBoxNode.Enabled = false;
            groupBoxMaterial.Enabled = false;
            groupBoxLighting.Enabled = false;

            int nIndex = m_pPresetViewController.GetActivePreset();
            m_nActivePresetIndex = nIndex;
            comboBoxPreset.SelectedIndex = nIndex;
            Preset pPreset = m_pPresetViewController.GetPreset(m_nActivePresetIndex);
            m_pPreset = pPreset;

            if (pPreset != null)
            {
                textBoxPresetName.Text = pPreset.Name;

                // Only color and mip presets get a change subscription; other types stay bound
                // just for naming and saving.
                switch (m_pPreset.Type)
                {
                    case PresetType.ColorPreset:
                        m_pPreset.PresetChangedEvent += new Preset.PresetChangedEventHandler(OnColorPresetChanged);
                        break;
                    case PresetType.MipPreset:
                        m_pPreset.PresetChangedEvent += new Preset.PresetChangedEventHandler(OnMipPresetChanged);
                        break;
                    default:
                        break;
                }
            }

            UpdateDialog();
            Signal(true);
        }

        public void UpdateDialog() // UpdateDialog
        {
            // only a color preset has materials and lighting
            if (m_pPreset != null && m_pPreset.Type == PresetType.ColorPreset)
            {
                // Assigning Checked raises CheckedChanged when the value differs, which writes the
                // same value back to the preset and raises RefreshHistogramEvent.
                checkBoxEdgeEnhancement.Checked = m_pPreset.EdgeEnhancement;
                groupBoxLighting.Enabled = true;
                // Flags of 0 make OnColorPresetChanged rebind the current material and, through
                // OnMaterialChanged(0), reload its name and visibility.
                OnColorPresetChanged(0);
            }
        }

        /// <summary>
        /// Ignores nFlags: any preset change rebinds to the material at GetCurrentMaterialIndex and
        /// drops the node, which is rebound only when the material later reports nodeSelection.
        /// Requires m_pPreset to be non-null.
        /// </summary>
        public void OnColorPresetChanged(uint nFlags) // OnColorPresetChanged
        {
            // follow the preset's current material
            if (m_pMaterial != null)
            {
                m_pMaterial.MaterialChangedEvent -= new Material.MaterialChangedEventHandler(OnMaterialChanged);
            }

            m_pNode = null;
            groupBoxNode.Enabled = false;

            Material pMaterial = m_pPreset.GetMaterial(m_pPreset.GetCurrentMaterialIndex());
            m_pMaterial = pMaterial;

            if (pMaterial != null)
            {
                groupBoxMaterial.Enabled = true;
                pMaterial.MaterialChangedEvent += new Material.MaterialChangedEventHandler(OnMaterialChanged);
                OnMaterialChanged(0);
            }
            else
            {
                textBoxName.Text = "";
                groupBoxMaterial.Enabled = false;
            }
        }

        public void OnMipPresetChanged(uint nFlags) // OnMipPresetChanged
        {

        }

        /// <summary>
        /// Checks the flag bits in priority order: either reset bit drops the material; otherwise
        /// nodeSelection rebinds to the current node; otherwise any flags, 0 included, reload name
        /// and visibility. For example, magReset together with nodeSelection only clears the
        /// material.
        /// </summary>
        public void OnMaterialChanged(uint nFlags) // OnMaterialChanged
        {
            if ((nFlags & (uint)AVTNotifyFlags.magResetAll) != 0 || (nFlags & (uint)AVTNotifyFlags.magReset) != 0)
            {
                m_pMaterial = null;
                textBoxName.Text = "";
                groupBoxMaterial.Enabled = false;
            }

            else if ((nFlags & (uint)AVTNotifyFlags.nodeSelection) != 0)
            {
                if (m_pNode != null)
                {
                    m_pNode.NodeChangedEvent -= new MaterialNode.NodeChangedEventHandler(OnMaterialNodeChanged);
                }
                m_pNode = null;
                MaterialNode pNode = m_pMaterial.GetCurrentNode();
                // m_pNode is set before SelectedIndex, so comboBoxInterpType_SelectedIndexChanged
                // sees the node's own type and writes nothing back. The strength box is not loaded
                // here; OnMaterialNodeChanged sets it.
                m_pNode = pNode;

                if (pNode != null)
                {
                    groupBoxNode.Enabled = true;
                    NodeInterpolatorType nIType = pNode.InterpolatorType;
                    comboBoxInterpType.SelectedIndex = (int)nIType;
                    pNode.NodeChangedEvent += new MaterialNode.NodeChangedEventHandler(OnMaterialNodeChanged);
                }
                else
                {
                    groupBoxNode.Enabled = false;
                }
            }
            else
            {
                string name = m_pMaterial.Name;
                bool bVisible = m_pMaterial.Visible;
                textBoxName.Text = name;
                checkBoxVisible.Checked = bVisible;
            }
        }

        /// <summary>
        /// A magReset bit drops the node, and any other flags reload its type and strength; this
        /// relies on m_pNode having been set by OnMaterialChanged.
        /// </summary>
        public void OnMaterialNodeChanged(uint nFlags) // OnMaterialNodeChanged
        {
            if ((nFlags & (uint)AVTNotifyFlags.magReset) != 0)
            {
                m_pNode = null;
                groupBoxNode.Enabled = false;
            }
            else
            {
                groupBoxNode.Enabled = true;
                NodeInterpolatorType nIType = m_pNode.InterpolatorType;
                comboBoxInterpType.SelectedIndex = (int)nIType;
                // The strength passes through int, so its fraction is dropped: 2.7 shows as 2. The
                // box's minimum is 1.
                decimal nStrength = (int)m_pNode.InterpolatorStrength;
                nudInterpStrength.Value = nStrength;
            }
        }

        protected void RaiseRefreshHistogramEvent()
        {
            // The local copy means a handler removed between the null check and the call cannot
            // cause a null invocation.
            RefreshHistogramHandler handler = RefreshHistogramEvent;
            if (handler != null)
            {
                handler();
            }
        }

        #region Private

        // VARIABLES
        ViewControl m_pHistogramViewControl = null;
        PresetViewController m_pPresetViewController = null;
        Preset m_pPreset = null;
        Material m_pMaterial = null;
        MaterialNode m_pNode = null;
        int m_nActivePresetIndex = 0;
        /// <summary>
        /// False until OnPresetsChanged first completes and again while it runs; while false,
        /// preset combo changes count as coming from code.
        /// </summary>
        bool m_bSignal = false;
        
        // METHODS
        private void Signal(bool bSignal)
        {
            m_bSignal = bSignal;
        }

        private bool SignalChange()
        {
            return m_bSignal;
        }

        private void comboBoxPreset_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Forwards only user choices once a preset is bound; this form rebinds in
            // OnPresetsChanged, not here.
            if (m_pPreset != null && SignalChange() == true)
            {
                int index = comboBoxPreset.SelectedIndex;
                m_pPresetViewController.SetActivePreset((uint)index);
    
            }
        }


        private void MaterialEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancels the close and hides instead, so the form and its subscriptions survive and
            // it can be shown again.
            e.Cancel = true;
            this.Hide();
        }

        private void textBoxName_Leave(object sender, EventArgs e)
        {
            if (m_pMaterial != null)
            {
                // The name is committed only on focus loss and only when it differs; pressing
                // Enter moves focus away to trigger this.
                if (m_pMaterial.Name != textBoxName.Text)
                {
                    m_pMaterial.Name = textBoxName.Text;
                }
            }

        }

        private void checkBoxVisible_CheckedChanged(object sender, EventArgs e)
        {
            if (m_pMaterial != null)
            {
                m_pMaterial.Visible = checkBoxVisible.Checked;
                RaiseRefreshHistogramEvent(); // FIRE EVENT
            }
        }

        private void comboBoxInterpType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_pNode != null)
            {
                // Comparing first keeps SelectedIndex updates made from code by the change
                // handlers from writing back or raising a refresh.
                if (comboBoxInterpType.SelectedIndex != (int)m_pNode.InterpolatorType)
                {
                    m_pNode.InterpolatorType = (NodeInterpolatorType)comboBoxInterpType.SelectedIndex;
                    RaiseRefreshHistogramEvent(); // FIRE EVENT
                }

            }
        }

        private void nudInterpStrength_ValueChanged(object sender, EventArgs e)
        {
            if (m_pNode != null)
            {
                // The decimal is compared as a double, so reloading the same value in
                // OnMaterialNodeChanged writes nothing.
                if (m_pNode.InterpolatorStrength != (double)nudInterpStrength.Value)
                {
                    m_pNode.InterpolatorStrength = (double)nudInterpStrength.Value;
                    RaiseRefreshHistogramEvent(); // FIRE EVENT
                }
            }
        }

        private void checkBoxEdgeEnhancement_CheckedChanged(object sender, EventArgs e)
        {
            if (m_pPreset != null && m_pPreset.Type == PresetType.ColorPreset)
            {
                m_pPreset.EdgeEnhancement = checkBoxEdgeEnhancement.Checked;
                RaiseRefreshHistogramEvent(); // FIRE EVENT
            }
        }

        private void trackBarLightingVector_Scroll(object sender, EventArgs e)
        {
            if (m_pPreset != null && m_pPreset.Type == PresetType.ColorPreset)
            {
                float nVecZ = (float)trackBarVecZ.Value;
                float nVecY = (float)trackBarVecY.Value;
                float nVecX = (float)trackBarVecX.Value;

                // Each axis is divided by its Maximum of 32767 to land in -1..1, e.g. -16384 gives
                // about -0.5; the vector is passed on without normalizing.
                float fVecX = nVecX / (float)trackBarVecX.Maximum;
                float fVecY = nVecY / (float)trackBarVecY.Maximum;
                float fVecZ = nVecZ / (float)trackBarVecZ.Maximum;

                m_pPreset.SetLightingVector(fVecX, fVecY, fVecZ);
                RaiseRefreshHistogramEvent(); // FIRE EVENT
            }
        }

        private void trackBarLightingCoefficients_Scroll(object sender, EventArgs e)
        {
            if (m_pPreset != null && m_pPreset.Type == PresetType.ColorPreset)
            {
                float nSpecular = (float)trackBarSpecular.Value;
                float nDiffuse = (float)trackBarDiffuse.Value;
                float nAmbient = (float)trackBarAmbient.Value;

                // Coefficients are scaled from 0..1000 to 0..1, so 250 gives 0.25, while the
                // exponent is passed raw in 0..100; all four are sent together whichever slider
                // moved.
                float fSpecular = nSpecular / (float)trackBarSpecular.Maximum;
                float fDiffuse = nDiffuse / (float)trackBarDiffuse.Maximum;
                float fAmbient = nAmbient / (float)trackBarAmbient.Maximum;
                int nExponent = trackBarSpecularExp.Value;

                m_pPreset.SetLightingCoefficients(fAmbient, fDiffuse, fSpecular, nExponent);
                RaiseRefreshHistogramEvent(); // FIRE EVENT
            }
        }

        private void textBoxPresetName_Leave(object sender, EventArgs e)
        {
            // Like the material name, this is committed on focus loss and only when changed.
            if (m_pPreset != null && m_pPreset.Name != textBoxPresetName.Text)
            {
                m_pPreset.Name = textBoxPresetName.Text;
            }
        }
        #endregion

        private void buttonSave_Click(object sender, EventArgs e)
        {
            
            if(m_pPreset != null)
            {
                string sFilePath = m_pPreset.FilePath;
                // With no stored path, Save behaves as Save As.
                if(sFilePath == "") 
                {
                    buttonSaveAs_Click(sender, e);
                }else{
                    // Saves the controller's current preset to the path held by the bound preset.
                    m_pPresetViewController.SaveCurrentPresetToFile(sFilePath);
                }
            }
        }

        private void buttonSaveAs_Click(object sender, EventArgs e)
        {
            if (m_pPreset != null)
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                // Prefills the dialog with the preset's existing path; the dialog is disposed
                // whether or not the user confirms.
                saveFileDialog.FileName = m_pPreset.FilePath;
                saveFileDialog.InitialDirectory = m_pPresetViewController.GetPresetDirectory();
                saveFileDialog.Filter = "Preset files (*.mx)|*.mx|All files (*.*)|*.*";

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string fileName = saveFileDialog.FileName;
                    m_pPresetViewController.SaveCurrentPresetToFile(fileName);
                }
                saveFileDialog.Dispose();
            }

        }

        /// <summary>
        /// Works without a bound preset; if loading raises PresetsChangedEvent, the form rebinds
        /// through OnPresetsChanged.
        /// </summary>
        private void buttonImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            
            openFileDialog.InitialDirectory = m_pPresetViewController.GetPresetDirectory();
            openFileDialog.Filter = "Preset files (*.mx)|*.mx|All files (*.*)|*.*";

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                  string fileName = openFileDialog.FileName;
                  m_pPresetViewController.LoadPresetFile(fileName);
            }
            openFileDialog.Dispose();

        }

        private void textBoxPresetName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter moves focus to the Save As button, which fires Leave and commits the name; it
            // does not press the button.
            if (e.KeyChar == (char)Keys.Enter)
            {
                buttonSaveAs.Focus();
            }
        }

        private void textBoxName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                // As with the preset name, Enter only commits through Leave.
                buttonSaveAs.Focus();
            }
        }
    }
}
