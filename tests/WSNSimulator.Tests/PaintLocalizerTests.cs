/*
 * Tests the six paint localizers (ADLA, HADLA, DIL, centroid, SeRLoc and RAL) by constructing each
 * inside a lambda that Paint runs over a 600x600 bitmap. Each test then reads back the CSV report
 * the localizer wrote, using Rows, and checks the estimates against geometry recomputed here.
 * Deploy replays fixed sensor positions, and for layout 0 fixed anchor positions, from files in a
 * new folder, so the tests know where every node is. A typical check has three parts: the estimate
 * lies near an independently computed point, AssertErrorsOf confirms the error columns, and
 * AssertDrawn confirms the estimate's pixel has the localizer's colour. Each test deploys its own
 * network and writes its reports to new folders, so tests share only the readonly point tables.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static networkdll.AnchorMobility;

namespace WSNSimulator.Tests
{
    /// <summary>
    /// The six paint localizers, each constructed as the main window's Paint handler does, with a
    /// PaintEventArgs over a Bitmap's Graphics, on a network that WirelessSensorNetwork deploys.
    /// Layout 1 puts its 8 anchors on the corners and edge midpoints of 20..520; the sector
    /// start angles below point every sector into the field (sweep 90).
    /// </summary>
    public class PaintLocalizerTests
    {
        /// <summary>
        /// Entry i is the sector start angle of anchor i. Tests pass entries 0..7 in order as the
        /// eight start-angle arguments, and FirstAnchor and InSector index it by anchor id.
        /// </summary>
        static readonly int[] Inward = { 0, 90, 90, 0, 90, 270, 180, 180 };

        /// <summary>Deploys sensors at the given points (a replayed scenario) and, for layout 0, anchors too.</summary>
        static WirelessSensorNetwork Deploy(int combo1, int radius, Point[] sensors, Point[] anchors = null, int noBeacons = 0)
        {
            // A new folder per call keeps this scenario's files apart from those of every other
            // deployment.
            string folder = Network.NewFolder();
            // One "x y" line per point, in array order. The tests then treat Sensor(net, i) as the
            // sensor placed at sensors[i].
            File.WriteAllLines(Path.Combine(folder, "sensor_topology.txt"), sensors.Select(p => p.X + " " + p.Y));
            // Anchor positions are written only when given; the other layouts place their anchors
            // themselves and leave anchors null.
            if (anchors != null)
                File.WriteAllLines(Path.Combine(folder, "topology.txt"), anchors.Select(p => p.X + " " + p.Y));
            // NoSensors matches the number of lines written. read_scenario without
            // generate_scenario makes the deployment take positions from these files. Beacons,
            // which DIL needs, are turned on only when a beacon count is passed.
            return Network.Deploy(folder, NoSensors: sensors.Length, combo1: combo1, LocatorRadius: radius,
                checkBeacons: noBeacons > 0, noBeacons: noBeacons, generate_scenario: false, read_scenario: true);
        }

        /// <summary>Eight anchors in a row, x = 100..380, y near 250; with radius 150 the sensors
        /// below hear 8, 7, 6, 5, 4, 3, 2, 1 and 0 of them.</summary>
        static readonly Point[] LineAnchors = new[] { -12, 8, -4, 14, -10, 6, -14, 12 }.Select((dy, i) => new Point(100 + 40 * i, 250 + dy)).ToArray();
        /// <summary>
        /// Sensor i hears 8 - i anchors for i up to 8. Tests use this to map node ids to the group
        /// labels Eight..Two.
        /// </summary>
        static readonly Point[] LineSensors = { new Point(240, 260), new Point(255, 260), new Point(295, 260), new Point(335, 260),
            new Point(375, 260), new Point(415, 260), new Point(455, 260), new Point(470, 330), new Point(250, 450) };

        /// <summary>
        /// Calls the localizer once, as the window's paint handler would. The Graphics is disposed
        /// before the bitmap is returned, and the caller owns the bitmap and must dispose it.
        /// </summary>
        static Bitmap Paint(Action<PaintEventArgs> localizer)
        {
            // 600 by 600 covers the whole field 20..520 with margin; the clip rectangle given to
            // PaintEventArgs matches it.
            Bitmap bitmap = new Bitmap(600, 600);
            using (Graphics g = Graphics.FromImage(bitmap))
                localizer(new PaintEventArgs(g, new Rectangle(0, 0, 600, 600)));
            return bitmap;
        }

        /// <summary>Report rows by node: X/Y estimated, X/Y actual, Ex, Ey, Error. A group label
        /// in front of a row (centroid and SeRLoc "Two,5,...") is dropped.</summary>
        static Dictionary<int, int[]> Rows(string report)
        {
            // Keyed by node id. Add throws on a repeated id, so a report that lists a node twice
            // fails the test.
            var rows = new Dictionary<int, int[]>();
            foreach (string line in File.ReadAllLines(report))
            {
                string[] cells = line.Split(',');
                // Headers, timing lines and other short lines have fewer than eight cells and are
                // skipped.
                if (cells.Length < 8) continue;
                // Keeping only the last eight cells drops a group label written in its own cell in
                // front, such as "Two" in "Two,5,...".
                cells = cells.Skip(cells.Length - 8).ToArray();
                // Strips a leading run of these letters from the node cell, so a label fused to
                // the id, such as "Two5", still parses as 5.
                cells[0] = cells[0].TrimStart("EFHNOSTVWeghinorstuvwx".ToCharArray());
                int[] v = new int[8];
                // The row is kept only if all eight cells are integers. The stored array drops the
                // node id, so row[0..6] are estimated X, estimated Y, actual X, actual Y, Ex, Ey
                // and Error; tests read row[6] as the error.
                if (cells.Select((c, i) => int.TryParse(c, out v[i])).All(ok => ok))
                    rows.Add(v[0], v.Skip(1).ToArray());
            }
            return rows;
        }

        /// <summary>Actual position is the sensor's, and Ex, Ey, Error follow from the estimate.</summary>
        static void AssertErrorsOf(int[] row, WirelessSensor s)
        {
            // Example: an estimate of (103, 96) for a sensor at (100, 100) gives Ex 3, Ey 4 and
            // Error 5. The error is truncated to an int, as the report writes it.
            int ex = Math.Abs(row[0] - s.x), ey = Math.Abs(row[1] - s.y);
            Assert.Equal(new[] { s.x, s.y, ex, ey, (int)Math.Sqrt(ex * ex + ey * ey) }, row.Skip(2));
        }

        /// <summary>
        /// Both bounds are inclusive. Report values are integers, so the tolerance absorbs rounding
        /// of the estimate.
        /// </summary>
        static void AssertNear(double x, double y, int[] row, double tolerance)
        {
            Assert.InRange(row[0], x - tolerance, x + tolerance);
            Assert.InRange(row[1], y - tolerance, y + tolerance);
        }

        /// <summary>
        /// Compares ARGB values, because a named Color such as Color.Aqua does not compare equal to
        /// the unnamed Color that GetPixel returns. GetPixel throws if the estimate lies off the
        /// bitmap.
        /// </summary>
        static void AssertDrawn(Bitmap bitmap, Color colour, int[] row) =>
            Assert.Equal(colour.ToArgb(), bitmap.GetPixel(row[0], row[1]).ToArgb());

        /// <summary>
        /// The network keeps sensors and anchors in untyped lists; index i is the deployment order.
        /// </summary>
        static WirelessSensor Sensor(WirelessSensorNetwork net, int i) => (WirelessSensor)net.aSensors[i];

        static Locator Anchor(WirelessSensorNetwork net, int i) => (Locator)net.aLocators[i];

        /// <summary>Range factor of the noisy ADLA/HADLA branch: 10^(-f/(10 n)) exp(-v/(2 k^2 n^2)),
        /// k = 10/ln 10, f the Gaussian density (variance v, mean 0) near 0.5 (it varies by 0.02% over 0..0.99).</summary>
        static double NoisyRange(int n, int variance)
        {
            // f is the Gaussian density at 0.5 (0.25 is 0.5 squared). Example for n = 3 and
            // variance 20: f is about 0.0887, the first factor about 0.9932 and the second about
            // 0.9428, giving a range factor of about 0.936. A range of 200 therefore shrinks to
            // about 187.
            double k = 10 / Math.Log(10), f = Math.Exp(-0.5 * 0.25 / variance) / Math.Sqrt(2 * Math.PI * variance);
            return Math.Pow(10, -f / (10 * n)) * Math.Exp(-variance / (2 * k * k * n * n));
        }

        // Sensors for ADLA/HADLA, radius 200: each lies in one anchor's sector first (anchors 0, 2,
        // 7, 5, so the estimate falls in each of the four bearing quadrants); the last hears none.
        static readonly Point[] SectorSensors = { new Point(100, 150), new Point(400, 100), new Point(470, 470), new Point(60, 480), new Point(270, 270) };
        /// <summary>
        /// FirstAnchor[i] is the anchor whose sector covers SectorSensors[i] first. The fifth
        /// sensor has no entry because it hears no anchor.
        /// </summary>
        static readonly int[] FirstAnchor = { 0, 2, 7, 5 };

        /// <summary>
        /// Expects the estimate at the sensor's true distance from that anchor, along the sector's
        /// middle bearing (start + 45), within 1 pixel.
        /// </summary>
        [Fact]
        public void AdlaPlacesEachSensorOnTheBisectorOfTheFirstSectorThatCoversIt()
        {
            WirelessSensorNetwork net = Deploy(1, 200, SectorSensors);
            string report = Path.Combine(Network.NewFolder(), "adla.csv");
            // true, false selects the noise-free branch. The next values are path-loss exponent 2,
            // variance 4 and mean 0, then radius 200, sweep 90, the eight start angles and the
            // report path.
            using (Bitmap bitmap = Paint(e => new ADLA.ADLA(null, e, net.aSensors, net.aLocators, true, false, 2, 4, 0,
                200, 90, Inward[0], Inward[1], Inward[2], Inward[3], Inward[4], Inward[5], Inward[6], Inward[7], report)))
            {
                var rows = Rows(report);
                for (int i = 0; i < FirstAnchor.Length; i++)
                {
                    WirelessSensor s = Sensor(net, i);
                    Locator l = Anchor(net, FirstAnchor[i]);
                    // Screen y grows downward, so a positive sine moves the point down. Example:
                    // anchor 0 at (20, 20) with start 0 and sensor (100, 150) gives d ≈ 152.6 and
                    // bisector 45°, so the expected estimate is about (127.9, 127.9).
                    double d = Math.Sqrt(Math.Pow(l.x - s.x, 2) + Math.Pow(l.y - s.y, 2)), bisector = (Inward[FirstAnchor[i]] + 45) * Math.PI / 180;
                    AssertNear(l.x + d * Math.Cos(bisector), l.y + d * Math.Sin(bisector), rows[i], 1);
                    AssertErrorsOf(rows[i], s);
                    AssertDrawn(bitmap, Color.Aqua, rows[i]);
                }
                // The sensor at (270, 270) hears no anchor within its sector, so it has no report
                // row.
                Assert.False(rows.ContainsKey(4));
            }
        }

        /// <summary>
        /// Instead of a computed point, checks that the sensor's first packet comes from its first
        /// covering anchor and that the reported error is at most 3.
        /// </summary>
        [Fact]
        public void HadlaPlacesEachSensorAlongItsBearingAtItsRange()
        {
            WirelessSensorNetwork net = Deploy(1, 200, SectorSensors);
            string report = Path.Combine(Network.NewFolder(), "hadla.csv");
            using (Bitmap bitmap = Paint(e => new HADLA.HADLA(null, e, net.aSensors, net.aLocators, true, false, 2, 4, 0,
                200, 90, Inward[0], Inward[1], Inward[2], Inward[3], Inward[4], Inward[5], Inward[6], Inward[7], report)))
            {
                var rows = Rows(report);
                for (int i = 0; i < FirstAnchor.Length; i++)
                {
                    // Packet order must follow sector coverage: the anchor in FirstAnchor must be
                    // the source of packet 0.
                    Assert.Equal(FirstAnchor[i], ((AnchorPacket)Sensor(net, i).apkts[0]).ID);
                    AssertErrorsOf(rows[i], Sensor(net, i));
                    // Index 6 is the Error column.
                    Assert.InRange(rows[i][6], 0, 3);
                    AssertDrawn(bitmap, Color.CornflowerBlue, rows[i]);
                }
                Assert.False(rows.ContainsKey(4));
            }
        }

        /// <summary>
        /// Runs each localizer twice on the same network, first noise-free only and then noisy only
        /// (!noisy, noisy), using path-loss exponent 3 and variance 20.
        /// </summary>
        [Fact]
        public void AdlaAndHadlaNoisyBranchesShortenTheRangeByThePathLossExponentAndNoiseVariance()
        {
            WirelessSensorNetwork net = Deploy(1, 200, SectorSensors);
            // Path-loss exponent 3 (textBox1), noise variance 20 (textBox2), mean 0 (textBox3).
            var localizers = new Action<PaintEventArgs, bool, string>[] {
                (e, noisy, report) => new ADLA.ADLA(null, e, net.aSensors, net.aLocators, !noisy, noisy, 3, 20, 0,
                    200, 90, Inward[0], Inward[1], Inward[2], Inward[3], Inward[4], Inward[5], Inward[6], Inward[7], report),
                (e, noisy, report) => new HADLA.HADLA(null, e, net.aSensors, net.aLocators, !noisy, noisy, 3, 20, 0,
                    200, 90, Inward[0], Inward[1], Inward[2], Inward[3], Inward[4], Inward[5], Inward[6], Inward[7], report),
            };
            // About 0.936 for these arguments; see NoisyRange.
            double factor = NoisyRange(3, 20);
            foreach (var localizer in localizers)
            {
                string clean = Path.Combine(Network.NewFolder(), "clean.csv"), noisy = Path.Combine(Network.NewFolder(), "noisy.csv");
                // Only the report is needed, so the bitmap is disposed at once.
                Paint(e => localizer(e, false, clean)).Dispose();
                Paint(e => localizer(e, true, noisy)).Dispose();

                // Same direction from the anchor as the noise-free estimate, range scaled by the factor.
                var before = Rows(clean);
                var after = Rows(noisy);
                // Noise changes the range but not which sector covers a sensor, so the same
                // sensors get rows.
                Assert.Equal(before.Keys, after.Keys);
                for (int i = 0; i < FirstAnchor.Length; i++)
                {
                    Locator l = Anchor(net, FirstAnchor[i]);
                    // Scales the clean estimate's offset from the anchor. Example: a clean
                    // estimate 150 to the right of the anchor should move to about 140.5; the
                    // tolerance of 2 covers both estimates being rounded.
                    AssertNear(l.x + factor * (before[i][0] - l.x), l.y + factor * (before[i][1] - l.y), after[i], 2);
                    AssertErrorsOf(after[i], Sensor(net, i));
                }
            }
        }

        /// <summary>
        /// With both boxes ticked, the report holds the noise-free section first, then a noisy
        /// section that begins by repeating the report's first line.
        /// </summary>
        [Fact]
        public void AdlaAndHadlaWithBothBoxesTickedReportTheNoiseFreeEstimatesAheadOfTheNoisyOnes()
        {
            WirelessSensorNetwork net = Deploy(1, 200, SectorSensors);
            var localizers = new Action<PaintEventArgs, bool, string>[] {
                (e, both, report) => new ADLA.ADLA(null, e, net.aSensors, net.aLocators, true, both, 3, 20, 0,
                    200, 90, Inward[0], Inward[1], Inward[2], Inward[3], Inward[4], Inward[5], Inward[6], Inward[7], report),
                (e, both, report) => new HADLA.HADLA(null, e, net.aSensors, net.aLocators, true, both, 3, 20, 0,
                    200, 90, Inward[0], Inward[1], Inward[2], Inward[3], Inward[4], Inward[5], Inward[6], Inward[7], report),
            };
            foreach (var localizer in localizers)
            {
                string clean = Path.Combine(Network.NewFolder(), "clean.csv"), both = Path.Combine(Network.NewFolder(), "both.csv");
                Paint(e => localizer(e, false, clean)).Dispose();
                Paint(e => localizer(e, true, both)).Dispose();

                string[] lines = File.ReadAllLines(both);
                // The last occurrence of the first line marks where the noisy section begins. A
                // value of 0 would mean the section was never written.
                int noisy = Array.LastIndexOf(lines, lines[0]);
                Assert.True(noisy > 0);
                // "Execution Time" lines differ between runs and are excluded before the
                // noise-free sections are compared.
                Func<IEnumerable<string>, string[]> rows = l => l.Where(r => !r.Contains("Execution Time")).ToArray();
                Assert.Equal(rows(File.ReadAllLines(clean)), rows(lines.Take(noisy)));
                // The noisy section must hold at least one eight-cell data row.
                Assert.Contains(lines.Skip(noisy), l => l.Split(',').Length == 8);
            }
        }

        [Fact]
        public void HadlaAndDilConnectASensorOnTheLastDegreesOfASweep()
        {
            // Straight below anchor 0 (20,20), whose sector runs 0..90: the bearing is 89 or 90.
            WirelessSensorNetwork net = Deploy(1, 200, new[] { new Point(20, 150) }, noBeacons: 200);
            // HADLA must link the sensor to anchor 0 alone, even though its bearing lies at the
            // sector's very end.
            Paint(e => new HADLA.HADLA(null, e, net.aSensors, net.aLocators, true, false, 2, 4, 0,
                200, 90, Inward[0], Inward[1], Inward[2], Inward[3], Inward[4], Inward[5], Inward[6], Inward[7], Path.Combine(Network.NewFolder(), "hadla.csv"))).Dispose();
            // Checked before DIL runs, because both localizers fill packet lists on the same
            // sensor object.
            Assert.Equal(new[] { 0 }, Sensor(net, 0).apkts.Cast<AnchorPacket>().Select(p => p.ID));
            Paint(e => new DIL.DIL(null, e, net.aSensors, net.aLocators, net.aBeacons, true, false, 2, 1.0, 0,
                200, net.BeaconRadius, 90, Inward[0], Inward[1], Inward[2], Inward[3], Inward[4], Inward[5], Inward[6], Inward[7], Path.Combine(Network.NewFolder(), "dil.csv"))).Dispose();
            // One packet from anchor 0 per beacon in range of the sensor.
            WirelessSensor s = Sensor(net, 0);
            // Counts beacons within BeaconRadius, with the boundary included.
            int beacons = net.aBeacons.Cast<Beacon>().Count(b => Math.Sqrt(Math.Pow(b.x - s.x, 2) + Math.Pow(b.y - s.y, 2)) <= net.BeaconRadius);
            // Guards against a vacuous pass in which no beacon reaches the sensor and the packet
            // list is empty.
            Assert.True(beacons > 0);
            Assert.Equal(Enumerable.Repeat(0, beacons), s.bpkts.Cast<bpkt>().Select(p => p.lID));
        }

        /// <summary>Every DIL row: errors follow from the true position, and the estimate lies on
        /// the beam of the shared locator of the sensor's first two beacon packets. Returns the rows.</summary>
        static Dictionary<int, int[]> AssertDilRows(WirelessSensorNetwork net, string report)
        {
            // Requires at least one row, so a DIL run that localizes nothing fails here.
            var rows = Rows(report);
            Assert.NotEmpty(rows);
            foreach (var row in rows)
            {
                WirelessSensor s = Sensor(net, row.Key);
                bpkt first = (bpkt)s.bpkts[0];
                // The estimate relies on a pair of beacon packets from the same locator.
                Assert.Equal(first.lID, ((bpkt)s.bpkts[1]).lID);
                AssertErrorsOf(row.Value, s);
                // The beam's centre line runs 5 degrees past the packet's sector start angle,
                // measured from the locator.
                double beam = (first.sangle + 5) * Math.PI / 180;
                // The expression is the perpendicular distance from the estimate to that line.
                // Example: with a beam at 0° it reduces to -(y - ly), so the estimate must lie
                // within 3 pixels of the horizontal line through the locator.
                Assert.InRange((row.Value[0] - first.lx) * Math.Sin(beam) - (row.Value[1] - first.ly) * Math.Cos(beam), -3, 3);
            }
            return rows;
        }

        [Fact]
        public void DilLocalizesSensorsOnTheBeamWhereTheirTwoBeaconCirclesMeet()
        {
            // A random deployment of 60 sensors, so only statistical bounds are checked.
            WirelessSensorNetwork net = Network.Deploy(NoSensors: 60, combo1: 1, LocatorRadius: 300, checkBeacons: true);
            string report = Path.Combine(Network.NewFolder(), "dil.csv");
            using (Bitmap bitmap = Paint(e => new DIL.DIL(null, e, net.aSensors, net.aLocators, net.aBeacons, true, false, 2, 1.0, 0,
                300, net.BeaconRadius, 90, Inward[0], Inward[1], Inward[2], Inward[3], Inward[4], Inward[5], Inward[6], Inward[7], report)))
            {
                var rows = AssertDilRows(net, report);
                // Takes the median error: after sorting, element Count/2 (index 20 of 41 rows).
                // The median must be at most 10.
                Assert.InRange(rows.Values.Select(r => r[6]).OrderBy(e => e).ElementAt(rows.Count / 2), 0, 10);
                // Uses the first row whose estimate lies on the bitmap, because GetPixel throws
                // for points outside it.
                AssertDrawn(bitmap, Color.Brown, rows.Values.First(r => r[0] >= 0 && r[0] < 600 && r[1] >= 0 && r[1] < 600));
            }
        }

        [Fact]
        public void DilNoisyBranchLocalizesWithThePathLossExponentAndNoiseOfTheTextBoxes()
        {
            WirelessSensorNetwork net = Network.Deploy(NoSensors: 60, combo1: 1, LocatorRadius: 300, checkBeacons: true);
            string report = Path.Combine(Network.NewFolder(), "dil-noisy.csv");
            // The noisy branch only, with path-loss exponent 3 and noise 20.0 passed as the text
            // boxes would.
            Paint(e => new DIL.DIL(null, e, net.aSensors, net.aLocators, net.aBeacons, false, true, 3, 20.0, 0,
                300, net.BeaconRadius, 90, Inward[0], Inward[1], Inward[2], Inward[3], Inward[4], Inward[5], Inward[6], Inward[7], report)).Dispose();

            var rows = AssertDilRows(net, report);
            // The median bound is looser here (20) than in the noise-free test.
            Assert.InRange(rows.Values.Select(r => r[6]).OrderBy(e => e).ElementAt(rows.Count / 2), 0, 20);
        }

        [Fact]
        public void CentroidEstimatesEachSensorAsTheMeanOfTheTwoToEightAnchorsItHears()
        {
            WirelessSensorNetwork net = Deploy(0, 150, LineSensors, LineAnchors);
            string report = Path.Combine(Network.NewFolder(), "centroid.csv");
            // The seven flags tick the groups Eight down to Two; flag j enables sensors that hear
            // 8 - j anchors (see UntickedBoxesLeaveTheirSensorsOut).
            using (Bitmap bitmap = Paint(e => new centroid.centroid(null, e, net.aSensors, net.aLocators,
                true, true, true, true, true, true, true, 150, report)))
            {
                var rows = Rows(report);
                for (int i = 0; i < 7; i++)
                {
                    WirelessSensor s = Sensor(net, i);
                    // Recomputes the anchors within 150 (inclusive) of the sensor.
                    var heard = net.aLocators.Cast<Locator>().Where(l => Math.Sqrt(Math.Pow(l.x - s.x, 2) + Math.Pow(l.y - s.y, 2)) <= 150).ToList();
                    Assert.Equal(8 - i, heard.Count);
                    // Integer sums divided by an int count, so the mean truncates. Example: sensor
                    // 0 at (240, 260) hears all eight anchors, whose x values sum to 1920 and y
                    // values to 2000, giving (240, 250) and an error of 10.
                    Assert.Equal(new[] { heard.Sum(l => l.x) / heard.Count, heard.Sum(l => l.y) / heard.Count }, rows[i].Take(2));
                    AssertErrorsOf(rows[i], s);
                    AssertDrawn(bitmap, Color.Pink, rows[i]);
                    // Each group's row sits under the header: the LHs label, then the node.
                    string label = new[] { "Eight", "Seven", "Six", "Five", "Four", "Three", "Two" }[i];
                    // The whole line must read label, node id, then the seven values.
                    Assert.Contains(label + "," + i + "," + string.Join(",", rows[i]), File.ReadAllLines(report));
                }
                // Sensors 7 and 8 hear one and zero anchors, which is below the smallest group.
                Assert.False(rows.ContainsKey(7));
                Assert.False(rows.ContainsKey(8));
            }
        }

        /// <summary>Whether a point lies in the anchor's sector (radius, sangle..sangle+sweep), with
        /// bearings as the program measures them: clockwise on screen from +x, in each quadrant the
        /// quadrant's start (0, 90, 180, 270) plus the angle from its first axis at 57 per radian.</summary>
        static bool InSector(Locator l, int sangle, int sweep, int radius, double x, double y)
        {
            // At d = 0 the bearing is NaN and every comparison fails, so a point on the anchor
            // itself is never in its sector.
            double dx = x - l.x, dy = y - l.y, d = Math.Sqrt(dx * dx + dy * dy);
            // The factor 57 is used in place of 180/π to match the program's bearings. Example:
            // straight below an anchor (dx 0, dy 130) gives acos(0) * 57 ≈ 89.5, not 90. Both
            // sector ends are inclusive.
            double bearing = dx >= 0 && dy >= 0 ? Math.Acos(Math.Abs(dx) / d) * 57 : dx < 0 && dy >= 0 ? 90 + Math.Acos(Math.Abs(dy) / d) * 57
                : dx <= 0 && dy < 0 ? 180 + Math.Acos(Math.Abs(dx) / d) * 57 : 270 + Math.Acos(Math.Abs(dy) / d) * 57;
            return d <= radius && bearing >= sangle && bearing <= sangle + sweep;
        }

        [Fact]
        public void SeRLocPlacesEachSensorInsideEverySectorItHears()
        {
            // Layout 1's eight inward sectors with radius 300.
            Point[] sensors = { new Point(100, 150), new Point(400, 100), new Point(260, 300), new Point(150, 400), new Point(420, 380) };
            WirelessSensorNetwork net = Deploy(1, 300, sensors);
            string report = Path.Combine(Network.NewFolder(), "serloc.csv");
            using (Bitmap bitmap = Paint(e => new SeRLoc.SeRLoc(null, e, net.aSensors, net.aLocators, true, true, true, true, true, true, true,
                300, 90, Inward[0], Inward[1], Inward[2], Inward[3], Inward[4], Inward[5], Inward[6], Inward[7], report)))
            {
                var rows = Rows(report);
                // Sensor 1 lies only in anchor 2's sector, and one sector gives no estimate.
                Assert.Equal(new[] { 0, 2, 3, 4 }, rows.Keys.OrderBy(k => k));
                // Sensor 1 holds exactly one packet and so gets no row.
                Assert.Single(Sensor(net, 1).apkts);
                foreach (var row in rows)
                {
                    WirelessSensor s = Sensor(net, row.Key);
                    var heard = Enumerable.Range(0, 8).Where(a => InSector(Anchor(net, a), Inward[a], 90, 300, s.x, s.y)).ToList();
                    // Packets arrive in ascending anchor id, matching the sectors that actually
                    // cover the sensor.
                    Assert.Equal(heard, s.apkts.Cast<AnchorPacket>().Select(p => p.ID));
                    // The estimate is the mean of the 10-apart grid points 20..510 lying in all of them.
                    var grid = (from gx in Enumerable.Range(0, 50) from gy in Enumerable.Range(0, 50) select new Point(20 + 10 * gx, 20 + 10 * gy))
                        .Where(g => heard.All(a => InSector(Anchor(net, a), Inward[a], 90, 300, g.X, g.Y))).ToList();
                    // Average throws on an empty list, so the test also requires that the heard
                    // sectors share at least one grid point.
                    AssertNear(grid.Average(g => g.X), grid.Average(g => g.Y), row.Value, 1);
                    AssertErrorsOf(row.Value, s);
                    AssertDrawn(bitmap, Color.Blue, row.Value);
                }
            }
        }

        [Fact]
        public void SeRLocSectorsPastThreeSixtyCoverTheBearingsJustPastZero()
        {
            // Both sectors run 330..390; the sensor lies at bearings 5 and 21 from the anchors.
            WirelessSensorNetwork net = Deploy(0, 150, new[] { new Point(200, 260) }, new[] { new Point(100, 250), new Point(100, 220) });
            string report = Path.Combine(Network.NewFolder(), "serloc.csv");
            // Sweep 60 with starts 330 for the two anchors; the six remaining start angles belong
            // to anchors that do not exist.
            Paint(e => new SeRLoc.SeRLoc(null, e, net.aSensors, net.aLocators, true, true, true, true, true, true, true,
                150, 60, 330, 330, 0, 0, 0, 0, 0, 0, report)).Dispose();

            // Bearings of about 5 and 21 count as 365 and 381, so both anchors reach the sensor.
            Assert.Equal(new[] { 0, 1 }, Sensor(net, 0).apkts.Cast<AnchorPacket>().Select(p => p.ID));
            // The indexer throws if there is no row for sensor 0, so this also checks that SeRLoc
            // produced an estimate.
            AssertErrorsOf(Rows(report)[0], Sensor(net, 0));
        }

        [Fact]
        public void SeRLocReachesEveryGroupFromTwoToEightAnchors()
        {
            WirelessSensorNetwork net = Deploy(0, 150, LineSensors, LineAnchors);
            string report = Path.Combine(Network.NewFolder(), "serloc.csv");
            // Sweep 360 from start 0 makes every sector a full circle, so hearing depends on
            // distance alone.
            Paint(e => new SeRLoc.SeRLoc(null, e, net.aSensors, net.aLocators, true, true, true, true, true, true, true,
                150, 360, 0, 0, 0, 0, 0, 0, 0, 0, report)).Dispose();

            var rows = Rows(report);
            // Sensors 0..6 (eight down to two anchors) get rows; sensors 7 and 8 do not.
            Assert.Equal(Enumerable.Range(0, 7), rows.Keys.OrderBy(k => k));
            string[] lines = File.ReadAllLines(report);
            foreach (var row in rows)
            {
                WirelessSensor s = Sensor(net, row.Key);
                Assert.Equal(8 - row.Key, s.apkts.Count);
                // Every heard anchor lies within the radius of the estimate.
                Assert.All(s.apkts.Cast<AnchorPacket>(), p => Assert.InRange(Math.Sqrt(Math.Pow(p.x - row.Value[0], 2) + Math.Pow(p.y - row.Value[1], 2)), 0, 150));
                AssertErrorsOf(row.Value, s);
                string label = new[] { "Eight", "Seven", "Six", "Five", "Four", "Three", "Two" }[row.Key];
                string line = "," + row.Key + "," + string.Join(",", row.Value);
                // Searches from the first line that starts with the label up to the next "No."
                // header. The row must end with ",node,values". The label and row are passed as
                // the failure message.
                Assert.True(lines.SkipWhile(l => !l.StartsWith(label)).TakeWhile(l => !l.StartsWith("No.")).Any(l => l.EndsWith(line)), label + line);
            }
        }

        [Fact]
        public void RalIntersectsTheBearingsOfTheTwoAnchorsASensorHears()
        {
            // Sensors 0 and 1 hear two anchors each; sensor 2 hears one.
            Point[] sensors = { new Point(150, 100), new Point(400, 420), new Point(60, 480) };
            WirelessSensorNetwork net = Deploy(1, 200, sensors);
            string report = Path.Combine(Network.NewFolder(), "ral.csv");
            using (Bitmap bitmap = Paint(e => new RAL.RAL(null, e, net.aSensors, net.aLocators, true,
                200, 90, Inward[0], Inward[1], Inward[2], Inward[3], Inward[4], Inward[5], Inward[6], Inward[7], report)))
            {
                var rows = Rows(report);
                for (int i = 0; i < 2; i++)
                {
                    // RAL uses exactly two packets.
                    Assert.Equal(2, Sensor(net, i).apkts.Count);
                    AssertErrorsOf(rows[i], Sensor(net, i));
                    // Intersecting two bearings puts the estimate within 3 pixels of the truth.
                    Assert.InRange(rows[i][6], 0, 3);
                    AssertDrawn(bitmap, Color.Salmon, rows[i]);
                }
                Assert.Single(Sensor(net, 2).apkts);
                // A single bearing gives no intersection, so sensor 2 has no row.
                Assert.False(rows.ContainsKey(2));
            }
        }

        [Fact]
        public void RalLinksASensorAtTheLastDegreeOfTheSweep()
        {
            // Straight below the anchor the bearing is 89, the last degree the sweep 0..90 reaches.
            WirelessSensorNetwork net = Deploy(0, 150, new[] { new Point(100, 200) }, new[] { new Point(100, 100) });
            // The single flag is RAL's only group; radius 150 and sweep 90 from start 0.
            Paint(e => new RAL.RAL(null, e, net.aSensors, net.aLocators, true, 150, 90, 0, 0, 0, 0, 0, 0, 0, 0,
                Path.Combine(Network.NewFolder(), "ral.csv"))).Dispose();

            // The bearing of about 89.5 truncates to 89 and still falls inside 0..90.
            Assert.Single(Sensor(net, 0).apkts);
        }

        [Fact]
        public void UntickedBoxesLeaveTheirSensorsOut()
        {
            WirelessSensorNetwork net = Deploy(0, 150, LineSensors, LineAnchors);
            string folder = Network.NewFolder();
            string centroidReport = Path.Combine(folder, "centroid.csv"), serlocReport = Path.Combine(folder, "serloc.csv"), ralReport = Path.Combine(folder, "ral.csv");
            // Ticks the groups of eight, six, four and two anchors.
            Paint(e => new centroid.centroid(null, e, net.aSensors, net.aLocators, true, false, true, false, true, false, true, 150, centroidReport)).Dispose();
            // The opposite flags tick seven, five and three.
            Paint(e => new SeRLoc.SeRLoc(null, e, net.aSensors, net.aLocators, false, true, false, true, false, true, false,
                150, 360, 0, 0, 0, 0, 0, 0, 0, 0, serlocReport)).Dispose();
            // RAL's only flag is unticked. Sensor 6, the one that hears exactly two anchors, would
            // otherwise get a row.
            Paint(e => new RAL.RAL(null, e, net.aSensors, net.aLocators, false, 150, 360, 0, 0, 0, 0, 0, 0, 0, 0, ralReport)).Dispose();

            // Sensors 0, 2, 4, 6 hear 8, 6, 4, 2 anchors; sensors 1, 3, 5 hear 7, 5, 3.
            Assert.Equal(new[] { 0, 2, 4, 6 }, Rows(centroidReport).Keys.OrderBy(k => k));
            Assert.Equal(new[] { 1, 3, 5 }, Rows(serlocReport).Keys.OrderBy(k => k));
            // With its box unticked, RAL reports no sensor at all.
            Assert.Empty(Rows(ralReport));
        }

        [Fact]
        public void GridLayoutWithMoreThanNineAnchorsInRangeStillLocalizes()
        {
            // Layout 5 is a 9 by 9 grid of anchors 50 apart; the sensor hears far more than nine.
            WirelessSensorNetwork net = Deploy(5, 250, new[] { new Point(245, 95) }, noBeacons: 200);
            WirelessSensor s = Sensor(net, 0);
            string folder = Network.NewFolder();
            string[] reports = new[] { "adla", "hadla", "dil", "centroid", "serloc", "ral" }.Select(n => Path.Combine(folder, n + ".csv")).ToArray();
            var runs = new Action<PaintEventArgs>[] {
                e => new ADLA.ADLA(null, e, net.aSensors, net.aLocators, true, false, 2, 4, 0, 250, 360, 0, 0, 0, 0, 0, 0, 0, 0, reports[0]),
                e => new HADLA.HADLA(null, e, net.aSensors, net.aLocators, true, false, 2, 4, 0, 250, 360, 0, 0, 0, 0, 0, 0, 0, 0, reports[1]),
                e => new DIL.DIL(null, e, net.aSensors, net.aLocators, net.aBeacons, true, false, 2, 1.0, 0, 250, net.BeaconRadius, 360, 0, 0, 0, 0, 0, 0, 0, 0, reports[2]),
                e => new centroid.centroid(null, e, net.aSensors, net.aLocators, true, true, true, true, true, true, true, 250, reports[3]),
                e => new SeRLoc.SeRLoc(null, e, net.aSensors, net.aLocators, true, true, true, true, true, true, true, 250, 360, 0, 0, 0, 0, 0, 0, 0, 0, reports[4]),
                e => new RAL.RAL(null, e, net.aSensors, net.aLocators, true, 250, 360, 0, 0, 0, 0, 0, 0, 0, 0, reports[5]),
            };
            for (int i = 0; i < runs.Length; i++)
            {
                Paint(runs[i]).Dispose();
                // DIL collects beacon packets and the others collect anchor packets; the report
                // name identifies the localizer on failure.
                Assert.True((i == 2 ? s.bpkts.Count > 100 : s.apkts.Count > 9), reports[i]);
                var rows = Rows(reports[i]);
                // ADLA and HADLA place it from its first packet; centroid, SeRLoc and RAL skip a
                // sensor with more than eight (RAL: other than two) packets.
                if (i < 2) AssertErrorsOf(rows[0], s);
                if (i > 2) Assert.Empty(rows);
                // The number of DIL rows is not fixed here; every row present must carry the
                // correct error columns.
                if (i == 2) Assert.All(rows.Values, r => AssertErrorsOf(r, s));
            }
        }
    }
}
