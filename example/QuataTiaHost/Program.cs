/*
 * The host's part: starts a plug-in on a DICOM folder. The folder is loaded with ImageLoader
 * (progress on the console), a new Component gets the plug-in built on it and then the data, and
 * the plug-in is shown docked in a form. Usage: QuataTiaHost.exe clinical|calcium <DICOM folder>
 * The calcium plug-in keeps its settings in this exe's configuration file.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using QuataTia.AVT;
using QuataTia.AVT.CalciumScoring;
using QuataTia.AVT.ClinicalReview;

namespace QuataTiaHost
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: QuataTiaHost.exe clinical|calcium <DICOM folder>");
                return 2;
            }

            ImageSeries3D pVolume;
            using (ImageLoader pLoader = new ImageLoader())
            {
                pLoader.LoadProgressEvent += (sender, e) => Console.WriteLine("Loading {0:0}%", e.fProgress * 100);
                pVolume = pLoader.Load(args[1]);
            }
            if (pVolume == null)
            {
                Console.Error.WriteLine("No images loaded from " + args[1]);
                return 1;
            }

            Application.EnableVisualStyles();
            Component pComponent = new Component();
            Form pForm = new Form();
            pForm.Size = new System.Drawing.Size(1000, 740);

            switch (args[0])
            {
                case "clinical":
                    {
                        ClinicalReviewPlugin pPlugin = new ClinicalReviewPlugin(pComponent);
                        pPlugin.Dock = DockStyle.Fill;
                        pForm.Controls.Add(pPlugin);
                        pForm.Text = "Clinical Review";
                    }
                    break;

                case "calcium":
                    {
                        CalciumScoringPlugin pPlugin = new CalciumScoringPlugin(pComponent);
                        pPlugin.Dock = DockStyle.Fill;
                        pForm.Controls.Add(pPlugin);
                        pForm.Text = "Calcium Scoring";
                        // A first run adds the settings' keys; closing writes the current values.
                        Configuration pConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                        pPlugin.LoadSettings(pConfig);
                        pForm.FormClosing += (sender, e) =>
                        {
                            pPlugin.SaveSettings(pConfig);
                            pConfig.Save();
                        };
                    }
                    break;

                default:
                    Console.Error.WriteLine("unknown mode " + args[0]);
                    return 2;
            }

            pComponent.SetData(pVolume);
            Application.Run(pForm);
            return 0;
        }
    }
}
