/*
 * Tests ThickSlabViewController on the 12-slice phantom: building slab volumes and per-slab 2D
 * images, cancelling a build through the component's progress, painting the slab view, cinematic
 * slice stepping and the change events of its setters. Each test gets a fresh controller on its
 * own component from Start, so settings and event handlers never carry over between tests. Hu
 * reads Hounsfield values straight out of a built slab series. Shade instead samples what a view
 * paints, so those assertions cover the whole path from slab building through windowing to the
 * screen.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

namespace QuataTia.AVT.Tests
{
    // The phantom has 12 slices 3 mm apart; slab k of thickness 6 mm every 3 mm holds slices k and
    // k + 1. Pixel (18,18) is 250 HU on slices 3 and 4 and water (0 HU) on the others.
    public class ThickSlabTests
    {
        private static ThickSlabViewController Start(out Component pComponent)
        {
            ThickSlabViewController pController = Phantom.Start(new ThickSlabViewController(), out pComponent);
            // Both views are sized 256 x 256, so the 64 x 64 image covers 4 view pixels per image
            // pixel, the factor Shade multiplies by.
            pController.AcquisitionView.Size = pController.ThickSlabView.Size = new Size(256, 256);
            return pController;
        }

        private static float Hu(ImageSeries3D pSeries, int x, int y, int z)
        {
            // Reads the value through the series' native state inside an unsafe block; x and y
            // index the slice grid and z the slice.
            unsafe { return QuataTia.ImageSeries3D.State(pSeries.GetImageSeries3D()).HU(x, y, z); }
        }

        // Shade painted at image pixel (x,y) of a 256 x 256 view: the window 400/40 shows 0 HU grey,
        // 250 HU white.
        private static int Shade(ViewControl pView, double x, double y)
        {
            // Image coordinate 18.5 maps to view pixel 74, the middle of image pixel 18's 4 x 4
            // block. A fresh bitmap is painted on every call.
            return Phantom.Paint(pView).GetPixel((int)(x * 4), (int)(y * 4)).G;
        }

        [Theory]
        [InlineData(ThickSlabViewController.SlabRenderMode.Maximum, 250, 250)]
        [InlineData(ThickSlabViewController.SlabRenderMode.Minimum, 0, 250)]
        [InlineData(ThickSlabViewController.SlabRenderMode.Mean, 125, 250)]
        public void SlabSeriesCombinesTheSlicesOfEachSlabByTheRenderMode(ThickSlabViewController.SlabRenderMode eMode, float fSlab2, float fSlab3)
        {
            Component pComponent;
            ThickSlabViewController pController = Start(out pComponent);
            pController.RenderMode = eMode;

            // 6 mm slabs every 3 mm: slab k spans slices k and k + 1, so k runs 0 to 10 and the
            // last slab ends on slice 11.
            ImageSeries3D pSlabs = pController.GetSlabSeries(6, 3);

            Assert.Equal(11u, pSlabs.Depth);
            // The slab series' slice spacing is the 3 mm step, not the slab thickness.
            Assert.Equal(3, pSlabs.GetSlicePixelSpacing());
            Assert.Equal(-1024, pSlabs.GetRescaleIntercept());
            // Slab 1 holds slices 1 and 2, both water, so it reads 0 in every mode. Slab 2 mixes 0
            // and 250 HU, giving 250 as maximum, 0 as minimum and 125 as mean. Slab 3 holds slices
            // 3 and 4, both 250 HU, so it reads 250 in every mode.
            Assert.Equal(0, Hu(pSlabs, 18, 18, 1));
            Assert.Equal(fSlab2, Hu(pSlabs, 18, 18, 2));
            Assert.Equal(fSlab3, Hu(pSlabs, 18, 18, 3));
            // The corner pixel of the last slab reads -1000, the phantom's minimum value.
            Assert.Equal(-1000, Hu(pSlabs, 0, 0, 10));
        }

        [Fact]
        public void SlabSeries2DGivesOneImagePerSlab()
        {
            Component pComponent;
            ThickSlabViewController pController = Start(out pComponent);

            ImageSeries2D[] pSlabs = pController.GetSlabSeries2D(9, 6);

            // 9 mm slabs every 6 mm in 36 mm: 5 slabs, slab k = slices 2k .. 2k + 2.
            Assert.Equal(5, pSlabs.Length);
            // Each slab image is 64 x 64 signed shorts in row-major order, so pixel (18,18) is at
            // index 18 * 64 + 18.
            short[] pPixels = new short[64 * 64];
            Marshal.Copy(pSlabs[2].GetPixels(), pPixels, 0, pPixels.Length);
            // A stored value plus the rescale intercept gives HU. Slab 2 spans slices 4 to 6,
            // which include the 250 HU slice 4, while slab 3 spans slices 6 to 8, all water.
            Assert.Equal(250, pPixels[18 * 64 + 18] + pSlabs[2].GetRescaleIntercept());
            Marshal.Copy(pSlabs[3].GetPixels(), pPixels, 0, pPixels.Length);
            Assert.Equal(0, pPixels[18 * 64 + 18] + pSlabs[3].GetRescaleIntercept());
        }

        [Fact]
        public void StopProgressCancelsTheSlabSeriesUntilProgressStartsAgain()
        {
            Component pComponent;
            ThickSlabViewController pController = Start(out pComponent);
            List<float> pProgress = new List<float>();
            // The handler stops the component's progress on the first report only, so the later
            // build in this test runs to the end.
            pController.SlabSeriesProgressChangedEvent += f => { pProgress.Add(f); if (pProgress.Count == 1) pComponent.StopProgress(); };

            // The build returns null once progress is stopped, and only the first slab's fraction,
            // 1/11, was reported.
            Assert.Null(pController.GetSlabSeries(6, 3));
            Assert.Equal(new[] { 1 / 11f }, pProgress);

            // Restarting progress lets the next build finish all 11 slabs, and its last report is
            // 1.
            pComponent.StartProgress("slabs");
            Assert.Equal(11u, pController.GetSlabSeries(6, 3).Depth);
            Assert.Equal(1f, pProgress[pProgress.Count - 1]);
        }

        [Fact]
        public void SlabViewShowsTheSlabAroundTheCurrentSlice()
        {
            Component pComponent;
            ThickSlabViewController pController = Start(out pComponent);
            pController.RenderMode = ThickSlabViewController.SlabRenderMode.Minimum;
            pController.SlabThickness = 6;

            // At slice 4 the slab holds slices 3 and 4 (both 250 HU), at slice 3 slices 2 and 3.
            Phantom.Wheel(pController.ThickSlabView, 4);
            // Four wheel steps reach slice 4, whose slab holds slices 3 and 4. The minimum is 250
            // HU, which the window paints white (255).
            Assert.Equal(255, Shade(pController.ThickSlabView, 18.5, 18.5));
            Phantom.Wheel(pController.ThickSlabView, -1);
            // At slice 3 the minimum of water and 250 HU is 0 HU. With window 400/40 the window
            // starts at -160, so the shade is (0 + 160) / 400 * 255 = 102.
            Assert.Equal(102, Shade(pController.ThickSlabView, 18.5, 18.5));
            // The acquisition view is white, showing it followed the slab view onto a slice with
            // the spot.
            Assert.Equal(255, Shade(pController.AcquisitionView, 18.5, 18.5));
        }

        [Fact]
        public void CinematicModeStepsTheSliceWrappingAndReportsStartAndStop()
        {
            Component pComponent;
            ThickSlabViewController pController = Start(out pComponent);
            List<string> pEvents = new List<string>();
            pController.CinematicChangedEvent += (b, f) => pEvents.Add(b + " " + f);
            // At 100 frames per second the wrap from slice 11 to slice 3 takes a few steps, well
            // inside the 5 s limit.
            pController.CinematicFPS = 100;
            Phantom.Wheel(pController.AcquisitionView, 11);

            // From the last slice the steps wrap to slice 0 and run on to slice 3, where the spot is.
            // Mono keeps a timer only on a thread that has its message queue, as the program's has.
            Application.DoEvents();
            pController.CinematicMode = true;
            Stopwatch pWatch = Stopwatch.StartNew();
            // Messages are pumped until the spot shows white or 5 s pass, because the timer only
            // steps the slice while the queue is serviced.
            while (Shade(pController.AcquisitionView, 18.5, 18.5) != 255 && pWatch.ElapsedMilliseconds < 5000)
                Application.DoEvents();
            pController.CinematicMode = false;

            Assert.True(pWatch.ElapsedMilliseconds < 5000);
            // The last two events are the start and the stop, each reporting the rate of 100.
            Assert.Equal(new[] { "True 100", "False 100" }, pEvents.GetRange(pEvents.Count - 2, 2));
        }

        [Fact]
        public void SettersRaiseTheirChangeEvents()
        {
            Component pComponent;
            ThickSlabViewController pController = Start(out pComponent);
            List<string> pEvents = new List<string>();
            pController.ThicknessChangedEvent += () => pEvents.Add("thickness");
            pController.SlabRenderModeChangedEvent += () => pEvents.Add("mode");
            pController.WindowLevelChangedEvent += () => pEvents.Add("window");

            // Each setter raises only its own event, once, so the list records them in call order.
            pController.SlabThickness = 9;
            pController.RenderMode = ThickSlabViewController.SlabRenderMode.Mean;
            pController.WindowWidth = 800;

            Assert.Equal(new[] { "thickness", "mode", "window" }, pEvents);
            Assert.Equal(9, pController.SlabThickness);
            Assert.Equal(800, pController.WindowWidth);
        }
    }
}
