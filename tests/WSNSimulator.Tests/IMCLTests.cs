using System;
using System.IO;
using System.Linq;
using Xunit;
using static networkdll.AnchorMobility;

namespace WSNSimulator.Tests
{
    public class IMCLTests
    {
        const int R = 150;

        // Ten sensors at fixed points among layout 1's eight edge anchors; base stations give the
        // anchors their slots, so both slots (ticks 0 and 5) carry packets. (270,270) hears none.
        static WirelessSensorNetwork Run(string folder, bool Check_DOI = false, int combo2 = 0)
        {
            WirelessSensorNetwork net = Network.Deploy(folder, LocatorRadius: R, checkBSS: true, check_IMCL: true, Check_DOI: Check_DOI, DOI: 0, combo2: combo2);
            int[] xy = { 60, 60, 150, 100, 270, 60, 450, 150, 100, 270, 270, 270, 400, 300, 80, 450, 270, 430, 470, 480 };
            for (int i = 0; i < 10; i++)
            {
                ((WirelessSensor)net.aSensors[i]).x = xy[2 * i];
                ((WirelessSensor)net.aSensors[i]).y = xy[2 * i + 1];
            }
            net.RunSimulation();
            return net;
        }

        // Last row of a sensor's IMCL file (slot, estimated x, estimated y, x, y, error), or null.
        static int[] LastRow(string folder, int sensor)
        {
            string file = Path.Combine(folder, "IMCL_results_sensor" + sensor + ".xls");
            return File.Exists(file) ? File.ReadAllLines(file).Last(l => l != "").Split(',').Select(int.Parse).ToArray() : null;
        }

        [Fact]
        public void WritesEachSlotsEstimatesFromTheAnchorPacketsHeard()
        {
            string folder = Network.NewFolder();
            WirelessSensorNetwork net = Run(folder);

            int localized = 0, errors = 0;
            foreach (WirelessSensor s in net.aSensors)
            {
                int[] row = LastRow(folder, s.ID);
                // Only sensors that heard an anchor in the slot are localized.
                Assert.Equal(s.apkts.Count > 0, row != null && row[0] == 1);
                if (row == null) continue;
                Assert.Equal(new[] { 1, s.estx, s.esty, s.x, s.y }, row.Take(5));
                Assert.Equal((int)Math.Sqrt((s.estx - s.x) * (s.estx - s.x) + (s.esty - s.y) * (s.esty - s.y)), row[5]);
                // Without DOI the estimate is MCL's, the mean of grid points within R of every anchor heard
                // (truncated to whole units).
                string[] mcl = File.ReadAllLines(Path.Combine(folder, "sensor" + s.ID + ".xls")).Where(l => l != "").ToArray();
                string[] est = mcl[mcl.Length - 2].Split(',');
                Assert.Equal(new[] { s.estx, s.esty }, new[] { (int)float.Parse(est[0]), (int)float.Parse(est[1]) });
                Assert.All(s.apkts.Cast<AnchorPacket>(), p => Assert.InRange(Math.Sqrt((p.x - s.estx) * (p.x - s.estx) + (p.y - s.esty) * (p.y - s.esty)), 0, R + 1.5));
                localized++;
                errors += row[5];
            }
            Assert.Equal(9, localized);

            string[] total = File.ReadAllLines(Path.Combine(folder, "IMCL_total_results.xls")).Where(l => l != "").ToArray();
            Assert.Equal(new[] { "0", "1" }, total.Skip(2).Select(l => l.Split(',')[0]));
            string[] last = total.Last().Split(',');
            Assert.Equal(errors / localized / 50f, float.Parse(last[1]), 3);
            Assert.Equal(localized * 10f, float.Parse(last[3]));
        }

        [Theory]
        [InlineData(true, 0, 15)]   // Check_DOI with DOI 0
        [InlineData(false, 6, 23)]  // scheme 6
        public void BoundsEachEstimateAroundTheTruePosition(bool Check_DOI, int combo2, int bound)
        {
            string folder = Network.NewFolder();
            WirelessSensorNetwork net = Run(folder, Check_DOI, combo2);

            WirelessSensor[] localized = net.aSensors.Cast<WirelessSensor>().Where(s => LastRow(folder, s.ID) != null).ToArray();
            Assert.Equal(9, localized.Length);
            int[][] rows = localized.Select(s => LastRow(folder, s.ID)).ToArray();
            // The bounded estimate is the one written and the one the sensor keeps.
            Assert.Equal(localized.Select(s => new[] { s.estx, s.esty }), rows.Select(r => new[] { r[1], r[2] }));
            Assert.All(rows, r =>
            {
                Assert.InRange(r[1] - r[3], -bound, bound);
                Assert.InRange(r[2] - r[4], -bound, bound);
                Assert.Equal((int)Math.Sqrt((r[1] - r[3]) * (r[1] - r[3]) + (r[2] - r[4]) * (r[2] - r[4])), r[5]);
            });
            Assert.Contains(rows, r => Math.Abs(r[1] - r[3]) == bound || Math.Abs(r[2] - r[4]) == bound);
        }
    }
}
