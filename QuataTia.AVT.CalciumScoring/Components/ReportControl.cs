/*
 * The report page of the calcium scoring panel. It shows a thumbnail of every automatic capture
 * (one per slice holding marked calcium) and every manual capture, rebuilt whenever the report
 * manager reports a change; clicking a thumbnail raises ThumbnailSelected with that capture's
 * slice. The selected thumbnail can be made the report's summary image, and the description and
 * note boxes write straight into the report. Info-block tags and risk categories are kept in the
 * application configuration in the same key pattern as the plug-in's own settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using O2S.Components.PDFRender4NET;

namespace QuataTia.AVT.CalciumScoring.Components
{
    public partial class ReportControl : UserControl
    {
        /// <summary>
        /// Delegate for thumbnail selection; nIdx is the slice index of the chosen capture.
        /// </summary>
        public delegate void ThumbnailSelectedHandler(object sender, int nIdx);

        /// <summary>
        /// Occurs when a thumbnail is clicked.
        /// </summary>
        public event ThumbnailSelectedHandler ThumbnailSelected;

        private ReportManager m_ReportManager;

        /// <summary>
        /// True while the text boxes are being filled from the report, so that text is not
        /// written back as if typed.
        /// </summary>
        private bool m_bShowingReport;

        public ReportControl()
        {
            InitializeComponent();
            m_ThumbnailView.ListViewItemSorter = new ListViewItemSorter();
            ForwardMouseDown(this);
        }

        /// <summary>
        /// A mouse-down on any child control raises this control's own MouseDown, which the
        /// child controls filling the page would otherwise keep from it.
        /// </summary>
        private void ForwardMouseDown(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                child.MouseDown += (sender, e) => OnMouseDown(e);
                ForwardMouseDown(child);
            }
        }

        /// <summary>
        /// Setting the report manager fills the thumbnails and text boxes from it and follows its
        /// changes from then on.
        /// </summary>
        public ReportManager ReportManager
        {
            get
            {
                return m_ReportManager;
            }
            set
            {
                m_ReportManager = value;
                m_ReportManager.ReportChangedEvent += new ReportManager.ReportChangedEventHandler(OnReportChanged);
                OnReportChanged(m_ReportManager, new ReportEventArgs());
            }
        }

        /// <summary>
        /// Reads the info-block tags and risk categories from the running application's settings.
        /// On the first run the counts are missing, and the report's current values are added to
        /// config instead.
        /// </summary>
        public void LoadSettings(System.Configuration.Configuration config)
        {
            System.Collections.Specialized.NameValueCollection appSettings = System.Configuration.ConfigurationManager.AppSettings;

            if (appSettings["InfoBlockTagCount"] == null)
            {
                SaveInfoBlockTags(config);
            }
            else
            {
                ReportInfoItem[] items = new ReportInfoItem[int.Parse(appSettings["InfoBlockTagCount"])];
                for (int i = 0; i < items.Length; i++)
                {
                    items[i].sDisplayLabel = appSettings["InfoBlockLabel" + i.ToString()];
                    items[i].sMetadataTag = appSettings["InfoBlockTag" + i.ToString()];
                }
                m_ReportManager.SetInfoBlockTags(items);
            }

            if (appSettings["RiskCategoryCount"] == null)
            {
                SaveRiskCategories(config);
            }
            else
            {
                ReportRiskCategory[] categories = new ReportRiskCategory[int.Parse(appSettings["RiskCategoryCount"])];
                for (int i = 0; i < categories.Length; i++)
                {
                    categories[i].nMinAgatstonScore = int.Parse(appSettings["RiskCategoryMin" + i.ToString()]);
                    categories[i].nMaxAgatstonScore = int.Parse(appSettings["RiskCategoryMax" + i.ToString()]);
                    categories[i].sDescription = appSettings["RiskCategoryDescription" + i.ToString()];
                }
                m_ReportManager.SetRiskCategories(categories);
            }
        }

        /// <summary>
        /// Writes the report's info-block tags and risk categories into config.
        /// </summary>
        public void SaveSettings(System.Configuration.Configuration config)
        {
            SaveInfoBlockTags(config);
            SaveRiskCategories(config);
        }

        /// <summary>
        /// The first page of the report summary PDF, or null when no PDF could be generated.
        /// </summary>
        public Image GetReportPDFAsImage()
        {
            Stream pdf_Stream = m_ReportManager.GetReportSummaryAsPDF();
            if (pdf_Stream == null)
            {
                return null;
            }

            PDFFile pdfFile = PDFFile.Open(pdf_Stream);
            Image image = pdfFile.GetPageImage(0, 96);
            pdfFile.Dispose();
            return image;
        }

        /// <summary>
        /// The images of the selected thumbnails, in list order.
        /// </summary>
        public Image[] GetSelectedReportImages()
        {
            List<Image> images = new List<Image>();
            foreach (ListViewItem item in m_ThumbnailView.SelectedItems)
            {
                images.Add(((ReportImageCapture)item.Tag).Image);
            }
            return images.ToArray();
        }

        private void SaveInfoBlockTags(System.Configuration.Configuration config)
        {
            ReportInfoItem[] items = m_ReportManager.GetInfoBlockTags();
            SaveSetting(config, "InfoBlockTagCount", items.Length.ToString());
            for (int i = 0; i < items.Length; i++)
            {
                SaveSetting(config, "InfoBlockLabel" + i.ToString(), items[i].sDisplayLabel);
                SaveSetting(config, "InfoBlockTag" + i.ToString(), items[i].sMetadataTag);
            }
        }

        private void SaveRiskCategories(System.Configuration.Configuration config)
        {
            ReportRiskCategory[] categories = m_ReportManager.GetRiskCategories();
            SaveSetting(config, "RiskCategoryCount", categories.Length.ToString());
            for (int i = 0; i < categories.Length; i++)
            {
                SaveSetting(config, "RiskCategoryMin" + i.ToString(), categories[i].nMinAgatstonScore.ToString());
                SaveSetting(config, "RiskCategoryMax" + i.ToString(), categories[i].nMaxAgatstonScore.ToString());
                SaveSetting(config, "RiskCategoryDescription" + i.ToString(), categories[i].sDescription);
            }
        }

        private static void SaveSetting(System.Configuration.Configuration config, string key, string value)
        {
            if (config.AppSettings.Settings[key] == null)
            {
                config.AppSettings.Settings.Add(key, value);
            }
            else
            {
                config.AppSettings.Settings[key].Value = value;
            }
        }

        /// <summary>
        /// Rebuilds the thumbnails, automatic captures first, and brings the text boxes in step
        /// with the report.
        /// </summary>
        private void OnReportChanged(object sender, ReportEventArgs e)
        {
            m_ThumbnailView.BeginUpdate();
            m_ThumbnailView.Items.Clear();
            m_ThumbnailImages.Images.Clear();
            for (int i = 0; i < m_ReportManager.AutoCaptureCount; i++)
            {
                AddThumbnail(m_ReportManager.GetAutoCaptureImage(i));
            }
            for (int i = 0; i < m_ReportManager.ManualCaptureCount; i++)
            {
                AddThumbnail(m_ReportManager.GetManualCaptureImage(i));
            }
            m_ThumbnailView.EndUpdate();

            m_bShowingReport = true;
            if (m_DescriptionBox.Text != (m_ReportManager.DescriptionText ?? ""))
            {
                m_DescriptionBox.Text = m_ReportManager.DescriptionText;
            }
            if (m_NoteBox.Text != (m_ReportManager.NoteText ?? ""))
            {
                m_NoteBox.Text = m_ReportManager.NoteText;
            }
            m_bShowingReport = false;
        }

        private void AddThumbnail(ReportImageCapture capture)
        {
            m_ThumbnailImages.Images.Add(capture.Image);
            ListViewItem item = new ListViewItem(capture.Name, m_ThumbnailImages.Images.Count - 1);
            item.Tag = capture;
            m_ThumbnailView.Items.Add(item);
        }

        private void m_ThumbnailView_Click(object sender, EventArgs e)
        {
            if (m_ThumbnailView.SelectedItems.Count == 1 && ThumbnailSelected != null)
            {
                ThumbnailSelected(this, ((ReportImageCapture)m_ThumbnailView.SelectedItems[0].Tag).SliceIndex);
            }
        }

        private void m_SummaryButton_Click(object sender, EventArgs e)
        {
            if (m_ThumbnailView.SelectedItems.Count == 1)
            {
                ReportImageCapture capture = (ReportImageCapture)m_ThumbnailView.SelectedItems[0].Tag;
                m_ReportManager.SetReportSummaryImage(capture.Series, capture.CaptureIndex);
            }
        }

        /// <summary>
        /// Only typed text goes into the report; the default description keeps following the scores
        /// until then.
        /// </summary>
        private void m_DescriptionBox_TextChanged(object sender, EventArgs e)
        {
            if (!m_bShowingReport)
            {
                m_ReportManager.DescriptionText = m_DescriptionBox.Text;
            }
        }

        private void m_NoteBox_TextChanged(object sender, EventArgs e)
        {
            if (!m_bShowingReport)
            {
                m_ReportManager.NoteText = m_NoteBox.Text;
            }
        }
    }
}
