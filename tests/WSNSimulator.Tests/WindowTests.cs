/*
 * Drives the main window through its own controls and checks what it draws and writes. Window
 * redirects every output folder into a fresh folder before showing the form. Tests set controls,
 * click Deploy (and Run), and paint into an off-screen bitmap by calling drawingPanel_Paint
 * directly. They then look for colours, network state and result files.
 * PaintDuringARunWithMobileAnchors finishes a run and then sets bRunningSimulation and timeStart,
 * so painting acts as if a run were under way. Shifting timeStart back picks which slot a paint
 * handles.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Simulator;
using Xunit;
using static networkdll.AnchorMobility;

namespace WSNSimulator.Tests
{
    /// <summary>The main window's jobs, driven through its own controls (needs a display: xvfb-run).</summary>
    public class WindowTests
    {
        /// <summary>A shown window whose folders all lie in a fresh temporary folder.</summary>
        private static MainForm Window(string folder)
        {
            // Each location box's existing text is joined under the folder. Path.Combine returns a
            // rooted text unchanged.
            MainForm form = new MainForm();
            foreach (TextBox box in new[] { form.scenario, form.trace_location, form.MCL_location, form.IMCL_location, form.MP_location,
                form.MCL_kalman_location, form.MCL_kalman_secure_location })
                box.Text = Path.Combine(folder, box.Text);
            form.textbox.Text = Path.Combine(folder, "report.xls");
            form.thread_sleep.Text = "0";
            // Showing the form makes the buttons selectable. PerformClick does nothing on a button
            // that cannot be selected.
            form.Show();
            return form;
        }

        private static Bitmap Paint(MainForm form)
        {
            // The handler paints into a 600-pixel bitmap with a clip covering all of it.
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
            // Deploy must come first, because RunSimulation and painting use form.network.
            form.Deploy.PerformClick();
            form.network.RunSimulation();
            form.network.bRunningSimulation = true;
            // With timeStart set to now, a paint sees zero elapsed seconds, which falls in slot 0.
            form.network.timeStart = DateTime.Now;
            return Paint(form);
        }

        private static bool Drawn(Bitmap bitmap, Color color)
        {
            // Checks every second pixel on both axes for an exact ARGB match, so a one-pixel line
            // may be missed.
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
                // Ten sensors are expected after Deploy.
                Assert.Equal(10, form.network.aSensors.Count);
                Assert.True(Drawn(bitmap, Color.Red));
                Assert.True(Drawn(bitmap, Color.Blue));
                // The report goes to the path held in textbox.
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
                // Run starts tSimulation, and Join waits up to a minute for it to end.
                form.Run.PerformClick();
                Assert.True(form.network.tSimulation.Join(60000));

                Assert.Equal(20, form.network.sensors.aSensors.Count);
                // At least one sensor must have covered some distance.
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
                // The last totals row must be slot "0" with a positive value in column 4.
                string[] slot0 = File.ReadAllLines(Path.Combine(form.MP_location.Text, "MCL_MP_collision_total_results.xls")).Last().Split(',');
                Assert.Equal("0", slot0[0]);
                Assert.True(double.Parse(slot0[4]) > 0);
            }
        }

        [Fact]
        public void MclMpWithCollisionsLinksTwoHopAnchorsViaNeighboursAndFollowsTheLastEstimates()
        {
            string folder = Network.NewFolder();
            using (MainForm form = Window(folder))
            {
                form.Localization.SelectedIndex = 7;
                form.radio2.Checked = true;
                // These ranges, 120 and 150, are the limits the query below uses.
                form.sensorRadius.Text = "120";
                form.LocatorRadius.Text = "150";
                PaintDuringARunWithMobileAnchors(form).Dispose();
                WirelessSensorNetwork n = form.network;
                var sensors = n.sensors.aSensors.Cast<WirelessSensor>().ToList();
                var anchors = n.locators.aLocators.Cast<Locator>().ToList();
                // Euclidean distance between two points.
                Func<double, double, double, double, double> dist = (x1, y1, x2, y2) => Math.Sqrt((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));

                // Collision 0 drops nothing: an anchor a later neighbour hears, out of the sensor's reach, is its two-hop anchor.
                var viaNeighbours = (from i in Enumerable.Range(0, sensors.Count) from j in Enumerable.Range(i + 1, sensors.Count - i - 1)
                                     where dist(sensors[i].x, sensors[i].y, sensors[j].x, sensors[j].y) <= 120
                                     from l in anchors
                                     let toNeighbour = dist(l.x, l.y, sensors[j].x, sensors[j].y)
                                     where toNeighbour <= 150 && toNeighbour != 0 && dist(l.x, l.y, sensors[i].x, sensors[i].y) > 150
                                     select (s: sensors[i], l)).ToList();
                Assert.NotEmpty(viaNeighbours);
                // Each such anchor must appear among sensor i's two-hop connections.
                Assert.All(viaNeighbours, t => Assert.Contains(t.l, t.s.two_hop_Connections.Cast<WirelessSensorConnection>().Select(c => c.sLocator)));

                // Slots 1 and 2, one second each; slot 2 predicts samples from each sensor's slot-1 estimate.
                // Before slot 2, each slot-0 estimate is put 100 left and 10 below the slot-1 one: a heading of
                // about 6 degrees, whose window runs across 0.
                for (int slot = 1; slot <= 2; slot++)
                {
                    // The inner loop runs only on slot 2.
                    for (int c = 0; slot == 2 && c < sensors.Count; c++)
                    {
                        string last = Path.Combine(n.MP_location, "slot1_sensor" + c + "_estimated.xls");
                        if (!File.Exists(last)) continue;
                        double[] e = File.ReadAllLines(last)[0].Split(',').Select(double.Parse).ToArray();
                        // Overwrites the slot-0 estimate file with the shifted point.
                        File.WriteAllText(Path.Combine(n.MP_location, "slot0_sensor" + c + "_estimated.xls"), (e[0] - 100) + "," + (e[1] + 10) + "\n");
                    }
                    // Moves timeStart back by 1 and then 2 seconds, so each paint falls in slot 1
                    // and then slot 2 of the one-second slots.
                    n.timeStart = DateTime.Now - TimeSpan.FromSeconds(slot);
                    Paint(form).Dispose();
                }
                Assert.Contains("with mdc", File.ReadAllText(Path.Combine(n.MP_location, "MCL_MP_collision_of_slot2.xls")));
                int predicted = 0;
                for (int c = 0; c < sensors.Count; c++)
                {
                    string last = Path.Combine(n.MP_location, "slot1_sensor" + c + "_estimated.xls"), samples = Path.Combine(n.MP_location, "slot2_sensor" + c + ".xls");
                    // Skips stationary sensors and any sensor lacking one of the three files.
                    if (sensors[c].speed == 0 || !File.Exists(Path.Combine(n.MP_location, "slot0_sensor" + c + "_estimated.xls")) || !File.Exists(last) || !File.Exists(samples))
                        continue;
                    double[] e = File.ReadAllLines(last)[0].Split(',').Select(double.Parse).ToArray();
                    // Velocity from speed and a direction in degrees. For example, speed 10 at 90
                    // degrees gives roughly vx 0 and vy 10.
                    double vx = sensors[c].speed * Math.Cos(sensors[c].direction * Math.PI / 180), vy = sensors[c].speed * Math.Sin(sensors[c].direction * Math.PI / 180);
                    // Grid points whose time to lie MP_range from the moving last estimate falls between one and five slots.
                    var expected = from gy in Enumerable.Range(0, 50).Select(k => 20 + 10 * k) from gx in Enumerable.Range(0, 50).Select(k => 20 + 10 * k)
                                   let dx = e[0] - gx let dy = Math.Abs(520 - e[1]) - Math.Abs(520 - gy)
                                   let t = (-(vx * dx + vy * dy) + Math.Sqrt((vx * vx + vy * vy) * (n.MP_range * n.MP_range) - Math.Pow(vx * dy - dx * vy, 2))) / (vx * vx + vy * vy)
                                   where t > 1 && t < 5
                                   select gx + "," + gy;
                    // The sample file up to its first blank line must list exactly these points,
                    // in this order.
                    Assert.Equal(expected, File.ReadAllLines(samples).TakeWhile(l => l != ""));
                    predicted++;
                }
                Assert.True(predicted > 0);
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
                // Thirty anchors are used.
                form.noRLocators.Text = "30";
                Bitmap bitmap = PaintDuringARunWithMobileAnchors(form);
                // Both labels must have gained text beyond their bare captions.
                Assert.NotEqual("Encrypted:", form.encrypt_label.Text);
                Assert.NotEqual("Decrypted:", form.decrypt_label.Text);
                // Skips the header and stops at the first blank line.
                string[][] rows = File.ReadAllLines(Path.Combine(form.MCL_kalman_secure_location.Text, "Kalman_of_slot0.xls"))
                    .Skip(1).TakeWhile(r => r != "").Select(r => r.Split(',')).ToArray();
                Assert.NotEmpty(rows);
                foreach (string[] row in rows)
                {
                    networkdll.AnchorMobility.WirelessSensor s = (networkdll.AnchorMobility.WirelessSensor)form.network.aSensors[int.Parse(row[0])];
                    // Column 0 indexes the sensor, and columns 3 and 4 must hold its true x and y.
                    Assert.Equal(s.x + "," + s.y, row[3] + "," + row[4]);
                }
                Assert.True(Drawn(bitmap, Color.Blue));
            }
        }
    }
}
