/*
 * Small floating palette for the measurement tools. Three buttons pick Point, Line or ROI; the
 * view that opens the palette reads the pick through GetAnnotationType, and a pick made while the
 * palette is open goes straight to the registered view controller. Below the buttons, one line
 * each shows the latest point value, line length and ROI statistics that controller reported.
 * Closing the window only hides it, so the owner can show it again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuataTia.AVT.Components
{
    public class MeasurementDialog : Form
    {
        private ToolStrip m_Palette;
        private ToolStripButton m_PointButton;
        private ToolStripButton m_LineButton;
        private ToolStripButton m_ROIButton;
        private Label m_PointResult;
        private Label m_LineResult;
        private Label m_ROIResult;

        /// <summary>
        /// The palette's current tool; Line until another button is pressed.
        /// </summary>
        private AnnotationType m_AnnotationType = AnnotationType.Line;
        private ViewController m_ViewController;

        public MeasurementDialog()
        {
            m_PointButton = new ToolStripButton("Point", null, OnToolClick);
            m_PointButton.Tag = AnnotationType.Point;
            m_LineButton = new ToolStripButton("Line", null, OnToolClick);
            m_LineButton.Tag = AnnotationType.Line;
            m_LineButton.Checked = true;
            m_ROIButton = new ToolStripButton("ROI", null, OnToolClick);
            m_ROIButton.Tag = AnnotationType.ROI;
            m_Palette = new ToolStrip();
            m_Palette.Items.AddRange(new ToolStripItem[] { m_PointButton, m_LineButton, m_ROIButton });
            m_Palette.GripStyle = ToolStripGripStyle.Hidden;

            m_PointResult = NewResultLabel("Point: -", 30);
            m_LineResult = NewResultLabel("Line: -", 52);
            m_ROIResult = NewResultLabel("ROI: -", 74);

            this.Text = "Measurement";
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.ClientSize = new Size(300, 100);
            this.Controls.Add(m_Palette);
            this.Controls.Add(m_PointResult);
            this.Controls.Add(m_LineResult);
            this.Controls.Add(m_ROIResult);
        }

        private Label NewResultLabel(string strText, int nTop)
        {
            Label pLabel = new Label();
            pLabel.Text = strText;
            pLabel.Location = new Point(6, nTop);
            pLabel.Size = new Size(290, 20);
            return pLabel;
        }

        /// <summary>
        /// The measurement tool picked in the palette: Point, Line or ROI.
        /// </summary>
        public AnnotationType GetAnnotationType()
        {
            return m_AnnotationType;
        }

        /// <summary>
        /// Shows the results of the controller's point, line and ROI events, and hands it the tools
        /// picked from now on.
        /// </summary>
        public unsafe void RegisterForAnnotationEvents(ViewController pViewController)
        {
            m_ViewController = pViewController;
            pViewController.PointMeasureChangedEvent += new ViewController.PointMeasureChangedEventHandler(OnPointMeasureChanged);
            pViewController.LineMeasureChangedEvent += new ViewController.LineMeasureChangedEventHandler(OnLineMeasureChanged);
            pViewController.ROIChangedEvent += new ViewController.ROIMeasureChangedEventHandler(OnROIChanged);
        }

        private void OnToolClick(object sender, EventArgs e)
        {
            m_PointButton.Checked = sender == m_PointButton;
            m_LineButton.Checked = sender == m_LineButton;
            m_ROIButton.Checked = sender == m_ROIButton;
            m_AnnotationType = (AnnotationType)((ToolStripButton)sender).Tag;

            if (m_ViewController != null)
            {
                m_ViewController.SetAnnotationType(m_AnnotationType);
            }
        }

        private unsafe void OnPointMeasureChanged(AnnotationStyle* pStyle, float fX, float fY, float fValue)
        {
            m_PointResult.Text = String.Format("Point: {0:0} HU at {1:0}, {2:0}", fValue, fX, fY);
        }

        private unsafe void OnLineMeasureChanged(AnnotationStyle* pStyle, float fLength, MeasurementConstants.UnitOfMeasure.UnitOfMeasure eUnit)
        {
            m_LineResult.Text = String.Format("Line: {0:0.0} {1}", fLength, UnitName(eUnit, ""));
        }

        private unsafe void OnROIChanged(AnnotationStyle* pStyle, float fMean, float fStdDev, float fArea, MeasurementConstants.UnitOfMeasure.UnitOfMeasure eUnit)
        {
            m_ROIResult.Text = String.Format("ROI: mean {0:0.0} HU, std dev {1:0.0}, area {2:0.0} {3}", fMean, fStdDev, fArea, UnitName(eUnit, "\u00b2"));
        }

        private static string UnitName(MeasurementConstants.UnitOfMeasure.UnitOfMeasure eUnit, string strPower)
        {
            return eUnit == MeasurementConstants.UnitOfMeasure.UnitOfMeasure.Pixel ? "px" + strPower : "mm" + strPower;
        }

        /// <summary>
        /// The user's close only hides the palette; its owner shows and hides it.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
            base.OnFormClosing(e);
        }
    }
}
