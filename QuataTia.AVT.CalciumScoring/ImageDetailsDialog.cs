/*
 * Lets the user tick which of the volume's metadata items the analysis view shows as overlay text.
 * The list holds the keys of the assigned volume; the ticked keys become SelectedMetadata when the
 * dialog closes with OK, and Cancel leaves the selection as it was.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace QuataTia.AVT.CalciumScoring
{
    public partial class ImageDetailsDialog : Form
    {
        /// <summary>
        /// The keys shown when no selection has been saved yet.
        /// </summary>
        private static readonly string[] s_DefaultMetadata = { "PatientName", "PatientID", "StudyDate", "SeriesDescription" };

        private ImageSeries3D m_Volume;
        private List<string> m_SelectedMetadata = new List<string>();

        public ImageDetailsDialog()
        {
            InitializeComponent();
            ResetMetadata();
        }

        /// <summary>
        /// The volume whose metadata keys are listed.
        /// </summary>
        public ImageSeries3D Volume
        {
            get
            {
                return m_Volume;
            }
            set
            {
                m_Volume = value;
            }
        }

        /// <summary>
        /// The metadata keys shown in the overlay, in list order.
        /// </summary>
        public List<string> SelectedMetadata
        {
            get
            {
                return m_SelectedMetadata;
            }
        }

        /// <summary>
        /// Restores the default selection.
        /// </summary>
        public void ResetMetadata()
        {
            m_SelectedMetadata.Clear();
            m_SelectedMetadata.AddRange(s_DefaultMetadata);
        }

        /// <summary>
        /// Lists the volume's keys each time the dialog opens, ticking the selected ones.
        /// </summary>
        private void ImageDetailsDialog_VisibleChanged(object sender, EventArgs e)
        {
            if (!Visible)
            {
                return;
            }

            m_MetadataList.Items.Clear();
            for (int i = 0; m_Volume != null && i < m_Volume.NumVolumeMetaDataItems; i++)
            {
                string key = m_Volume.GetVolumeMetadataItem(i).Key;
                m_MetadataList.Items.Add(key, m_SelectedMetadata.Contains(key));
            }
        }

        private void m_OKButton_Click(object sender, EventArgs e)
        {
            m_SelectedMetadata.Clear();
            foreach (string key in m_MetadataList.CheckedItems)
            {
                m_SelectedMetadata.Add(key);
            }
        }
    }
}
