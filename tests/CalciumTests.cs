/*
 * Drives a calcium scoring view controller over the phantom series to check highlighting, the
 * report manager's automatic and manual captures, the choice of summary image and the summary PDF.
 * Each test builds its own controller through Start, which sizes the view to 640 by 640 so that
 * the Phantom coordinates of s_Spots land on the intended pixels. Marking goes through Click,
 * which sets the slice, and optionally the vessel, before clicking, so the mark lands on that
 * slice with that vessel. MarkAll does this for all five spots in selection mode. The PDF checks
 * write a file to the temp folder and read its text back with the external pdftotext tool.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using Xunit;

namespace QuataTia.AVT.Tests
{
    public class CalciumTests
    {
        // The phantom's spots: slice, a pixel inside (x, y), and the vessel marked on them.
        private static readonly double[][] s_Spots =
        {
            new double[] { 3, 18.5, 18.5, 0 }, new double[] { 4, 18.5, 18.5, 0 },
            new double[] { 6, 43.5, 27.5, 1 }, new double[] { 8, 32.5, 41.5, 2 },
            new double[] { 9, 24.5, 37.5, 3 },
        };

        /// <summary>
        /// The component comes back through the out parameter, but the tests here read only the
        /// controller.
        /// </summary>
        private static CalciumScoringViewController Start(out Component pComponent)
        {
            CalciumScoringViewController pController = Phantom.Start(new CalciumScoringViewController(), out pComponent);
            // 640 by 640 is the view size the Phantom coordinates are mapped for, so at another
            // size the clicks and pixel reads would miss the spots.
            pController.CalciumScoringViewControl.Size = new Size(640, 640);
            return pController;
        }

        private static void Click(CalciumScoringViewController pController, double[] pSpot, bool bSelectVessel)
        {
            // The slice is set before the click so the mark lands on the spot's own slice; the
            // cast is exact because the slice numbers in s_Spots are whole.
            pController.SliceIndex = (uint)pSpot[0];
            // Unmarking passes false, which leaves the vessel selection as it was.
            if (bSelectVessel)
                pController.VesselManager.SelectedIndex = (int)pSpot[3];
            // A drag whose start and end are the same point acts as a single click on the pixel
            // given inside the spot.
            Phantom.Drag(pController.CalciumScoringViewControl, pSpot[1], pSpot[2], pSpot[1], pSpot[2]);
        }

        private static void MarkAll(CalciumScoringViewController pController)
        {
            // Selection mode must be set before the clicks. Afterwards the controller is left on
            // slice 9, the last spot's slice, with vessel 3 selected.
            pController.InteractionMode = CalciumScoringToolState.SelectionState;
            foreach (double[] pSpot in s_Spots)
                Click(pController, pSpot, true);
        }

        private static string PdfText(string strPath)
        {
            // The output name "-" makes pdftotext write the text to standard output. The path is
            // quoted so a temp folder with spaces stays one argument, and shell execution is off
            // because output redirection requires it.
            ProcessStartInfo pInfo = new ProcessStartInfo("pdftotext", "\"" + strPath + "\" -") { RedirectStandardOutput = true, UseShellExecute = false };
            using (Process pProcess = Process.Start(pInfo))
            {
                // All output is read before WaitForExit, so a full pipe buffer cannot block the
                // child while the test waits for it to exit.
                string strText = pProcess.StandardOutput.ReadToEnd();
                pProcess.WaitForExit();
                return strText;
            }
        }

        [Fact]
        public void HighlightingShowsMarkedCalciumInItsVesselColour()
        {
            Component pComponent;
            CalciumScoringViewController pController = Start(out pComponent);
            MarkAll(pController);
            // This goes back to slice 6 after MarkAll, where spot 2 was marked with vessel 1; x
            // and y are that spot's view pixel.
            pController.SliceIndex = 6;
            int x = Phantom.ToView(43.5), y = Phantom.ToView(27.5);
            Color pLad = pController.VesselManager.GetVessel(1).Color;

            // The same pixel is painted with highlighting off and then on, so only that setting
            // differs between the two reads.
            pController.EnableCalciumHighlighting = false;
            Color pPlain = Phantom.Paint(pController.CalciumScoringViewControl).GetPixel(x, y);
            pController.EnableCalciumHighlighting = true;
            Color pShown = Phantom.Paint(pController.CalciumScoringViewControl).GetPixel(x, y);

            // With highlighting off the pixel must be grey, with red equal to green; with it on,
            // the pixel must be exactly the vessel colour.
            Assert.Equal(pPlain.R, pPlain.G);
            Assert.Equal(pLad.ToArgb(), pShown.ToArgb());
        }

        [Fact]
        public void MarkingKeepsAnAutoCapturePerSliceAndCaptureAddsAManualOne()
        {
            Component pComponent;
            CalciumScoringViewController pController = Start(out pComponent);
            ReportManager pReport = pController.ReportManager;
            List<string> pEvents = new List<string>();
            // Each report change is logged as its type and index, so the assertion below checks
            // both the order of events and which capture each one touched.
            pReport.ReportChangedEvent += (s, e) => pEvents.Add(e.eType + " " + e.nIndex);
            pController.InteractionMode = CalciumScoringToolState.SelectionState;

            // The sequence marks slice 3, then slice 6, then slice 3 again. It then unmarks slice
            // 3 and captures while still on slice 3.
            Click(pController, s_Spots[0], true);
            Click(pController, s_Spots[2], true);
            Click(pController, s_Spots[0], true);
            pController.InteractionMode = CalciumScoringToolState.UnSelectionState;
            Click(pController, s_Spots[0], false);
            pReport.CaptureCurrentSlice();

            // The expected trace is as follows. The first two marks each start an auto capture,
            // indices 0 and 1. The repeat on slice 3 updates capture 0. The unmark raises
            // NewReport 0. The capture adds manual capture 0.
            Assert.Equal(new[] { "NewAutoCapture 0", "NewAutoCapture 1", "AutoCaptureUpdate 0", "NewReport 0", "NewManualCapture 0" }, pEvents);
            // After slice 3 is unmarked, only slice 6's auto capture is left. The manual capture
            // keeps slice 3, the slice shown when CaptureCurrentSlice ran.
            Assert.Equal(1, pReport.AutoCaptureCount);
            Assert.Equal(6, pReport.GetAutoCaptureImage(0).SliceIndex);
            Assert.Equal(1, pReport.ManualCaptureCount);
            Assert.Equal(3, pReport.GetManualCaptureImage(0).SliceIndex);
            // An index past the last manual capture gives null rather than an exception.
            Assert.Null(pReport.GetManualCaptureImage(1));
        }

        [Fact]
        public void CaptureImageKeepsTheSlicesRowOrder()
        {
            Component pComponent;
            CalciumScoringViewController pController = Start(out pComponent);
            pController.InteractionMode = CalciumScoringToolState.SelectionState;
            Click(pController, s_Spots[2], true);
            Color pLad = pController.VesselManager.GetVessel(1).Color;

            // Spot 2 covers columns 40..45 and rows 24..29 of 64, that is pixels 160..183 and rows
            // 96..119 of the 256-pixel capture; the same rows counted from the bottom are water.
            // Each read must come out the same way up.
            for (int i = 0; i < 2; i++)
            {
                // The capture is fetched afresh on the second pass rather than reused, so a
                // repeated read is checked as well.
                Bitmap pImage = (Bitmap)pController.ReportManager.GetAutoCaptureImage(0).Image;
                Assert.Equal(pLad.ToArgb(), pImage.GetPixel(170, 108).ToArgb());
                // 255 - 108 = 147 is row 108 mirrored in the 256-row image, so a flipped image
                // would put the vessel colour here.
                Assert.NotEqual(pLad.ToArgb(), pImage.GetPixel(170, 255 - 108).ToArgb());
            }
        }

        [Fact]
        public void SummaryImageOfAnUnknownSeriesOrMissingCaptureIsRefused()
        {
            Component pComponent;
            CalciumScoringViewController pController = Start(out pComponent);
            MarkAll(pController);
            // None names no series, and no manual capture exists yet after MarkAll, so both are
            // refused; auto capture 0 exists and is accepted.
            Assert.False(pController.ReportManager.SetReportSummaryImage(ImageCaptureType.None, 0));
            Assert.False(pController.ReportManager.SetReportSummaryImage(ImageCaptureType.ManualCapture, 0));
            Assert.True(pController.ReportManager.SetReportSummaryImage(ImageCaptureType.AutoCapture, 0));
        }

        [Fact]
        public void SummaryPdfHoldsTheScoresTotalRiskCategoryAndDescription()
        {
            Component pComponent;
            CalciumScoringViewController pController = Start(out pComponent);
            MarkAll(pController);
            ReportManager pReport = pController.ReportManager;
            pReport.DescriptionText = "Calcified plaque in the LAD.";
            // Auto capture 2 is chosen as the summary image; the return value is not checked here.
            pReport.SetReportSummaryImage(ImageCaptureType.AutoCapture, 2);
            string strPath = Path.Combine(Path.GetTempPath(), "calcium-summary.pdf");

            Assert.True(pReport.SaveReportSummaryAsPDF(strPath));
            string strText = PdfText(strPath);

            // Each piece need only appear somewhere in the extracted text, so the check does not
            // depend on the PDF's layout.
            foreach (string strPart in new[] { "LM", "RCA", "16", "36", "24", "27", "1.5", "Total", "54", "58.5", "Risk category: Mild plaque",
                "Calcified plaque in the LAD.", "Patient Name: Phantom^Calcium" })
                Assert.Contains(strPart, strText);
            // A PDF file starts with "%PDF", so the first byte of the in-memory summary must be
            // '%'.
            using (Stream pStream = pReport.GetReportSummaryAsPDF())
                Assert.Equal((byte)'%', (byte)pStream.ReadByte());
        }

        [Fact]
        public void SummaryUsesTheRiskCategoryHoldingTheTotalAndTheInfoBlockTagsSet()
        {
            Component pComponent;
            CalciumScoringViewController pController = Start(out pComponent);
            MarkAll(pController);
            ReportManager pReport = pController.ReportManager;
            // The two ranges split between 53 and 54. The phantom's total must fall in the second
            // range, since Borderline is the expected category.
            pReport.SetRiskCategories(new[]
            {
                new ReportRiskCategory { nMinAgatstonScore = 0, nMaxAgatstonScore = 53, sDescription = "Low" },
                new ReportRiskCategory { nMinAgatstonScore = 54, nMaxAgatstonScore = 100, sDescription = "Borderline" },
            });
            // Ten tags are passed. All but the first read PatientID under the labels Tag1 to Tag9,
            // and the first is labelled Name and reads PatientName.
            ReportInfoItem[] pTags = new ReportInfoItem[10];
            for (int i = 0; i < pTags.Length; i++)
                pTags[i] = new ReportInfoItem { sDisplayLabel = "Tag" + i, sMetadataTag = "PatientID" };
            pTags[0] = new ReportInfoItem { sDisplayLabel = "Name", sMetadataTag = "PatientName" };
            pReport.SetInfoBlockTags(pTags);
            string strPath = Path.Combine(Path.GetTempPath(), "calcium-categories.pdf");

            Assert.True(pReport.SaveReportSummaryAsPDF(strPath));
            string strText = PdfText(strPath);

            // Whatever length was passed, the stored tag list takes the length MaxInfoBlockTags.
            Assert.Equal(pReport.MaxInfoBlockTags, pReport.GetInfoBlockTags().Length);
            Assert.Equal("Borderline", pReport.GetRiskCategories()[1].sDescription);
            Assert.Contains("Risk category: Borderline", strText);
            Assert.Contains("Name: Phantom^Calcium", strText);
            // Only the given labels are printed, so "Patient ID" must not appear even though
            // PatientID is read.
            Assert.DoesNotContain("Patient ID", strText);
        }

        [Fact]
        public void SavingTheSummaryWhereItCannotBeWrittenFails()
        {
            Component pComponent;
            CalciumScoringViewController pController = Start(out pComponent);
            // A folder that does not exist makes the save return false instead of throwing.
            Assert.False(pController.ReportManager.SaveReportSummaryAsPDF("/nonexistent-folder/summary.pdf"));
        }
    }
}
