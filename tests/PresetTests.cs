/*
 * Drives the 3D tab's control and its preset view controller to check preset switching, toolbar
 * states as the clipping and lens tools change, 3D line measurement, node picking in the
 * histogram, and preset save and import. Start3D reproduces the host's start without a form: it
 * sets the data, invokes the protected OnLoad through reflection, then undocks both views and
 * sizes them 640 by 640 for the Phantom coordinates. Private fields and protected handlers are
 * reached by name through Field and Call. Edits are made by setting a control's value and then
 * raising the handler that commits it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuataTia.AVT.ClinicalReview;
using Xunit;

namespace QuataTia.AVT.Tests
{
    public class PresetTests
    {
        // The 3D tab as the host shows it: data set, then loaded (presets read, colour preset active).
        private static Single3DControl Start3D()
        {
            Single3DControl pControl = new Single3DControl(new Component());
            pControl.SetData(Phantom.Load());
            // The control is never shown, so its Load event would not fire by itself.
            Call(pControl, "OnLoad", EventArgs.Empty);
            // the views at the size Phantom maps, out of the panels they fill
            foreach (ViewControl pView in new[] { pControl.ViewController.Single3DViewControl, pControl.PresetViewController.HistogramView })
            {
                // Undocking stops the dock layout from overriding the size set below.
                pView.Dock = DockStyle.None;
                pView.Size = new Size(640, 640);
            }
            return pControl;
        }

        private static T Field<T>(object pOwner, string strName)
        {
            return (T)pOwner.GetType().GetField(strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pOwner);
        }

        private static void Call(object pTarget, string strMethod, EventArgs e)
        {
            // The method is looked up by e's runtime type, so passing EventArgs.Empty finds the
            // overload taking EventArgs. A name with no such overload makes GetMethod return null,
            // and Invoke then throws.
            pTarget.GetType().GetMethod(strMethod, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null)
                .Invoke(pTarget, new object[] { e });
        }

        private static void Click(Single3DControl pControl, string strButton)
        {
            Field<ToolStripButton>(pControl, strButton).PerformClick();
        }

        [Fact]
        public void ActivePresetSwitchRaisesTheEventsAndChangesThe3DImage()
        {
            Single3DControl pControl = Start3D();
            int nPresets = 0, nPreset = 0;
            pControl.PresetViewController.PresetsChangedEvent += () => nPresets++;
            pControl.PresetViewController.PresetChangedEvent += () => nPreset++;
            // The centre pixel is read under the colour preset before the switch.
            Color oColor = Phantom.Paint(pControl.ViewController.Single3DViewControl).GetPixel(Phantom.ToView(32), Phantom.ToView(32));

            Click(pControl, "toolStripButtonMIPMode");
            Color oMip = Phantom.Paint(pControl.ViewController.Single3DViewControl).GetPixel(Phantom.ToView(32), Phantom.ToView(32));

            // The MIP button must change the preset list once and the active preset once.
            Assert.Equal(new[] { 1, 1 }, new[] { nPresets, nPreset });
            Assert.Equal(0, pControl.PresetViewController.GetActivePreset());
            Assert.True(Field<ToolStripButton>(pControl, "toolStripButtonMIPMode").Checked);
            Assert.NotEqual(oColor, oMip);
            // The MIP image must be grey, with all three channels equal.
            Assert.True(oMip.R == oMip.G && oMip.G == oMip.B);
        }

        [Fact]
        public void SetCurrentPresetSkipsAnUnchangedIndex()
        {
            // The control still holds index 0 when the colour preset is activated behind it, so
            // SetData's request for the MIP preset is skipped.
            Single3DControl pControl = new Single3DControl(new Component());
            pControl.PresetViewController.SetActivePreset(1);
            pControl.SetData(Phantom.Load());
            Assert.Equal(1, pControl.PresetViewController.GetActivePreset());
        }

        [Fact]
        public void ClipAndLensEventsMoveTheButtons()
        {
            Single3DControl pControl = Start3D();
            ToolStripButton pMeasure = Field<ToolStripButton>(pControl, "tbrMeasure");
            // Measure is checked before clipping is turned on, so the test can see clipping switch
            // it off.
            Click(pControl, "tbrMeasure");

            Click(pControl, "toolStripButtonClippingPlanes");
            Assert.True(Field<ToolStripButton>(pControl, "tbrNavigate").Checked);
            // Turning clipping on returns the tool to navigate and disables Measure.
            Assert.False(pMeasure.Checked || pMeasure.Enabled);

            Click(pControl, "tbrLens");
            // With the lens on, toggling clipping again must not bring Measure back.
            Click(pControl, "toolStripButtonClippingPlanes");
            Assert.False(pMeasure.Enabled);     // the lens still keeps Measure off

            Click(pControl, "tbrLens");
            // Measure is enabled again only once the lens is off as well, and the lens button is
            // left unchecked.
            Assert.True(pMeasure.Enabled);
            Assert.False(Field<ToolStripButton>(pControl, "tbrLens").Checked);
        }

        [Fact]
        public void MeasureGivesTheLengthOfTheLineBetweenTheProjectedVoxels()
        {
            Single3DControl pControl = Start3D();
            float fLength = 0;
            // Only the length argument is kept; if no event is raised, fLength stays 0 and the
            // assertion fails.
            unsafe { pControl.ViewController.LineMeasureChangedEvent += (s, l, u) => fLength = l; }
            Click(pControl, "tbrMeasure");

            // From the 450 HU spot on slice 6 (18 mm deep) to water seen on the first slice, 10 mm
            // further down the image.
            Phantom.Drag(pControl.ViewController.Single3DViewControl, 43.5, 27.5, 43.5, 47.5);

            // sqrt(10 * 10 + 18 * 18) = sqrt(424), about 20.59. Both values are compared after
            // rounding to one decimal place, so 20.6 must come out.
            Assert.Equal(Math.Sqrt(10 * 10 + 18 * 18), fLength, 1);
        }

        [Fact]
        public void NodePickEnablesTheNodeGroup()
        {
            Single3DControl pControl = Start3D();
            MaterialEditor pEditor = Field<MaterialEditor>(pControl.PresetViewController, "m_pMaterialEditor");
            Assert.False(Field<GroupBox>(pEditor, "groupBoxNode").Enabled);

            // A click at point (1, 1) of the histogram view picks a node, which must enable the
            // node group and fill in the node's name.
            Phantom.Drag(pControl.PresetViewController.HistogramView, 1, 1, 1, 1);

            Assert.True(Field<GroupBox>(pEditor, "groupBoxNode").Enabled);
            Assert.NotEqual("", Field<TextBox>(pEditor, "textBoxName").Text);
        }

        [Fact]
        public void SavedPresetImportsWithEveryEditedField()
        {
            Single3DControl pControl = Start3D();
            PresetViewController pController = pControl.PresetViewController;
            // A new folder named by a fresh GUID keeps runs from meeting each other's files; it is
            // deleted at the end.
            string strDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            string strFile = Path.Combine(strDir, "a.mx"), strCopy = Path.Combine(strDir, "b.mx");
            pController.SaveCurrentPresetToFile(strFile);
            pController.SetPresetDirectory(strDir);
            // After the controller is pointed at the folder and reloaded, preset 2 is activated
            // and a node is picked so the editor has a node to edit.
            pController.LoadPresets();
            pController.SetActivePreset(2);
            MaterialEditor pEditor = Field<MaterialEditor>(pController, "m_pMaterialEditor");
            Phantom.Drag(pController.HistogramView, 1, 1, 1, 1);

            Field<TextBox>(pEditor, "textBoxName").Text = "Vessels";
            // A text box's value is committed only on Leave, so OnLeave is raised after each text
            // change.
            Call(Field<TextBox>(pEditor, "textBoxName"), "OnLeave", EventArgs.Empty);
            Field<CheckBox>(pEditor, "checkBoxVisible").Checked = false;
            Field<ComboBox>(pEditor, "comboBoxInterpType").SelectedIndex = (int)NodeInterpolatorType.Exponential;
            Field<NumericUpDown>(pEditor, "nudInterpStrength").Value = 3;
            Field<CheckBox>(pEditor, "checkBoxEdgeEnhancement").Checked = true;
            Field<TrackBar>(pEditor, "trackBarVecX").Value = 1000;
            // Setting a track bar's Value does not raise Scroll, so OnScroll is raised by hand to
            // pass the value on.
            Call(Field<TrackBar>(pEditor, "trackBarVecX"), "OnScroll", EventArgs.Empty);
            Field<TrackBar>(pEditor, "trackBarAmbient").Value = 300;
            Call(Field<TrackBar>(pEditor, "trackBarAmbient"), "OnScroll", EventArgs.Empty);
            // a rename refills the lists (and the editor), so it comes last
            Field<TextBox>(pEditor, "textBoxPresetName").Text = "Edited";
            Call(Field<TextBox>(pEditor, "textBoxPresetName"), "OnLeave", EventArgs.Empty);
            // The import below reads strFile again, so the Save click is expected to have written
            // the edits to that file.
            Call(Field<Button>(pEditor, "buttonSave"), "OnClick", EventArgs.Empty);

            Assert.True(pController.LoadPresetFile(strFile));
            // The imported preset must land at index 3, after the existing ones. Its material is
            // the one that preset 2 had current while it was being edited.
            Preset pPreset = pController.GetPreset(3);
            Material pMaterial = pPreset.GetMaterial(pController.GetPreset(2).GetCurrentMaterialIndex());
            Assert.Equal("Edited", pPreset.Name);
            Assert.True(pPreset.EdgeEnhancement);
            Assert.Equal("Vessels", pMaterial.Name);
            Assert.False(pMaterial.Visible);
            // At least one node of that material must carry the exponential interpolator with
            // strength 3.
            Assert.Contains(Enumerable.Range(0, pMaterial.NodeCount).Select(pMaterial.GetNode),
                n => n.InterpolatorType == NodeInterpolatorType.Exponential && n.InterpolatorStrength == 3);
            // what is not read back through the wrappers (lighting) survives a second save
            pController.SetActivePreset(3);
            pController.SaveCurrentPresetToFile(strCopy);
            // Whole file texts are compared, so any field lost or changed in the round trip fails
            // the check.
            Assert.Equal(File.ReadAllText(strFile), File.ReadAllText(strCopy));
            // a wrapper disposed twice releases its native object once
            foreach (IDisposable pWrapper in new IDisposable[] { pMaterial.GetNode(0), pMaterial, pPreset })
            {
                pWrapper.Dispose();
                pWrapper.Dispose();
            }
            // Disposing the wrappers leaves the controller's preset 3 and its name in place.
            Assert.Equal("Edited", pController.GetPresetName(3));
            // The folder and both files in it are removed recursively.
            Directory.Delete(strDir, true);
        }
    }
}
