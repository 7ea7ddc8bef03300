/*
 * Estimates the position of each wireless sensor once per slot by averaging candidate points that
 * agree with the anchor packets the sensor heard. On slot 0 the candidates are seeded random
 * points inside the overlap of the anchors' squares. On later slots the candidates are grid points
 * near the sensor whose travel time fits the sensor's speed and direction. These are filtered by
 * anchors, then by rings around each neighbor's previous estimate, and by a heading taken from the
 * sensor's own two previous estimates. State passes between slots only through text files under
 * path: each localized sensor writes its accepted samples, its estimate line, and a sector file
 * with eight per-45° maximum radii plus its estimate, and the next two slots read those back. Each
 * step charges processing energy, writes a trace line, stores the truncated estimate on the
 * sensor, and writes a per-slot report and a row in a running totals file.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using networkdll;
using Mapack;

namespace Secure_MP
{
    /// <summary>
    /// Each instance runs one localization step as soon as it is constructed, so a caller builds
    /// one per tick with the current counter and the same path, delimiter and radii as on earlier
    /// slots.
    /// </summary>
    public class Secure_MCL_MP
    {
        /// <summary>
        /// Current simulation tick. A slot boundary is a tick divisible by slot_duration, and
        /// counter / slot_duration is the slot number that appears in every per-slot file name.
        /// </summary>
        public int counter;
        /// <summary>
        /// Ticks per slot. It must be nonzero because counter is both divided by it and taken
        /// modulo it. It also scales maxTravel and the 3 × slot_duration limit on travel time.
        /// </summary>
        public int slot_duration;
        public DateTime timeStart;
        public string path;
        public string path1;
        public int delimiter = 0;
        /// <summary>
        /// Anchor range as stored by set_parameters. Inside localize the parameter of the same name
        /// hides this field, so the value passed to localize is the one the filters use.
        /// </summary>
        public float locatorRadius = 0;
        /// <summary>
        /// Read from the field by localize. It sets the default ds, the offset of the candidate
        /// grid, the width of each neighbor's sector ring, and the unit of the percent error in the
        /// reports.
        /// </summary>
        public float sensorRadius = 0;
        /// <summary>
        /// Construction performs a whole step. set_parameters has to run first, because localize
        /// reads sensorRadius, counter and slot_duration from the fields rather than from its
        /// arguments.
        /// </summary>
        public Secure_MCL_MP(ArrayList asensor, int counter, int slot_duration, string path, string path1, float locatorRadius, float sensorRadius, int delimiter,int SensorModel,double initialenergy)
        {

             set_parameters(locatorRadius, sensorRadius, counter, slot_duration);
             localize(asensor, locatorRadius, path, path1, delimiter,SensorModel,initialenergy);
        }
        /// <summary>
        /// Stores only the values that localize reads from fields. path, path1 and delimiter are
        /// passed straight to localize as arguments instead.
        /// </summary>
        public void set_parameters(float locatorRadius, float sensorRadius, int counter, int slot_duration )
        {
            this.locatorRadius = locatorRadius;
            this.sensorRadius = sensorRadius;
            this.counter = counter;
            this.slot_duration = slot_duration;
        }
        /// <summary>
        /// Does nothing unless counter is on a slot boundary. On slot 0 it locates each live sensor
        /// from anchors alone. On later slots it first rebuilds every live sensor's neighbor radii
        /// from the previous slot's sector files, then estimates each sensor in turn. The method
        /// ends by writing the slot report and the totals row.
        /// </summary>
        public void localize(ArrayList asensor, float locatorRadius, string path, string path1, int delimiter, int SensorModel, double initialenergy)
        {
            // Both helpers are created fresh on each call. trace writes under path1, and battery
            // charges the sensor objects directly.
            AnchorMobility.Trace trace = new AnchorMobility.Trace();
            AnchorMobility.Battery battery = new AnchorMobility.Battery();
            // Velocity components, the sensor's offset from a grid point, and the solved exit time
            // are used only to pick grid candidates on later slots. ds is the radius of the circle
            // that travel time is solved against.
            double speedX = 0, relX = 0, speedY = 0, relY = 0, travelTime = 0;
            double ds = sensorRadius;
            double maxTravel = 0;
            // Position of the sensor in asensor. It names every per-sensor file, and after the
            // loops it is the divisor of the localized share.
            int count = 0;
            // localizedCount, errorSum, sensoroperation and susamplingno accumulate over all
            // sensors of the slot and feed the report lines at the end.
            int localizedCount = 0;
            int errorSum = 0;
            int avgError = 0;
            int sensoroperation = 0;
            float Per = 0;
            int susamplingno = 0;
            int avgSamples = 0;
            // c is the field separator written into every file and used again to split those files
            // when they are read back. extension is the suffix on every file name.
            string extension = "";
            string c = "";
            string ResultOS = "";
            // One row of per-slot totals, holding the slot number, relative error, cost, average
            // samples and localized share.
            string totalsRow = "";
            float tmp_err_x, tmp_err_y;
            // Largest distance from the estimate to an accepted sample in each of eight 45°
            // sectors, running from rad1 for 0–45° through rad8 for 315–360°.
            float rad1, rad2, rad3, rad4, rad5, rad6, rad7, rad8;
            float estx, esty;


            // Only 0 and 1 are handled. Any other value leaves c, extension and the header empty.
            if (delimiter == 0)
            {
                c = ",";
                extension = "xls";

                // Report columns: sensor index, estimate, true position, truncated error, one-hop
                // and two-hop anchor counts, neighbor count, accepted samples, and which
                // constraints produced the estimate.
                ResultOS = "Node" + c + "EstX" + c + "EstY" + c + "ActualX" + c + "ActualY" + c + "Error" + c + "1hAnchor" + c + "2hAnchor" + c + "Neighbors" + c + "No.samples" + c + "Constraint\n";
            }
            else if (delimiter == 1)
            {
                // The tab variant writes .doc files and adds a rule line under the header. Every
                // later split on these files uses a tab because c is not a comma.
                c = "\t";
                extension = "doc";
                ResultOS = "Node" + c + "EstX" + c + "EstY" + c + "ActualX" + c + "ActualY" + c + "Error" + c + "1hAnchor" + c + "2hAnchor" + c + "Neighbors" + c + "No.samples" + c + "Constraint\n";
                ResultOS += "========================================================================\n";
            }
            rad1 = 0;
            rad2 = 0;
            rad3 = 0;
            rad4 = 0;
            rad5 = 0;
            rad6 = 0;
            rad7 = 0;
            rad8 = 0;
            estx = 0;
            esty = 0;
            // Model 1 uses 0.038 and every other model uses 0.029. The value goes to
            // DecrProcessingEnergy together with st for each sensor.
            double computationpower = 0.029;
            if (SensorModel == 0) computationpower = 0.029;
            else if (SensorModel == 1) computationpower = 0.038;

            // Off-boundary ticks skip all work, including the reports. For example, with
            // slot_duration 10, ticks 0, 10 and 20 are slots 0, 1 and 2.
            if (counter % slot_duration == 0)
            {
                errorSum = 0;
                avgError = 0;

                // On slots after 0 this loop does nothing except advance count, and count is reset
                // before the second pass.
                foreach (AnchorMobility.WirelessSensor S in asensor)
                {
                    // Sensors with no residual energy get no estimate, charge or trace on slot 0,
                    // but count still advances for them below.
                    if (S.ResidualEnergy > 0)
                    {
                        if (counter == 0)
                        {
                            // slot0_sectors_of_sensor{count} is the file that slot 1 reads for
                            // neighbors and for heading. sensor{count} holds the estimate line.
                            // slot_0_sensor{count} holds the accepted samples that the sector pass
                            // reads back.
                            string distributionfile = path + "\\slot" + (counter / slot_duration) + "_sectors_of_sensor" + count + "." + extension;
                            string sectors = "";
                            string estimatedlocationfile = path + "\\sensor" + count + "." + extension;
                            string samplingfile = path + "\\slot_" + (counter / slot_duration) + "_sensor" + count + "." + extension;
                            string sampling = "";
                            string oneHopSampling = "";
                            string twoHopSampling = "";
                            string estimateLine = "";
                            int sampleX = 0;
                            int sampleY = 0;
                            int oneHopCount = 0;
                            int twoHopCount = 0;
                            float oneHopSumX = 0;
                            float oneHopSumY = 0;
                            float twoHopSumX = 0;
                            float twoHopSumY = 0;
                            estx = 0;
                            esty = 0;
                            // minx and miny start high and maxx and maxy start low, so the first
                            // anchor sets all four.
                            int minx = 1000;
                            int miny = 1000;
                            int maxx = 0;
                            int maxy = 0;
                            // t is the number of accepted samples the loop aims for. It is 0 only
                            // when no anchor was heard, and that case takes the else branch below.
                            double t = 0;
                            // Area of one anchor's square of side 2 × locatorRadius. The overlap
                            // area is compared against it to scale the sample target.
                            double corper = 4 * locatorRadius * locatorRadius;
                            double areaInt = 0;

                            // Only sensors that heard at least one one-hop anchor take the
                            // sampling path. Two-hop packets alone do not start it.
                            if (S.apkts_sec.Count != 0)
                            {
                                foreach (AnchorMobility.AnchorPacket anchor in S.apkts_sec)
                                {
                                    // minx and miny end as the smallest right and bottom edge of
                                    // the anchors' squares, and maxx and maxy as the largest left
                                    // and top edge, so the overlap is maxx..minx. Example: R 50
                                    // with anchors at x 200 and 260 gives minx 250 and maxx 210,
                                    // an overlap 40 wide.
                                    minx = (int)Math.Min(minx, anchor.x + locatorRadius);
                                    miny = (int)Math.Min(miny, anchor.y + locatorRadius);
                                    maxx = (int)Math.Max(maxx, anchor.x - locatorRadius);
                                    maxy = (int)Math.Max(maxy, anchor.y - locatorRadius);
                                }
                                //disc area
                                areaInt = Math.Abs((maxx - minx) * (maxy - miny));
                                // With one anchor the box is that anchor's square, so areaInt
                                // equals corper and t is 50. Example: R 50 and an overlap of 40 by
                                // 100 give 4000 / 10000, and t = ceil(20) = 20.
                                if (areaInt >= corper) t = 50;
                                else t = Math.Ceiling(50 * ((areaInt) / (corper)));
                                // cx counts attempts. It feeds the seed and bounds the loop.
                                int cx = 0;
                                sampling = "";

                                // When two-hop anchors were heard, the loop runs until t two-hop
                                // samples are accepted. Otherwise it runs until t one-hop samples
                                // are accepted. One-hop samples accepted in the first case still
                                // accumulate but do not end the loop.
                                while (S.two_hop_apkts.Count > 0 ? twoHopCount < t : oneHopCount < t)
                                {
                                    // The seed is cx + 1000 × ID. Since cx never goes past t + 1 ≤
                                    // 51, different sensors never share a seed, and each run draws
                                    // the same points for the same sensor.
                                    Random random = new Random(cx + 1000 * S.ID);
                                    // Random.Next excludes its upper bound. The bounds are swapped
                                    // when the box is inverted, and equal bounds return that
                                    // single value.
                                    if (maxx >= minx) sampleX = random.Next(minx, maxx);
                                    else sampleX = random.Next(maxx, minx);
                                    if (maxy >= miny) sampleY = random.Next(miny, maxy);
                                    else sampleY = random.Next(maxy, miny);
                                    // sampling records every candidate whether it is accepted or
                                    // not. It is what goes to samples_of_sensor_{count}.
                                    sampling += sampleX + c + sampleY + "\n";

                                    int oneHopMatched = 0;
                                    int twoHopMatched = 0;
                                    foreach (AnchorMobility.AnchorPacket anchor in S.apkts_sec)
                                    {
                                        // A candidate matches a one-hop anchor if it lies within
                                        // locatorRadius of that anchor. The ring test below uses
                                        // the same distance.
                                        float dis = (float)Math.Sqrt(Math.Pow(anchor.x - sampleX, 2) + Math.Pow(anchor.y - sampleY, 2));
                                        if (dis <= locatorRadius)
                                            oneHopMatched++;
                                    }
                                    foreach (AnchorMobility.two_hop_apkts ex in S.two_hop_apkts)
                                    {
                                        float dis = (float)Math.Sqrt(Math.Pow(ex.x - sampleX, 2) + Math.Pow(ex.y - sampleY, 2));
                                        // A two-hop anchor matches if the candidate lies in the
                                        // ring from locatorRadius to 2 × locatorRadius, both edges
                                        // included. Example: R 50 accepts distances 50 through
                                        // 100.
                                        if ((dis >= locatorRadius) && (dis <= (2 * locatorRadius)))
                                            twoHopMatched++;
                                    }
                                    // A two-hop sample must be within locatorRadius of every
                                    // one-hop anchor and inside the ring from locatorRadius to 2 ×
                                    // locatorRadius of every two-hop anchor. A sample that fails
                                    // only some two-hop rings, meaning twoHopMatched is above 0 but below the
                                    // count, is discarded by both branches.
                                    if (twoHopMatched == S.two_hop_apkts.Count && oneHopMatched == S.apkts_sec.Count && oneHopMatched != 0 && twoHopMatched != 0)
                                    {
                                        twoHopSumX += sampleX;
                                        twoHopSumY += sampleY;
                                        twoHopCount++;
                                        twoHopSampling += sampleX + c + sampleY + "\n";
                                    }
                                    else if (oneHopMatched == S.apkts_sec.Count && oneHopMatched != 0 && twoHopMatched == 0)
                                    {
                                        oneHopSumX += sampleX;
                                        oneHopSumY += sampleY;
                                        oneHopCount++;
                                        oneHopSampling += sampleX + c + sampleY + "\n";
                                    }

                                    // Attempts stop after t + 1 draws even if fewer were accepted.
                                    // Example: t 20 allows at most 21 candidates, so a tight
                                    // region can end with few or no accepted samples.
                                    cx++;
                                    if (cx > t)
                                        break;
                                }
                                // Every candidate drawn, accepted or not, goes to this file. It is
                                // written only on slot 0.
                                using (System.IO.FileStream fs = new System.IO.FileStream(path + "\\samples_of_sensor_" + count + "." + extension, System.IO.FileMode.Create))
                                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, Encoding.UTF8))
                                {
                                    sw.WriteLine(sampling);
                                }
                                // Two-hop samples take priority. The sampling file and the
                                // estimate file are only written when some sample was accepted. If
                                // none was, the sensor gets no row, localizedCount is not incremented, and
                                // the estimate stays 0,0.
                                if (twoHopCount != 0)
                                {
                                    // The estimate is the plain mean of the accepted two-hop
                                    // samples. Example: accepted (100,200) and (110,210) give
                                    // 105,205.
                                    estx = twoHopSumX / twoHopCount;
                                    esty = twoHopSumY / twoHopCount;
                                    // The estimate line holds x, y and the number of samples
                                    // behind it.
                                    estimateLine = estx + c + esty + c + twoHopCount;
                                    tmp_err_x = Math.Abs(estx - S.x);
                                    tmp_err_y = Math.Abs(esty - S.y);
                                    // Communication cost counts every anchor packet the sensor
                                    // heard, one-hop and two-hop.
                                    sensoroperation += S.apkts_sec.Count + S.two_hop_apkts.Count;
                                    susamplingno += twoHopCount;
                                    // The error is the Euclidean distance to the true position,
                                    // truncated to an int. Example: offsets 3 and 4 give 5. The
                                    // neighbor column is "--" because slot 0 uses no neighbors.
                                    ResultOS += count + c + estx + c + esty + c + S.x + c + S.y + c + (int)Math.Sqrt(tmp_err_x * tmp_err_x + tmp_err_y * tmp_err_y) + c + S.apkts_sec.Count + c + S.two_hop_apkts.Count + c + "--" + c + twoHopCount + c + "2-hop anchor\n";
                                    errorSum += (int)Math.Sqrt(tmp_err_x * tmp_err_x + tmp_err_y * tmp_err_y);
                                    localizedCount++;
                                    // This file now holds only the accepted samples, one x,y per
                                    // line. The sector pass reads it back to measure their spread.
                                    using (System.IO.FileStream fs = new System.IO.FileStream(samplingfile, System.IO.FileMode.Create))
                                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, Encoding.UTF8))
                                    {
                                        sw.WriteLine(twoHopSampling);
                                    }
                                    using (System.IO.FileStream fs = new System.IO.FileStream(estimatedlocationfile, System.IO.FileMode.Create))
                                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, Encoding.UTF8))
                                    {
                                        sw.WriteLine(estimateLine);
                                    }
                                }
                                else if (oneHopCount != 0)
                                {
                                    // Reached only when no two-hop sample was accepted. It
                                    // produces the same outputs as the two-hop case, from the
                                    // one-hop sums, with the label 1-hop anchor.
                                    estx = oneHopSumX / oneHopCount;
                                    esty = oneHopSumY / oneHopCount;
                                    estimateLine = estx + c + esty + c + oneHopCount;
                                    tmp_err_x = Math.Abs(estx - S.x);
                                    tmp_err_y = Math.Abs(esty - S.y);
                                    // Two-hop packets are added to the cost here too, even though
                                    // none of them contributed a sample.
                                    sensoroperation += S.apkts_sec.Count + S.two_hop_apkts.Count;
                                    susamplingno += oneHopCount;
                                    ResultOS += count + c + estx + c + esty + c + S.x + c + S.y + c + (int)Math.Sqrt(tmp_err_x * tmp_err_x + tmp_err_y * tmp_err_y) + c + S.apkts_sec.Count + c + S.two_hop_apkts.Count + c + "--" + c + oneHopCount + c + "1-hop anchor\n";
                                    errorSum += (int)Math.Sqrt(tmp_err_x * tmp_err_x + tmp_err_y * tmp_err_y);
                                    localizedCount++;
                                    using (System.IO.FileStream fs = new System.IO.FileStream(samplingfile, System.IO.FileMode.Create))
                                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, Encoding.UTF8))
                                    {
                                        sw.WriteLine(oneHopSampling);
                                    }
                                    using (System.IO.FileStream fs = new System.IO.FileStream(estimatedlocationfile, System.IO.FileMode.Create))
                                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, Encoding.UTF8))
                                    {
                                        sw.WriteLine(estimateLine);
                                    }
                                }
                            }
                            else
                            {
                                // With no anchor heard, the estimate is the mean of 40 seeded
                                // random points in the range 0 to 549, roughly the centre of that
                                // area. This node still counts towards localizedCount and the averages.
                                for (int kk = 0; kk < 40; kk++)
                                {
                                    // The same seeding rule as the sampling loop, with kk in place
                                    // of cx.
                                    Random random = new Random(kk + 1000 * S.ID);
                                    // Random.Next(0, 550) gives coordinates 0 to 549, so the mean
                                    // of 40 draws lies near 274.5.
                                    sampleX = random.Next(0, 550);
                                    sampleY = random.Next(0, 550);
                                    oneHopSumX += sampleX;
                                    oneHopSumY += sampleY;
                                    sampling += sampleX + c + sampleY + "\n";
                                }
                                // oneHopCount stays 0 on this path, so this sensor skips the
                                // sector pass below.
                                estx = oneHopSumX / 40;
                                esty = oneHopSumY / 40;
                                // The sample count written is the fixed 40.
                                estimateLine = estx + c + esty + c + 40;
                                tmp_err_x = Math.Abs(estx - S.x);
                                tmp_err_y = Math.Abs(esty - S.y);
                                // 40 samples are counted and reported in the samples column.
                                susamplingno += 40;
                                // The row is labelled so that estimates made without anchors can
                                // be told apart in the report.
                                ResultOS += count + c + estx + c + esty + c + S.x + c + S.y + c + (int)Math.Sqrt(tmp_err_x * tmp_err_x + tmp_err_y * tmp_err_y) + c + S.apkts_sec.Count + c + S.two_hop_apkts.Count + c + "--" + c + 40 + c + "No anchors heard\n";
                                errorSum += (int)Math.Sqrt(tmp_err_x * tmp_err_x + tmp_err_y * tmp_err_y);
                                localizedCount++;
                                using (System.IO.FileStream fs = new System.IO.FileStream(samplingfile, System.IO.FileMode.Create))
                                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, Encoding.UTF8))
                                {
                                    sw.WriteLine(sampling);
                                }
                                using (System.IO.FileStream fs = new System.IO.FileStream(estimatedlocationfile, System.IO.FileMode.Create))
                                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, Encoding.UTF8))
                                {
                                    sw.WriteLine(estimateLine);
                                }
                            }
                            // Sensors with no accepted sample, including those that heard no
                            // anchor, write no sector file this slot. On the next slot the catch
                            // drops them from their neighbors' lists.
                            if (!(oneHopCount == 0 && twoHopCount == 0))
                            {
                                rad1 = 0;
                                rad2 = 0;
                                rad3 = 0;
                                rad4 = 0;
                                rad5 = 0;
                                rad6 = 0;
                                rad7 = 0;
                                rad8 = 0;
                                int lineCount = 0;
                                // The first pass counts lines. WriteLine appends a newline after a
                                // text that already ends in "\n", so the last line is empty and lineCount
                                // - 1 is the number of data rows.
                                using (StreamReader sr = new StreamReader(samplingfile))
                                {
                                    do
                                    {
                                        sr.ReadLine();
                                        lineCount++;
                                    }
                                    while (!sr.EndOfStream);
                                }
                                // One row per data line. The row count is the line count minus the
                                // trailing empty line.
                                Matrix est = new Matrix(lineCount - 1, 2);
                                using (StreamReader sr = new StreamReader(samplingfile))
                                {
                                    for (int q = 0; q < lineCount - 1; q++)
                                    {
                                        string line = sr.ReadLine();
                                        string[] split;
                                        // Lines are split on the same separator they were written
                                        // with, and only the first two fields are parsed.
                                        if (c == ",") split = line.Split(new char[] { ',' });
                                        else split = line.Split(new char[] { '\t' });

                                        for (int qq = 0; qq < 2; qq++)
                                        {
                                            est[q, qq] = double.Parse(split[qq]);
                                        }

                                        float xpos2 = (float)est[q, 0];
                                        float ypos2 = (float)est[q, 1];
                                        float degree = 0;
                                        // Distance from the estimate to this accepted sample. The
                                        // sectors keep the largest such distance.
                                        float d = ((float)Math.Sqrt(Math.Pow(estx - xpos2, 2) + Math.Pow(esty - ypos2, 2)));
                                        //angle between estimate and sample
                                        if (estx == xpos2 && ypos2 >= esty)
                                            degree = 270;
                                        else if (estx == xpos2 && ypos2 <= esty)
                                            degree = 90;
                                        else if (esty == ypos2 && xpos2 < estx)
                                            degree = 180;
                                        else if (esty == ypos2 && xpos2 > estx)
                                            degree = 0;
                                        else
                                            degree = (float)Math.Atan((esty - ypos2) / (estx - xpos2)) * (57);

                                        // Directions treat y as growing downward: right is 0°, up
                                        // (smaller y) is 90°, left is 180° and down is 270°.
                                        // Atan's result is multiplied by 57, folded to positive,
                                        // then placed in its quadrant. The axis cases skip that
                                        // placement because its tests are strict. Example:
                                        // estimate (100,100) and sample (110,90) give atan(-1)·57
                                        // ≈ -44.77, folded to 44.77, which lands in rad1.
                                        if (degree < 0)
                                            degree = -1 * degree;
                                        //slope to degree in the same fraction
                                        if ((xpos2 > estx) && (ypos2 < esty)) // 0-90
                                        {
                                            degree = 1 * degree;
                                        }
                                        else if ((xpos2 < estx) && (ypos2 < esty)) //90-180
                                        {
                                            // Example: estimate (100,100) and sample (90,90) fold
                                            // to 44.77, so the direction becomes 180 - 44.77 =
                                            // 135.23 and the sample lands in rad4.
                                            degree = 180 - degree;
                                        }
                                        else if ((xpos2 < estx) && (ypos2 > esty)) //180-270
                                        {
                                            degree = 180 + degree;
                                        }
                                        else if ((xpos2 > estx) && (ypos2 > esty)) //270-360
                                        {
                                            degree = 360 - degree;
                                        }

                                        // Each sector keeps its farthest sample. A sample sitting
                                        // exactly on the estimate gets d 0 and changes nothing.
                                        if (degree >= 0 && degree < 45)
                                        {
                                            if (Math.Max(rad1, d) > rad1)
                                                rad1 = d;
                                        }
                                        else if (degree >= 45 && degree < 90)
                                        {
                                            if (Math.Max(rad2, d) > rad2)
                                                rad2 = d;
                                        }
                                        else if (degree >= 90 && degree < 135)
                                        {
                                            if (Math.Max(rad3, d) > rad3)
                                                rad3 = d;
                                        }
                                        else if (degree >= 135 && degree < 180)
                                        {
                                            if (Math.Max(rad4, d) > rad4)
                                                rad4 = d;
                                        }
                                        else if (degree >= 180 && degree < 225)
                                        {
                                            if (Math.Max(rad5, d) > rad5)
                                                rad5 = d;
                                        }
                                        else if (degree >= 225 && degree < 270)
                                        {
                                            if (Math.Max(rad6, d) > rad6)
                                                rad6 = d;
                                        }
                                        else if (degree >= 270 && degree < 315)
                                        {
                                            if (Math.Max(rad7, d) > rad7)
                                                rad7 = d;
                                        }
                                        else if (degree >= 315 && degree < 360)
                                        {
                                            if (Math.Max(rad8, d) > rad8)
                                                rad8 = d;
                                        }
                                    }
                                }
                                // The layout is four rows of radii in pairs (rad1,rad2 through
                                // rad7,rad8) and then the estimate as the fifth row. Readers take
                                // rows 0–3 as radii and row 4 as the position.
                                sectors = rad1 + c + rad2 + "\n" + rad3 + c + rad4 + "\n" + rad5 + c + rad6 + "\n" + rad7 + c + rad8 + "\n" + estx + c + esty;
                                using (System.IO.FileStream fs = new System.IO.FileStream(distributionfile, System.IO.FileMode.Create))
                                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, Encoding.UTF8))
                                {
                                    sw.WriteLine(sectors);
                                }
                            }
                            // Processing cost is 0.4 when the sensor heard one-hop anchors and 0
                            // otherwise. The charge is made even when no estimate was produced.
                            double st = 0;
                            if (S.apkts_sec.Count > 0) st = 0.4;
                            else st = 0;
                            battery.DecrProcessingEnergy(S, st, computationpower);
                            // The trace time is counter + 3 × rcvtime, and the estimate is
                            // truncated for the trace.
                            trace.Localize_Trace(path1, "L", counter + 3 * S.rcvtime, "S" + S.ID, S.x, S.y, (int)estx, (int)esty, S.ResidualEnergy);
                            // The stored estimate is truncated. Example: 105.7 becomes 105. Later
                            // slots read it back only for dead sensors.
                            S.estx = (int)estx;
                            S.esty = (int)esty;
                        }
                    }
                    // count advances for every sensor, so file indices follow positions in
                    // asensor.
                    count++;
                }

                if (counter > 0)
                {

                    // First pass over later slots. Each live sensor's neighbor data is loaded from
                    // the previous slot's sector files before any estimate of this slot is made.
                    for (int i = 0; i < asensor.Count; i++)
                    {
                        AnchorMobility.WirelessSensor S = (AnchorMobility.WirelessSensor)asensor[i];
                        if (S.ResidualEnergy > 0)
                        {
                            // The list is rebuilt each slot, so radii from older slots never carry
                            // over.
                            S.radii_pkt = new ArrayList();
                            foreach (AnchorMobility.SensorPacket Node1 in S.spkts)
                            {
                                // This is the previous slot's sector file, looked up by the
                                // neighbor's ID in the place where writers put count.
                                string distributionfile1 = path + "\\slot" + ((counter / slot_duration) - 1) + "_sectors_of_sensor" + Node1.ID + "." + extension;
                                float r1 = 0, r2 = 0, r3 = 0, r4 = 0, r5 = 0, r6 = 0, r7 = 0, r8 = 0, r9 = 0, r10 = 0;
                                // A missing or short file throws inside the try, and the catch
                                // drops that neighbor. radii_pkt can therefore hold fewer entries
                                // than spkts, and the later match test counts only what was
                                // loaded.
                                try
                                {
                                    // Five rows of two values, the same layout as the sectors
                                    // string.
                                    Matrix xcal = new Matrix(5, 2);
                                    using (StreamReader sr = new StreamReader(distributionfile1))
                                    {
                                        for (int q = 0; q < 5; q++)
                                        {
                                            string line = sr.ReadLine();
                                            string[] split;
                                            if (c == ",") split = line.Split(new char[] { ',' });
                                            else split = line.Split(new char[] { '\t' });

                                            for (int qq = 0; qq < 2; qq++)
                                            {
                                                xcal[q, qq] = double.Parse(split[qq]);
                                            }
                                        }
                                    }
                                    // r1–r8 come from the first four rows and r9, r10 from the
                                    // fifth row, which is the neighbor's previous estimate.
                                    r1 = (float)xcal[0, 0];
                                    r2 = (float)xcal[0, 1];
                                    r3 = (float)xcal[1, 0];
                                    r4 = (float)xcal[1, 1];
                                    r5 = (float)xcal[2, 0];
                                    r6 = (float)xcal[2, 1];
                                    r7 = (float)xcal[3, 0];
                                    r8 = (float)xcal[3, 1];
                                    r9 = (float)xcal[4, 0];
                                    r10 = (float)xcal[4, 1];
                                    S.radii_pkt.Add(new AnchorMobility.radii_pkt(Node1.ID, r1, r2, r3, r4, r5, r6, r7, r8, r9, r10));
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    // count restarts so that file names in the second pass line up with the
                    // indices written on earlier slots.
                    count = 0;
                    foreach (AnchorMobility.WirelessSensor S in asensor)
                    {
                        if (S.ResidualEnergy > 0)
                        {
                            // The sampling file for this slot first receives the grid candidates
                            // and is later overwritten with the accepted subset.
                            string samplingfile = path + "\\slot_" + (counter / slot_duration) + "_sensor" + count + "." + extension;
                            string estimatedlocationfile = path + "\\sensor" + count + "." + extension;
                            string gridSampling = "";
                            string twoHopSampling = "";
                            string oneHopSampling = "";
                            string estimateLine = "";
                            string partialSampling = "";
                            // The sector files from two slots back and from the last slot. On slot
                            // 1 the older name has slot -1.
                            string distributionfile = path + "\\slot" + ((counter / slot_duration) - 2) + "_sectors_of_sensor" + count + "." + extension;
                            string distributionfile1 = path + "\\slot" + ((counter / slot_duration) - 1) + "_sectors_of_sensor" + count + "." + extension;
                            int oneHopCount = 0;
                            int twoHopCount = 0;
                            float oneHopSumX = 0;
                            float oneHopSumY = 0;
                            float twoHopSumX = 0;
                            float twoHopSumY = 0;
                            int candidateLineCount = 0;
                            int gridX = 0;
                            int gridY = 20;
                            int generated = 0;
                            estx = 0;
                            esty = 0;
                            // Direction is in degrees and is converted to radians for the velocity
                            // components.
                            speedX = S.speed * Math.Cos(S.direction * Math.PI / 180.0);
                            speedY = S.speed * Math.Sin(S.direction * Math.PI / 180.0);
                            // Distance the sensor can cover in one slot at its current speed.
                            maxTravel = S.speed * (slot_duration);
                            ds = sensorRadius;
                            double t = 0;
                            // Example: speed 2 and slot_duration 10 give maxTravel 20 and an area
                            // of 1600. With R 50 (corper 10000), t = ceil(8) = 8 and ds becomes
                            // 20. At speed 10 the area is 40000, so t stays 50 and ds stays
                            // sensorRadius.
                            double areaInt1 = 4 * maxTravel * maxTravel;
                            double corper1 = 4 * locatorRadius * locatorRadius;
                            if (areaInt1 >= corper1) t = 50;
                            else
                            {
                                t = Math.Ceiling(50 * ((areaInt1) / (corper1)));
                                ds = maxTravel;
                            }

                            // The grid starts sensorRadius above and left of the sensor's
                            // position, with neither coordinate below 20.
                            gridY = S.y - (int)sensorRadius;
                            if (gridY < 20)
                                gridY = 20;

                            // The grid is 10 by 10 points spaced 10 apart. Example: a sensor at
                            // (300,300) with sensorRadius 50 covers x and y from 250 to 340. The
                            // loops always run in full, but only the first t passing points are
                            // kept.
                            for (int row = 0; row < 10; row++)
                            {
                                gridX = S.x - (int)sensorRadius;
                                if (gridX < 20)
                                    gridX = 20;

                                for (int col = 0; col < 10; col++)
                                {
                                    if (generated < t)
                                    {
                                        // relX is S.x - gridX, and for coordinates below 520, relY
                                        // works out to gridY - S.y. Example: S.y 300 and gridY 250
                                        // give 220 - 270 = -50.
                                        relX = S.x - gridX;
                                        relY = Math.Abs(520 - S.y) - Math.Abs(520 - gridY);
                                        // This is the larger root τ of |rel + v·τ| = ds, meaning
                                        // the time at which motion from offset rel with velocity v
                                        // leaves the circle of radius ds. Example: v (1,0), rel
                                        // (0,0) and ds 20 give τ = 20. With speed 0 or a negative
                                        // root term the result is NaN, which fails the test below.
                                        travelTime = (-(speedX * relX + speedY * relY) + Math.Sqrt((speedX * speedX + speedY * speedY) * (ds * ds) - Math.Pow(speedX * relY - relX * speedY, 2))) / (speedX * speedX + speedY * speedY);
                                        // A point is kept when that exit time is non-negative and
                                        // within three slots.
                                        if (travelTime >= 0 && travelTime <= 3 * slot_duration)
                                        {
                                            generated++;
                                            gridSampling += gridX + c + gridY + "\n";
                                        }
                                    }
                                    gridX += 10;
                                }
                                gridY += 10;
                            }
                            // A sensor with no passing grid point writes no file this slot. The
                            // read below then fails into its catch.
                            if (generated != 0)
                            {
                                using (System.IO.FileStream fs = new System.IO.FileStream(samplingfile, System.IO.FileMode.Create))
                                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, Encoding.UTF8))
                                {
                                    sw.WriteLine(gridSampling);
                                }
                            }
                            // The line count uses the same rule as on slot 0: the trailing empty
                            // line is not a data row. A missing file leaves candidateLineCount at 0 and the
                            // catch ignores it.
                            try
                            {
                                // Lines are counted again so the filter knows how many rows to
                                // parse.
                                using (StreamReader sr = new StreamReader(samplingfile))
                                {
                                    do
                                    {
                                        sr.ReadLine();
                                        candidateLineCount++;
                                    }
                                    while (!sr.EndOfStream);
                                }
                            }
                            catch
                            {
                            }
                            // Without one-hop anchors the counts stay 0, so the sensor ends this
                            // slot with estimate 0,0 stored and traced.
                            if (S.apkts_sec.Count > 0)
                            {
                                try
                                {
                                    // Any failure while reading or parsing here is swallowed, and
                                    // the samples accepted before it still count.
                                    Matrix est = new Matrix(candidateLineCount - 1, 2);
                                    using (StreamReader sr = new StreamReader(samplingfile))
                                    {
                                        for (int q = 0; q < candidateLineCount - 1; q++)
                                        {
                                            string line = sr.ReadLine();
                                            string[] split;
                                            if (c == ",") split = line.Split(new char[] { ',' });
                                            else split = line.Split(new char[] { '\t' });

                                            for (int qq = 0; qq < 2; qq++)
                                            {
                                                est[q, qq] = double.Parse(split[qq]);
                                            }
                                            float lxpos = (float)est[q, 0];
                                            float lypos = (float)est[q, 1];

                                            int oneHopMatched = 0;
                                            int twoHopMatched = 0;
                                            foreach (AnchorMobility.AnchorPacket p1 in S.apkts_sec)
                                            {
                                                float dist = (float)Math.Sqrt(Math.Pow(p1.x - lxpos, 2) + Math.Pow(p1.y - lypos, 2));

                                                if (dist <= locatorRadius)
                                                    oneHopMatched++;
                                            }
                                            foreach (AnchorMobility.two_hop_apkts p1 in S.two_hop_apkts)
                                            {
                                                float dist = (float)Math.Sqrt(Math.Pow(p1.x - lxpos, 2) + Math.Pow(p1.y - lypos, 2));
                                                if ((dist >= locatorRadius) && (dist <= (2 * locatorRadius)))
                                                    twoHopMatched++;
                                            }
                                            // The same acceptance rule as on slot 0, applied to
                                            // grid candidates instead of random draws.
                                            if (twoHopMatched == S.two_hop_apkts.Count && oneHopMatched == S.apkts_sec.Count && oneHopMatched != 0 && twoHopMatched != 0)
                                            {
                                                twoHopSumX += lxpos;
                                                twoHopSumY += lypos;
                                                twoHopCount++;
                                                twoHopSampling += lxpos + c + lypos + "\n";
                                            }
                                            else if (oneHopMatched == S.apkts_sec.Count && oneHopMatched != 0 && twoHopMatched == 0)
                                            {
                                                oneHopSumX += lxpos;
                                                oneHopSumY += lypos;
                                                oneHopCount++;
                                                oneHopSampling += lxpos + c + lypos + "\n";
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                            // Two-hop samples take priority. The neighbor and heading filters run
                            // on them.
                            if (twoHopCount != 0)
                            {
                                // The file now holds only the accepted two-hop samples, one per
                                // line, and is read back below.
                                using (System.IO.FileStream fs = new System.IO.FileStream(samplingfile, System.IO.FileMode.Create))
                                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, Encoding.UTF8))
                                {
                                    sw.WriteLine(twoHopSampling);
                                }
                                // If the earlier sector files cannot be read, all of these stay 0.
                                double oldX = 0;
                                double lastX = 0;
                                double oldY = 0;
                                double lastY = 0;
                                double direction = 0;
                                double minDirection = 0;
                                double maxDirection = 0;
                                double slope = 0;
                                double sampleDirection = 0;
                                // xcal1 comes from two slots back and xcal2 from the last slot.
                                // Only their fifth rows, the stored estimates, are used.
                                Matrix xcal1 = new Matrix(5, 2);
                                Matrix xcal2 = new Matrix(5, 2);
                                // If either file is missing, the catch leaves old and last at 0,
                                // so direction and both bounds are 0. Only samples whose direction
                                // from (0,0) computes to exactly 0 then pass the heading test.
                                // This is the case on slot 1.
                                try
                                {
                                    using (StreamReader sr = new StreamReader(distributionfile))
                                    {
                                        for (int q = 0; q < 5; q++)
                                        {
                                            string line = sr.ReadLine();
                                            string[] split;
                                            if (c == ",") split = line.Split(new char[] { ',' });
                                            else split = line.Split(new char[] { '\t' });

                                            for (int qq = 0; qq < 2; qq++)
                                            {
                                                xcal1[q, qq] = double.Parse(split[qq]);
                                            }
                                        }
                                    }
                                    using (StreamReader sr = new StreamReader(distributionfile1))
                                    {
                                        for (int q = 0; q < 5; q++)
                                        {
                                            string line = sr.ReadLine();
                                            string[] split;
                                            if (c == ",") split = line.Split(new char[] { ',' });
                                            else split = line.Split(new char[] { '\t' });

                                            for (int qq = 0; qq < 2; qq++)
                                            {
                                                xcal2[q, qq] = double.Parse(split[qq]);
                                            }
                                        }
                                    }
                                    // Heading is taken from the estimate two slots back to the
                                    // last estimate.
                                    oldX = xcal1[4, 0];
                                    oldY = xcal1[4, 1];
                                    lastX = xcal2[4, 0];
                                    lastY = xcal2[4, 1];
                                    // This uses the same angle convention as the sectors. When
                                    // both estimates are equal, none of the axis tests match and
                                    // atan(0/0) gives NaN, which fails every quadrant test, so
                                    // direction stays 0 and the window is 0 to 45.
                                    if (oldX == lastX && lastY > oldY)
                                        direction = 270;
                                    else if (oldX == lastX && lastY < oldY)
                                        direction = 90;
                                    else if (oldY == lastY && lastX < oldX)
                                        direction = 180;
                                    else if (oldY == lastY && lastX > oldX)
                                        direction = 0;
                                    else
                                        slope = Math.Atan((lastY - oldY) / (oldX - lastX)) * (57);

                                    // Axis cases leave slope at 0 and skip the quadrant placement,
                                    // so their fixed direction stands.
                                    if (slope < 0)
                                        slope = -slope;
                                    //slope to degree in the same fraction
                                    if ((lastX > oldX) && (lastY < oldY)) // 0-90
                                    {
                                        direction = slope;
                                    }
                                    else if ((lastX < oldX) && (lastY < oldY)) //90-180
                                    {
                                        direction = 180 - slope;
                                    }
                                    else if ((lastX < oldX) && (lastY > oldY)) //180-270
                                    {
                                        direction = 180 + slope;
                                    }
                                    else if ((lastX > oldX) && (lastY > oldY)) //270-360
                                    {
                                        direction = 360 - slope;
                                    }
                                    // The heading window is ±45°, but it is not wrapped: above 315
                                    // the top is clamped to 359, and below 45 the bottom is clamped
                                    // to 0.
                                    if (direction <= 315)
                                        maxDirection = direction + 45;
                                    else
                                        maxDirection = 359;
                                    // Example: direction 20 gives a window of 0 to 65, and 330
                                    // gives 285 to 359.
                                    if (direction >= 45)
                                        minDirection = direction - 45;
                                    else
                                        minDirection = 0;
                                }
                                catch
                                {

                                }
                                // Samples that agree with every loaded neighbor and with the
                                // heading go to the full set. Samples that agree with the
                                // neighbors only go to the partial set.
                                int inDirection = 0;
                                int fullCount = 0;
                                float fullSumX = 0;
                                float fullSumY = 0;
                                string fullSampling = "";
                                // The rows match the twoHopCount lines just written to the
                                // sampling file.
                                Matrix est = new Matrix(twoHopCount, 2);
                                partialSampling = "";
                                int partialCount = 0;
                                float partialSumX = 0;
                                float partialSumY = 0;
                                using (StreamReader sr = new StreamReader(samplingfile))
                                {
                                    for (int q = 0; q < twoHopCount; q++)
                                    {
                                        string line = sr.ReadLine();
                                        string[] split;
                                        if (c == ",") split = line.Split(new char[] { ',' });
                                        else split = line.Split(new char[] { '\t' });

                                        for (int qq = 0; qq < 2; qq++)
                                        {
                                            est[q, qq] = double.Parse(split[qq]);
                                        }

                                        float xpos2 = (float)est[q, 0];
                                        float ypos2 = (float)est[q, 1];
                                        // matched counts the loaded neighbors whose ring contains
                                        // this sample. It has to reach radii_pkt.Count.
                                        int matched = 0;
                                        inDirection = 0;
                                        //angle between last estimate and sample
                                        if (lastX == xpos2 && ypos2 > lastY)
                                            sampleDirection = 270;
                                        else if (lastX == xpos2 && ypos2 < lastY)
                                            sampleDirection = 90;
                                        else if (lastY == ypos2 && xpos2 < lastX)
                                            sampleDirection = 180;
                                        else if (lastY == ypos2 && xpos2 > lastX)
                                            sampleDirection = 0;
                                        else
                                            sampleDirection = Math.Atan((ypos2 - lastY) / (lastX - xpos2)) * (57);

                                        // This is the direction from the last estimate to the
                                        // sample, with the same folding and quadrant placement as
                                        // the heading.
                                        if (sampleDirection < 0)
                                            sampleDirection = -sampleDirection;
                                        //slope to degree in the same fraction
                                        if ((xpos2 > lastX) && (ypos2 < lastY)) // 0-90
                                        {
                                            sampleDirection = 1 * sampleDirection;
                                        }
                                        else if ((xpos2 < lastX) && (ypos2 < lastY)) //90-180
                                        {
                                            sampleDirection = 180 - sampleDirection;
                                        }
                                        else if ((xpos2 < lastX) && (ypos2 > lastY)) //180-270
                                        {
                                            sampleDirection = 180 + sampleDirection;
                                        }
                                        else if ((xpos2 > lastX) && (ypos2 > lastY)) //270-360
                                        {
                                            sampleDirection = 360 - sampleDirection;
                                        }

                                        // The window is inclusive at both ends.
                                        if (sampleDirection >= minDirection && sampleDirection <= maxDirection)
                                        {
                                            inDirection++;
                                        }

                                        // For each neighbor, the sample's direction from the
                                        // neighbor's previous estimate picks one of its eight
                                        // radii. The sample matches if its distance lies between
                                        // that radius and the radius plus sensorRadius. Example:
                                        // r3 30 and sensorRadius 40 accept distances 30 to 70 at
                                        // 90–135°.
                                        foreach (AnchorMobility.radii_pkt rpkt in S.radii_pkt)
                                        {
                                            float angle = 0;
                                            // Distance from the neighbor's previous estimate to
                                            // the sample.
                                            float distance = (float)Math.Sqrt(Math.Pow(rpkt.estx - xpos2, 2) + Math.Pow(rpkt.esty - ypos2, 2));
                                            //angle between neighbor and sample
                                            if (rpkt.estx == xpos2 && ypos2 > rpkt.esty)
                                                angle = 270;
                                            else if (rpkt.estx == xpos2 && ypos2 < rpkt.esty)
                                                angle = 90;
                                            else if (rpkt.esty == ypos2 && xpos2 < rpkt.estx)
                                                angle = 180;
                                            else if (rpkt.esty == ypos2 && xpos2 > rpkt.estx)
                                                angle = 0;
                                            else
                                                angle = (float)Math.Atan((rpkt.esty - ypos2) / (rpkt.estx - xpos2)) * (57);

                                            // A sample exactly on the neighbor's estimate hits no
                                            // axis test and gets NaN, so it matches no sector for
                                            // that neighbor.
                                            if (angle < 0)
                                                angle = -1 * angle;
                                            //slope to degree in the same fraction
                                            if ((xpos2 > rpkt.estx) && (ypos2 < rpkt.esty)) // 0-90
                                            {
                                                angle = 1 * angle;
                                            }
                                            else if ((xpos2 < rpkt.estx) && (ypos2 < rpkt.esty)) //90-180
                                            {
                                                angle = 180 - angle;
                                            }
                                            else if ((xpos2 < rpkt.estx) && (ypos2 > rpkt.esty)) //180-270
                                            {
                                                angle = 180 + angle;
                                            }
                                            else if ((xpos2 > rpkt.estx) && (ypos2 > rpkt.esty)) //270-360
                                            {
                                                angle = 360 - angle;
                                            }

                                            if (angle >= 0 && angle < 45)
                                            {
                                                if (distance >= rpkt.r1 && distance <= rpkt.r1 + sensorRadius)
                                                    matched++;
                                            }
                                            else if (angle >= 45 && angle < 90)
                                            {
                                                if (distance >= rpkt.r2 && distance <= rpkt.r2 + sensorRadius)
                                                    matched++;
                                            }
                                            else if (angle >= 90 && angle < 135)
                                            {
                                                if (distance >= rpkt.r3 && distance <= rpkt.r3 + sensorRadius)
                                                    matched++;
                                            }
                                            else if (angle >= 135 && angle < 180)
                                            {
                                                if (distance >= rpkt.r4 && distance <= rpkt.r4 + sensorRadius)
                                                    matched++;
                                            }
                                            else if (angle >= 180 && angle < 225)
                                            {
                                                if (distance >= rpkt.r5 && distance <= rpkt.r5 + sensorRadius)
                                                    matched++;
                                            }
                                            else if (angle >= 225 && angle < 270)
                                            {
                                                if (distance >= rpkt.r6 && distance <= rpkt.r6 + sensorRadius)
                                                    matched++;
                                            }
                                            else if (angle >= 270 && angle < 315)
                                            {
                                                if (distance >= rpkt.r7 && distance <= rpkt.r7 + sensorRadius)
                                                    matched++;
                                            }
                                            else if (angle >= 315 && angle < 360)
                                            {
                                                if (distance >= rpkt.r8 && distance <= rpkt.r8 + sensorRadius)
                                                    matched++;
                                            }
                                        }

                                        // With no neighbors loaded, matched is 0 and both tests
                                        // fail, so the estimate falls back to the plain two-hop
                                        // mean.
                                        if (matched == S.radii_pkt.Count && matched != 0 && inDirection != 0)
                                        {
                                            fullSumX += xpos2;
                                            fullSumY += ypos2;
                                            fullCount++;
                                            fullSampling += xpos2 + c + ypos2 + "\n";
                                        }
                                        else if (matched == S.radii_pkt.Count && matched != 0)
                                        {
                                            partialSumX += xpos2;
                                            partialSumY += ypos2;
                                            partialCount++;
                                            partialSampling += xpos2 + c + ypos2 + "\n";
                                        }
                                    }
                                }
                                // The full set wins when it is not empty. The partial set is used
                                // only when no sample passed the heading.
                                if (fullCount != 0)
                                {
                                    estx = fullSumX / fullCount;
                                    esty = fullSumY / fullCount;
                                    estimateLine = estx + c + esty + c + fullCount;
                                    tmp_err_x = Math.Abs(estx - S.x);
                                    tmp_err_y = Math.Abs(esty - S.y);
                                    // When neighbors were used, neighbor packets are added to the
                                    // cost.
                                    sensoroperation += S.apkts_sec.Count + S.two_hop_apkts.Count + S.spkts.Count;
                                    susamplingno += fullCount;
                                    ResultOS += count + c + estx + c + esty + c + S.x + c + S.y + c + (int)Math.Sqrt(tmp_err_x * tmp_err_x + tmp_err_y * tmp_err_y) + c + S.apkts_sec.Count + c + S.two_hop_apkts.Count + c + S.spkts.Count + c + fullCount + c + "1-hop 2-hop and neighbors mdc" + c + "\n";
                                    errorSum += (int)Math.Sqrt(tmp_err_x * tmp_err_x + tmp_err_y * tmp_err_y);
                                    localizedCount++;
                                    // The sampling file is replaced with the full set, so this
                                    // slot's sector radii describe the samples behind the
                                    // estimate.
                                    using (System.IO.FileStream fs = new System.IO.FileStream(samplingfile, System.IO.FileMode.Create))
                                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, Encoding.UTF8))
                                    {
                                        sw.WriteLine(fullSampling);
                                    }
                                    using (System.IO.FileStream fs = new System.IO.FileStream(estimatedlocationfile, System.IO.FileMode.Create))
                                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, Encoding.UTF8))
                                    {
                                        sw.WriteLine(estimateLine);
                                    }
                                }
                                else if (partialCount != 0)
                                {
                                    // The mean of samples that satisfy all neighbors but lie
                                    // outside the heading window.
                                    estx = partialSumX / partialCount;
                                    esty = partialSumY / partialCount;
                                    estimateLine = estx + c + esty + c + partialCount;
                                    tmp_err_x = Math.Abs(estx - S.x);
                                    tmp_err_y = Math.Abs(esty - S.y);
                                    sensoroperation += S.apkts_sec.Count + S.two_hop_apkts.Count + S.spkts.Count;
                                    susamplingno += partialCount;
                                    ResultOS += count + c + estx + c + esty + c + S.x + c + S.y + c + (int)Math.Sqrt(tmp_err_x * tmp_err_x + tmp_err_y * tmp_err_y) + c + S.apkts_sec.Count + c + S.two_hop_apkts.Count + c + S.spkts.Count + c + partialCount + c + "1-hop 2-hop anchors and neighbors" + c + "\n";
                                    errorSum += (int)Math.Sqrt(tmp_err_x * tmp_err_x + tmp_err_y * tmp_err_y);
                                    localizedCount++;
                                    using (System.IO.FileStream fs = new System.IO.FileStream(samplingfile, System.IO.FileMode.Create))
                                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, Encoding.UTF8))
                                    {
                                        // Partial samples replace the file for the same reason as
                                        // the full set.
                                        sw.WriteLine(partialSampling);
                                    }
                                    using (System.IO.FileStream fs = new System.IO.FileStream(estimatedlocationfile, System.IO.FileMode.Create))
                                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, Encoding.UTF8))
                                    {
                                        sw.WriteLine(estimateLine);
                                    }
                                }
                                else
                                {
                                    // No sample satisfied the neighbors. The estimate is the
                                    // two-hop mean, and the sampling file keeps the two-hop
                                    // samples written at the top of this branch.
                                    estx = twoHopSumX / twoHopCount;
                                    esty = twoHopSumY / twoHopCount;
                                    tmp_err_x = Math.Abs(estx - S.x);
                                    tmp_err_y = Math.Abs(esty - S.y);
                                    sensoroperation += S.apkts_sec.Count + S.two_hop_apkts.Count;
                                    susamplingno += twoHopCount;
                                    // The neighbor column shows "--" because neighbors did not
                                    // shape this estimate.
                                    ResultOS += count + c + estx + c + esty + c + S.x + c + S.y + c + (int)Math.Sqrt(tmp_err_x * tmp_err_x + tmp_err_y * tmp_err_y) + c + S.apkts_sec.Count + c + S.two_hop_apkts.Count + c + "--" + c + twoHopCount + c + "1-hop and 2-hop anchors" + c + "\n";
                                    errorSum += (int)Math.Sqrt(tmp_err_x * tmp_err_x + tmp_err_y * tmp_err_y);
                                    localizedCount++;
                                    estimateLine = estx + c + esty + c + twoHopCount;
                                    using (System.IO.FileStream fs = new System.IO.FileStream(estimatedlocationfile, System.IO.FileMode.Create))
                                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, Encoding.UTF8))
                                    {
                                        sw.WriteLine(estimateLine);
                                    }
                                }
                            }
                            else if (oneHopCount != 0)
                            {
                                // The one-hop branch repeats the two-hop steps on the one-hop
                                // samples. The only differences are the row counts, the labels,
                                // and a fallback to the one-hop mean.
                                using (System.IO.FileStream fs = new System.IO.FileStream(samplingfile, System.IO.FileMode.Create))
                                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, Encoding.UTF8))
                                {
                                    sw.WriteLine(oneHopSampling);
                                }
                                double oldX = 0;
                                double lastX = 0;
                                double oldY = 0;
                                double lastY = 0;
                                double direction = 0;
                                double minDirection = 0;
                                double maxDirection = 0;
                                double slope = 0;
                                double sampleDirection = 0;
                                Matrix xcal1 = new Matrix(5, 2);
                                Matrix xcal2 = new Matrix(5, 2);
                                try
                                {
                                    using (StreamReader sr = new StreamReader(distributionfile))
                                    {
                                        for (int q = 0; q < 5; q++)
                                        {
                                            string line = sr.ReadLine();
                                            string[] split;
                                            if (c == ",") split = line.Split(new char[] { ',' });
                                            else split = line.Split(new char[] { '\t' });

                                            for (int qq = 0; qq < 2; qq++)
                                            {
                                                xcal1[q, qq] = double.Parse(split[qq]);
                                            }
                                        }
                                    }
                                    using (StreamReader sr = new StreamReader(distributionfile1))
                                    {
                                        for (int q = 0; q < 5; q++)
                                        {
                                            string line = sr.ReadLine();
                                            string[] split;
                                            if (c == ",") split = line.Split(new char[] { ',' });
                                            else split = line.Split(new char[] { '\t' });

                                            for (int qq = 0; qq < 2; qq++)
                                            {
                                                xcal2[q, qq] = double.Parse(split[qq]);
                                            }
                                        }
                                    }
                                    // The same heading source as the two-hop branch: the stored
                                    // estimates in the fifth rows of the two earlier sector files.
                                    oldX = xcal1[4, 0];
                                    oldY = xcal1[4, 1];
                                    lastX = xcal2[4, 0];
                                    lastY = xcal2[4, 1];
                                    if (oldX == lastX && lastY > oldY)
                                        direction = 270;
                                    else if (oldX == lastX && lastY < oldY)
                                        direction = 90;
                                    else if (oldY == lastY && lastX < oldX)
                                        direction = 180;
                                    else if (oldY == lastY && lastX > oldX)
                                        direction = 0;
                                    else
                                        slope = Math.Atan((lastY - oldY) / (oldX - lastX)) * (57);

                                    if (slope < 0)
                                        slope = -slope;
                                    //slope to degree in the same fraction
                                    if ((lastX > oldX) && (lastY < oldY)) // 0-90
                                    {
                                        direction = slope;
                                    }
                                    else if ((lastX < oldX) && (lastY < oldY)) //90-180
                                    {
                                        direction = 180 - slope;
                                    }
                                    else if ((lastX < oldX) && (lastY > oldY)) //180-270
                                    {
                                        direction = 180 + slope;
                                    }
                                    else if ((lastX > oldX) && (lastY > oldY)) //270-360
                                    {
                                        direction = 360 - slope;
                                    }
                                    // The same unwrapped ±45° window as the two-hop branch.
                                    if (direction <= 315)
                                        maxDirection = direction + 45;
                                    else
                                        maxDirection = 359;
                                    if (direction >= 45)
                                        minDirection = direction - 45;
                                    else
                                        minDirection = 0;
                                }
                                catch
                                {

                                }
                                int inDirection = 0;
                                int fullCount = 0;
                                float fullSumX = 0;
                                float fullSumY = 0;
                                string fullSampling = "";
                                // The rows match the oneHopCount lines just written to the
                                // sampling file.
                                Matrix est = new Matrix(oneHopCount, 2);
                                partialSampling = "";
                                int partialCount = 0;
                                float partialSumX = 0;
                                float partialSumY = 0;
                                using (StreamReader sr = new StreamReader(samplingfile))
                                {
                                    for (int q = 0; q < oneHopCount; q++)
                                    {
                                        string line = sr.ReadLine();
                                        string[] split;
                                        if (c == ",") split = line.Split(new char[] { ',' });
                                        else split = line.Split(new char[] { '\t' });

                                        for (int qq = 0; qq < 2; qq++)
                                        {
                                            est[q, qq] = double.Parse(split[qq]);
                                        }

                                        float xpos2 = (float)est[q, 0];
                                        float ypos2 = (float)est[q, 1];
                                        int matched = 0;
                                        inDirection = 0;
                                        //angle between last estimate and sample
                                        if (lastX == xpos2 && ypos2 > lastY)
                                            sampleDirection = 270;
                                        else if (lastX == xpos2 && ypos2 < lastY)
                                            sampleDirection = 90;
                                        else if (lastY == ypos2 && xpos2 < lastX)
                                            sampleDirection = 180;
                                        else if (lastY == ypos2 && xpos2 > lastX)
                                            sampleDirection = 0;
                                        else
                                            sampleDirection = Math.Atan((ypos2 - lastY) / (lastX - xpos2)) * (57);

                                        if (sampleDirection < 0)
                                            sampleDirection = -sampleDirection;
                                        //slope to degree in the same fraction
                                        if ((xpos2 > lastX) && (ypos2 < lastY)) // 0-90
                                        {
                                            sampleDirection = 1 * sampleDirection;
                                        }
                                        else if ((xpos2 < lastX) && (ypos2 < lastY)) //90-180
                                        {
                                            sampleDirection = 180 - sampleDirection;
                                        }
                                        else if ((xpos2 < lastX) && (ypos2 > lastY)) //180-270
                                        {
                                            sampleDirection = 180 + sampleDirection;
                                        }
                                        else if ((xpos2 > lastX) && (ypos2 > lastY)) //270-360
                                        {
                                            sampleDirection = 360 - sampleDirection;
                                        }

                                        if (sampleDirection >= minDirection && sampleDirection <= maxDirection)
                                        {
                                            inDirection++;
                                        }

                                        // The same ring test against each neighbor's sector radii
                                        // as in the two-hop branch.
                                        foreach (AnchorMobility.radii_pkt rpkt in S.radii_pkt)
                                        {
                                            float angle = 0;
                                            float distance = (float)Math.Sqrt(Math.Pow(rpkt.estx - xpos2, 2) + Math.Pow(rpkt.esty - ypos2, 2));
                                            //angle between neighbor and sample
                                            if (rpkt.estx == xpos2 && ypos2 > rpkt.esty)
                                                angle = 270;
                                            else if (rpkt.estx == xpos2 && ypos2 < rpkt.esty)
                                                angle = 90;
                                            else if (rpkt.esty == ypos2 && xpos2 < rpkt.estx)
                                                angle = 180;
                                            else if (rpkt.esty == ypos2 && xpos2 > rpkt.estx)
                                                angle = 0;
                                            else
                                                angle = (float)Math.Atan((rpkt.esty - ypos2) / (rpkt.estx - xpos2)) * (57);

                                            if (angle < 0)
                                                angle = -1 * angle;
                                            //slope to degree in the same fraction
                                            if ((xpos2 > rpkt.estx) && (ypos2 < rpkt.esty)) // 0-90
                                            {
                                                angle = 1 * angle;
                                            }
                                            else if ((xpos2 < rpkt.estx) && (ypos2 < rpkt.esty)) //90-180
                                            {
                                                angle = 180 - angle;
                                            }
                                            else if ((xpos2 < rpkt.estx) && (ypos2 > rpkt.esty)) //180-270
                                            {
                                                angle = 180 + angle;
                                            }
                                            else if ((xpos2 > rpkt.estx) && (ypos2 > rpkt.esty)) //270-360
                                            {
                                                angle = 360 - angle;
                                            }

                                            if (angle >= 0 && angle < 45)
                                            {
                                                if (distance >= rpkt.r1 && distance <= rpkt.r1 + sensorRadius)
                                                    matched++;
                                            }
                                            else if (angle >= 45 && angle < 90)
                                            {
                                                if (distance >= rpkt.r2 && distance <= rpkt.r2 + sensorRadius)
                                                    matched++;
                                            }
                                            else if (angle >= 90 && angle < 135)
                                            {
                                                if (distance >= rpkt.r3 && distance <= rpkt.r3 + sensorRadius)
                                                    matched++;
                                            }
                                            else if (angle >= 135 && angle < 180)
                                            {
                                                if (distance >= rpkt.r4 && distance <= rpkt.r4 + sensorRadius)
                                                    matched++;
                                            }
                                            else if (angle >= 180 && angle < 225)
                                            {
                                                if (distance >= rpkt.r5 && distance <= rpkt.r5 + sensorRadius)
                                                    matched++;
                                            }
                                            else if (angle >= 225 && angle < 270)
                                            {
                                                if (distance >= rpkt.r6 && distance <= rpkt.r6 + sensorRadius)
                                                    matched++;
                                            }
                                            else if (angle >= 270 && angle < 315)
                                            {
                                                if (distance >= rpkt.r7 && distance <= rpkt.r7 + sensorRadius)
                                                    matched++;
                                            }
                                            else if (angle >= 315 && angle < 360)
                                            {
                                                if (distance >= rpkt.r8 && distance <= rpkt.r8 + sensorRadius)
                                                    matched++;
                                            }
                                        }

                                        // Full and partial sets are split by the heading test
                                        // exactly as above.
                                        if (matched == S.radii_pkt.Count && matched != 0 && inDirection != 0)
                                        {
                                            fullSumX += xpos2;
                                            fullSumY += ypos2;
                                            fullCount++;
                                            fullSampling += xpos2 + c + ypos2 + "\n";
                                        }
                                        else if (matched == S.radii_pkt.Count && matched != 0)
                                        {
                                            partialSumX += xpos2;
                                            partialSumY += ypos2;
                                            partialCount++;
                                            partialSampling += xpos2 + c + ypos2 + "\n";
                                        }
                                    }
                                }
                                if (fullCount != 0)
                                {
                                    estx = fullSumX / fullCount;
                                    esty = fullSumY / fullCount;
                                    estimateLine = estx + c + esty + c + fullCount;
                                    tmp_err_x = Math.Abs(estx - S.x);
                                    tmp_err_y = Math.Abs(esty - S.y);
                                    sensoroperation += S.apkts_sec.Count + S.two_hop_apkts.Count + S.spkts.Count;
                                    susamplingno += fullCount;
                                    // The full-set row keeps the same label as in the two-hop
                                    // branch even though only one-hop samples fed it.
                                    ResultOS += count + c + estx + c + esty + c + S.x + c + S.y + c + (int)Math.Sqrt(tmp_err_x * tmp_err_x + tmp_err_y * tmp_err_y) + c + S.apkts_sec.Count + c + S.two_hop_apkts.Count + c + S.spkts.Count + c + fullCount + c + "1-hop 2-hop and neighbors mdc" + c + "\n";
                                    errorSum += (int)Math.Sqrt(tmp_err_x * tmp_err_x + tmp_err_y * tmp_err_y);
                                    localizedCount++;
                                    using (System.IO.FileStream fs = new System.IO.FileStream(samplingfile, System.IO.FileMode.Create))
                                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, Encoding.UTF8))
                                    {
                                        sw.WriteLine(fullSampling);
                                    }
                                    using (System.IO.FileStream fs = new System.IO.FileStream(estimatedlocationfile, System.IO.FileMode.Create))
                                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, Encoding.UTF8))
                                    {
                                        sw.WriteLine(estimateLine);
                                    }
                                }
                                else if (partialCount != 0)
                                {
                                    estx = partialSumX / partialCount;
                                    esty = partialSumY / partialCount;
                                    estimateLine = estx + c + esty + c + partialCount;
                                    tmp_err_x = Math.Abs(estx - S.x);
                                    tmp_err_y = Math.Abs(esty - S.y);
                                    sensoroperation += S.apkts_sec.Count + S.two_hop_apkts.Count + S.spkts.Count;
                                    susamplingno += partialCount;
                                    // The partial row is labelled without two-hop anchors, since
                                    // none were accepted here.
                                    ResultOS += count + c + estx + c + esty + c + S.x + c + S.y + c + (int)Math.Sqrt(tmp_err_x * tmp_err_x + tmp_err_y * tmp_err_y) + c + S.apkts_sec.Count + c + S.two_hop_apkts.Count + c + S.spkts.Count + c + partialCount + c + "1-hop anchors and neighbors" + c + "\n";
                                    errorSum += (int)Math.Sqrt(tmp_err_x * tmp_err_x + tmp_err_y * tmp_err_y);
                                    localizedCount++;
                                    using (System.IO.FileStream fs = new System.IO.FileStream(samplingfile, System.IO.FileMode.Create))
                                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, Encoding.UTF8))
                                    {
                                        sw.WriteLine(partialSampling);
                                    }
                                    using (System.IO.FileStream fs = new System.IO.FileStream(estimatedlocationfile, System.IO.FileMode.Create))
                                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, Encoding.UTF8))
                                    {
                                        sw.WriteLine(estimateLine);
                                    }
                                }
                                else
                                {
                                    // No sample satisfied the neighbors, so the estimate is the
                                    // one-hop mean and the sampling file keeps the one-hop
                                    // samples.
                                    estx = oneHopSumX / oneHopCount;
                                    esty = oneHopSumY / oneHopCount;
                                    tmp_err_x = Math.Abs(estx - S.x);
                                    tmp_err_y = Math.Abs(esty - S.y);
                                    sensoroperation += S.apkts_sec.Count + S.two_hop_apkts.Count;
                                    susamplingno += oneHopCount;
                                    ResultOS += count + c + estx + c + esty + c + S.x + c + S.y + c + (int)Math.Sqrt(tmp_err_x * tmp_err_x + tmp_err_y * tmp_err_y) + c + S.apkts_sec.Count + c + S.two_hop_apkts.Count + c + "--" + c + oneHopCount + c + "1-hop anchors" + c + "\n";
                                    errorSum += (int)Math.Sqrt(tmp_err_x * tmp_err_x + tmp_err_y * tmp_err_y);
                                    localizedCount++;
                                    estimateLine = estx + c + esty + c + oneHopCount;
                                    using (System.IO.FileStream fs = new System.IO.FileStream(estimatedlocationfile, System.IO.FileMode.Create))
                                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, Encoding.UTF8))
                                    {
                                        sw.WriteLine(estimateLine);
                                    }
                                }
                            }
                            // The sector file written here is read at slot k+1 by neighbors and as
                            // this sensor's last estimate, and at slot k+2 as its older estimate.
                            if (!(oneHopCount == 0 && twoHopCount == 0))
                            {
                                string sectors = "";
                                // Named with the current slot number. The two files read above
                                // used k-1 and k-2.
                                string distributionfilec = path + "\\slot" + (counter / slot_duration) + "_sectors_of_sensor" + count + "." + extension;
                                rad1 = 0;
                                rad2 = 0;
                                rad3 = 0;
                                rad4 = 0;
                                rad5 = 0;
                                rad6 = 0;
                                rad7 = 0;
                                rad8 = 0;
                                // The same line count rule as on slot 0: the trailing empty line
                                // is not a data row.
                                int lineCount = 0;
                                using (StreamReader sr = new StreamReader(samplingfile))
                                {
                                    do
                                    {
                                        sr.ReadLine();
                                        lineCount++;
                                    }
                                    while (!sr.EndOfStream);
                                }
                                Matrix est = new Matrix(lineCount - 1, 2);
                                using (StreamReader sr = new StreamReader(samplingfile))
                                {
                                    for (int q = 0; q < lineCount - 1; q++)
                                    {
                                        string line = sr.ReadLine();
                                        string[] split;
                                        if (c == ",") split = line.Split(new char[] { ',' });
                                        else split = line.Split(new char[] { '\t' });

                                        for (int qq = 0; qq < 2; qq++)
                                        {
                                            est[q, qq] = double.Parse(split[qq]);
                                        }

                                        float xpos2 = (float)est[q, 0];
                                        float ypos2 = (float)est[q, 1];
                                        float degree = 0;
                                        // Distance from the new estimate to each sample in the set
                                        // that produced it.
                                        float d = ((float)Math.Sqrt(Math.Pow(estx - xpos2, 2) + Math.Pow(esty - ypos2, 2)));
                                        //angle between estimate and sample
                                        if (estx == xpos2 && ypos2 >= esty)
                                            degree = 270;
                                        else if (estx == xpos2 && ypos2 <= esty)
                                            degree = 90;
                                        else if (esty == ypos2 && xpos2 < estx)
                                            degree = 180;
                                        else if (esty == ypos2 && xpos2 > estx)
                                            degree = 0;
                                        else
                                            degree = (float)Math.Atan((esty - ypos2) / (estx - xpos2)) * (57);

                                        // The same folding and quadrant placement as on slot 0.
                                        // Here the last sector also includes 360.
                                        if (degree < 0)
                                            degree = -1 * degree;
                                        //slope to degree in the same fraction
                                        if ((xpos2 > estx) && (ypos2 < esty)) // 0-90
                                        {
                                            degree = 1 * degree;
                                        }
                                        else if ((xpos2 < estx) && (ypos2 < esty)) //90-180
                                        {
                                            degree = 180 - degree;
                                        }
                                        else if ((xpos2 < estx) && (ypos2 > esty)) //180-270
                                        {
                                            degree = 180 + degree;
                                        }
                                        else if ((xpos2 > estx) && (ypos2 > esty)) //270-360
                                        {
                                            degree = 360 - degree;
                                        }

                                        if (degree >= 0 && degree < 45)
                                        {
                                            if (Math.Max(rad1, d) > rad1)
                                                rad1 = d;
                                        }
                                        else if (degree >= 45 && degree < 90)
                                        {
                                            if (Math.Max(rad2, d) > rad2)
                                                rad2 = d;
                                        }
                                        else if (degree >= 90 && degree < 135)
                                        {
                                            if (Math.Max(rad3, d) > rad3)
                                                rad3 = d;
                                        }
                                        else if (degree >= 135 && degree < 180)
                                        {
                                            if (Math.Max(rad4, d) > rad4)
                                                rad4 = d;
                                        }
                                        else if (degree >= 180 && degree < 225)
                                        {
                                            if (Math.Max(rad5, d) > rad5)
                                                rad5 = d;
                                        }
                                        else if (degree >= 225 && degree < 270)
                                        {
                                            if (Math.Max(rad6, d) > rad6)
                                                rad6 = d;
                                        }
                                        else if (degree >= 270 && degree < 315)
                                        {
                                            if (Math.Max(rad7, d) > rad7)
                                                rad7 = d;
                                        }
                                        else if (degree >= 315 && degree <= 360)
                                        {
                                            if (Math.Max(rad8, d) > rad8)
                                                rad8 = d;
                                        }
                                    }
                                }
                                // The same five-row layout as on slot 0, so neighbors and the
                                // heading code parse it the same way.
                                sectors = rad1 + c + rad2 + "\n" + rad3 + c + rad4 + "\n" + rad5 + c + rad6 + "\n" + rad7 + c + rad8 + "\n" + estx + c + esty;
                                using (System.IO.FileStream fs = new System.IO.FileStream(distributionfilec, System.IO.FileMode.Create))
                                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, Encoding.UTF8))
                                {
                                    sw.WriteLine(sectors);
                                }
                            }
                        }
                        else
                        {
                            // A dead sensor keeps its last stored estimate for the trace and the
                            // stored fields.
                            estx = S.estx;
                            esty = S.esty;
                        }
                        // This runs for every sensor, alive or not, so dead sensors are still
                        // charged and traced with their last estimate, and count includes them.
                        double st = 0;
                        if (S.apkts_sec.Count > 0) st = 0.4;
                        else st = 0;
                        battery.DecrProcessingEnergy(S, st, computationpower);
                        trace.Localize_Trace(path1, "L", counter + 3 * S.rcvtime, "S" + S.ID, S.x, S.y, (int)estx, (int)esty, S.ResidualEnergy);
                        S.estx = (int)estx;
                        S.esty = (int)esty;
                        // count also covers dead sensors here, keeping file indices aligned with
                        // asensor.
                        count++;
                    }

                }

                //plot
                trace.Percent_Residual_Energy(path1, asensor, counter / slot_duration, initialenergy);

                // Integer division truncates both averages. With localizedCount 0 they stay 0.
                if (localizedCount != 0)
                {
                    // Example: errorSum 250 over 12 localized sensors gives 20, truncated from
                    // 20.8.
                    avgError = errorSum / localizedCount;
                    avgSamples = susamplingno / localizedCount;
                }

                // The localized share is localizedCount over all sensors, dead ones included on later slots
                // but only live ones on slot 0. For example, 45 localized out of 50 gives 90%.
                if (count != 0 && localizedCount != 0)
                {
                    Per = ((float)localizedCount / count) * 100;
                }

                // The per-slot report is the rows followed by the summary lines, overwritten if
                // the slot is rerun.
                using (System.IO.FileStream f = new System.IO.FileStream(path + "\\Secure_MCL_MP_of_slot" + (counter / slot_duration) + "." + extension, System.IO.FileMode.Create))
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(f, Encoding.UTF8))
                {
                    // avgError / sensorRadius divides an int by a float, so the percent error
                    // keeps its fraction. Example: 12 / 40 gives 0.3 R.
                    sw.WriteLine(ResultOS + "\n\n\nAverage" + c + "error = " + c + avgError + c + "m\nPercent" + c + " error = " + c + avgError / sensorRadius + c + "R\nCommunication" + c + "cost = " + c + sensoroperation + c + "packet\nAvg.Number of" + c + "samples = " + c + avgSamples + c + "sample\nLocalized" + c + "sensors =" + c + Per + c + "%");
                }

                // The tab layout adds empty fields so each value sits under its two-line tab
                // header. The comma layout writes the five values side by side.
                if (delimiter == 1)
                    totalsRow += counter / slot_duration + c + avgError / sensorRadius + c + c + c + sensoroperation + c + c + c + avgSamples + c + c + Per;
                else
                    totalsRow += counter / slot_duration + c + avgError / sensorRadius + c + sensoroperation + c + avgSamples + c + Per;

                // Slot 0 creates the totals file with its header. Later slots only append a row.
                if (counter == 0)
                {
                    using (System.IO.FileStream f = new System.IO.FileStream(path + "\\Secure_MCL_MP_total_results." + extension, System.IO.FileMode.Create))
                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(f, Encoding.UTF8))
                    {
                        if (delimiter == 1)
                            sw.WriteLine("Slot" + c + "Localization" + c + "Communication" + c + "Number of" + c + "Localized\nNo." + c + "Error \"R\"" + c + c + "Cost \"packet\"" + c + "samples \"sample\"" + c + "Sensors \"%\"\n===================================================================\n" + totalsRow);
                        else
                            sw.WriteLine("Slot" + c + "Localization" + c + "Communication" + c + "Number of" + c + "Localized\nNo." + c + "Error \"R\"" + c + "Cost \"packet\"" + c + "samples \"sample\"" + c + "Sensors \"%\"\n" + totalsRow);
                    }
                }
                else
                {
                    // FileMode.Append opens the file at its end, or creates it when it is missing.
                    using (System.IO.FileStream f = new System.IO.FileStream(path + "\\Secure_MCL_MP_total_results." + extension, System.IO.FileMode.Append))
                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(f, Encoding.UTF8))
                    {
                        sw.WriteLine(totalsRow);
                    }
                }

            }
        }
    }
}
