using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Simulator;
using Xunit;

namespace WSNSimulator.Tests
{
    /// <summary>The main window's jobs, driven through its own controls (needs a display: xvfb-run).</summary>
    public class WindowTests
    {
        /// <summary>A shown window whose folders all lie in a fresh temporary folder.</summary>
        private static MainForm Window(string folder)
        {
            MainForm form = new MainForm();
            foreach (TextBox box in new[] { form.scenario, form.trace_location, form.MCL_location, form.IMCL_location, form.MP_location,
                form.MCL_kalman_location, form.MCL_kalman_secure_location })
                box.Text = Path.Combine(folder, box.Text);
            form.textbox.Text = Path.Combine(folder, "report.xls");
            form.thread_sleep.Text = "0";
            form.Show();
            return form;
        }

        private static Bitmap Paint(MainForm form)
        {
            Bitmap bitmap = new Bitmap(600, 600);
            using (Graphics g = Graphics.FromImage(bitmap))
                form.drawingPanel_Paint(form.drawingPanel, new PaintEventArgs(g, new Rectangle(0, 0, 600, 600)));
            return bitmap;
        }

        /// <summary>
        /// Deploys with mobile anchors, runs two one-step slots, then paints as the window does
        /// while the run is going, at its first second.
        /// </summary>
        private static Bitmap PaintDuringARunWithMobileAnchors(MainForm form)
        {
            form.mobileanchors.Checked = true;
            form.Simulation_Duration.Text = "2";
            form.slot_duration.Text = "1";
            form.collision_percent.Text = "0";
            form.Deploy.PerformClick();
            form.network.RunSimulation();
            form.network.bRunningSimulation = true;
            form.network.timeStart = DateTime.Now;
            return Paint(form);
        }

        private static bool Drawn(Bitmap bitmap, Color color)
        {
            for (int x = 0; x < bitmap.Width; x += 2)
                for (int y = 0; y < bitmap.Height; y += 2)
                    if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
                        return true;
            return false;
        }

        [Fact]
        public void DeployDrawsTheNetworkAndRunsTheChosenPaintLocalizer()
        {
            string folder = Network.NewFolder();
            using (MainForm form = Window(folder))
            {
                form.combo1.SelectedIndex = 2;
                form.Localization.SelectedIndex = 4;
                form.Deploy.PerformClick();

                Bitmap bitmap = Paint(form);
                Assert.Equal(10, form.network.aSensors.Count);
                Assert.True(Drawn(bitmap, Color.Red));
                Assert.True(Drawn(bitmap, Color.Blue));
                Assert.Contains("Average Localization Error", File.ReadAllText(form.textbox.Text));
            }
        }

        [Fact]
        public void RunMovesMobileSensorsOnTheSimulationThreadAndTheTickedLocalizerWritesItsFiles()
        {
            string folder = Network.NewFolder();
            using (MainForm form = Window(folder))
            {
                form.radio2.Checked = true;
                form.stepx.Text = "5";
                form.stepy.Text = "2";
                form.checkBSS.Checked = true;
                form.check_MCL.Checked = true;
                form.Simulation_Duration.Text = "4";
                form.slot_duration.Text = "2";
                form.Deploy.PerformClick();
                form.Run.PerformClick();
                Assert.True(form.network.tSimulation.Join(60000));

                Assert.Equal(20, form.network.sensors.aSensors.Count);
                Assert.Contains(form.network.sensors.aSensors.Cast<networkdll.AnchorMobility.WirelessSensor>(), s => s.distance > 0);
                Assert.True(File.Exists(Path.Combine(form.MCL_location.Text, "MCL_total_results.xls")));
            }
        }

        [Fact]
        public void MclMpWithCollisionsLocalizesDuringARunWithMobileAnchors()
        {
            string folder = Network.NewFolder();
            using (MainForm form = Window(folder))
            {
                form.Localization.SelectedIndex = 7;
                Bitmap bitmap = PaintDuringARunWithMobileAnchors(form);
                string[] estimates = Directory.GetFiles(form.MP_location.Text, "slot0_sensor*_estimated.xls");
                Assert.NotEmpty(estimates);
                Assert.True(Drawn(bitmap, Color.Red));
                string[] slot0 = File.ReadAllLines(Path.Combine(form.MP_location.Text, "MCL_MP_collision_total_results.xls")).Last().Split(',');
                Assert.Equal("0", slot0[0]);
                Assert.True(double.Parse(slot0[4]) > 0);
            }
        }

        [Fact]
        public void SecureKalmanFilterShowsItsEncryptedAndDecryptedTextDuringARun()
        {
            string folder = Network.NewFolder();
            using (MainForm form = Window(folder))
            {
                form.checkBSS.Checked = true;
                form.Localization.SelectedIndex = 8;
                form.noRLocators.Text = "30";
                Bitmap bitmap = PaintDuringARunWithMobileAnchors(form);
                Assert.NotEqual("Encrypted:", form.encrypt_label.Text);
                Assert.NotEqual("Decrypted:", form.decrypt_label.Text);
                string[][] rows = File.ReadAllLines(Path.Combine(form.MCL_kalman_secure_location.Text, "Kalman_of_slot0.xls"))
                    .Skip(1).TakeWhile(r => r != "").Select(r => r.Split(',')).ToArray();
                Assert.NotEmpty(rows);
                foreach (string[] row in rows)
                {
                    networkdll.AnchorMobility.WirelessSensor s = (networkdll.AnchorMobility.WirelessSensor)form.network.aSensors[int.Parse(row[0])];
                    Assert.Equal(s.x + "," + s.y, row[3] + "," + row[4]);
                }
                Assert.True(Drawn(bitmap, Color.Blue));
            }
        }
    }
}
