/*
 * Runs the MCL, MCL-MP and unsecured Kalman localizers through RunSimulation on seven sensors read
 * from a written scenario. Each output file is then recomputed from the anchor packets the sensors
 * hold: samples must lie within range of every anchor heard, estimates must be sample means,
 * errors must be truncated distances, and totals must be per-slot averages. Run sets the duration
 * so that slots begin every 5 ticks. For example, 2 slots give a duration of 6, with slots at
 * ticks 0 and 5.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;
using static networkdll.AnchorMobility;

namespace WSNSimulator.Tests
{
    /// <summary>
    /// The slot localizers as RunSimulation starts them, on a fixed layout: the 81-anchor grid of
    /// layout 5 with an anchor radius of 60, base stations granting the anchors their slots.
    /// </summary>
    public class LocalizerRunTests
    {
        /// <summary>
        /// Seven fixed positions; NoSensors is taken from this array's length, so adding a point
        /// adds a sensor.
        /// </summary>
        static readonly int[][] Sensors = { new[] { 30, 30 }, new[] { 95, 95 }, new[] { 210, 330 }, new[] { 333, 147 }, new[] { 160, 250 }, new[] { 300, 300 }, new[] { 480, 30 } };

        static WirelessSensorNetwork Run(string folder, int slots, bool check_MCL = false, bool check_MP = false, bool check_Unsec_kalman = false,
            int combo1 = 5, int radius = 60)
        {
            ScenarioFiles.Write(folder, Sensors, slots: slots);
            // The run reads the scenario just written instead of generating one. For 3 slots the
            // duration is 5 * 2 + 1 = 11.
            WirelessSensorNetwork net = Network.Deploy(folder, NoSensors: Sensors.Length, combo1: combo1, LocatorRadius: radius, checkBSS: true,
                Simulation_Duration: 5 * (slots - 1) + 1, generate_scenario: false, read_scenario: true,
                check_MCL: check_MCL, check_MP: check_MP, check_Unsec_kalman: check_Unsec_kalman);
            net.RunSimulation();
            return net;
        }

        static float[] Point(string line)
        {
            // The invariant culture makes "12.5" parse the same way on any machine.
            return line.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
        }

        static bool HeardAll(WirelessSensor s, float[] p, int radius = 60)
        {
            // Returns true when every held anchor packet is within radius of p. A sensor with no
            // packets gives true, because All is true on an empty sequence.
            return s.apkts.Cast<AnchorPacket>().All(a => Math.Sqrt((a.x - p[0]) * (a.x - p[0]) + (a.y - p[1]) * (a.y - p[1])) <= radius);
        }

        static string[] TotalRow(string file, int slot)
        {
            // Takes the last line beginning with "slot,", so slot 1 does not match a "10," row. It
            // throws if no such line exists.
            return File.ReadAllLines(file).Last(l => l.StartsWith(slot + ",")).Split(',');
        }

        // Slot 0 alone and slot 1 on the 81-anchor grid, and slot 1 with the 8 anchors of layout 1.
        [Theory]
        [InlineData(5, 60, 1)] [InlineData(5, 60, 2)] [InlineData(1, 150, 2)]
        public void MclWritesEstimatesAndErrorsFromTheSlotPackets(int combo1, int radius, int slots)
        {
            string folder = Network.NewFolder();
            WirelessSensorNetwork net = Run(folder, slots, check_MCL: true, combo1: combo1, radius: radius);

            int sum = 0, localized = 0, samples = 0;
            foreach (WirelessSensor s in net.aSensors)
            {
                string results = Path.Combine(folder, "results_sensor" + s.ID + ".xls");
                if (!File.Exists(results)) continue;
                string[] lines = File.ReadAllLines(Path.Combine(folder, "sensor" + s.ID + ".xls"));
                // The sample file lists accepted samples, then a blank line, then the estimate.
                // blank > 0 requires at least one sample, and IndexOf returns -1 when there is no
                // blank line.
                int blank = Array.IndexOf(lines, "");
                Assert.True(blank > 0);
                Assert.All(lines.Take(blank), l => Assert.True(HeardAll(s, Point(l), radius), l));
                // The estimate is the mean of the accepted samples.
                float[] estimate = Point(lines[blank + 1]);
                Assert.InRange(estimate[0] - lines.Take(blank).Average(l => Point(l)[0]), -0.01, 0.01);
                Assert.InRange(estimate[1] - lines.Take(blank).Average(l => Point(l)[1]), -0.01, 0.01);
                // The sensor's stored estimate is the file's estimate truncated to integers.
                Assert.Equal(s.estx + "," + s.esty, (int)estimate[0] + "," + (int)estimate[1]);
                int error = (int)Math.Sqrt((estimate[0] - s.x) * (estimate[0] - s.x) + (estimate[1] - s.y) * (estimate[1] - s.y));
                // The results file's last non-blank line must be "slot,x,y,error" for the final
                // slot.
                Assert.Equal((slots - 1) + "," + s.x + "," + s.y + "," + error, File.ReadAllLines(results).Last(l => l.Length > 0));
                sum += error;
                localized++;
                // Slot 0 counts 1.5 times the samples, later slots 3 times.
                samples += slots == 1 ? (int)(1.5 * blank) : 3 * blank;
            }
            Assert.True(localized >= 3);
            string[] total = TotalRow(Path.Combine(folder, "MCL_total_results.xls"), slots - 1);
            // The average uses integer division before dividing by 50. For example, a sum of 100
            // over 3 sensors gives 33, which becomes 0.66.
            Assert.Equal(((sum / localized) / 50f).ToString(), total[1]);
            Assert.Equal((samples / localized).ToString(), total[3]);
            Locator last = (Locator)net.aLocators[net.aLocators.Count - 1];
            // The last anchor's file must hold one line per slot ending with its fixed
            // coordinates.
            Assert.Equal(slots, File.ReadAllLines(Path.Combine(folder, "anchor_" + (net.aLocators.Count - 1) + ".xls")).Count(l => l.EndsWith("," + last.x + "," + last.y)));
        }

        [Fact]
        public void MclMpEstimatesAreTheMeanOfTheGridSamplesTheSlotPacketsAllow()
        {
            string folder = Network.NewFolder();
            WirelessSensorNetwork net = Run(folder, 3, check_MP: true);

            int sum = 0, localized = 0;
            foreach (WirelessSensor s in net.aSensors)
            {
                string estimated = Path.Combine(folder, "slot0_sensor" + s.ID + "_estimated.xls");
                if (!File.Exists(estimated)) continue;
                string[] lines = File.ReadAllLines(Path.Combine(folder, "slot0_sensor" + s.ID + ".xls"));
                // The samples are the lines before the first empty line.
                var samples = lines.TakeWhile(l => l.Length > 0).Select(Point).ToList();
                Assert.NotEmpty(samples);
                Assert.All(samples, p => Assert.True(HeardAll(s, p)));
                float x = samples.Sum(p => p[0]) / samples.Count, y = samples.Sum(p => p[1]) / samples.Count;
                float[] estimate = Point(File.ReadAllLines(estimated)[0]);
                Assert.Equal(x, estimate[0], 3);
                Assert.Equal(y, estimate[1], 3);
                sum += (int)Math.Sqrt((x - s.x) * (x - s.x) + (y - s.y) * (y - s.y));
                localized++;
                // A sensor localized in slot 0 must also have an estimate file for the last slot,
                // slot 2.
                Assert.True(File.Exists(Path.Combine(folder, "slot2_sensor" + s.ID + "_estimated.xls")));
            }
            Assert.True(localized >= 3);
            Assert.Equal(((sum / localized) / 50f).ToString(), TotalRow(Path.Combine(folder, "MCL_MP_total_results.xls"), 0)[1]);
            // The totals file has two header lines followed by one row per slot, which makes three
            // rows here.
            Assert.Equal(3, File.ReadAllLines(Path.Combine(folder, "MCL_MP_total_results.xls")).Length - 2);
        }

        [Fact]
        public void MclMpPredictsMobileSensorsAroundTheirLastEstimate()
        {
            string folder = Network.NewFolder();
            // Mobile sensors (radio2) over 11 ticks give slots at ticks 0, 5 and 10.
            WirelessSensorNetwork net = Network.Deploy(folder, radio1: false, radio2: true, combo1: 5, LocatorRadius: 60, checkBSS: true,
                Simulation_Duration: 11, pausetime: 1, check_MP: true);
            net.RunSimulation();

            int predictions = 0;
            for (int p = 0; p < net.sensors.aSensors.Count; p++)
            {
                string predicted = Path.Combine(folder, "BeforeFilter_slot2_sensor" + p + ".xls");
                if (!File.Exists(predicted)) continue;
                // Slot 2 samples the 10 by 10 grid that starts 60 below and left of the slot-1 estimate.
                float[] last = Point(File.ReadAllLines(Path.Combine(folder, "slot1_sensor" + p + "_estimated.xls"))[0]);
                // The grid is 10 by 10 with a step of 10. For example, a last estimate of
                // (100.7,200.2) gives x from 40 to 130 and y from 140 to 230. j steps x and i
                // steps y.
                var grid = (from i in Enumerable.Range(0, 10) from j in Enumerable.Range(0, 10) select ((int)last[0] - 60 + 10 * j) + "," + ((int)last[1] - 60 + 10 * i)).ToList();
                Assert.All(File.ReadAllLines(predicted).TakeWhile(l => l.Length > 0), l => Assert.Contains(l, grid));
                predictions++;
            }
            Assert.True(predictions > 0);
        }

        [Fact]
        public void MclKalmanFiltersTheMeanOfTheSlotPacketsIntoEstimates()
        {
            string folder = Network.NewFolder();
            WirelessSensorNetwork net = Run(folder, 2, check_Unsec_kalman: true);

            for (int slot = 0; slot < 2; slot++)
            {
                // Each slot's file has one row per sensor: ID, estimated x, estimated y, x, y,
                // error and the number of packets.
                string[] rows = File.ReadAllLines(Path.Combine(folder, "Kalman_Filter_slot" + slot + ".xls"));
                int sum = 0, cost = 0;
                foreach (WirelessSensor s in net.aSensors)
                {
                    var anchors = s.apkts.Cast<AnchorPacket>().ToList();
                    // On the 81-anchor grid, every sensor must hear at least one anchor in each
                    // slot.
                    Assert.NotEmpty(anchors);
                    string[] row = rows.Single(r => r.StartsWith(s.ID + ",")).Split(',');
                    float x = float.Parse(row[1], CultureInfo.InvariantCulture), y = float.Parse(row[2], CultureInfo.InvariantCulture);
                    // The filtered estimate must lie within 6 units of the mean anchor position on
                    // each axis.
                    Assert.InRange(x, anchors.Average(a => a.x) - 6, anchors.Average(a => a.x) + 6);
                    Assert.InRange(y, anchors.Average(a => a.y) - 6, anchors.Average(a => a.y) + 6);
                    int error = (int)Math.Sqrt((x - s.x) * (x - s.x) + (y - s.y) * (y - s.y));
                    Assert.Equal(new[] { s.x.ToString(), s.y.ToString(), error.ToString(), anchors.Count.ToString() }, row.Skip(3));
                    // Only the last slot's filtered position matches the estimate the sensor keeps
                    // after the run.
                    if (slot == 1) Assert.Equal(s.estx + "," + s.esty, (int)x + "," + (int)y);
                    sum += error;
                    cost += anchors.Count;
                }
                // Error is averaged over all seven sensors, and cost is the total number of
                // packets heard in the slot.
                Assert.Equal(new[] { slot.ToString(), ((sum / Sensors.Length) / 50f).ToString(), cost.ToString() },
                    TotalRow(Path.Combine(folder, "Kalman_Filter_total_results.xls"), slot));
            }
        }

        [Fact]
        public void MclKalmanRunAgainInTheSameFolderStartsSlot0FromTheInitialState()
        {
            string folder = Network.NewFolder();
            // The first run leaves its files in the folder, and the second run must not continue
            // from its state.
            Run(folder, 2, check_Unsec_kalman: true);
            WirelessSensorNetwork net = Run(folder, 2, check_Unsec_kalman: true);

            // Reset's state is (0, 0) at rest, so slot 0 predicts (0, 0) at rest.
            for (int id = 0; id < net.aSensors.Count; id++)
                Assert.Equal("0,0,0,0,0", File.ReadAllLines(Path.Combine(folder, "Predicted_State_Sensor(" + id + ").xls"))[1]);
        }
    }
}
