/*
 * Tests of the Secure MCL-MP localizer and of the two application traces. Each test deploys a
 * network into a fresh folder through the Network helper, runs RunSimulation synchronously on the
 * test thread, and checks the files it wrote against the sensors' final state.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using static networkdll.AnchorMobility;

namespace WSNSimulator.Tests
{
    public class ApplicationTests
    {
        [Fact]
        public void SecureMclMpEstimatesInsideTheDecryptedAnchorsRange()
        {
            string folder = Network.NewFolder();
            WirelessSensorNetwork net = Network.Deploy(folder, checkBSS: true, Simulation_Duration: 1);
            net.check_Sec_MP = true;
            net.RunSimulation();

            // Rows: Node,EstX,EstY,ActualX,ActualY,Error,1hAnchor,2hAnchor,Neighbors,No.samples,Constraint
            var rows = File.ReadAllLines(Path.Combine(folder, "Secure_MCL_MP_of_slot0.xls")).Skip(1).Select(l => l.Split(','))
                .Where(r => r.Length == 11 && r[10].EndsWith("hop anchor")).ToList();
            // Keeps only 11-field rows whose constraint column ends with "hop anchor". NotEmpty
            // ensures the loop below checks at least one sensor.
            Assert.NotEmpty(rows);
            foreach (string[] r in rows)
            {
                WirelessSensor s = (WirelessSensor)net.aSensors[int.Parse(r[0])];
                double x = double.Parse(r[1]), y = double.Parse(r[2]);
                // Column 6 (1hAnchor) must equal the number of FELs the sensor holds.
                Assert.Equal(s.FELs.Count, int.Parse(r[6]));
                // Every decrypted anchor packet must lie within LocatorRadius of the written
                // estimate, so the estimate satisfies all range constraints.
                Assert.All(s.apkts_sec.Cast<AnchorPacket>(), p => Assert.True(Math.Sqrt((p.x - x) * (p.x - x) + (p.y - y) * (p.y - y)) <= net.LocatorRadius));
            }
        }

        [Theory]
        [InlineData(true, "Application1.txt", "Application2.txt")]
        [InlineData(false, "Application2.txt", "Application1.txt")]
        public void ApplicationTracesEachSensorsTemperatureAndEnergy(bool application1, string trace, string other)
        {
            string folder = Network.NewFolder();
            // With 1000 J of initial energy, the expected residual is 1000 - 0.015 = 999.985.
            WirelessSensorNetwork net = Network.Deploy(folder, Simulation_Duration: 1, initialenergy: 1000);
            net.check_application1 = application1;
            net.check_application2 = !application1;
            net.RunSimulation();

            string[] lines = File.ReadAllLines(Path.Combine(folder, trace));
            Assert.Equal("Clock  Node_ID  Temperature  Residual_Energy  Location", lines[0]);
            // Sensing costs 1 s at 0.015 W before the line is written.
            Assert.Equal(net.aSensors.Cast<WirelessSensor>().Select(s => "0  S" + s.ID + "  " + s.temperature + "  " + (1000 - 0.015) + "  (" + s.x + "," + s.y + ")"), lines.Skip(2));
            // Only the selected application may write a trace file.
            Assert.False(File.Exists(Path.Combine(folder, other)));
        }

        [Fact]
        public void ScenarioGeneratedTwiceIntoOneFolderReplaysTheSecondRunsTemperatures()
        {
            string folder = Network.NewFolder();
            WirelessSensorNetwork net = null;
            // Both runs write into the same folder, so the second run's scenario replaces the
            // first's.
            for (int run = 0; run < 2; run++)
            {
                net = Network.Deploy(folder, Simulation_Duration: 6);
                net.check_application1 = true;
                net.RunSimulation();
            }
            var generated = net.aSensors.Cast<WirelessSensor>().Select(s => s.temperature.ToString()).ToList();

            // Replays the last slot (clock 5, slot 1) as RunSimulation constructs it.
            new Application1.Application1(net.aSensors, 25, 50, 2, folder, folder, false, true, 6, 1, 5, 5, 1000, true, false);
            // Temperatures are compared as strings, so the replay must reproduce the second run's
            // values exactly.
            Assert.Equal(generated, net.aSensors.Cast<WirelessSensor>().Select(s => s.temperature.ToString()));
        }
    }
}
