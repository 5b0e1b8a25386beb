/*
 * Drives the calcium scoring plug-in inside a real, shown Windows Forms form, one fresh form per
 * test, with Start handing the phantom series to the plug-in's component only after the form is
 * shown. The tests reach private fields and protected On... methods by reflection, through Field
 * and Raise and the Phantom helpers, so renaming any of those private members breaks the tests at
 * run time, not at compile time. Mark turns an image pixel into view coordinates and clicks there,
 * and Rows reads the vessel table back as text for comparison. The settings test rewrites the
 * application's configuration file, then restores both the file and the configuration cache in a
 * finally block.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuataTia.AVT.CalciumScoring;
using Xunit;

namespace QuataTia.AVT.Tests
{
    public class CalciumScoringPluginTests
    {
        /// <summary>The plug-in on a shown form (its Load wires the tabs), then the phantom set.</summary>
        private static CalciumScoringPlugin Start(Form pForm)
        {
            Component pComponent = new Component();
            CalciumScoringPlugin pPlugin = new CalciumScoringPlugin(pComponent);
            pPlugin.Dock = DockStyle.Fill;
            // The client size decides how much room the view control gets; Mark reads the view's
            // actual size instead of assuming it, so changing this size moves the clicks but keeps
            // them on the same image pixels.
            pForm.ClientSize = new Size(1100, 800);
            pForm.Controls.Add(pPlugin);
            pForm.Show();
            pComponent.SetData(Phantom.Load());
            return pPlugin;
        }

        /// <summary>
        /// Reads a non-public instance field by name. GetType().GetField does not return private
        /// fields declared on a base class. A wrong name gives a null FieldInfo, so GetValue throws
        /// NullReferenceException, and a wrong T throws InvalidCastException.
        /// </summary>
        private static T Field<T>(object pObject, string strName)
        {
            return (T)pObject.GetType().GetField(strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pObject);
        }

        /// <summary>
        /// Finds a non-public instance method taking one parameter of the argument's runtime type,
        /// then invokes it. For example, a KeyPressEventArgs argument selects the inherited
        /// protected OnKeyPress, which raises the control's event without any real input.
        /// </summary>
        private static void Raise(object pObject, string strMethod, object pArgs)
        {
            pObject.GetType().GetMethod(strMethod, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { pArgs.GetType() }, null)
                .Invoke(pObject, new[] { pArgs });
        }

        private static ListView Vessels(CalciumScoringPlugin pPlugin)
        {
            // The vessel table is the private m_VesselView list of the analysis control.
            return Field<ListView>(pPlugin.AnalysisControl, "m_VesselView");
        }

        /// <summary>Picks the vessel row, shows the slice and clicks the centre of image pixel (x, y)
        /// (the 64 x 64 image is fitted, centred, in the view, whose size follows the form's scaling).</summary>
        private static void Mark(CalciumScoringPlugin pPlugin, int nRow, int nSlice, int x, int y)
        {
            // Selecting the row before the click is what ties the spot to that vessel in the
            // expected rows of the marking test.
            Vessels(pPlugin).Items[nRow].Selected = true;
            pPlugin.AnalysisControl.SelectSlice(nSlice);
            Control pView = pPlugin.ViewController.CalciumScoringViewControl;
            // Worked example for a 640 x 480 view: dScale is 480 / 64 = 7.5, and the fitted image
            // starts at x = (640 - 480) / 2 = 80. Pixel (18, 18) is clicked at x = (int)(80 + 18.5
            // * 7.5) = 218 and y = (int)(0 + 138.75) = 138. The + 0.5 aims at the pixel's centre,
            // so truncation to int cannot land on a neighbouring pixel.
            double dScale = Math.Min(pView.Width, pView.Height) / 64.0;
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, (int)((pView.Width - 64 * dScale) / 2 + (x + 0.5) * dScale),
                (int)((pView.Height - 64 * dScale) / 2 + (y + 0.5) * dScale), 0);
            // Down and up are raised at the same point, so the click carries no drag.
            Phantom.Raise(pView, "OnMouseDown", e);
            Phantom.Raise(pView, "OnMouseUp", e);
        }

        private static string[] Rows(CalciumScoringPlugin pPlugin)
        {
            // Sub-item texts are joined with spaces and trimmed, so a row whose cells are all
            // empty comes back as "", which is how the spacer row appears in the expected arrays.
            return Vessels(pPlugin).Items.Cast<ListViewItem>()
                .Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)).Trim()).ToArray();
        }

        /// <summary>What a next start would read: Mono keeps the application's settings it read first
        /// (RefreshSection does not drop them), so the cached configuration is dropped too.</summary>
        private static void ReadSettingsAnew()
        {
            ConfigurationManager.RefreshSection("appSettings");
            // ConfigurationManager's private static configSystem field is read by name.
            object pSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            FieldInfo pCached = pSystem.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance);
            // Where the configuration system has no cfg field, only the RefreshSection call takes
            // effect.
            if (pCached != null)
                pCached.SetValue(pSystem, null);
        }

        private static bool HasText(Bitmap pBitmap, Rectangle r)
        {
            // The scan counts any pixel whose red channel exceeds 128 as text and stops at the
            // first such pixel. It therefore relies on the background having red at or below 128.
            // The rectangle must lie inside the bitmap, or GetPixel throws
            // ArgumentOutOfRangeException.
            for (int y = r.Top; y < r.Bottom; y++)
                for (int x = r.Left; x < r.Right; x++)
                    if (pBitmap.GetPixel(x, y).R > 128)
                        return true;
            return false;
        }

        [Fact]
        public void MarkingTheSpotsFillsTheVesselRowsAndTotalAsTheReadmeSays()
        {
            using (Form pForm = new Form())
            {
                CalciumScoringPlugin pPlugin = Start(pForm);
                // vessel row, slice, x, y of each spot
                int[][] pSpots = { new[] { 0, 3, 18, 18 }, new[] { 0, 4, 18, 18 }, new[] { 1, 6, 42, 26 }, new[] { 2, 8, 31, 41 }, new[] { 3, 9, 24, 37 } };
                // The mark tool is switched on before any click, so every Mark call adds calcium
                // instead of doing another tool's action.
                Field<ToolStripButton>(pPlugin.AnalysisControl, "toolStripButtonMark").PerformClick();
                foreach (int[] p in pSpots)
                    Mark(pPlugin, p[0], p[1], p[2], p[3]);

                // Volumes 24, 27, 6, 1.5 mm^3; the total 58.5 rounds half up.
                Assert.Equal(new[] { "LM 16 24", "LAD 36 27", "LCX 2 6", "RCA 0 2", "", "Total 54 59" }, Rows(pPlugin));

                // Erasing the same spots clears every row again.
                Field<ToolStripButton>(pPlugin.AnalysisControl, "toolStripButtonErase").PerformClick();
                // Each Mark call selects the same row and slice again before clicking, so the
                // erase tool hits exactly the pixels that were marked.
                foreach (int[] p in pSpots)
                    Mark(pPlugin, p[0], p[1], p[2], p[3]);
                Assert.Equal(new[] { "LM 0 0", "LAD 0 0", "LCX 0 0", "RCA 0 0", "", "Total 0 0" }, Rows(pPlugin));
            }
        }

        [Fact]
        public unsafe void KeysTypedAfterAnAnnotateClickReachTheTextEvent()
        {
            using (Form pForm = new Form())
            {
                CalciumScoringPlugin pPlugin = Start(pForm);
                string strText = null;
                // The handler copies the text each time the event fires, so strText ends up
                // holding the last reported text.
                pPlugin.ViewController.TextChangedEvent += (pStyle, pText) => strText = new string(pText->p);
                Field<ToolStripButton>(pPlugin.AnalysisControl, "toolStripButtonAnnotate").PerformClick();

                Mark(pPlugin, 0, 3, 20, 20);
                // The x followed by a backspace checks that the backspace removes the last typed
                // character, leaving "Left main".
                foreach (char c in "Left mainx\b")
                    Raise(pPlugin.ViewController.CalciumScoringViewControl, "OnKeyPress", new KeyPressEventArgs(c));

                Assert.Equal("Left main", strText);
            }
        }

        [Fact]
        public void LabelEditRenamesTheVessel()
        {
            using (Form pForm = new Form())
            {
                CalciumScoringPlugin pPlugin = Start(pForm);

                // List row 1 and vessel index 1 are expected to be the same vessel.
                Raise(Vessels(pPlugin), "OnAfterLabelEdit", new LabelEditEventArgs(1, "Left anterior descending"));

                Assert.Equal("Left anterior descending", pPlugin.VesselManager.GetVessel(1).Name);
            }
        }

        [Fact]
        public void SpacerAndTotalRowsRefuseEditsAndSelection()
        {
            using (Form pForm = new Form())
            {
                CalciumScoringPlugin pPlugin = Start(pForm);
                // Row 4 is the empty spacer row that Rows reports as "".
                LabelEditEventArgs e = new LabelEditEventArgs(4, "x");
                Raise(Vessels(pPlugin), "OnBeforeLabelEdit", e);
                Assert.True(e.CancelEdit);

                // LCX chosen while no row is selected, then the Total row clicked.
                Vessels(pPlugin).Items[0].Selected = false;
                pPlugin.VesselManager.SelectedIndex = 2;
                Vessels(pPlugin).Items[5].Selected = true;

                Assert.Equal("LCX", pPlugin.VesselManager.SelectedVessel.Name);
            }
        }

        [Fact]
        public void SliderFollowsTheViewAndRefusesASliceOutsideTheSeries()
        {
            using (Form pForm = new Form())
            {
                CalciumScoringPlugin pPlugin = Start(pForm);
                TrackBar pSlider = Field<TrackBar>(pPlugin.AnalysisControl, "trackBar1");

                Phantom.Wheel(pPlugin.ViewController.CalciumScoringViewControl, 2);
                Assert.Equal(2, pSlider.Value);

                // The phantom series has 12 slices, 0 to 11: slice 11 is accepted, 12 must throw,
                // and after the failed call the view still shows slice 11.
                pPlugin.AnalysisControl.SelectSlice(11);
                Assert.ThrowsAny<ArgumentException>(() => pPlugin.AnalysisControl.SelectSlice(12));
                Assert.Equal(11u, pPlugin.ViewController.SliceIndex);
            }
        }

        [Fact]
        public void ThumbnailClickShowsItsSliceOnTheAnalysisTab()
        {
            using (Form pForm = new Form())
            {
                CalciumScoringPlugin pPlugin = Start(pForm);
                Mark(pPlugin, 1, 6, 42, 26);
                pPlugin.AnalysisControl.SelectSlice(2);
                ToolStripButton pCapture = Field<ToolStripButton>(pPlugin.AnalysisControl, "CaptureBtn");
                pCapture.PerformClick();
                // The button text counts only the manual capture, yet two thumbnails are expected.
                // The first thumbnail belongs to the spot marked on slice 6, which is why clicking
                // it later is expected to show slice 6.
                Assert.Equal("Capture (1)", pCapture.Text);

                TabControl pTabs = Field<TabControl>(pPlugin, "m_TabControl");
                // Switching to tab 1 first lets the thumbnail click prove that it switches back to
                // the analysis tab, index 0.
                pTabs.SelectedIndex = 1;
                ListView pThumbnails = Field<ListView>(pPlugin.ReportControl, "m_ThumbnailView");
                Assert.Equal(2, pThumbnails.Items.Count);
                // The manual capture's thumbnail shows the water of slice 2 through the window.
                Bitmap pThumbnail = (Bitmap)Field<ImageList>(pPlugin.ReportControl, "m_ThumbnailImages").Images[1];
                Assert.Equal(Color.FromArgb(102, 102, 102).ToArgb(), pThumbnail.GetPixel(48, 48).ToArgb());
                pThumbnails.Items[0].Selected = true;
                Raise(pThumbnails, "OnClick", EventArgs.Empty);

                Assert.Equal(0, pTabs.SelectedIndex);
                Assert.Equal(6u, pPlugin.ViewController.SliceIndex);
            }
        }

        [Fact]
        public void ReportBoxesFollowTheReportAndTypedTextGoesIntoIt()
        {
            using (Form pForm = new Form())
            {
                CalciumScoringPlugin pPlugin = Start(pForm);
                TextBox pDescription = Field<TextBox>(pPlugin.ReportControl, "m_DescriptionBox");

                Mark(pPlugin, 1, 6, 42, 26);
                Mark(pPlugin, 0, 3, 18, 18);
                // The note is set through the box's Text, and the test expects the report manager
                // to pick it up with no further call.
                Field<TextBox>(pPlugin.ReportControl, "m_NoteBox").Text = "Follow up in a year";

                // The default description follows the scores: 36 + 8.
                Assert.Equal(pPlugin.ReportManager.DescriptionText, pDescription.Text);
                Assert.Contains("44", pDescription.Text);
                Assert.Equal("Follow up in a year", pPlugin.ReportManager.NoteText);
            }
        }

        [Fact]
        public void MouseDownOnAReportPageChildIsTheReportControlsOwn()
        {
            using (Form pForm = new Form())
            {
                CalciumScoringPlugin pPlugin = Start(pForm);
                int nDowns = 0;
                // Only the report control's own MouseDown is counted. Each of the three child
                // mouse-downs must therefore reach it, one each, to give 3.
                pPlugin.ReportControl.MouseDown += (s, e) => nDowns++;

                foreach (string strChild in new[] { "m_ThumbnailView", "m_SummaryButton", "m_NoteBox" })
                    Phantom.Raise(Field<Control>(pPlugin.ReportControl, strChild), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));

                Assert.Equal(3, nDowns);
            }
        }

        [Fact]
        public void ImageDetailsSelectionChoosesTheOverlayText()
        {
            using (Form pForm = new Form())
            {
                CalciumScoringPlugin pPlugin = Start(pForm);
                Control pView = pPlugin.ViewController.CalciumScoringViewControl;
                // This 300 x 20 strip at the view's top-right holds the default overlay text
                // before the dialog is used.
                Rectangle topRight = new Rectangle(pView.Width - 300, 0, 300, 20);
                Assert.True(HasText(Phantom.Paint(pView), topRight));

                // Tick only Modality and press OK once the dialog is up.
                ImageDetailsDialog pDialog = Field<ImageDetailsDialog>(pPlugin.AnalysisControl, "m_dlgImageDetails");
                // The handler is attached before ConfigureImageDetails, so the ticking and the OK
                // click run once the dialog has become visible. BeginInvoke posts the click to the
                // message queue, so it runs only after this handler has returned.
                pDialog.VisibleChanged += (s, e) =>
                {
                    if (!pDialog.Visible)
                        return;
                    CheckedListBox pList = Field<CheckedListBox>(pDialog, "m_MetadataList");
                    for (int i = 0; i < pList.Items.Count; i++)
                        pList.SetItemChecked(i, (string)pList.Items[i] == "Modality");
                    pDialog.BeginInvoke(new Action(() => Field<Button>(pDialog, "m_OKButton").PerformClick()));
                };
                pPlugin.AnalysisControl.ConfigureImageDetails();

                Bitmap pShown = Phantom.Paint(pView);
                Assert.Equal(new[] { "Modality" }, pDialog.SelectedMetadata);
                // With only Modality ticked, text is expected at the top-left and none in the
                // top-right strip.
                Assert.True(HasText(pShown, new Rectangle(0, 0, 300, 20)));
                Assert.False(HasText(pShown, topRight));
            }
        }

        [Fact]
        public void SavedSettingsAreReadBackByTheNextStart()
        {
            string strFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            // The file's original text is kept, with null meaning there was no file, so the
            // finally block can either restore it or delete the file the test created.
            string strOriginal = File.Exists(strFile) ? File.ReadAllText(strFile) : null;
            ExeConfigurationFileMap pMap = new ExeConfigurationFileMap { ExeConfigFilename = strFile };
            try
            {
                using (Form pForm = new Form())
                {
                    Configuration pConfig = ConfigurationManager.OpenMappedExeConfiguration(pMap, ConfigurationUserLevel.None);
                    CalciumScoringPlugin pPlugin = Start(pForm);
                    pPlugin.LoadSettings(pConfig);
                    pPlugin.VesselManager.RenameVessel(2, "Circumflex");
                    pPlugin.ViewController.CalciumColor = Color.FromArgb(255, 10, 20, 30);
                    Field<ImageDetailsDialog>(pPlugin.AnalysisControl, "m_dlgImageDetails").SelectedMetadata.Remove("PatientID");
                    pPlugin.ReportManager.SetRiskCategories(new[] { new ReportRiskCategory { nMinAgatstonScore = 0, nMaxAgatstonScore = 99, sDescription = "Low" } });
                    pPlugin.SaveSettings(pConfig);
                    pConfig.Save();
                    // Drops the cached settings before the second start, so that start reads the
                    // saved file and not values held in memory.
                    ReadSettingsAnew();
                }
                using (Form pForm = new Form())
                {
                    CalciumScoringPlugin pPlugin = Start(pForm);
                    // A freshly opened configuration is read from the mapped file, not from the
                    // object the first form saved through.
                    pPlugin.LoadSettings(ConfigurationManager.OpenMappedExeConfiguration(pMap, ConfigurationUserLevel.None));

                    Assert.Equal("Circumflex", pPlugin.VesselManager.GetVessel(2).Name);
                    Assert.Equal(Color.FromArgb(255, 10, 20, 30).ToArgb(), pPlugin.ViewController.CalciumColor.ToArgb());
                    Assert.Equal(new[] { "PatientName", "StudyDate", "SeriesDescription" },
                        Field<ImageDetailsDialog>(pPlugin.AnalysisControl, "m_dlgImageDetails").SelectedMetadata);
                    Assert.Equal("Low", pPlugin.ReportManager.GetRiskCategories().Single().sDescription);
                }
            }
            finally
            {
                if (strOriginal == null)
                    File.Delete(strFile);
                else
                    File.WriteAllText(strFile, strOriginal);
                // Clearing the cache again after the file is restored keeps later tests from
                // seeing this test's settings.
                ReadSettingsAnew();
            }
        }

        [Fact]
        public void PrintSummaryToFileWritesThePdf()
        {
            using (Form pForm = new Form())
            {
                CalciumScoringPlugin pPlugin = Start(pForm);
                Mark(pPlugin, 1, 6, 42, 26);
                // GetTempFileName creates an empty file; printing to file is expected to overwrite
                // it with the PDF.
                string strPath = Path.GetTempFileName();

                pPlugin.PrintSummary(new PrinterSettings { PrintToFile = true, PrintFileName = strPath });

                // The first four bytes are taken one byte per character and compared with the
                // ASCII "%PDF" header.
                Assert.Equal("%PDF", new string(File.ReadAllBytes(strPath).Take(4).Select(b => (char)b).ToArray()));
                File.Delete(strPath);
            }
        }

        [Fact]
        public void ReportPdfAsImageIsItsFirstPage()
        {
            using (Form pForm = new Form())
            {
                CalciumScoringPlugin pPlugin = Start(pForm);

                Image pPage = pPlugin.GetReportPDFAsImage();

                // Taller than wide means a portrait page; a width above 500 pixels rules out a
                // tiny placeholder image.
                Assert.True(pPage.Height > pPage.Width && pPage.Width > 500);
            }
        }
    }
}
