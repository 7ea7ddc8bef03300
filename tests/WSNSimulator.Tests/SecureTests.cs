/*
 * Tests the secure localizers. The secure Kalman filter is painted directly through SecureKalman,
 * while the secure MCL Kalman and MCL MP runs are driven through RunSimulation, with adversary and
 * defence flags set via Network.Deploy. The packet checks compare the sorted "id,x,y" list of
 * anchors a sensor actually heard (Heard, from its FEL events) with the packets it accepted
 * (Packets). Other tests read the .xls reports written to the deployment folder for velocities,
 * candidate points, errors and per-slot rows. Each test deploys its own network in its own folder.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static networkdll.AnchorMobility;

namespace WSNSimulator.Tests
{
    public class SecureTests
    {
        // The anchors a sensor heard in this slot, as (id, x, y), from its FEL events.
        private static string[] Heard(WirelessSensor s) => s.FELs.Cast<Event>().Select(e => e.sLocator.id + "," + e.sLocator.x + "," + e.sLocator.y).OrderBy(a => a).ToArray();

        /// <summary>
        /// Uses the same sorted "id,x,y" form as Heard, so the two compare regardless of order
        /// while still counting duplicates.
        /// </summary>
        private static string[] Packets(ArrayList apkts) => apkts.Cast<AnchorPacket>().Select(p => p.ID + "," + p.x + "," + p.y).OrderBy(a => a).ToArray();

        /// <summary>The secure Kalman filter as the main window paints it at the given second of a run,
        /// with the network's settings; the base stations reach bssRadius.</summary>
        private static void SecureKalman(WirelessSensorNetwork n, string folder, int second, float bssRadius = 250)
        {
            // Every setting comes from the network; only the time, folder and base-station reach
            // are chosen by the caller. The time is given in seconds, the two Labels are
            // discarded, and a missing locator set is passed as null.
            using (Bitmap bitmap = new Bitmap(600, 600))
            using (Graphics g = Graphics.FromImage(bitmap))
                new Kalman_Filter_Secure.Kalman_Filter_Secure(null, new PaintEventArgs(g, new Rectangle(0, 0, 600, 600)), n.aSensors, n.aLocators,
                    n.locators?.aLocators, TimeSpan.FromSeconds(second), n.slot_duration, folder, n.LocatorRadius, n.sensorRadius, n.mobileanchors,
                    n.file_extention, 0, bssRadius, n.aBase_Stations, n.ProcessNoise, n.MeasurementNoiseX, n.MeasurementNoiseY,
                    n.MeasurementNoiseVx, n.MeasurementNoiseVy, n.ax_noise, n.ay_noise, new Label(), new Label(), n.aAdversaries,
                    n.AdversaryRadius, n.checkWormhole_Sybil_Defense, n.checkWormholeAttack, n.checkSybilAttack, n.checkReplyAttack,
                    n.checkReplayAttack_Defense, n.checkSpoofAttack, n.checkSpoofingAttack_Defense, n.wormholelink);
        }

        private static double Distance(Locator l, WirelessSensor s) => Math.Sqrt(Math.Pow(l.x - s.x, 2) + Math.Pow(l.y - s.y, 2));

        [Fact]
        public void SecureKalmanFilterLinksOnlyNodesThatHoldASlotStamp()
        {
            // Base stations reaching 200 stamp layout 1's corner anchors but not its edge midpoints.
            WirelessSensorNetwork net = Network.Deploy(combo1: 1, checkBSS: true);
            // Time 0 with base stations reaching 200.
            SecureKalman(net, Network.NewFolder(), 0, 200);

            var sensors = net.aSensors.Cast<WirelessSensor>().ToList();
            // Guards against a vacuous pass: at least one sensor must be within range of an anchor
            // that has no stamp.
            Assert.Contains(sensors, s => net.aLocators.Cast<Locator>().Any(l => l.Slot.Count == 0 && Distance(l, s) <= net.LocatorRadius));
            foreach (WirelessSensor s in sensors)
            {
                // Every one-hop and two-hop link must come from a stamped locator.
                Assert.All(s.Connections.Cast<WirelessSensorConnection>().Concat(s.two_hop_Connections.Cast<WirelessSensorConnection>()),
                    c => Assert.NotEmpty(c.sLocator.Slot));
                // Sensor-to-sensor links need a stamped sender.
                Assert.All(s.sConnection.Cast<WirelessSensorConnection>(), c => Assert.NotEmpty(c.sSender.Slot));
            }
        }

        [Fact]
        public void SecureKalmanReplayDefenceKeepsTheGenuinePacketsOnly()
        {
            WirelessSensorNetwork net = Network.Deploy(checkBSS: true, checkAdversary: true, checkReplyAttack: true, checkReplayAttack_Defense: true);
            SecureKalman(net, Network.NewFolder(), 0);

            var sensors = net.aSensors.Cast<WirelessSensor>().ToList();
            // Guards against a vacuous pass: a sensor must face at least two replayed links and
            // still keep genuine ones.
            Assert.Contains(sensors, s => s.AdvRepConnection.Count >= 2 && s.Connections.Count > 0);
            // For each sensor, connected locator ids must match its accepted packet ids in the
            // same order.
            Assert.All(sensors, s => Assert.Equal(s.Connections.Cast<WirelessSensorConnection>().Select(c => c.sLocator.id),
                s.apkts.Cast<AnchorPacket>().Select(p => p.ID)));
        }

        [Fact]
        public void SecureKalmanVelocityFollowsADiagonalMove()
        {
            string folder = Network.NewFolder();
            WirelessSensorNetwork net = Network.Deploy(combo1: 1, checkBSS: true);
            // The first paint at time 0 only finds a sensor that received packets.
            SecureKalman(net, folder, 0);
            int id = net.aSensors.Cast<WirelessSensor>().ToList().FindIndex(s => s.apkts.Count > 0);
            // Saved states: (100, 100) two slots back, (130, 130) one slot back: right and down.
            File.WriteAllLines(Path.Combine(folder, "state(0)_Sensor(" + id + ").xls"), new[] { "100", "100", "0", "0" });
            File.WriteAllLines(Path.Combine(folder, "state(1)_Sensor(" + id + ").xls"), new[] { "130", "130", "0", "0" });
            // Two slot durations in, so the filter works on slot 2 and reads the two saved states.
            SecureKalman(net, folder, 2 * net.slot_duration);

            // The measured velocity of slot 2: slot, x, y, vx, vy.
            double[] row = File.ReadAllLines(Path.Combine(folder, "Measurement_Sensor(" + id + ").xls")).Last(r => r.StartsWith("2,")).Split(',').Select(double.Parse).ToArray();
            // Both components must lie in 5..7, matching equal moves right and down.
            Assert.InRange(row[3], 5, 7);
            Assert.InRange(row[4], 5, 7);
        }

        [Fact]
        public void SecureMclKalmanLocalizesFromTheDecryptedAnchorPackets()
        {
            string folder = Network.NewFolder();
            WirelessSensorNetwork net = Network.Deploy(folder, checkBSS: true, check_Sec_kalman: true, Simulation_Duration: 1);
            // A full simulation of one second.
            net.RunSimulation();

            var sensors = net.aSensors.Cast<WirelessSensor>().ToList();
            // Every sensor's decrypted packets must be exactly the anchors it heard.
            Assert.All(sensors, s => Assert.Equal(Heard(s), Packets(s.apkts_sec)));
            // A sensor's candidate grid points come first in its file, one "x,y" a line, up to the blank line.
            var located = sensors.Select((s, i) => (s, file: Path.Combine(folder, "sensor" + i + ".xls"))).Where(t => File.Exists(t.file)).ToList();
            Assert.NotEmpty(located);
            foreach (var (s, file) in located)
            {
                string[] candidates = File.ReadAllLines(file).TakeWhile(l => l != "").ToArray();
                Assert.NotEmpty(candidates);
                int[][] points = candidates.Select(l => l.Split(',').Select(int.Parse).ToArray()).ToArray();
                // Every candidate lies within LocatorRadius of every decrypted packet's anchor.
                foreach (int[] c in points)
                    Assert.All(s.apkts_sec.Cast<AnchorPacket>(), p => Assert.True(Math.Sqrt((p.x - c[0]) * (p.x - c[0]) + (p.y - c[1]) * (p.y - c[1])) <= net.LocatorRadius));
                // The estimate, after the blank line, is the candidates' mean.
                double[] estimate = File.ReadAllLines(file)[candidates.Length + 1].Split(',').Select(double.Parse).ToArray();
                // Compared to two decimal places.
                Assert.Equal(points.Average(c => c[0]), estimate[0], 2);
                Assert.Equal(points.Average(c => c[1]), estimate[1], 2);
            }
            // The totals file has two lines before its first slot row, which must be slot 0.
            Assert.StartsWith("0,", File.ReadAllLines(Path.Combine(folder, "Secure_MCL_Kalman_total_results.xls"))[2]);
        }

        [Fact]
        public void SecureMclKalmanReportsTheMeanErrorOfItsLocatedSensorsOnSlotsAfterTheFirst()
        {
            string folder = Network.NewFolder();
            // Two slots of one second each, with the wormhole/Sybil defence on.
            WirelessSensorNetwork net = Network.Deploy(folder, checkBSS: true, check_Sec_kalman: true, Simulation_Duration: 2, slot_duration: 1,
                checkWormhole_Sybil_Defense: true);
            net.RunSimulation();

            // Slot 1's row (slot, x, y, ...) of a sensor's file, where it has one.
            Func<string, int, double[]> slot1 = (name, i) => File.ReadAllLines(Path.Combine(folder, name + "_Sensor(" + i + ").xls"))
                .Where(r => r.StartsWith("1,")).Select(r => r.Split(',').Select(double.Parse).ToArray()).SingleOrDefault();
            double[] errors = Enumerable.Range(0, net.aSensors.Count).Where(i => File.Exists(Path.Combine(folder, "Corrected_State_Sensor(" + i + ").xls")))
                .Select(i => (estimate: slot1("Corrected_State", i), actual: slot1("Actual", i))).Where(t => t.estimate != null)
                .Select(t => Math.Sqrt(Math.Pow(t.estimate[1] - t.actual[1], 2) + Math.Pow(t.estimate[2] - t.actual[2], 2))).ToArray();
            Assert.NotEmpty(errors);
            // The row's error is in units of sensorRadius; the code sums whole units and divides as integers.
            double reported = double.Parse(File.ReadAllLines(Path.Combine(folder, "Secure_MCL_Kalman_total_results.xls")).Single(r => r.StartsWith("1,")).Split(',')[1]);
            // Truncation can only lower the reported value. The recomputed mean may therefore
            // exceed reported × sensorRadius by up to 2, but may fall below it only by rounding.
            Assert.InRange(errors.Average() - reported * net.sensorRadius, -0.01, 2);
        }

        [Fact]
        public void SecureMclKalmanRunsEverySlotWhenASensorHearsMoreThanTenAnchors()
        {
            string folder = Network.NewFolder();
            // Layout 6 lets some sensor hear more than ten anchors.
            WirelessSensorNetwork net = Network.Deploy(folder, combo1: 6, checkBSS: true, check_Sec_kalman: true, Simulation_Duration: 2, slot_duration: 1);
            net.RunSimulation();

            // Guards against a vacuous pass: at least one sensor must actually hear more than ten
            // anchors.
            Assert.Contains(net.aSensors.Cast<WirelessSensor>(), s => s.FELs.Count > 10);
            string[] rows = File.ReadAllLines(Path.Combine(folder, "Secure_MCL_Kalman_total_results.xls")).Skip(2).Where(r => r != "").ToArray();
            // After the two header lines, the totals must have rows for exactly slots 0 and 1.
            Assert.Equal(new[] { "0", "1" }, rows.Select(r => r.Split(',')[0]));
        }

        [Fact]
        public void SecureMclMpSamplesAFastSensorAlikeWhetherOrNotASlowOnePrecedesIt()
        {
            // Sensor 0 at the given speed, the others at 60 a tick; slot 1's grid samples of sensor 1.
            Func<double, string> run = speed =>
            {
                string folder = Network.NewFolder();
                // Three start points over two slots.
                ScenarioFiles.Write(folder, new[] { new[] { 100, 100 }, new[] { 250, 250 }, new[] { 400, 150 } }, slots: 2);
                WirelessSensorNetwork net = Network.Deploy(folder, NoSensors: 3, checkBSS: true, Simulation_Duration: 6,
                    generate_scenario: false, read_scenario: true);
                // Set after Deploy and before RunSimulation.
                net.check_Sec_MP = true;
                foreach (WirelessSensor s in net.aSensors)
                {
                    // Only sensor 0's speed differs between the two runs, and every sensor heads
                    // in direction 30.
                    s.speed = s.ID == 0 ? speed : 60;
                    s.direction = 30;
                }
                net.RunSimulation();
                return File.ReadAllText(Path.Combine(folder, "slot_1_sensor1.xls"));
            };
            // Sensor 1's slot-1 samples must be identical text whether sensor 0 moves at 60 or at
            // 1.
            Assert.Equal(run(60), run(1));
        }

        [Fact]
        public void SecureMclMpKeepsASampleAlongItsHeadingInTheFullSetBelow45Degrees()
        {
            // 40 mobile sensors, each stepping 5 right or left and 5 up or down every slot; slots 0 to 3.
            string folder = Network.NewFolder();
            WirelessSensorNetwork net = Network.Deploy(folder, radio1: false, radio2: true, noMobSensors: 40, pausetime: 1, gen_scenario: true,
                stepx: 2, stepy: 1, checkBSS: true, Simulation_Duration: 16);
            net.check_Sec_MP = true;
            net.RunSimulation();

            // Rows: Node,EstX,EstY,ActualX,ActualY,Error,1hAnchor,2hAnchor,Neighbors,No.samples,Constraint
            var slots = Enumerable.Range(1, 3).Select(n => File.ReadAllLines(Path.Combine(folder, "Secure_MCL_MP_of_slot" + n + ".xls"))
                .Select(l => l.Split(',')).Where(r => r.Length >= 11 && r[0].All(char.IsDigit) && r[0] != "").ToDictionary(r => r[0])).ToArray();
            // Columns 3 + axis are ActualX and ActualY, so step gives a node's true move along one
            // axis between two slots.
            Func<string[], string[], int, int> step = (from, to, axis) => int.Parse(to[3 + axis]) - int.Parse(from[3 + axis]);
            // Located exactly on slots 1 to 3 and moving straight, with neighbours: its one sample lies along
            // the heading from its last two estimates, so it belongs to the full ("mdc") set.
            var straight = slots[2].Values.Where(r => r[8] != "--" && r[10].Contains("neighbors") && slots.All(d => d.ContainsKey(r[0]) && d[r[0]][5] == "0")
                && Enumerable.Range(0, 2).All(a => step(slots[0][r[0]], slots[1][r[0]], a) == step(slots[1][r[0]], r, a))).ToList();
            // At least one such node moves right and up on screen (x grows, y shrinks).
            Assert.Contains(straight, r => step(slots[1][r[0]], r, 0) > 0 && step(slots[1][r[0]], r, 1) < 0);
            // Every such node's constraint cell ends in "mdc".
            Assert.All(straight, r => Assert.EndsWith("mdc", r[10]));
        }

        [Fact]
        public void WormholeSybilDefenceDropsTheSybilBeacons()
        {
            WirelessSensorNetwork net = Network.Deploy(checkBSS: true, check_Sec_kalman: true, Simulation_Duration: 1, checkAdversary: true,
                checkSybilAttack: true, checkWormhole_Sybil_Defense: true);
            net.RunSimulation();

            var sensors = net.aSensors.Cast<WirelessSensor>().ToList();
            // Guards against a vacuous pass: some sensor must receive Sybil events and more
            // encrypted packets than real anchor events.
            Assert.Contains(sensors, s => s.AdvSybilFEL.Count > 0 && s.enc_apkts.Count > s.FELs.Count);
            // After the defence, the decrypted packets equal the genuine anchors heard.
            Assert.All(sensors, s => Assert.Equal(Heard(s), Packets(s.apkts_sec)));
        }

        [Fact]
        public void ReplayDefenceDropsEveryReplayedBeacon()
        {
            WirelessSensorNetwork net = Network.Deploy(checkBSS: true, check_Sec_kalman: true, Simulation_Duration: 1, checkAdversary: true,
                checkReplyAttack: true, checkReplayAttack_Defense: true);
            net.RunSimulation();

            var sensors = net.aSensors.Cast<WirelessSensor>().ToList();
            // Some sensor must receive more than one replayed event for the test to exercise the
            // defence.
            Assert.Contains(sensors, s => s.AdvRepFEL.Count > 1);
            // No replayed beacon survives into any sensor's decrypted packets.
            Assert.All(sensors, s => Assert.Equal(Heard(s), Packets(s.apkts_sec)));
        }
    }
}
