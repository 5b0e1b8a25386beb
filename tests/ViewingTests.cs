/*
 * Phantom holds shared helpers: it finds the example/phantom folder by walking up from the test
 * binaries and loads it with ImageLoader. It joins a controller to a new Component in the order
 * AddController, Initialize, SetData. It also fakes mouse input and painting by calling Control's
 * protected On* methods through reflection, so no window or message loop is needed. ViewingTests
 * uses a 640 x 640 single 2D view, which matches ToView's factor of 10 view pixels per image
 * pixel. The tests cover loading and cancelled loading, window drags, point, line and ellipse
 * measurements, and the metadata overlay.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace QuataTia.AVT.Tests
{
    /// <summary>Sample data and mouse input shared by the tests.</summary>
    public static class Phantom
    {
        public static string Folder
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                // Trimming the trailing separator makes GetDirectoryName return the parent instead
                // of the same folder. If no ancestor holds the folder, dir becomes null at the
                // root and Path.Combine throws.
                while (!Directory.Exists(Path.Combine(dir, "example", "phantom")))
                    dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
                return Path.Combine(dir, "example", "phantom");
            }
        }

        public static ImageSeries3D Load()
        {
            return new ImageLoader().Load(Folder);
        }

        /// <summary>The controller on a new component showing the phantom, as a host joins them.</summary>
        public static T Start<T>(T pController, out Component pComponent) where T : ViewController
        {
            pComponent = new Component();
            // The data is set only after the controller is added and the component initialized.
            pComponent.AddController(pController);
            pComponent.Initialize();
            pComponent.SetData(Load());
            return pController;
        }

        // A 640 x 640 view shows the 64 x 64 image at 10 view pixels per image pixel.
        public static int ToView(double dImagePixel)
        {
            // Image pixel 18.5 maps to view pixel 185.
            return (int)(dImagePixel * 10);
        }

        public static void Raise(Control pControl, string strEvent, MouseEventArgs e)
        {
            // The MouseEventArgs parameter type picks the overload of the protected handler, which
            // is invoked directly on the control.
            typeof(Control).GetMethod(strEvent, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(MouseEventArgs) }, null)
                .Invoke(pControl, new object[] { e });
        }

        public static void Drag(Control pControl, double x0, double y0, double x1, double y1)
        {
            // Down and up report one click, and the move between them reports none. Equal start
            // and end points make a click.
            Raise(pControl, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, ToView(x0), ToView(y0), 0));
            Raise(pControl, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, ToView(x1), ToView(y1), 0));
            Raise(pControl, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, ToView(x1), ToView(y1), 0));
        }

        public static void Wheel(Control pControl, int nSteps)
        {
            // Each step is one notch of ±120 at view point (10,10); the sign of nSteps gives the
            // direction.
            for (int i = 0; i < Math.Abs(nSteps); i++)
                Raise(pControl, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 10, Math.Sign(nSteps) * 120));
        }

        /// <summary>What the control paints.</summary>
        public static Bitmap Paint(Control pControl)
        {
            // OnPaint is called directly with the client rectangle as the clip, so the bitmap
            // holds a full frame at the control's size.
            Bitmap pBitmap = new Bitmap(pControl.Width, pControl.Height);
            using (Graphics g = Graphics.FromImage(pBitmap))
                typeof(Control).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(pControl, new object[] { new PaintEventArgs(g, pControl.ClientRectangle) });
            return pBitmap;
        }
    }

    public class ViewingTests
    {
        private static Single2DViewController Start2D(out Component pComponent)
        {
            Single2DViewController pController = Phantom.Start(new Single2DViewController(), out pComponent);
            // 640 x 640 matches ToView's factor of 10 for the 64 x 64 image.
            pController.Single2DViewControl.Size = new Size(640, 640);
            return pController;
        }

        [Fact]
        public void LoadReadsTheSeriesWithItsGeometryRescaleAndMetadata()
        {
            ImageLoader pLoader = new ImageLoader();
            int nEvents = 0;
            pLoader.LoadProgressEvent += (s, e) => nEvents++;
            ImageSeries3D pVolume = pLoader.Load(Phantom.Folder);

            // One progress event is raised per file in the folder.
            Assert.Equal(Directory.GetFiles(Phantom.Folder).Length, nEvents);
            Assert.Equal(new uint[] { 64, 64, 12 }, new[] { pVolume.Width, pVolume.Height, pVolume.Depth });
            Assert.Equal(PixelType.ptSignedShort, pVolume.GetPixelType());
            double dX = 0, dY = 0, dZ = 0;
            pVolume.GetSpacing(ref dX, ref dY, ref dZ);
            Assert.Equal(new[] { 0.5, 0.5, 3.0 }, new[] { dX, dY, dZ });
            Assert.Equal(-1024, pVolume.GetRescaleIntercept());
            Assert.Equal(-1000, pVolume.MinIntensityValue);
            Assert.Equal(450, pVolume.MaxIntensityValue);
            Assert.Equal(400, pVolume.GetDefaultWindowWidth());
            MetadataItem pItem = null;
            // Scans the metadata items by key; pItem stays null if the key is absent.
            for (int i = 0; i < pVolume.NumVolumeMetaDataItems; i++)
                if (pVolume.GetVolumeMetadataItem(i).Key == "PatientName")
                    pItem = pVolume.GetVolumeMetadataItem(i);
            Assert.Equal("Phantom^Calcium", pItem.Value);
            // An index one past the last item returns null.
            Assert.Null(pVolume.GetVolumeMetadataItem(pVolume.NumVolumeMetaDataItems));
        }

        [Fact]
        public void CancelledLoadYieldsNoVolume()
        {
            ImageLoader pLoader = new ImageLoader();
            int nEvents = 0;
            // Setting bCancel on the third event stops the load, so no fourth event comes and Load
            // returns null.
            pLoader.LoadProgressEvent += (s, e) => { nEvents++; e.bCancel = nEvents == 3; };
            Assert.Null(pLoader.Load(Phantom.Folder));
            Assert.Equal(3, nEvents);
        }

        [Fact]
        public void DragInNavigationChangesTheWindowAndRaisesItsEvent()
        {
            Component pComponent;
            Single2DViewController pController = Start2D(out pComponent);
            int nEvents = 0;
            pController.WindowLevelChangedEvent += () => nEvents++;
            pController.InteractionMode = Single2DToolState.NavigationState;

            // A 10-pixel drag to the right (100 view pixels) widens the window and leaves the
            // center at 40.
            Phantom.Drag(pController.Single2DViewControl, 10, 10, 20, 10);

            Assert.Equal(1, nEvents);
            Assert.True(pController.WindowWidth > 400);
            Assert.Equal(40, pController.WindowCenter);
            // a view built through either constructor has the cursors the drag shows
            Assert.NotNull(new ViewControl(false).GetMouseCursors().WindowLevel);
        }

        [Fact]
        public void PointMeasurementReportsHounsfieldUnitsOfTheClickedPixel()
        {
            Component pComponent;
            Single2DViewController pController = Start2D(out pComponent);
            float fValue = float.NaN;
            unsafe { pController.PointMeasureChangedEvent += (s, x, y, v) => fValue = v; }
            pController.InteractionMode = Single2DToolState.AnnotationState;
            pController.SetAnnotationType(AnnotationType.Point);

            // Slice 3 is the first slice with the 250 HU spot.
            Phantom.Wheel(pController.Single2DViewControl, 3);
            // A zero-length drag at 18.5 clicks the center of pixel (18,18).
            Phantom.Drag(pController.Single2DViewControl, 18.5, 18.5, 18.5, 18.5);
            Assert.Equal(250, fValue);

            Phantom.Drag(pController.Single2DViewControl, 1.5, 1.5, 1.5, 1.5);
            Assert.Equal(-1000, fValue);
        }

        [Fact]
        public void LineLengthFollowsThePixelSpacing()
        {
            Component pComponent;
            Single2DViewController pController = Start2D(out pComponent);
            float fLength = 0;
            unsafe { pController.LineMeasureChangedEvent += (s, l, u) => fLength = l; }
            pController.InteractionMode = Single2DToolState.AnnotationState;
            pController.SetAnnotationType(AnnotationType.Line);

            // The drag spans 30 x 40 image pixels, which is 50 pixels. At 0.5 mm per pixel that
            // gives 25 mm.
            Phantom.Drag(pController.Single2DViewControl, 10, 10, 40, 50);

            Assert.Equal(25, fLength, 1);
        }

        [Fact]
        public void RoiGivesMeanStdDevAndAreaOfTheEllipse()
        {
            Component pComponent;
            Single2DViewController pController = Start2D(out pComponent);
            float[] pResult = null;
            unsafe { pController.ROIChangedEvent += (s, m, d, a, u) => pResult = new[] { m, d, a }; }
            pController.InteractionMode = Single2DToolState.AnnotationState;
            pController.SetAnnotationType(AnnotationType.ROI);

            // The 16 x 16 bounding box gives radii of 8 pixels, so the area is π · 8 · 8 · 0.25
            // mm² ≈ 50.3 mm². On slice 0 the ellipse is all water, so the mean and standard
            // deviation are 0.
            Phantom.Drag(pController.Single2DViewControl, 24, 24, 40, 40);

            Assert.Equal(0, pResult[0]);
            Assert.Equal(0, pResult[1]);
            Assert.Equal(Math.PI * 8 * 8 * 0.25, pResult[2], 1);
        }

        [Fact]
        public void OverlayTextIsDrawnOnlyWhileMetadataIsVisible()
        {
            Component pComponent;
            Single2DViewController pController = Start2D(out pComponent);
            ViewControl pView = pController.Single2DViewControl;
            pController.SetMetadataDisplayItem("PatientName", DisplayQuadrant.TopLeftQuadrant, "Patient: %s");

            pController.MetaDataVisible = false;
            // Counts bright pixels with the overlay hidden, then repaints with it shown.
            int nHidden = BrightPixels(Phantom.Paint(pView));
            pController.MetaDataVisible = true;
            int nShown = BrightPixels(Phantom.Paint(pView));

            Assert.Equal(0, nHidden);
            Assert.True(nShown > 20);
        }

        // Bright pixels in the top left corner, which the image leaves black.
        private static int BrightPixels(Bitmap pFrame)
        {
            int n = 0;
            // Scans the 150 x 30 top-left block and counts pixels whose green channel exceeds 128.
            for (int y = 0; y < 30; y++)
                for (int x = 0; x < 150; x++)
                    if (pFrame.GetPixel(x, y).G > 128)
                        n++;
            return n;
        }
    }
}
