/*
 * Hosts the clinical review plug-in on a real form with the phantom loaded, and checks its 2D and
 * thick slab tabs through their toolbars, views and measurement dialog. Start builds the plug-in
 * in the host's order: the data is set after the plug-in is on the form and before the form is
 * shown. Private toolbar buttons and dialog controls are reached by field name through reflection,
 * and mouse input is raised on the views through Phantom, so renaming those fields breaks these
 * tests. Each test's form is disposed when its using block ends.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuataTia.AVT.ClinicalReview;
using QuataTia.AVT.Components;
using Xunit;

namespace QuataTia.AVT.Tests
{
    public class ClinicalReviewTests
    {
        /// <summary>The plug-in on a shown form with the phantom set, as the host starts it.</summary>
        private static ClinicalReviewPlugin Start(Form pForm)
        {
            Component pComponent = new Component();
            ClinicalReviewPlugin pPlugin = new ClinicalReviewPlugin(pComponent);
            pPlugin.Dock = DockStyle.Fill;
            pForm.ClientSize = new Size(800, 600);
            pForm.Controls.Add(pPlugin);
            pComponent.SetData(Phantom.Load());
            pForm.Show();
            return pPlugin;
        }

        private static void SelectTab(ClinicalReviewPlugin pPlugin, int nTab)
        {
            ((TabControl)pPlugin.Controls[0]).SelectedIndex = nTab;
            // DoEvents lets the messages from the tab switch be handled before the test reads the
            // newly shown tab.
            Application.DoEvents();
        }

        private static T Field<T>(object pObject, string strName)
        {
            // GetField returns null for an unknown or public name, so a renamed field fails here
            // with a NullReferenceException rather than an assertion.
            return (T)pObject.GetType().GetField(strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pObject);
        }

        private static void Click(object pOwner, string strButton)
        {
            Field<ToolStripButton>(pOwner, strButton).PerformClick();
        }

        /// <summary>Clicks the centre of image pixel (x, y) of the 64 x 64 image fitted, centred, in the view.</summary>
        private static void ClickPixel(Control pView, int x, int y)
        {
            // For example, a 640 by 480 view gives dScale 480 / 64 = 7.5 and a left margin of (640
            // - 480) / 2 = 80. Pixel (18, 18) is then clicked at (80 + 18.5 * 7.5, 18.5 * 7.5),
            // which is (218, 138) after truncation.
            double dScale = Math.Min(pView.Width, pView.Height) / 64.0;
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, (int)((pView.Width - 64 * dScale) / 2 + (x + 0.5) * dScale),
                (int)((pView.Height - 64 * dScale) / 2 + (y + 0.5) * dScale), 0);
            // Down and up are raised with the same arguments, so the view sees a click with no
            // movement between them.
            Phantom.Raise(pView, "OnMouseDown", e);
            Phantom.Raise(pView, "OnMouseUp", e);
        }

        private static string Result(MeasurementDialog pDialog, string strTool)
        {
            // Single throws unless exactly one label starts with the tool name, so this also
            // checks that the dialog shows one result line per tool.
            return pDialog.Controls.OfType<Label>().Single(l => l.Text.StartsWith(strTool)).Text;
        }

        // The water disc at the view's centre in the window 400/40: grey, not the black of air.
        private static bool ShowsWater(ViewControl pView)
        {
            Color c = Phantom.Paint(pView).GetPixel(pView.Width / 2, pView.Height / 2);
            // A hidden view fails even when its painted bitmap shows water.
            return pView.Visible && c.G > 60 && c.G < 160;
        }

        [Fact]
        public void PluginWithDataShowsThePhantomOnThe2DAndSlabTabs()
        {
            using (Form pForm = new Form())
            {
                ClinicalReviewPlugin pPlugin = Start(pForm);
                ViewControl p2D = pPlugin.CRSingle2DControl.ViewController.Single2DViewControl;
                // The 2D view sits three parent levels below the tab's control.
                Assert.Same(pPlugin.CRSingle2DControl, p2D.Parent.Parent.Parent);
                Assert.True(ShowsWater(p2D));

                SelectTab(pPlugin, 1);
                ThickSlabViewController pSlab = pPlugin.CRThickSlabControl.ViewController;
                foreach (ViewControl pView in new[] { pSlab.AcquisitionView, pSlab.ObliqueView, pSlab.ThickSlabView })
                    Assert.True(pPlugin.CRThickSlabControl.Contains(pView));
                Assert.True(ShowsWater(pSlab.ThickSlabView));
            }
        }

        [Fact]
        public void MeasurementFromThe2DTabReachesItsDialog()
        {
            using (Form pForm = new Form())
            {
                Single2DControl p2D = Start(pForm).CRSingle2DControl;
                MeasurementDialog pDialog = Field<MeasurementDialog>(p2D, "m_MeasurementDialog");
                ViewControl pView = p2D.ViewController.Single2DViewControl;
                p2D.ShowTopToolBar = true;

                Click(p2D, "tbrMeasure");
                Click(pDialog, "m_PointButton");
                Phantom.Wheel(pView, 3);
                ClickPixel(pView, 18, 18);

                Assert.True(pDialog.Visible);
                Assert.Equal(AnnotationType.Point, pDialog.GetAnnotationType());
                // The dialog must report the value and the pixel that ClickPixel aimed at.
                Assert.Equal("Point: 250 HU at 18, 18", Result(pDialog, "Point"));
                pDialog.Close();
            }
        }

        [Fact]
        public void NavigateAfterMeasureHidesTheDialogAndDragsTheWindowAgain()
        {
            using (Form pForm = new Form())
            {
                Single2DControl p2D = Start(pForm).CRSingle2DControl;
                MeasurementDialog pDialog = Field<MeasurementDialog>(p2D, "m_MeasurementDialog");
                ViewControl pView = p2D.ViewController.Single2DViewControl;
                p2D.ShowTopToolBar = true;
                // The window width is read before the drag, so a change afterwards shows that the
                // navigate drag reached the window again.
                float fWidth = p2D.ViewController.WindowWidth;

                Click(p2D, "tbrMeasure");
                Click(p2D, "tbrNavigate");
                Phantom.Drag(pView, 10, 10, 20, 10);

                // Leaving measure mode hides the dialog, and with no line drawn its line result
                // reads "-".
                Assert.False(pDialog.Visible);
                Assert.NotEqual(fWidth, p2D.ViewController.WindowWidth);
                Assert.Equal("Line: -", Result(pDialog, "Line"));
            }
        }

        [Fact]
        public void SlabToolbarsDriveAndFollowTheController()
        {
            using (Form pForm = new Form())
            {
                ClinicalReviewPlugin pPlugin = Start(pForm);
                SelectTab(pPlugin, 1);
                ThickSlabControl pControl = pPlugin.CRThickSlabControl;
                ThickSlabViewController pSlab = pControl.ViewController;

                // The render mode is changed through the combo box, while thickness and rate are
                // changed through the controller, so both directions of the binding get checked.
                Field<ToolStripComboBox>(pControl, "toolStripComboBoxRenderMode").SelectedIndex = 2;
                pSlab.SlabThickness = 0.5f;
                pSlab.CinematicFPS = 100;
                Click(pControl, "tbrPlay");

                Assert.Equal(ThickSlabViewController.SlabRenderMode.Mean, pSlab.RenderMode);
                // The controller's values must appear in the up-down boxes as decimals.
                Assert.Equal(new[] { 0.5m, 100m }, new[] { Field<NumericUpDown>(pControl, "numericUpDownThickness").Value, Field<NumericUpDown>(pControl, "numericUpDownFPS").Value });
                Assert.True(pSlab.CinematicMode);
                Assert.Equal("Stop", Field<ToolStripButton>(pControl, "tbrPlay").Text);
                // Playback is switched off before the form is disposed at the end of the using
                // block.
                pSlab.CinematicMode = false;
            }
        }
    }
}
