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

        private static string[] Packets(ArrayList apkts) => apkts.Cast<AnchorPacket>().Select(p => p.ID + "," + p.x + "," + p.y).OrderBy(a => a).ToArray();

        /// <summary>The secure Kalman filter as the main window paints it at the given second of a run,
        /// with the network's settings; the base stations reach bssRadius.</summary>
        private static void SecureKalman(WirelessSensorNetwork n, string folder, int second, float bssRadius = 250)
        {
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
            SecureKalman(net, Network.NewFolder(), 0, 200);

            var sensors = net.aSensors.Cast<WirelessSensor>().ToList();
            Assert.Contains(sensors, s => net.aLocators.Cast<Locator>().Any(l => l.Slot.Count == 0 && Distance(l, s) <= net.LocatorRadius));
            foreach (WirelessSensor s in sensors)
            {
                Assert.All(s.Connections.Cast<WirelessSensorConnection>().Concat(s.two_hop_Connections.Cast<WirelessSensorConnection>()),
                    c => Assert.NotEmpty(c.sLocator.Slot));
                Assert.All(s.sConnection.Cast<WirelessSensorConnection>(), c => Assert.NotEmpty(c.sSender.Slot));
            }
        }

        [Fact]
        public void SecureKalmanReplayDefenceKeepsTheGenuinePacketsOnly()
        {
            WirelessSensorNetwork net = Network.Deploy(checkBSS: true, checkAdversary: true, checkReplyAttack: true, checkReplayAttack_Defense: true);
            SecureKalman(net, Network.NewFolder(), 0);

            var sensors = net.aSensors.Cast<WirelessSensor>().ToList();
            Assert.Contains(sensors, s => s.AdvRepConnection.Count >= 2 && s.Connections.Count > 0);
            Assert.All(sensors, s => Assert.Equal(s.Connections.Cast<WirelessSensorConnection>().Select(c => c.sLocator.id),
                s.apkts.Cast<AnchorPacket>().Select(p => p.ID)));
        }

        [Fact]
        public void SecureKalmanVelocityFollowsADiagonalMove()
        {
            string folder = Network.NewFolder();
            WirelessSensorNetwork net = Network.Deploy(combo1: 1, checkBSS: true);
            SecureKalman(net, folder, 0);
            int id = net.aSensors.Cast<WirelessSensor>().ToList().FindIndex(s => s.apkts.Count > 0);
            // Saved states: (100, 100) two slots back, (130, 130) one slot back: right and down.
            File.WriteAllLines(Path.Combine(folder, "state(0)_Sensor(" + id + ").xls"), new[] { "100", "100", "0", "0" });
            File.WriteAllLines(Path.Combine(folder, "state(1)_Sensor(" + id + ").xls"), new[] { "130", "130", "0", "0" });
            SecureKalman(net, folder, 2 * net.slot_duration);

            // The measured velocity of slot 2: slot, x, y, vx, vy.
            double[] row = File.ReadAllLines(Path.Combine(folder, "Measurement_Sensor(" + id + ").xls")).Last(r => r.StartsWith("2,")).Split(',').Select(double.Parse).ToArray();
            Assert.InRange(row[3], 5, 7);
            Assert.InRange(row[4], 5, 7);
        }

        [Fact]
        public void SecureMclKalmanLocalizesFromTheDecryptedAnchorPackets()
        {
            string folder = Network.NewFolder();
            WirelessSensorNetwork net = Network.Deploy(folder, checkBSS: true, check_Sec_kalman: true, Simulation_Duration: 1);
            net.RunSimulation();

            var sensors = net.aSensors.Cast<WirelessSensor>().ToList();
            Assert.All(sensors, s => Assert.Equal(Heard(s), Packets(s.apkts_sec)));
            // A sensor's candidate grid points come first in its file, one "x,y" a line, up to the blank line.
            var located = sensors.Select((s, i) => (s, file: Path.Combine(folder, "sensor" + i + ".xls"))).Where(t => File.Exists(t.file)).ToList();
            Assert.NotEmpty(located);
            foreach (var (s, file) in located)
            {
                string[] candidates = File.ReadAllLines(file).TakeWhile(l => l != "").ToArray();
                Assert.NotEmpty(candidates);
                int[][] points = candidates.Select(l => l.Split(',').Select(int.Parse).ToArray()).ToArray();
                foreach (int[] c in points)
                    Assert.All(s.apkts_sec.Cast<AnchorPacket>(), p => Assert.True(Math.Sqrt((p.x - c[0]) * (p.x - c[0]) + (p.y - c[1]) * (p.y - c[1])) <= net.LocatorRadius));
                // The estimate, after the blank line, is the candidates' mean.
                double[] estimate = File.ReadAllLines(file)[candidates.Length + 1].Split(',').Select(double.Parse).ToArray();
                Assert.Equal(points.Average(c => c[0]), estimate[0], 2);
                Assert.Equal(points.Average(c => c[1]), estimate[1], 2);
            }
            Assert.StartsWith("0,", File.ReadAllLines(Path.Combine(folder, "Secure_MCL_Kalman_total_results.xls"))[2]);
        }

        [Fact]
        public void SecureMclKalmanRunsEverySlotWhenASensorHearsMoreThanTenAnchors()
        {
            string folder = Network.NewFolder();
            WirelessSensorNetwork net = Network.Deploy(folder, combo1: 6, checkBSS: true, check_Sec_kalman: true, Simulation_Duration: 2, slot_duration: 1);
            net.RunSimulation();

            Assert.Contains(net.aSensors.Cast<WirelessSensor>(), s => s.FELs.Count > 10);
            string[] rows = File.ReadAllLines(Path.Combine(folder, "Secure_MCL_Kalman_total_results.xls")).Skip(2).Where(r => r != "").ToArray();
            Assert.Equal(new[] { "0", "1" }, rows.Select(r => r.Split(',')[0]));
        }

        [Fact]
        public void WormholeSybilDefenceDropsTheSybilBeacons()
        {
            WirelessSensorNetwork net = Network.Deploy(checkBSS: true, check_Sec_kalman: true, Simulation_Duration: 1, checkAdversary: true,
                checkSybilAttack: true, checkWormhole_Sybil_Defense: true);
            net.RunSimulation();

            var sensors = net.aSensors.Cast<WirelessSensor>().ToList();
            Assert.Contains(sensors, s => s.AdvSybilFEL.Count > 0 && s.enc_apkts.Count > s.FELs.Count);
            Assert.All(sensors, s => Assert.Equal(Heard(s), Packets(s.apkts_sec)));
        }

        [Fact]
        public void ReplayDefenceDropsEveryReplayedBeacon()
        {
            WirelessSensorNetwork net = Network.Deploy(checkBSS: true, check_Sec_kalman: true, Simulation_Duration: 1, checkAdversary: true,
                checkReplyAttack: true, checkReplayAttack_Defense: true);
            net.RunSimulation();

            var sensors = net.aSensors.Cast<WirelessSensor>().ToList();
            Assert.Contains(sensors, s => s.AdvRepFEL.Count > 1);
            Assert.All(sensors, s => Assert.Equal(Heard(s), Packets(s.apkts_sec)));
        }
    }
}
