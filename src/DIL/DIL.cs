/*
 * Estimates sensor positions from one locator's beam angle and two beacon ranges, then draws and
 * logs each estimate, all during construction. The constructor runs set_parameters, connect, send
 * and localize in that order: connect reads the fields set_parameters fills, send reads the
 * connections connect builds, and localize reads the packets send adds. connect links each sensor
 * to locators whose beam turns onto it and to beacons near it. localize cuts the beam line with a
 * range circle around each beacon, takes the midpoint of the closest crossing pair, draws it, and
 * writes error rows and averages to the file at textbox.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using networkdll;
using System.Collections;
using System.IO;

namespace DIL
{
    /// <summary>
    /// The whole pipeline runs inside the constructor, so building an instance is what draws and
    /// writes the output; afterwards the instance holds the settings copied by set_parameters and
    /// the timing fields from the run.
    /// </summary>
    public class DIL
    {
        /// <summary>
        /// Largest locator-to-sensor distance at which connect will link them, in the same units as
        /// the x and y positions; the test is inclusive, so a sensor exactly this far away still
        /// qualifies.
        /// </summary>
        public float locatorRadius = 0.0f;
       
        /// <summary>
        /// Largest beacon-to-sensor distance for a link in connect, also inclusive. It is tested
        /// per beacon, so it decides how many beacons a sensor pairs with each locator, and
        /// localize needs two of them on the same locator.
        /// </summary>
        public float beaconRadius = 0.0f;
        /// <summary>
        /// Width in degrees of the window a locator's beam may turn through: a sensor at bearing b
        /// is linked only when l.sangle &lt;= b &lt;= l.sangle + sweepangle. With sangle 30 and
        /// sweepangle 45, bearings 30 to 75 qualify and 76 does not.
        /// </summary>
        public float sweepangle = 0.0f;
        public object sender = null;
        public PaintEventArgs e = null;
        public string textbox;
        public ArrayList asensor = new ArrayList();
        public ArrayList alocator = new ArrayList();
        public ArrayList abeacon = new ArrayList();
        public bool checkBox1;
        public bool checkBox2;
        public int textBox1;
        public int textBox3;
        public double textBox2;
        /// <summary>
        /// Used only on the checkBox2 path, one r.Next(100) per sensor whose first two packets
        /// share a locator. The seed comes from the clock tick count cast to int, so two instances
        /// built within the same tick draw the same sequence.
        /// </summary>
        public Random r = new Random((int)DateTime.Now.Ticks);
        /// <summary>
        /// Start angles in degrees for the locators at positions 0 to 7 of alocator; connect copies
        /// sangle1 to the first locator, sangle2 to the second and so on. Locators at position 8
        /// and beyond keep whatever sangle they already carry.
        /// </summary>
        public int sangle1;
        public int sangle2;
        public int sangle3;
        public int sangle4;
        public int sangle5;
        public int sangle6;
        public int sangle7;
        public int sangle8;

        /// <summary>
        /// DateTime tick stamps, in 100-nanosecond units, taken by localize just before its sensor
        /// loop and just after it.
        /// </summary>
        public long start;
        public long end;
        /// <summary>
        /// end minus start in ticks; localize divides it by 10,000 to report whole milliseconds.
        /// </summary>
        public long executiontime;

        /// <summary>
        /// The call order is required: connect reads the fields set_parameters writes, send reads
        /// the Connections lists connect rebuilds, and localize reads the bpkts lists send fills.
        /// Drawing and file output both happen here, so the caller must pass a PaintEventArgs with
        /// a usable Graphics and, when either checkbox is set, a writable path in textbox.
        /// </summary>
        public DIL(Object sender, PaintEventArgs e, ArrayList asensor, ArrayList alocator, ArrayList abeacon,
            bool checkBox1,bool checkBox2,int textBox1, double textBox2,
            int textBox3, float locatorRadius, float beaconRadius, float sweepangle, int sangle1, int sangle2, int sangle3, int sangle4, int sangle5,
            int sangle6, int sangle7, int sangle8, string textbox)
        {

            set_parameters(locatorRadius, beaconRadius, sweepangle, sangle1, sangle2, sangle3, sangle4, sangle5, sangle6, sangle7, sangle8);

            connect(asensor, abeacon, alocator);

            send(asensor);

            localize(sender, e, asensor, checkBox1, checkBox2, textBox1, textBox2, textBox3, locatorRadius, beaconRadius, sweepangle, textbox);

        }       

        /// <summary>
        /// Copies values only and draws nothing; because connect reads these fields rather than
        /// parameters, changing the radii or angles between runs means calling this method again
        /// before connect.
        /// </summary>
        public void set_parameters(float locatorRadius, float beaconRadius, float sweepangle, int sangle1, int sangle2, int sangle3, int sangle4, int sangle5,
            int sangle6, int sangle7, int sangle8)
        {
            
            this.beaconRadius = beaconRadius;

            this.locatorRadius = locatorRadius;
            
            this.sweepangle = sweepangle;
            this.sangle1 = sangle1;
            this.sangle2 = sangle2;
            this.sangle3 = sangle3;
            this.sangle4 = sangle4;
            this.sangle5 = sangle5;
            this.sangle6 = sangle6;
            this.sangle7 = sangle7;
            this.sangle8 = sangle8;
        }

       
        /// <summary>
        /// Rebuilds every sensor's Connections and bpkts from empty, so earlier links are dropped.
        /// For each sensor it visits locators in alocator order and, within each locator, beacons
        /// in abeacon order; a link is added when the sensor is inside locatorRadius, the beacon is
        /// inside beaconRadius of the sensor, and the sensor's bearing falls in the locator's sweep
        /// window. That nesting means a sensor's links, and later its packets, come grouped by
        /// locator, which localize's check of the first two packets depends on.
        /// </summary>
        public void connect(ArrayList asensor, ArrayList abeacon, ArrayList alocator)
        {
            for (int i = 0; i < asensor.Count; i++)
            {
                AnchorMobility.WirelessSensor s = (AnchorMobility.WirelessSensor)asensor[i];
                // bpkts is emptied here rather than in send, because send only appends; running
                // send again without a fresh connect would add a second copy of each packet.
                s.bpkts = new ArrayList();

                s.Connections = new ArrayList();

                for (int j = 0; j < alocator.Count; j++)
                {
                    AnchorMobility.Locator l = (AnchorMobility.Locator)alocator[j];
                    // This reset runs again for every sensor, so each of the first eight locators
                    // starts each sensor's pass from its configured angle; a rotation carried
                    // forward applies within that sensor's pass over the beacons, and across
                    // sensors only for locators past the eighth.
                    if (j == 0) l.sangle = sangle1;
                    if (j == 1) l.sangle = sangle2;
                    if (j == 2) l.sangle = sangle3;
                    if (j == 3) l.sangle = sangle4;
                    if (j == 4) l.sangle = sangle5;
                    if (j == 5) l.sangle = sangle6;
                    if (j == 6) l.sangle = sangle7;
                    if (j == 7) l.sangle = sangle8;
                    // Straight-line distance from locator to sensor, tested against locatorRadius
                    // inside the beacon loop; for a locator at (0,0) and a sensor at (30,40) it is
                    // 50.
                    float dist = (float)Math.Sqrt(Math.Pow((l.x - s.x), 2) + Math.Pow((l.y - s.y), 2));
                    // Bearing of the sensor from the x direction, in whole degrees from 0 to 89,
                    // using 57 as the radian-to-degree factor and flooring. For (30,40) from
                    // (0,0): acos(30/50) = 0.9273, times 57 is 52.86, so angle1 is 52. A sensor
                    // straight along y gives acos(0) * 57 = 89.5, floored to 89.
                    int angle1 = (int)Math.Floor(Math.Acos(Math.Abs(s.x - l.x) / (dist)) * 57);
                    // Same measure taken from the y direction: acos(40/50) = 0.6435, times 57 is
                    // 36.68, so angle2 is 36. Because of the factor and the floors, angle1 +
                    // angle2 comes to 88 or 89 rather than 90.
                    int angle2 = (int)Math.Floor(Math.Acos(Math.Abs(s.y - l.y) / (dist)) * 57);
                    // angle3, angle4 and angle5 place the bearing in the 90s, 180s and 270s for
                    // the other three sides; only the one matching the sensor's side is tested
                    // below. A sensor at (-30,40) from (0,0) gets angle2 = 36 and so angle3 = 126.
                    int angle3 = angle2 + 90;
                    int angle4 = angle1 + 180;
                    int angle5 = 270 + angle2;
                    

                    // Each beacon is checked separately, and the bearing depends only on sensor
                    // and locator, so one sensor and one locator yield one link per beacon within
                    // beaconRadius, all with the same stored angle. With three such beacons and
                    // the bearing in the window, the sensor gets three links to that locator in
                    // abeacon order.
                    for (int k = 0; k < abeacon.Count; k++)
                    {
                        AnchorMobility.Beacon b = (AnchorMobility.Beacon)abeacon[k];
                        float beaconSensorDist = (float)Math.Sqrt(Math.Pow((b.x - s.x), 2) + Math.Pow((b.y - s.y), 2));
                        // The locator test does not depend on the beacon, so a sensor outside
                        // locatorRadius gets no link from this locator whatever the beacons are;
                        // both comparisons are inclusive.
                        if (dist <= locatorRadius && beaconSensorDist <= beaconRadius)
                        {

                            // The stored angle is the locator angle at the moment of linking minus
                            // this offset, and localize adds 5 back (angles[0] + 5) before
                            // building the beam line. A link at bearing 52 is stored as 47 and
                            // used again as 52.
                            int error = 5;
                            // The four branch conditions together cover every sensor position
                            // exactly once and pick which bearing to test: angle1 here, then
                            // angle3, angle4 and angle5. A sensor straight above or below the
                            // locator (equal x) falls in this branch when its y is not smaller,
                            // and in the third branch otherwise.
                            if (s.x >= l.x && s.y >= l.y)
                            {
                                // Inclusive window from the locator's current angle up by
                                // sweepangle. Because l.sangle may already have been turned for an
                                // earlier beacon or sensor, a bearing below the current angle is
                                // skipped even if it was inside the configured window.
                                if (angle1 >= l.sangle && angle1 <= l.sangle + sweepangle)
                                {


                                    // When the beam already points exactly at the bearing, the
                                    // link is recorded without turning and l.sangle stays as it
                                    // is.
                                    if (angle1 == l.sangle && angle1 <= l.sangle + sweepangle)
                                    {
                                        // WirelessSensorConnection gets the beacon, the locator,
                                        // the sensor and the offset angle; send later reads its
                                        // sBeacon, sLocator and Sangle.
                                        s.Connections.Add(new AnchorMobility.WirelessSensorConnection(b, l, s,(l.sangle - error)));
                                    }
                                    else
                                    {
                                        // This steps the locator's sangle one degree at a time
                                        // until it equals the sensor's bearing, then records the
                                        // link. The change to l.sangle stays on the locator
                                        // object. Later sensors and beacons in this same call are
                                        // therefore tested against the rotated angle, so the order
                                        // of asensor, alocator and abeacon affects which links
                                        // form. The loop makes at most sweepangle steps.
                                        for (int m = 1; m <= sweepangle + 1; m++)
                                        {
                                            if (angle1 == l.sangle)
                                            {
                                                s.Connections.Add(new AnchorMobility.WirelessSensorConnection(b, l, s, (l.sangle - error)));
                                                break;
                                            }

                                            // Worked case: sangle 30, sweepangle 45, bearing 52.
                                            // The loop adds one per pass and matches on pass 23
                                            // with l.sangle at 52, storing 47. The bound of
                                            // sweepangle + 1 passes, 46 here, is enough whenever
                                            // l.sangle starts at a whole number, since the bearing
                                            // is at most sweepangle above it. The next beacon for
                                            // the same sensor then takes the equality branch at
                                            // 52.
                                            l.sangle = l.sangle + 1;
                                        }
                                    }

                                }

                            }
                            else if (s.x < l.x && s.y >= l.y)
                            {
                                // Sensor with smaller x and y not smaller than the locator's: the
                                // bearing tested is angle3, in 90 to 179, with the same window,
                                // equality and stepping logic as the first branch.
                                if (angle3 >= l.sangle && angle3 <= l.sangle + sweepangle)
                                {

                                    if (angle3 == l.sangle && angle3 <= l.sangle + sweepangle)
                                    {
                                        s.Connections.Add(new AnchorMobility.WirelessSensorConnection(b, l, s, (l.sangle - error)));
                                    }
                                    else
                                    {
                                        // Same stepping as the first branch, stopping once
                                        // l.sangle reaches angle3 and leaving it there.
                                        for (int m = 1; m <= sweepangle + 1; m++)
                                        {
                                            if (angle3 == l.sangle)
                                            {
                                                s.Connections.Add(new AnchorMobility.WirelessSensorConnection(b, l, s, (l.sangle - error)));
                                                break;
                                            }

                                            l.sangle = l.sangle + 1;
                                        }
                                    }

                                }

                            }
                            else if (s.x <= l.x && s.y < l.y)
                            {
                                // Sensor with x not larger and y smaller: angle4 = angle1 + 180,
                                // in 180 to 269. Equal x with smaller y also lands here.
                                if (angle4 >= l.sangle && angle4 <= l.sangle + sweepangle)
                                {

                                    if (angle4 == l.sangle && angle4 <= l.sangle + sweepangle)
                                    {

                                        s.Connections.Add(new AnchorMobility.WirelessSensorConnection(b, l, s, (l.sangle - error)));
                                    }
                                    else
                                    {
                                        // Turns the locator up to angle4 one degree per pass and
                                        // records the link when it arrives; l.sangle keeps the new
                                        // value afterwards.
                                        for (int m = 1; m <= sweepangle + 1; m++)
                                        {
                                            if (angle4 == l.sangle)
                                            {
                                                s.Connections.Add(new AnchorMobility.WirelessSensorConnection(b, l, s, (l.sangle - error)));
                                                break;
                                            }
                                            l.sangle = l.sangle + 1;
                                        }
                                    }

                                }

                            }

                            else if (s.x > l.x && s.y < l.y)
                            {
                                // Remaining case, larger x and smaller y: angle5 = 270 + angle2,
                                // in 270 to 359.
                                if (angle5 >= l.sangle && angle5 <= l.sangle + sweepangle)
                                {

                                    if (angle5 == l.sangle && angle5 <= l.sangle + sweepangle)
                                    {
                                        s.Connections.Add(new AnchorMobility.WirelessSensorConnection(b, l, s, (l.sangle - error)));
                                    }
                                    else
                                    {
                                        // Same stepping up to angle5. For locators past the
                                        // eighth, a beam turned this far stays near 360, so later
                                        // sensors with lower bearings no longer fall in its
                                        // window.
                                        for (int m = 1; m <= sweepangle + 1; m++)
                                        {
                                            if (angle5 == l.sangle)
                                            {
                                                s.Connections.Add(new AnchorMobility.WirelessSensorConnection(b, l, s, (l.sangle - error)));
                                                break;
                                            }
                                            l.sangle = l.sangle + 1;
                                        }
                                    }

                                }

                            }

                        }
                    }

                }

            }

        }
        

        /// <summary>
        /// Turns every connection into a bpkt on the same sensor, carrying the beacon's id and
        /// position, the locator's id and position, and the stored angle. Packets keep the
        /// Connections order, so they stay grouped by locator. Because it appends, it depends on
        /// connect having just emptied bpkts.
        /// </summary>
        public void send(ArrayList asensor)
        {
            foreach (AnchorMobility.WirelessSensor s in asensor)
                foreach (AnchorMobility.WirelessSensorConnection c in s.Connections)
                    s.bpkts.Add(new AnchorMobility.bpkt(c.sBeacon.id, c.sBeacon.x, c.sBeacon.y, c.sLocator.id, c.sLocator.x, c.sLocator.y, c.Sangle));

        }

        /// <summary>
        /// For each sensor it copies the packets into parallel arrays, and once two packets have
        /// been seen it runs each enabled path one time: checkBox1 with exact ranges and a fixed
        /// exponent of 2, checkBox2 with ranges perturbed through textBox1, textBox2 and textBox3.
        /// Each estimate is drawn, compared with the sensor's actual x and y, and appended as a
        /// row; after all sensors, the rows and averages go to the file at textbox. e is read
        /// before anything else, so it must carry a usable Graphics.
        /// </summary>
        public void localize(object sender, PaintEventArgs e, ArrayList asensor,bool checkBox1,bool checkBox2,int textBox1,
            double textBox2,int textBox3,float locatorRadius, float beaconRadius, float sweepangle, string textbox)
        {
            // Estimates are drawn straight in sensor coordinates, without any transform, with the
            // brown stock brush.
            Graphics g = e.Graphics;
            Brush brush = Brushes.Brown;

            // Rows collected for the two paths: sa for checkBox1 and sb for checkBox2, each row
            // ending in a newline.
            string sa = "";
            string sb = "";
            // Summary text per path; each stays empty until that path produces its first estimate,
            // and the summary line in the file then shows no count or average.
            string fileA = "";
            string fileB = "";
            // Elapsed milliseconds as text with a leading space, shared by both summaries.
            string executiontimes = "";

            // i numbers sensors by their position in asensor; j and k are the checkBox2 path's
            // error sum and estimate count, j1 and k1 the same for checkBox1. All four run across
            // every sensor of the call.
            int i = 0;
            int j = 0;
            int k = 0;



            int j1 = 0;
            int k1 = 0;

            // The timed span covers both estimation paths and all drawing, but not the file writes
            // after the loop.
            start = DateTime.Now.Ticks;


            // Sensors are taken in asensor order; i moves on at the end of each pass whether or
            // not an estimate was made.
            foreach (AnchorMobility.WirelessSensor s in asensor)
            {
                // Capacity of 100 packets per sensor, or one per packet when more arrived. Only
                // indices 0 and 1 are ever read.
                int[] bidarray = new int[Math.Max(100, s.bpkts.Count)];
                int[] bxarray = new int[Math.Max(100, s.bpkts.Count)];
                int[] byarray = new int[Math.Max(100, s.bpkts.Count)];
                int[] lidarray = new int[Math.Max(100, s.bpkts.Count)];
                int[] lxarray = new int[Math.Max(100, s.bpkts.Count)];
                int[] lyarray = new int[Math.Max(100, s.bpkts.Count)];
                // angles[0], the first packet's stored angle, is the sensor's bearing from that
                // locator minus 5.
                int[] angles = new int[Math.Max(100, s.bpkts.Count)];
                // count tallies this sensor's packets seen so far, and is checked against 2 below.
                int count = 0;

                // Packets come in the order send added them, grouped by locator in alocator order,
                // so the first two share a locator only if the first locator that reached this
                // sensor linked it through at least two beacons.
                foreach (AnchorMobility.bpkt p in s.bpkts)
                {
                    // The slot is the packet's index; the arrays hold at least bpkts.Count
                    // entries, so these writes stay in range however many packets arrive.
                    lidarray[count] = p.lID;

                    lxarray[count] = p.lx;
                    lyarray[count] = p.ly;
                    angles[count] = p.sangle;

                    bidarray[count] = p.bID;
                    bxarray[count] = p.bx;
                    byarray[count] = p.by; 
                    count++;

                    // Exact-range path: the ranges come back equal to the true beacon-to-sensor
                    // distances, so any gap between estimate and true position comes from the beam
                    // angle and the rounding steps.
                    if (checkBox1 == true)
                    {
                        // count == 2 fires the estimate exactly once per sensor, after two packets,
                        // even when the sensor has more. Both beacons are then combined with the
                        // beam of the single shared locator at index 0.
                        if (s.bpkts.Count >= 2 & lidarray[0] == lidarray[1] && count == 2)
                        {        
                            // Crossing points for the first beacon (1a, 1b) and the second (2a,
                            // 2b), in whole units. They start at 0, and a beacon whose window test
                            // below fails keeps both of its points at 0.
                            int xbea1a = 0;
                            int ybea1a = 0;
                            int xbea1b = 0;
                            int ybea1b = 0;
                            int xbea2a = 0;
                            int ybea2a = 0;
                            int xbea2b = 0;
                            int ybea2b = 0;
                            // Path-loss exponent, fixed at 2 for both beacons on this path.
                            float n1 = 2;
                            float n2 = 2;

                            // True distances from the sensor to the first two packets' beacons,
                            // computed from the sensor's own position; the model below turns them
                            // into the ranges used for the circles.
                            float d1 = (float)Math.Sqrt((Math.Pow((bxarray[0] - s.x), 2) + Math.Pow((byarray[0] - s.y), 2)));
                            float d2 = (float)Math.Sqrt((Math.Pow((bxarray[1] - s.x), 2) + Math.Pow((byarray[1] - s.y), 2)));

                            // Received level from a log-distance model with -70 at distance 1: for
                            // d1 = 100 and n1 = 2, pl1 = -70 - 10 * 2 * 2 = -110.
                            float pl1 = (float)(-70 - (10 * n1 * Math.Log10(d1 / (1))));
                            float pl2 = (float)(-70 - (10 * n2 * Math.Log10(d2 / (1))));
                            // Level turned back into a linear ratio: 10^(-110 / 10) = 1e-11.
                            float pr1 = (float)Math.Pow(10, pl1 / 10);
                            float pr2 = (float)Math.Pow(10, pl2 / 10);
                            // Fixed reference of 1e-7; dividing by it cancels the 10^-7 that the
                            // -70 put in, so pr / pt = d^-n. For d = 100: 1e-11 / 1e-7 = 1e-4 =
                            // 100^-2.
                            float pt1 = (float)Math.Pow(10, -7);
                            float pt2 = (float)Math.Pow(10, -7);
                            // Inverting the model: (pr / pt)^(-1 / n) gives back d, so
                            // (1e-4)^(-0.5) = 100, and on this path distd1 and distd2 equal d1 and
                            // d2 up to float rounding. A beacon on the sensor gives d = 0, log10
                            // of 0 is negative infinity, and the chain ends at distd = 0.
                            float distd1 = (float)(1 * Math.Pow((pr1 / pt1), (-1 / (n1))));
                            float distd2 = (float)(1 * Math.Pow((pr2 / pt2), (-1 / (n2))));

                            // Line and quadratic terms. b1 is the first beacon's line intercept;
                            // c1 is the first quadratic's linear coefficient and is then reused as
                            // the second line's intercept, with c2 as the second quadratic's
                            // linear coefficient.
                            float angle1 = 0; float b1 = 0; float const1 = 0; float a1 = 0;
                            float angle2 = 0; float c1 = 0; float const2 = 0; float c2 = 0; float a2 = 0;
                            // Distances from the shared locator, index 0, which equals index 1 by
                            // the check above, to each beacon.
                            float ca1 = (float)Math.Sqrt((Math.Pow((lxarray[0] - bxarray[0]), 2) + Math.Pow((lyarray[0] - byarray[0]), 2)));
                            float ca2 = (float)Math.Sqrt((Math.Pow((lxarray[0] - bxarray[1]), 2) + Math.Pow((lyarray[0] - byarray[1]), 2)));
                            // Beacon bearings from the locator, measured from the x direction with
                            // the same acos, 57 and floor rule connect uses, so they range 0 to 89
                            // whatever side the beacon is on; each quadrant block mirrors them
                            // into its own range.
                            float ab1 = (float)Math.Floor(Math.Acos(Math.Abs(bxarray[0] - lxarray[0]) / (ca1)) * 57);
                            float ab2 = (float)Math.Floor(Math.Acos(Math.Abs(bxarray[1] - lxarray[0]) / (ca2)) * 57);
                            // Half-width of the beam window that still cuts the beacon's range
                            // circle, asin(range / locator distance). With ca1 = 100 and distd1 =
                            // 50: asin(0.5) = 0.5236, times 57 is 29.8, so 29. When the range
                            // exceeds the locator distance, asin returns NaN and every comparison
                            // with it is false, so that beacon's window test fails.
                            float cae1 = (float)Math.Floor(Math.Asin(distd1 / ca1) * 57);
                            float cae2 = (float)Math.Floor(Math.Asin(distd2 / ca2) * 57);



                             //Quadrant 1

                            if(angles[0] >= 0 && angles[0] < 90 && bxarray[0] > lxarray[0] && byarray[0] > lyarray[0] && bxarray[1] > lxarray[0] && byarray[1] > lyarray[0])
                            {
                                // This quadrant block runs when angles[0] is 0 to 89 and both
                                // beacons have larger x and y than the locator. A bearing of 0 to
                                // 4 leaves angles[0] negative, so none of the four blocks runs for
                                // it. The test asks whether the beam lies within cae1 of the
                                // beacon's bearing: ab1 = 40 and cae1 = 29 accept 11 to 69.
                                if (angles[0] >= ab1 - cae1 && angles[0] <= ab1 + cae1)
                                {
                            
                                    // Adds the 5 back and negates, in radians; this block works
                                    // with y negated, and in screen terms the line still runs
                                    // through the locator with slope tan of the bearing.
                                    angle1 = (float)(-(angles[0] + 5) * Math.PI / 180);
                                    // Intercept chosen so the line passes through (lx, -ly): tan *
                                    // lx + b1 = -ly. The circle terms below likewise centre the
                                    // beacon at (bx, -by).
                                    b1 = -lyarray[0] - lxarray[0] * (float)Math.Tan(angle1);
                                    // Substituting the line into the circle of radius distd1
                                    // around the beacon gives a quadratic a1·x² - c1·x + const1
                                    // = 0, with a1 = tan² + 1. These three
                                    // lines build those coefficients.
                                    const1 = (float)(Math.Pow(bxarray[0], 2) + Math.Pow(b1, 2) + 2 * b1 * byarray[0] + Math.Pow(byarray[0], 2) - Math.Pow(distd1, 2));
                                    a1 = (float)Math.Pow(Math.Tan(angle1), 2) + 1;
                                    c1 = 2 * bxarray[0] - 2 * byarray[0] * (float)Math.Tan(angle1) - 2 * b1 * (float)Math.Tan(angle1);
                                    // Two roots of the quadratic, + for point a and - for point b,
                                    // truncated toward zero by the cast. Each y is taken on the
                                    // line at the already truncated x, so it is still in the
                                    // negated frame.
                                    xbea1a = (int)((c1 + (Math.Sqrt(Math.Pow(c1, 2) - 4 * a1 * const1))) / (2 * a1));
                                    ybea1a = (int)((xbea1a * (Math.Tan(angle1))) + b1);
                                    xbea1b = (int)((c1 - (Math.Sqrt(Math.Pow(c1, 2) - 4 * a1 * const1))) / (2 * a1));
                                    ybea1b = (int)((xbea1b * (Math.Tan(angle1))) + b1);

                                }
                                // Same window test for the second beacon, with its own bearing ab2
                                // and half-width cae2; each beacon is tested on its own, so one
                                // may pass while the other fails.
                                if(angles[0] >= ab2 - cae2 && angles[0] <= ab2 + cae2)
                                {
                                      

                                        // angle2 equals angle1 and the intercept written to c1
                                        // equals b1, since both come from angles[0] and locator 0:
                                        // the two beacons' circles are cut by the same beam line.
                                        angle2 = (float)(-(angles[0] + 5) * Math.PI / 180);
                                        c1 = -lyarray[0] - lxarray[0] * (float)Math.Tan(angle2);
                                        const2 = (float)(Math.Pow(bxarray[1], 2) + Math.Pow(c1, 2) + 2 * c1 * byarray[1] + Math.Pow(byarray[1], 2) - Math.Pow(distd2, 2));
                                        a2 = (float)Math.Pow(Math.Tan(angle2), 2) + 1;
                                        c2 = 2 * bxarray[1] - 2 * byarray[1] * (float)Math.Tan(angle2) - 2 * c1 * (float)Math.Tan(angle2);
                                        // Crossing points for the second beacon's circle, again
                                        // truncated and in the negated-y frame.
                                        xbea2a = (int)((c2 + (Math.Sqrt(Math.Pow(c2, 2) - 4 * a2 * const2))) / (2 * a2));
                                        ybea2a = (int)((xbea2a * (Math.Tan(angle2))) + c1);
                                        xbea2b = (int)((c2 - (Math.Sqrt(Math.Pow(c2, 2) - 4 * a2 * const2))) / (2 * a2));
                                        ybea2b = (int)((xbea2b * (Math.Tan(angle2))) + c1);

                                }

                                // Distances for all four pairings of a first-beacon point with a
                                // second-beacon point; the closest pair is taken as where both
                                // circles meet the beam.
                                float difa = (float)(Math.Sqrt((Math.Pow((xbea1a - xbea2a), 2) + Math.Pow((ybea1a - ybea2a), 2))));
                                float difb = (float)(Math.Sqrt((Math.Pow((xbea1a - xbea2b), 2) + Math.Pow((ybea1a - ybea2b), 2))));
                                float difc = (float)(Math.Sqrt((Math.Pow((xbea1b - xbea2a), 2) + Math.Pow((ybea1b - ybea2a), 2))));
                                float difd = (float)(Math.Sqrt((Math.Pow((xbea1b - xbea2b), 2) + Math.Pow((ybea1b - ybea2b), 2))));
                                // Picks the pairing whose distance is the minimum; Math.Min
                                // returns one of its inputs unchanged, so the equality test is
                                // exact. The x > 0 guards reject points left at 0 by a failed
                                // window test. With ties, the chain takes the first equal pairing
                                // whose guards pass; when none pass, this sensor gets no estimate
                                // and no row.
                                if (Math.Min(Math.Min(Math.Min(difa, difb), difc), difd) == difa && xbea1a > 0 && xbea2a > 0)
                                {
                                    // Midpoint by integer division, truncating toward zero: x
                                    // values 101 and 104 give 102.
                                    int xx = (xbea1a + xbea2a) / 2;
                                    int yy = (ybea1a + ybea2a) / 2;
                                    // diffy compares -yy with the sensor's y because yy is still
                                    // in the negated frame; -yy is also what the row records and
                                    // where the mark is drawn.
                                    int diffx = Math.Abs(xx - s.x);
                                    int diffy = Math.Abs(-yy - s.y);

                                    // k1 counts estimates from this path; j1 sums each error
                                    // truncated to an integer, so diffx 3 and diffy 4 add 5.
                                    k1++;
                                    j1 = j1 + ((int)Math.Sqrt(diffx * diffx + diffy * diffy));
                                    // Row: sensor index, estimated x and y, actual x and y, the
                                    // two axis errors and the distance error, matching the header
                                    // written after the loop.
                                    sa += i + "," + xx + "," + (-yy) + "," + s.x + "," + s.y + "," + diffx + "," + diffy + "," + (int)(Math.Sqrt(diffx * diffx + diffy * diffy)) + "\n";

                                    // A 10 by 10 filled circle centred on the estimate.
                                    g.FillEllipse(brush, xx - 5, -yy - 5, 10, 10);
                                }
                                else if (Math.Min(Math.Min(Math.Min(difa, difb), difc), difd) == difb && xbea1a > 0 && xbea2b > 0)
                                {
                                    // Second pairing, point a of the first beacon with point b of
                                    // the second, otherwise the same as the branch above.
                                    int xx = (xbea1a + xbea2b) / 2;
                                    int yy = (ybea1a + ybea2b) / 2;
                                    int diffx = Math.Abs(xx - s.x);
                                    int diffy = Math.Abs(-yy - s.y);

                                    k1++;
                                    j1 = j1 + ((int)Math.Sqrt(diffx * diffx + diffy * diffy));
                                    sa += i + "," + xx + "," + (-yy) + "," + s.x + "," + s.y + "," + diffx + "," + diffy + "," + (int)(Math.Sqrt(diffx * diffx + diffy * diffy)) + "\n";


                                    g.FillEllipse(brush, xx - 5, -yy - 5, 10, 10);
                                }
                                else if (Math.Min(Math.Min(Math.Min(difa, difb), difc), difd) == difc && xbea1b > 0 && xbea2a > 0)
                                {
                                    // Third pairing, point b of the first beacon with point a of
                                    // the second.
                                    int xx = (xbea1b + xbea2a) / 2;
                                    int yy = (ybea1b + ybea2a) / 2;
                                    int diffx = Math.Abs(xx - s.x);
                                    int diffy = Math.Abs(-yy - s.y);

                                    k1++;
                                    j1 = j1 + ((int)Math.Sqrt(diffx * diffx + diffy * diffy));
                                    sa += i + "," + xx + "," + (-yy) + "," + s.x + "," + s.y + "," + diffx + "," + diffy + "," + (int)(Math.Sqrt(diffx * diffx + diffy * diffy)) + "\n";


                                    g.FillEllipse(brush, xx - 5, -yy - 5, 10, 10);
                                }
                                else if (Math.Min(Math.Min(Math.Min(difa, difb), difc), difd) == difd && xbea1b > 0 && xbea2b > 0)
                                {
                                    // Fourth pairing, both b points.
                                    int xx = (xbea1b + xbea2b) / 2;
                                    int yy = (ybea1b + ybea2b) / 2;
                                    int diffx = Math.Abs(xx - s.x);
                                    int diffy = Math.Abs(-yy - s.y);

                                    k1++;
                                    j1 = j1 + ((int)Math.Sqrt(diffx * diffx + diffy * diffy));
                                    sa += i + "," + xx + "," + (-yy) + "," + s.x + "," + s.y + "," + diffx + "," + diffy + "," + (int)(Math.Sqrt(diffx * diffx + diffy * diffy)) + "\n";


                                    g.FillEllipse(brush, xx - 5, -yy - 5, 10, 10);
                                }

                            }
                             //Quadrant 1

                            //Quadrant 2

                            if(angles[0] >= 90 && angles[0] < 180 && bxarray[0] < lxarray[0] && byarray[0] > lyarray[0] && bxarray[1] < lxarray[0] && byarray[1] > lyarray[0])
                            {
                               // Quadrant block for angles[0] in 90 to 179 with both beacons at
                               // smaller x and larger y than the locator. The window mirrors the
                               // bearing, 180 - (ab1 + cae1) to 180 - (ab1 - cae1), so ab1 = 40
                               // and cae1 = 10 accept 130 to 150.
                               if (angles[0] >= 180 - (ab1 + cae1) && angles[0] <= (180 - (ab1 - cae1)))
                               {
                                   // Positive angle and no negation of y: this block works in
                                   // screen coordinates directly.
                                   angle1 = (float)((angles[0] + 5) * Math.PI / 180);
                                   // Intercept chosen so the line passes through (lx, ly) itself.
                                   b1 = lyarray[0] - lxarray[0] * (float)Math.Tan(angle1);
                                   // Circle terms with the beacon centred at (bx, by), hence the
                                   // minus sign on 2 * b1 * by and the plus on the tan term of c1,
                                   // the reverse of the negated-y blocks.
                                   const1 = (float)(Math.Pow(bxarray[0], 2) + Math.Pow(b1, 2) - 2 * b1 * byarray[0] + Math.Pow(byarray[0], 2) - Math.Pow(distd1, 2));
                                   a1 = (float)Math.Pow(Math.Tan(angle1), 2) + 1;
                                   c1 = 2 * bxarray[0] + 2 * byarray[0] * (float)Math.Tan(angle1) - 2 * b1 * (float)Math.Tan(angle1);
                                   xbea1a = (int)((c1 + (Math.Sqrt(Math.Pow(c1, 2) - 4 * a1 * const1))) / (2 * a1));
                                   ybea1a = (int)((xbea1a * (Math.Tan(angle1))) + b1);
                                   xbea1b = (int)((c1 - (Math.Sqrt(Math.Pow(c1, 2) - 4 * a1 * const1))) / (2 * a1));
                                   ybea1b = (int)((xbea1b * (Math.Tan(angle1))) + b1);

                               }
                               if (angles[0] >= 180 - (ab2 + cae2) && angles[0] <= (180 - (ab2 - cae2)))
                               {
                                       // Same line as for the first beacon: same angle, and c1
                                       // again takes the intercept.
                                       angle2 = (float)((angles[0] + 5) * Math.PI / 180);
                                       c1 = lyarray[0] - lxarray[0] * (float)Math.Tan(angle2);
                                       const2 = (float)(Math.Pow(bxarray[1], 2) + Math.Pow(c1, 2) - 2 * c1 * byarray[1] + Math.Pow(byarray[1], 2) - Math.Pow(distd2, 2));
                                       a2 = (float)Math.Pow(Math.Tan(angle2), 2) + 1;
                                       c2 = 2 * bxarray[1] + 2 * byarray[1] * (float)Math.Tan(angle2) - 2 * c1 * (float)Math.Tan(angle2);
                                       xbea2a = (int)((c2 + (Math.Sqrt(Math.Pow(c2, 2) - 4 * a2 * const2))) / (2 * a2));
                                       ybea2a = (int)((xbea2a * (Math.Tan(angle2))) + c1);
                                       xbea2b = (int)((c2 - (Math.Sqrt(Math.Pow(c2, 2) - 4 * a2 * const2))) / (2 * a2));
                                       ybea2b = (int)((xbea2b * (Math.Tan(angle2))) + c1);

                               }

                               
                                float difa = (float)(Math.Sqrt((Math.Pow((xbea1a - xbea2a), 2) + Math.Pow((ybea1a - ybea2a), 2))));
                                float difb = (float)(Math.Sqrt((Math.Pow((xbea1a - xbea2b), 2) + Math.Pow((ybea1a - ybea2b), 2))));
                                float difc = (float)(Math.Sqrt((Math.Pow((xbea1b - xbea2a), 2) + Math.Pow((ybea1b - ybea2a), 2))));
                                float difd = (float)(Math.Sqrt((Math.Pow((xbea1b - xbea2b), 2) + Math.Pow((ybea1b - ybea2b), 2))));
                                if (Math.Min(Math.Min(Math.Min(difa, difb), difc), difd) == difa && xbea1a > 0 && xbea2a > 0)
                                {
                                    int xx = (xbea1a + xbea2a) / 2;
                                    int yy = (ybea1a + ybea2a) / 2;
                                    int diffx = Math.Abs(xx - s.x);
                                    // No negation here: yy is already a screen y, so the row, the
                                    // error and the drawing use it as it is.
                                    int diffy = Math.Abs(yy - s.y);

                                    k1++;
                                    j1 = j1 + ((int)Math.Sqrt(diffx * diffx + diffy * diffy));
                                    sa += i + "," + xx + "," + yy + "," + s.x + "," + s.y + "," + diffx + "," + diffy + "," + (int)(Math.Sqrt(diffx * diffx + diffy * diffy)) + "\n";


                                    g.FillEllipse(brush, xx - 5, yy - 5, 10, 10);
                                }
                                else if (Math.Min(Math.Min(Math.Min(difa, difb), difc), difd) == difb && xbea1a > 0 && xbea2b > 0)
                                {
                                    int xx = (xbea1a + xbea2b) / 2;
                                    int yy = (ybea1a + ybea2b) / 2;
                                    int diffx = Math.Abs(xx - s.x);
                                    int diffy = Math.Abs(yy - s.y);

                                    k1++;
                                    j1 = j1 + ((int)Math.Sqrt(diffx * diffx + diffy * diffy));
                                    sa += i + "," + xx + "," + yy + "," + s.x + "," + s.y + "," + diffx + "," + diffy + "," + (int)(Math.Sqrt(diffx * diffx + diffy * diffy)) + "\n";


                                    g.FillEllipse(brush, xx - 5, yy - 5, 10, 10);
                                }
                                else if (Math.Min(Math.Min(Math.Min(difa, difb), difc), difd) == difc && xbea1b > 0 && xbea2a > 0)
                                {
                                    int xx = (xbea1b + xbea2a) / 2;
                                    int yy = (ybea1b + ybea2a) / 2;
                                    int diffx = Math.Abs(xx - s.x);
                                    int diffy = Math.Abs(yy - s.y);

                                    k1++;
                                    j1 = j1 + ((int)Math.Sqrt(diffx * diffx + diffy * diffy));
                                    sa += i + "," + xx + "," + yy + "," + s.x + "," + s.y + "," + diffx + "," + diffy + "," + (int)(Math.Sqrt(diffx * diffx + diffy * diffy)) + "\n";


                                    g.FillEllipse(brush, xx - 5, yy - 5, 10, 10);
                                }
                                else if (Math.Min(Math.Min(Math.Min(difa, difb), difc), difd) == difd && xbea1b > 0 && xbea2b > 0)
                                {
                                    int xx = (xbea1b + xbea2b) / 2;
                                    int yy = (ybea1b + ybea2b) / 2;
                                    int diffx = Math.Abs(xx - s.x);
                                    int diffy = Math.Abs(yy - s.y);

                                    k1++;
                                    j1 = j1 + ((int)Math.Sqrt(diffx * diffx + diffy * diffy));
                                    sa += i + "," + xx + "," + yy + "," + s.x + "," + s.y + "," + diffx + "," + diffy + "," + (int)(Math.Sqrt(diffx * diffx + diffy * diffy)) + "\n";


                                    g.FillEllipse(brush, xx - 5, yy - 5, 10, 10);
                                }

                            }
                            //Quadrant 2

                             //Quadrant 3

                            if(angles[0] >= 180 && angles[0] < 270 && bxarray[0] < lxarray[0] && byarray[0] < lyarray[0] && bxarray[1] < lxarray[0] && byarray[1] < lyarray[0])
                            {
                                  // Quadrant block for angles[0] in 180 to 269 with both beacons
                                  // at smaller x and smaller y. The window is 180 + ab1 - cae1 to
                                  // 180 + ab1 + cae1, so ab1 = 40 and cae1 = 10 accept 210 to 230.
                                  if (angles[0] >= 180 + (ab1 - cae1) && angles[0] <= 180 + (ab1 + cae1))
                                  {
                                      // Taking 180 off leaves the tangent unchanged, since tan
                                      // repeats every 180 degrees; angles[0] = 215 gives 220 and
                                      // then 40 degrees.
                                      angle1 = (float)((angles[0] + 5 - 180) * Math.PI / 180);
                                      b1 = lyarray[0] - lxarray[0] * (float)Math.Tan(angle1);
                                      const1 = (float)(Math.Pow(bxarray[0], 2) + Math.Pow(b1, 2) - 2 * b1 * byarray[0] + Math.Pow(byarray[0], 2) - Math.Pow(distd1, 2));
                                      a1 = (float)Math.Pow(Math.Tan(angle1), 2) + 1;
                                      c1 = 2 * bxarray[0] + 2 * byarray[0] * (float)Math.Tan(angle1) - 2 * b1 * (float)Math.Tan(angle1);
                                      xbea1a = (int)((c1 + (Math.Sqrt(Math.Pow(c1, 2) - 4 * a1 * const1))) / (2 * a1));
                                      ybea1a = (int)((xbea1a * (Math.Tan(angle1))) + b1);
                                      xbea1b = (int)((c1 - (Math.Sqrt(Math.Pow(c1, 2) - 4 * a1 * const1))) / (2 * a1));
                                      ybea1b = (int)((xbea1b * (Math.Tan(angle1))) + b1);

                                  }
                                  if (angles[0] >= 180 + (ab2 - cae2) && angles[0] <= 180 + (ab2 + cae2))
                                  {

                                          // Same line reused for the second beacon.
                                          angle2 = (float)((angles[0] + 5 - 180) * Math.PI / 180);
                                          c1 = lyarray[0] - lxarray[0] * (float)Math.Tan(angle2);
                                          const2 = (float)(Math.Pow(bxarray[1], 2) + Math.Pow(c1, 2) - 2 * c1 * byarray[1] + Math.Pow(byarray[1], 2) - Math.Pow(distd2, 2));
                                          a2 = (float)Math.Pow(Math.Tan(angle2), 2) + 1;
                                          c2 = 2 * bxarray[1] + 2 * byarray[1] * (float)Math.Tan(angle2) - 2 * c1 * (float)Math.Tan(angle2);
                                          xbea2a = (int)((c2 + (Math.Sqrt(Math.Pow(c2, 2) - 4 * a2 * const2))) / (2 * a2));
                                          ybea2a = (int)((xbea2a * (Math.Tan(angle2))) + c1);
                                          xbea2b = (int)((c2 - (Math.Sqrt(Math.Pow(c2, 2) - 4 * a2 * const2))) / (2 * a2));
                                          ybea2b = (int)((xbea2b * (Math.Tan(angle2))) + c1);

                                  }

                                
                                float difa = (float)(Math.Sqrt((Math.Pow((xbea1a - xbea2a), 2) + Math.Pow((ybea1a - ybea2a), 2))));
                                float difb = (float)(Math.Sqrt((Math.Pow((xbea1a - xbea2b), 2) + Math.Pow((ybea1a - ybea2b), 2))));
                                float difc = (float)(Math.Sqrt((Math.Pow((xbea1b - xbea2a), 2) + Math.Pow((ybea1b - ybea2a), 2))));
                                float difd = (float)(Math.Sqrt((Math.Pow((xbea1b - xbea2b), 2) + Math.Pow((ybea1b - ybea2b), 2))));
                                if (Math.Min(Math.Min(Math.Min(difa, difb), difc), difd) == difa && xbea1a > 0 && xbea2a > 0)
                                {
                                    int xx = (xbea1a + xbea2a) / 2;
                                    int yy = (ybea1a + ybea2a) / 2;
                                    int diffx = Math.Abs(xx - s.x);
                                    // Screen-frame y, as in the second quadrant block.
                                    int diffy = Math.Abs(yy - s.y);

                                    k1++;
                                    j1 = j1 + ((int)Math.Sqrt(diffx * diffx + diffy * diffy));
                                    sa += i + "," + xx + "," + yy + "," + s.x + "," + s.y + "," + diffx + "," + diffy + "," + (int)(Math.Sqrt(diffx * diffx + diffy * diffy)) + "\n";


                                    g.FillEllipse(brush, xx - 5, yy - 5, 10, 10);
                                }
                                else if (Math.Min(Math.Min(Math.Min(difa, difb), difc), difd) == difb && xbea1a > 0 && xbea2b > 0)
                                {
                                    int xx = (xbea1a + xbea2b) / 2;
                                    int yy = (ybea1a + ybea2b) / 2;
                                    int diffx = Math.Abs(xx - s.x);
                                    int diffy = Math.Abs(yy - s.y);

                                    k1++;
                                    j1 = j1 + ((int)Math.Sqrt(diffx * diffx + diffy * diffy));
                                    sa += i + "," + xx + "," + yy + "," + s.x + "," + s.y + "," + diffx + "," + diffy + "," + (int)(Math.Sqrt(diffx * diffx + diffy * diffy)) + "\n";


                                    g.FillEllipse(brush, xx - 5, yy - 5, 10, 10);
                                }
                                else if (Math.Min(Math.Min(Math.Min(difa, difb), difc), difd) == difc && xbea1b > 0 && xbea2a > 0)
                                {
                                    int xx = (xbea1b + xbea2a) / 2;
                                    int yy = (ybea1b + ybea2a) / 2;
                                    int diffx = Math.Abs(xx - s.x);
                                    int diffy = Math.Abs(yy - s.y);

                                    k1++;
                                    j1 = j1 + ((int)Math.Sqrt(diffx * diffx + diffy * diffy));
                                    sa += i + "," + xx + "," + yy + "," + s.x + "," + s.y + "," + diffx + "," + diffy + "," + (int)(Math.Sqrt(diffx * diffx + diffy * diffy)) + "\n";


                                    g.FillEllipse(brush, xx - 5, yy - 5, 10, 10);
                                }
                                else if (Math.Min(Math.Min(Math.Min(difa, difb), difc), difd) == difd && xbea1b > 0 && xbea2b > 0)
                                {
                                    int xx = (xbea1b + xbea2b) / 2;
                                    int yy = (ybea1b + ybea2b) / 2;
                                    int diffx = Math.Abs(xx - s.x);
                                    int diffy = Math.Abs(yy - s.y);

                                    k1++;
                                    j1 = j1 + ((int)Math.Sqrt(diffx * diffx + diffy * diffy));
                                    sa += i + "," + xx + "," + yy + "," + s.x + "," + s.y + "," + diffx + "," + diffy + "," + (int)(Math.Sqrt(diffx * diffx + diffy * diffy)) + "\n";


                                    g.FillEllipse(brush, xx - 5, yy - 5, 10, 10);
                                }

                            }
                             //Quadrant 3

                            //Quadrant 4

                            if(angles[0] >= 270 && angles[0] < 360 && bxarray[0] > lxarray[0] && byarray[0] < lyarray[0] && bxarray[1] > lxarray[0] && byarray[1] < lyarray[0])
                            {
                                   // Quadrant block for angles[0] in 270 to 359 with both beacons
                                   // at larger x and smaller y. The window is 360 - (ab1 + cae1)
                                   // to 360 - (ab1 - cae1), so ab1 = 40 and cae1 = 10 accept 310
                                   // to 330.
                                   if (angles[0] >= 360 - (ab1 + cae1) && angles[0] <= 360 - (ab1 - cae1))
                                   {

                                       // 360 minus the restored bearing, in radians, with y
                                       // negated as in the first quadrant block; tan(360 - t) =
                                       // -tan t, so the screen line again has slope tan of the
                                       // bearing. angles[0] = 315 gives 40 degrees.
                                       angle1 = (float)((360 - (angles[0] + 5)) * Math.PI / 180);
                                       b1 = -lyarray[0] - lxarray[0] * (float)Math.Tan(angle1);
                                       const1 = (float)(Math.Pow(bxarray[0], 2) + Math.Pow(b1, 2) + 2 * b1 * byarray[0] + Math.Pow(byarray[0], 2) - Math.Pow(distd1, 2));
                                       a1 = (float)Math.Pow(Math.Tan(angle1), 2) + 1;
                                       c1 = 2 * bxarray[0] - 2 * byarray[0] * (float)Math.Tan(angle1) - 2 * b1 * (float)Math.Tan(angle1);
                                       xbea1a = (int)((c1 + (Math.Sqrt(Math.Pow(c1, 2) - 4 * a1 * const1))) / (2 * a1));
                                       ybea1a = (int)((xbea1a * (Math.Tan(angle1))) + b1);
                                       xbea1b = (int)((c1 - (Math.Sqrt(Math.Pow(c1, 2) - 4 * a1 * const1))) / (2 * a1));
                                       ybea1b = (int)((xbea1b * (Math.Tan(angle1))) + b1);

                                   }
                                   if (angles[0] >= 360 - (ab2 + cae2) && angles[0] <= 360 - (ab2 - cae2))
                                   {

                                           // Same line for the second beacon.
                                           angle2 = (float)((360 - (angles[0] + 5)) * Math.PI / 180);
                                           c1 = -lyarray[0] - lxarray[0] * (float)Math.Tan(angle2);
                                           const2 = (float)(Math.Pow(bxarray[1], 2) + Math.Pow(c1, 2) + 2 * c1 * byarray[1] + Math.Pow(byarray[1], 2) - Math.Pow(distd2, 2));
                                           a2 = (float)Math.Pow(Math.Tan(angle2), 2) + 1;
                                           c2 = 2 * bxarray[1] - 2 * byarray[1] * (float)Math.Tan(angle2) - 2 * c1 * (float)Math.Tan(angle2);
                                           xbea2a = (int)((c2 + (Math.Sqrt(Math.Pow(c2, 2) - 4 * a2 * const2))) / (2 * a2));
                                           ybea2a = (int)((xbea2a * (Math.Tan(angle2))) + c1);
                                           xbea2b = (int)((c2 - (Math.Sqrt(Math.Pow(c2, 2) - 4 * a2 * const2))) / (2 * a2));
                                           ybea2b = (int)((xbea2b * (Math.Tan(angle2))) + c1);

                                   }

                                   
                                float difa = (float)(Math.Sqrt((Math.Pow((xbea1a - xbea2a), 2) + Math.Pow((ybea1a - ybea2a), 2))));
                                float difb = (float)(Math.Sqrt((Math.Pow((xbea1a - xbea2b), 2) + Math.Pow((ybea1a - ybea2b), 2))));
                                float difc = (float)(Math.Sqrt((Math.Pow((xbea1b - xbea2a), 2) + Math.Pow((ybea1b - ybea2a), 2))));
                                float difd = (float)(Math.Sqrt((Math.Pow((xbea1b - xbea2b), 2) + Math.Pow((ybea1b - ybea2b), 2))));
                                if (Math.Min(Math.Min(Math.Min(difa, difb), difc), difd) == difa && xbea1a > 0 && xbea2a > 0)
                                {
                                    int xx = (xbea1a + xbea2a) / 2;
                                    int yy = (ybea1a + ybea2a) / 2;
                                    int diffx = Math.Abs(xx - s.x);
                                    // Back to a screen y by negating, as in the first quadrant
                                    // block.
                                    int diffy = Math.Abs(-yy - s.y);

                                    k1++;
                                    j1 = j1 + ((int)Math.Sqrt(diffx * diffx + diffy * diffy));
                                    sa += i + "," + xx + "," + (-yy) + "," + s.x + "," + s.y + "," + diffx + "," + diffy + "," + (int)(Math.Sqrt(diffx * diffx + diffy * diffy)) + "\n";


                                    g.FillEllipse(brush, xx - 5, -yy - 5, 10, 10);
                                }
                                else if (Math.Min(Math.Min(Math.Min(difa, difb), difc), difd) == difb && xbea1a > 0 && xbea2b > 0)
                                {
                                    int xx = (xbea1a + xbea2b) / 2;
                                    int yy = (ybea1a + ybea2b) / 2;
                                    int diffx = Math.Abs(xx - s.x);
                                    int diffy = Math.Abs(-yy - s.y);

                                    k1++;
                                    j1 = j1 + ((int)Math.Sqrt(diffx * diffx + diffy * diffy));
                                    sa += i + "," + xx + "," + (-yy) + "," + s.x + "," + s.y + "," + diffx + "," + diffy + "," + (int)(Math.Sqrt(diffx * diffx + diffy * diffy)) + "\n";


                                    g.FillEllipse(brush, xx - 5, -yy - 5, 10, 10);
                                }
                                else if (Math.Min(Math.Min(Math.Min(difa, difb), difc), difd) == difc && xbea1b > 0 && xbea2a > 0)
                                {
                                    int xx = (xbea1b + xbea2a) / 2;
                                    int yy = (ybea1b + ybea2a) / 2;
                                    int diffx = Math.Abs(xx - s.x);
                                    int diffy = Math.Abs(-yy - s.y);

                                    k1++;
                                    j1 = j1 + ((int)Math.Sqrt(diffx * diffx + diffy * diffy));
                                    sa += i + "," + xx + "," + (-yy) + "," + s.x + "," + s.y + "," + diffx + "," + diffy + "," + (int)(Math.Sqrt(diffx * diffx + diffy * diffy)) + "\n";


                                    g.FillEllipse(brush, xx - 5, -yy - 5, 10, 10);
                                }
                                else if (Math.Min(Math.Min(Math.Min(difa, difb), difc), difd) == difd && xbea1b > 0 && xbea2b > 0)
                                {
                                    int xx = (xbea1b + xbea2b) / 2;
                                    int yy = (ybea1b + ybea2b) / 2;
                                    int diffx = Math.Abs(xx - s.x);
                                    int diffy = Math.Abs(-yy - s.y);

                                    k1++;
                                    j1 = j1 + ((int)Math.Sqrt(diffx * diffx + diffy * diffy));
                                    sa += i + "," + xx + "," + (-yy) + "," + s.x + "," + s.y + "," + diffx + "," + diffy + "," + (int)(Math.Sqrt(diffx * diffx + diffy * diffy)) + "\n";

                                    g.FillEllipse(brush, xx - 5, -yy - 5, 10, 10);
                                }

                            }

                            //Quadrant 4

                        }

                        // The summary is rebuilt after every packet while this path is on; since
                        // k1 and j1 run across all sensors, the last rebuild holds the totals. The
                        // average is integer division: errors 3, 4 and 6 sum to 13 over 3
                        // estimates and are reported as 4.
                        if (k1 != 0)
                            fileA = k1 + "\n Average Localization Error =" + (j1 / k1) + "\n";
                    }

                    // Perturbed-range path: the same geometry as above, with the exponent from
                    // textBox1 and a random offset added to the received levels; its results go to
                    // j, k and sb.
                    if (checkBox2 == true)
                    {
                        // Same trigger as the checkBox1 path; with both boxes set, each qualifying
                        // sensor is estimated twice from the same two packets and drawn twice.
                        if (s.bpkts.Count >= 2 && lidarray[0] == lidarray[1] && count == 2)
                        {
                            int xbea1a = 0;
                            int ybea1a = 0;
                            int xbea1b = 0;
                            int ybea1b = 0;
                            int xbea2a = 0;
                            int ybea2a = 0;
                            int xbea2b = 0;
                            int ybea2b = 0;
                            // Exponent for both beacons taken from textBox1.
                            float n1 = textBox1;
                            float n2 = textBox1;

                            float d1 = (float)Math.Sqrt((Math.Pow((bxarray[0] - s.x), 2) + Math.Pow((byarray[0] - s.y), 2)));
                            float d2 = (float)Math.Sqrt((Math.Pow((bxarray[1] - s.x), 2) + Math.Pow((byarray[1] - s.y), 2)));

                            
                            // x1 is one of 0.00, 0.01, up to 0.99, drawn once per sensor on this
                            // path.
                            int rand = r.Next(100);
                            double x1 = (rand / 100.0);
                           
                            // variance from textBox2 and mean from textBox3, the parameters of the
                            // Gaussian density below.
                            double variance = textBox2;
                            int mean = textBox3;
                            // Gaussian density at x1: exp(-(x1 - mean)^2 / (2 variance)) / sqrt(2
                            // pi variance). With mean 0, variance 1 and x1 = 0 it is 1 / sqrt(2
                            // pi) = 0.3989.
                            double PDF = (Math.Pow(Math.E, (-0.5) * (((x1 - mean) * (x1 - mean)) / variance)) / Math.Sqrt(2 * Math.PI * variance));
                            // Math.Log(10, Math.E) is ln 10 = 2.3026, so scale = 4.343.
                            float scale = (float)(10 / Math.Log(10, Math.E));



                            // The density value is added to both received levels as the same
                            // offset, so both beacons are shifted alike.
                            float pl1 = (float)(-70 - (10 * n1 * Math.Log10(d1 / (1))) +PDF);
                            float pl2 = (float)(-70 - (10 * n2 * Math.Log10(d2 / (1))) + PDF);
                            float pr1 = (float)Math.Pow(10, pl1 / 10);
                            float pr2 = (float)Math.Pow(10, pl2 / 10);
                            float pt1 = (float)Math.Pow(10, -7);
                            float pt2 = (float)Math.Pow(10, -7);
                            // Following the algebra of the exact path, distd = d * 10^(-PDF / (10
                            // n)) * exp(-variance / (2 scale^2 n^2)). With n = 2, variance 1 and
                            // PDF 0.3989 this is 0.955 * 0.9934, about 0.949, so a true 100
                            // becomes about 94.9. distd2 uses n1 in the exponential term, which
                            // holds the same value as n2 on this path.
                            float distd1 = (float)(1 * Math.Pow((pr1 / pt1), (-1 / (n1))) * Math.Pow(Math.E, -variance / (2 * scale * scale * n1 * n1)));
                            float distd2 = (float)(1 * Math.Pow((pr2 / pt2), (-1 / (n2))) * Math.Pow(Math.E, -variance / (2 * scale * scale * n1 * n1)));

                            float angle1 = 0; float b1 = 0; float const1 = 0; float a1 = 0;
                            float angle2 = 0; float c1 = 0; float const2 = 0; float c2 = 0; float a2 = 0;
                            // Geometry as on the checkBox1 path; only cae1 and cae2 change,
                            // because they depend on the perturbed ranges.
                            float ca1 = (float)Math.Sqrt((Math.Pow((lxarray[0] - bxarray[0]), 2) + Math.Pow((lyarray[0] - byarray[0]), 2)));
                            float ca2 = (float)Math.Sqrt((Math.Pow((lxarray[0] - bxarray[1]), 2) + Math.Pow((lyarray[0] - byarray[1]), 2)));
                            float ab1 = (float)Math.Floor(Math.Acos(Math.Abs(bxarray[0] - lxarray[0]) / (ca1)) * 57);
                            float ab2 = (float)Math.Floor(Math.Acos(Math.Abs(bxarray[1] - lxarray[0]) / (ca2)) * 57);
                            float cae1 = (float)Math.Floor(Math.Asin(distd1 / ca1) * 57);
                            float cae2 = (float)Math.Floor(Math.Asin(distd2 / ca2) * 57);


                            
                             //Quadrant 1

                            if(angles[0] >= 0 && angles[0] < 90 && bxarray[0] > lxarray[0] && byarray[0] > lyarray[0] && bxarray[1] > lxarray[0] && byarray[1] > lyarray[0])
                            {
                                // First-quadrant test and line construction identical to the
                                // checkBox1 path.
                                if (angles[0] >= ab1 - cae1 && angles[0] <= ab1 + cae1)
                                {
                                    angle1 = (float)(-(angles[0] + 5) * Math.PI / 180);
                                    b1 = -lyarray[0] - lxarray[0] * (float)Math.Tan(angle1);
                                    const1 = (float)(Math.Pow(bxarray[0], 2) + Math.Pow(b1, 2) + 2 * b1 * byarray[0] + Math.Pow(byarray[0], 2) - Math.Pow(distd1, 2));
                                    a1 = (float)Math.Pow(Math.Tan(angle1), 2) + 1;
                                    c1 = 2 * bxarray[0] - 2 * byarray[0] * (float)Math.Tan(angle1) - 2 * b1 * (float)Math.Tan(angle1);
                                    xbea1a = (int)((c1 + (Math.Sqrt(Math.Pow(c1, 2) - 4 * a1 * const1))) / (2 * a1));
                                    ybea1a = (int)((xbea1a * (Math.Tan(angle1))) + b1);
                                    xbea1b = (int)((c1 - (Math.Sqrt(Math.Pow(c1, 2) - 4 * a1 * const1))) / (2 * a1));
                                    ybea1b = (int)((xbea1b * (Math.Tan(angle1))) + b1);

                                }
                                if(angles[0] >= ab2 - cae2 && angles[0] <= ab2 + cae2)
                                {
                                       

                                        angle2 = (float)(-(angles[0] + 5) * Math.PI / 180);
                                        c1 = -lyarray[0] - lxarray[0] * (float)Math.Tan(angle2);
                                        const2 = (float)(Math.Pow(bxarray[1], 2) + Math.Pow(c1, 2) + 2 * c1 * byarray[1] + Math.Pow(byarray[1], 2) - Math.Pow(distd2, 2));
                                        a2 = (float)Math.Pow(Math.Tan(angle2), 2) + 1;
                                        c2 = 2 * bxarray[1] - 2 * byarray[1] * (float)Math.Tan(angle2) - 2 * c1 * (float)Math.Tan(angle2);
                                        xbea2a = (int)((c2 + (Math.Sqrt(Math.Pow(c2, 2) - 4 * a2 * const2))) / (2 * a2));
                                        ybea2a = (int)((xbea2a * (Math.Tan(angle2))) + c1);
                                        xbea2b = (int)((c2 - (Math.Sqrt(Math.Pow(c2, 2) - 4 * a2 * const2))) / (2 * a2));
                                        ybea2b = (int)((xbea2b * (Math.Tan(angle2))) + c1);

                                }

                                
                                float difa = (float)(Math.Sqrt((Math.Pow((xbea1a - xbea2a), 2) + Math.Pow((ybea1a - ybea2a), 2))));
                                float difb = (float)(Math.Sqrt((Math.Pow((xbea1a - xbea2b), 2) + Math.Pow((ybea1a - ybea2b), 2))));
                                float difc = (float)(Math.Sqrt((Math.Pow((xbea1b - xbea2a), 2) + Math.Pow((ybea1b - ybea2a), 2))));
                                float difd = (float)(Math.Sqrt((Math.Pow((xbea1b - xbea2b), 2) + Math.Pow((ybea1b - ybea2b), 2))));
                                if (Math.Min(Math.Min(Math.Min(difa, difb), difc), difd) == difa && xbea1a > 0 && xbea2a > 0)
                                {
                                    int xx = (xbea1a + xbea2a) / 2;
                                    int yy = (ybea1a + ybea2a) / 2;
                                    int diffx = Math.Abs(xx - s.x);
                                    int diffy = Math.Abs(-yy - s.y);

                                    // This path counts and sums into k and j, separate from k1 and
                                    // j1.
                                    k++;
                                    j = j + ((int)Math.Sqrt(diffx * diffx + diffy * diffy));
                                    // Rows for this path go to sb.
                                    sb += i + "," + xx + "," + (-yy) + "," + s.x + "," + s.y + "," + diffx + "," + diffy + "," + (int)(Math.Sqrt(diffx * diffx + diffy * diffy)) + "\n";

                                    g.FillEllipse(brush, xx - 5, -yy - 5, 10, 10);
                                }
                                else if (Math.Min(Math.Min(Math.Min(difa, difb), difc), difd) == difb && xbea1a > 0 && xbea2b > 0)
                                {
                                    int xx = (xbea1a + xbea2b) / 2;
                                    int yy = (ybea1a + ybea2b) / 2;
                                    int diffx = Math.Abs(xx - s.x);
                                    int diffy = Math.Abs(-yy - s.y);

                                    k++;
                                    j = j + ((int)Math.Sqrt(diffx * diffx + diffy * diffy));
                                    sb += i + "," + xx + "," + (-yy) + "," + s.x + "," + s.y + "," + diffx + "," + diffy + "," + (int)(Math.Sqrt(diffx * diffx + diffy * diffy)) + "\n";


                                    g.FillEllipse(brush, xx - 5, -yy - 5, 10, 10);
                                }
                                else if (Math.Min(Math.Min(Math.Min(difa, difb), difc), difd) == difc && xbea1b > 0 && xbea2a > 0)
                                {
                                    int xx = (xbea1b + xbea2a) / 2;
                                    int yy = (ybea1b + ybea2a) / 2;
                                    int diffx = Math.Abs(xx - s.x);
                                    int diffy = Math.Abs(-yy - s.y);

                                    k++;
                                    j = j + ((int)Math.Sqrt(diffx * diffx + diffy * diffy));
                                    sb += i + "," + xx + "," + (-yy) + "," + s.x + "," + s.y + "," + diffx + "," + diffy + "," + (int)(Math.Sqrt(diffx * diffx + diffy * diffy)) + "\n";


                                    g.FillEllipse(brush, xx - 5, -yy - 5, 10, 10);
                                }
                                else if (Math.Min(Math.Min(Math.Min(difa, difb), difc), difd) == difd && xbea1b > 0 && xbea2b > 0)
                                {
                                    int xx = (xbea1b + xbea2b) / 2;
                                    int yy = (ybea1b + ybea2b) / 2;
                                    int diffx = Math.Abs(xx - s.x);
                                    int diffy = Math.Abs(-yy - s.y);

                                    k++;
                                    j = j + ((int)Math.Sqrt(diffx * diffx + diffy * diffy));
                                    sb += i + "," + xx + "," + (-yy) + "," + s.x + "," + s.y + "," + diffx + "," + diffy + "," + (int)(Math.Sqrt(diffx * diffx + diffy * diffy)) + "\n";


                                    g.FillEllipse(brush, xx - 5, -yy - 5, 10, 10);
                                }

                            }
                             //Quadrant 1

                            //Quadrant 2

                            if(angles[0] >= 90 && angles[0] < 180 && bxarray[0] < lxarray[0] && byarray[0] > lyarray[0] && bxarray[1] < lxarray[0] && byarray[1] > lyarray[0])
                            {
                               // Second-quadrant window, identical to the checkBox1 path.
                               if (angles[0] >= 180 - (ab1 + cae1) && angles[0] <= (180 - (ab1 - cae1)))
                               {
                                   angle1 = (float)((angles[0] + 5) * Math.PI / 180);
                                   b1 = lyarray[0] - lxarray[0] * (float)Math.Tan(angle1);
                                   const1 = (float)(Math.Pow(bxarray[0], 2) + Math.Pow(b1, 2) - 2 * b1 * byarray[0] + Math.Pow(byarray[0], 2) - Math.Pow(distd1, 2));
                                   a1 = (float)Math.Pow(Math.Tan(angle1), 2) + 1;
                                   c1 = 2 * bxarray[0] + 2 * byarray[0] * (float)Math.Tan(angle1) - 2 * b1 * (float)Math.Tan(angle1);
                                   xbea1a = (int)((c1 + (Math.Sqrt(Math.Pow(c1, 2) - 4 * a1 * const1))) / (2 * a1));
                                   ybea1a = (int)((xbea1a * (Math.Tan(angle1))) + b1);
                                   xbea1b = (int)((c1 - (Math.Sqrt(Math.Pow(c1, 2) - 4 * a1 * const1))) / (2 * a1));
                                   ybea1b = (int)((xbea1b * (Math.Tan(angle1))) + b1);

                               }
                               if (angles[0] >= 180 - (ab2 + cae2) && angles[0] <= (180 - (ab2 - cae2)))
                               {
                                       angle2 = (float)((angles[0] + 5) * Math.PI / 180);
                                       c1 = lyarray[0] - lxarray[0] * (float)Math.Tan(angle2);
                                       const2 = (float)(Math.Pow(bxarray[1], 2) + Math.Pow(c1, 2) - 2 * c1 * byarray[1] + Math.Pow(byarray[1], 2) - Math.Pow(distd2, 2));
                                       a2 = (float)Math.Pow(Math.Tan(angle2), 2) + 1;
                                       c2 = 2 * bxarray[1] + 2 * byarray[1] * (float)Math.Tan(angle2) - 2 * c1 * (float)Math.Tan(angle2);
                                       xbea2a = (int)((c2 + (Math.Sqrt(Math.Pow(c2, 2) - 4 * a2 * const2))) / (2 * a2));
                                       ybea2a = (int)((xbea2a * (Math.Tan(angle2))) + c1);
                                       xbea2b = (int)((c2 - (Math.Sqrt(Math.Pow(c2, 2) - 4 * a2 * const2))) / (2 * a2));
                                       ybea2b = (int)((xbea2b * (Math.Tan(angle2))) + c1);

                               }

                               

                                float difa = (float)(Math.Sqrt((Math.Pow((xbea1a - xbea2a), 2) + Math.Pow((ybea1a - ybea2a), 2))));
                                float difb = (float)(Math.Sqrt((Math.Pow((xbea1a - xbea2b), 2) + Math.Pow((ybea1a - ybea2b), 2))));
                                float difc = (float)(Math.Sqrt((Math.Pow((xbea1b - xbea2a), 2) + Math.Pow((ybea1b - ybea2a), 2))));
                                float difd = (float)(Math.Sqrt((Math.Pow((xbea1b - xbea2b), 2) + Math.Pow((ybea1b - ybea2b), 2))));
                                if (Math.Min(Math.Min(Math.Min(difa, difb), difc), difd) == difa && xbea1a > 0 && xbea2a > 0)
                                {
                                    int xx = (xbea1a + xbea2a) / 2;
                                    int yy = (ybea1a + ybea2a) / 2;
                                    int diffx = Math.Abs(xx - s.x);
                                    int diffy = Math.Abs(yy - s.y);

                                    k++;
                                    j = j + ((int)Math.Sqrt(diffx * diffx + diffy * diffy));
                                    sb += i + "," + xx + "," + yy + "," + s.x + "," + s.y + "," + diffx + "," + diffy + "," + (int)(Math.Sqrt(diffx * diffx + diffy * diffy)) + "\n";


                                    g.FillEllipse(brush, xx - 5, yy - 5, 10, 10);
                                }
                                else if (Math.Min(Math.Min(Math.Min(difa, difb), difc), difd) == difb && xbea1a > 0 && xbea2b > 0)
                                {
                                    int xx = (xbea1a + xbea2b) / 2;
                                    int yy = (ybea1a + ybea2b) / 2;
                                    int diffx = Math.Abs(xx - s.x);
                                    int diffy = Math.Abs(yy - s.y);

                                    k++;
                                    j = j + ((int)Math.Sqrt(diffx * diffx + diffy * diffy));
                                    sb += i + "," + xx + "," + yy + "," + s.x + "," + s.y + "," + diffx + "," + diffy + "," + (int)(Math.Sqrt(diffx * diffx + diffy * diffy)) + "\n";


                                    g.FillEllipse(brush, xx - 5, yy - 5, 10, 10);
                                }
                                else if (Math.Min(Math.Min(Math.Min(difa, difb), difc), difd) == difc && xbea1b > 0 && xbea2a > 0)
                                {
                                    int xx = (xbea1b + xbea2a) / 2;
                                    int yy = (ybea1b + ybea2a) / 2;
                                    int diffx = Math.Abs(xx - s.x);
                                    int diffy = Math.Abs(yy - s.y);

                                    k++;
                                    j = j + ((int)Math.Sqrt(diffx * diffx + diffy * diffy));
                                    sb += i + "," + xx + "," + yy + "," + s.x + "," + s.y + "," + diffx + "," + diffy + "," + (int)(Math.Sqrt(diffx * diffx + diffy * diffy)) + "\n";


                                    g.FillEllipse(brush, xx - 5, yy - 5, 10, 10);
                                }
                                else if (Math.Min(Math.Min(Math.Min(difa, difb), difc), difd) == difd && xbea1b > 0 && xbea2b > 0)
                                {
                                    int xx = (xbea1b + xbea2b) / 2;
                                    int yy = (ybea1b + ybea2b) / 2;
                                    int diffx = Math.Abs(xx - s.x);
                                    int diffy = Math.Abs(yy - s.y);

                                    k++;
                                    j = j + ((int)Math.Sqrt(diffx * diffx + diffy * diffy));
                                    
                                    sb += i + "," + xx + "," + yy + "," + s.x + "," + s.y + "," + diffx + "," + diffy + "," + (int)(Math.Sqrt(diffx * diffx + diffy * diffy)) + "\n";


                                    g.FillEllipse(brush, xx - 5, yy - 5, 10, 10);
                                }

                            }
                            //Quadrant 2

                             //Quadrant 3

                            if(angles[0] >= 180 && angles[0] < 270 && bxarray[0] < lxarray[0] && byarray[0] < lyarray[0] && bxarray[1] < lxarray[0] && byarray[1] < lyarray[0])
                            {
                                  // Third-quadrant window, identical to the checkBox1 path.
                                  if (angles[0] >= 180 + (ab1 - cae1) && angles[0] <= 180 + (ab1 + cae1))
                                  {
                                      angle1 = (float)((angles[0] + 5 - 180) * Math.PI / 180);
                                      b1 = lyarray[0] - lxarray[0] * (float)Math.Tan(angle1);
                                      const1 = (float)(Math.Pow(bxarray[0], 2) + Math.Pow(b1, 2) - 2 * b1 * byarray[0] + Math.Pow(byarray[0], 2) - Math.Pow(distd1, 2));
                                      a1 = (float)Math.Pow(Math.Tan(angle1), 2) + 1;
                                      c1 = 2 * bxarray[0] + 2 * byarray[0] * (float)Math.Tan(angle1) - 2 * b1 * (float)Math.Tan(angle1);
                                      xbea1a = (int)((c1 + (Math.Sqrt(Math.Pow(c1, 2) - 4 * a1 * const1))) / (2 * a1));
                                      ybea1a = (int)((xbea1a * (Math.Tan(angle1))) + b1);
                                      xbea1b = (int)((c1 - (Math.Sqrt(Math.Pow(c1, 2) - 4 * a1 * const1))) / (2 * a1));
                                      ybea1b = (int)((xbea1b * (Math.Tan(angle1))) + b1);

                                  }
                                  if (angles[0] >= 180 + (ab2 - cae2) && angles[0] <= 180 + (ab2 + cae2))
                                  {

                                          angle2 = (float)((angles[0] + 5 - 180) * Math.PI / 180);
                                          c1 = lyarray[0] - lxarray[0] * (float)Math.Tan(angle2);
                                          const2 = (float)(Math.Pow(bxarray[1], 2) + Math.Pow(c1, 2) - 2 * c1 * byarray[1] + Math.Pow(byarray[1], 2) - Math.Pow(distd2, 2));
                                          a2 = (float)Math.Pow(Math.Tan(angle2), 2) + 1;
                                          c2 = 2 * bxarray[1] + 2 * byarray[1] * (float)Math.Tan(angle2) - 2 * c1 * (float)Math.Tan(angle2);
                                          xbea2a = (int)((c2 + (Math.Sqrt(Math.Pow(c2, 2) - 4 * a2 * const2))) / (2 * a2));
                                          ybea2a = (int)((xbea2a * (Math.Tan(angle2))) + c1);
                                          xbea2b = (int)((c2 - (Math.Sqrt(Math.Pow(c2, 2) - 4 * a2 * const2))) / (2 * a2));
                                          ybea2b = (int)((xbea2b * (Math.Tan(angle2))) + c1);

                                  }

                                

                                float difa = (float)(Math.Sqrt((Math.Pow((xbea1a - xbea2a), 2) + Math.Pow((ybea1a - ybea2a), 2))));
                                float difb = (float)(Math.Sqrt((Math.Pow((xbea1a - xbea2b), 2) + Math.Pow((ybea1a - ybea2b), 2))));
                                float difc = (float)(Math.Sqrt((Math.Pow((xbea1b - xbea2a), 2) + Math.Pow((ybea1b - ybea2a), 2))));
                                float difd = (float)(Math.Sqrt((Math.Pow((xbea1b - xbea2b), 2) + Math.Pow((ybea1b - ybea2b), 2))));
                                if (Math.Min(Math.Min(Math.Min(difa, difb), difc), difd) == difa && xbea1a > 0 && xbea2a > 0)
                                {
                                    int xx = (xbea1a + xbea2a) / 2;
                                    int yy = (ybea1a + ybea2a) / 2;
                                    int diffx = Math.Abs(xx - s.x);
                                    int diffy = Math.Abs(yy - s.y);

                                    k++;
                                    j = j + ((int)Math.Sqrt(diffx * diffx + diffy * diffy));
                                    sb += i + "," + xx + "," + yy + "," + s.x + "," + s.y + "," + diffx + "," + diffy + "," + (int)(Math.Sqrt(diffx * diffx + diffy * diffy)) + "\n";


                                    g.FillEllipse(brush, xx - 5, yy - 5, 10, 10);
                                }
                                else if (Math.Min(Math.Min(Math.Min(difa, difb), difc), difd) == difb && xbea1a > 0 && xbea2b > 0)
                                {
                                    int xx = (xbea1a + xbea2b) / 2;
                                    int yy = (ybea1a + ybea2b) / 2;
                                    int diffx = Math.Abs(xx - s.x);
                                    int diffy = Math.Abs(yy - s.y);

                                    k++;
                                    j = j + ((int)Math.Sqrt(diffx * diffx + diffy * diffy));
                                    sb += i + "," + xx + "," + yy + "," + s.x + "," + s.y + "," + diffx + "," + diffy + "," + (int)(Math.Sqrt(diffx * diffx + diffy * diffy)) + "\n";


                                    g.FillEllipse(brush, xx - 5, yy - 5, 10, 10);
                                }
                                else if (Math.Min(Math.Min(Math.Min(difa, difb), difc), difd) == difc && xbea1b > 0 && xbea2a > 0)
                                {
                                    int xx = (xbea1b + xbea2a) / 2;
                                    int yy = (ybea1b + ybea2a) / 2;
                                    int diffx = Math.Abs(xx - s.x);
                                    int diffy = Math.Abs(yy - s.y);

                                    k++;
                                    j = j + ((int)Math.Sqrt(diffx * diffx + diffy * diffy));
                                    
                                    sb += i + "," + xx + "," + yy + "," + s.x + "," + s.y + "," + diffx + "," + diffy + "," + (int)(Math.Sqrt(diffx * diffx + diffy * diffy)) + "\n";


                                    g.FillEllipse(brush, xx - 5, yy - 5, 10, 10);
                                }
                                else if (Math.Min(Math.Min(Math.Min(difa, difb), difc), difd) == difd && xbea1b > 0 && xbea2b > 0)
                                {
                                    int xx = (xbea1b + xbea2b) / 2;
                                    int yy = (ybea1b + ybea2b) / 2;
                                    int diffx = Math.Abs(xx - s.x);
                                    int diffy = Math.Abs(yy - s.y);

                                    k++;
                                    j = j + ((int)Math.Sqrt(diffx * diffx + diffy * diffy));
                                    // This row is built in two steps but ends with the same
                                    // newline as the others.
                                    sb += i + "," + xx + "," + yy + "," + s.x + "," + s.y + "," + diffx + "," + diffy + "," + (int)(Math.Sqrt(diffx * diffx + diffy * diffy));
                                    sb += "\n";

                                    g.FillEllipse(brush, xx - 5, yy - 5, 10, 10);
                                }

                            }
                             //Quadrant 3

                            //Quadrant 4

                            if(angles[0] >= 270 && angles[0] < 360 && bxarray[0] > lxarray[0] && byarray[0] < lyarray[0] && bxarray[1] > lxarray[0] && byarray[1] < lyarray[0])
                            {
                                   // Fourth-quadrant window, identical to the checkBox1 path.
                                   if (angles[0] >= 360 - (ab1 + cae1) && angles[0] <= 360 - (ab1 - cae1))
                                   {

                                       angle1 = (float)((360 - (angles[0] + 5)) * Math.PI / 180);
                                       b1 = -lyarray[0] - lxarray[0] * (float)Math.Tan(angle1);
                                       const1 = (float)(Math.Pow(bxarray[0], 2) + Math.Pow(b1, 2) + 2 * b1 * byarray[0] + Math.Pow(byarray[0], 2) - Math.Pow(distd1, 2));
                                       a1 = (float)Math.Pow(Math.Tan(angle1), 2) + 1;
                                       c1 = 2 * bxarray[0] - 2 * byarray[0] * (float)Math.Tan(angle1) - 2 * b1 * (float)Math.Tan(angle1);
                                       xbea1a = (int)((c1 + (Math.Sqrt(Math.Pow(c1, 2) - 4 * a1 * const1))) / (2 * a1));
                                       ybea1a = (int)((xbea1a * (Math.Tan(angle1))) + b1);
                                       xbea1b = (int)((c1 - (Math.Sqrt(Math.Pow(c1, 2) - 4 * a1 * const1))) / (2 * a1));
                                       ybea1b = (int)((xbea1b * (Math.Tan(angle1))) + b1);

                                   }
                                   if (angles[0] >= 360 - (ab2 + cae2) && angles[0] <= 360 - (ab2 - cae2))
                                   {

                                           angle2 = (float)((360 - (angles[0] + 5)) * Math.PI / 180);
                                           c1 = -lyarray[0] - lxarray[0] * (float)Math.Tan(angle2);
                                           const2 = (float)(Math.Pow(bxarray[1], 2) + Math.Pow(c1, 2) + 2 * c1 * byarray[1] + Math.Pow(byarray[1], 2) - Math.Pow(distd2, 2));
                                           a2 = (float)Math.Pow(Math.Tan(angle2), 2) + 1;
                                           c2 = 2 * bxarray[1] - 2 * byarray[1] * (float)Math.Tan(angle2) - 2 * c1 * (float)Math.Tan(angle2);
                                           xbea2a = (int)((c2 + (Math.Sqrt(Math.Pow(c2, 2) - 4 * a2 * const2))) / (2 * a2));
                                           ybea2a = (int)((xbea2a * (Math.Tan(angle2))) + c1);
                                           xbea2b = (int)((c2 - (Math.Sqrt(Math.Pow(c2, 2) - 4 * a2 * const2))) / (2 * a2));
                                           ybea2b = (int)((xbea2b * (Math.Tan(angle2))) + c1);

                                   }

                                  
                                float difa = (float)(Math.Sqrt((Math.Pow((xbea1a - xbea2a), 2) + Math.Pow((ybea1a - ybea2a), 2))));
                                float difb = (float)(Math.Sqrt((Math.Pow((xbea1a - xbea2b), 2) + Math.Pow((ybea1a - ybea2b), 2))));
                                float difc = (float)(Math.Sqrt((Math.Pow((xbea1b - xbea2a), 2) + Math.Pow((ybea1b - ybea2a), 2))));
                                float difd = (float)(Math.Sqrt((Math.Pow((xbea1b - xbea2b), 2) + Math.Pow((ybea1b - ybea2b), 2))));
                                if (Math.Min(Math.Min(Math.Min(difa, difb), difc), difd) == difa && xbea1a > 0 && xbea2a > 0)
                                {
                                    int xx = (xbea1a + xbea2a) / 2;
                                    int yy = (ybea1a + ybea2a) / 2;
                                    int diffx = Math.Abs(xx - s.x);
                                    int diffy = Math.Abs(-yy - s.y);

                                    k++;
                                    j = j + ((int)Math.Sqrt(diffx * diffx + diffy * diffy));
                                    sb += i + "," + xx + "," + (-yy) + "," + s.x + "," + s.y + "," + diffx + "," + diffy + "," + (int)(Math.Sqrt(diffx * diffx + diffy * diffy)) + "\n";


                                    g.FillEllipse(brush, xx - 5, -yy - 5, 10, 10);
                                }
                                else if (Math.Min(Math.Min(Math.Min(difa, difb), difc), difd) == difb && xbea1a > 0 && xbea2b > 0)
                                {
                                    int xx = (xbea1a + xbea2b) / 2;
                                    int yy = (ybea1a + ybea2b) / 2;
                                    int diffx = Math.Abs(xx - s.x);
                                    int diffy = Math.Abs(-yy - s.y);

                                    k++;
                                    j = j + ((int)Math.Sqrt(diffx * diffx + diffy * diffy));
                                    sb += i + "," + xx + "," + (-yy) + "," + s.x + "," + s.y + "," + diffx + "," + diffy + "," + (int)(Math.Sqrt(diffx * diffx + diffy * diffy)) + "\n";


                                    g.FillEllipse(brush, xx - 5, -yy - 5, 10, 10);
                                }
                                else if (Math.Min(Math.Min(Math.Min(difa, difb), difc), difd) == difc && xbea1b > 0 && xbea2a > 0)
                                {
                                    int xx = (xbea1b + xbea2a) / 2;
                                    int yy = (ybea1b + ybea2a) / 2;
                                    int diffx = Math.Abs(xx - s.x);
                                    int diffy = Math.Abs(-yy - s.y);

                                    k++;
                                    j = j + ((int)Math.Sqrt(diffx * diffx + diffy * diffy));
                                    sb += i + "," + xx + "," + (-yy) + "," + s.x + "," + s.y + "," + diffx + "," + diffy + "," + (int)(Math.Sqrt(diffx * diffx + diffy * diffy)) + "\n";


                                    g.FillEllipse(brush, xx - 5, -yy - 5, 10, 10);
                                }
                                else if (Math.Min(Math.Min(Math.Min(difa, difb), difc), difd) == difd && xbea1b > 0 && xbea2b > 0)
                                {
                                    int xx = (xbea1b + xbea2b) / 2;
                                    int yy = (ybea1b + ybea2b) / 2;
                                    int diffx = Math.Abs(xx - s.x);
                                    int diffy = Math.Abs(-yy - s.y);

                                    k++;
                                    j = j + ((int)Math.Sqrt(diffx * diffx + diffy * diffy));
                                    sb += i + "," + xx + "," + (-yy) + "," + s.x + "," + s.y + "," + diffx + "," + diffy + "," + (int)(Math.Sqrt(diffx * diffx + diffy * diffy)) + "\n";

                                    g.FillEllipse(brush, xx - 5, -yy - 5, 10, 10);
                                }

                            }

                            //Quadrant 4

                        }

                        // Summary for this path, rebuilt after every packet like fileA; the last
                        // value holds the totals over all sensors.
                        if (k != 0)
                            fileB = k + "\n Average Localization Error =" + (j / k) + "\n";
                    }

                }

                // Advances once per sensor, so row numbers match positions in asensor, including
                // sensors that got no estimate.
                i++;

            }


            // Stop stamp taken after both paths and all drawing, before any file is written.
            end = System.DateTime.Now.Ticks;
            executiontime = end - start;
            // The long division truncates before the cast, so 25,678 ticks become 2 ms; the
            // leading space is part of the text written to the file.
            executiontimes = " " + (double)(executiontime / 10000);

            // Each enabled path writes the same path. With both boxes set, the checkBox2 results
            // are appended after the checkBox1 results.
            if (checkBox1 == true)
            {            //write into file

                // textbox is the output path; false overwrites any earlier content. Encoding.UTF8
                // writes a byte-order mark at the start of the new file.
                using (StreamWriter file = new StreamWriter(textbox, false, Encoding.UTF8))
                {
                    // Column header matching the eight fields of each sa row.
                    file.WriteLine("Node,X Estimated,Y Estimated,X Actual,Y Actual,Ex,Ey,Error");
                    // Each row already ends in a newline and WriteLine adds another, so a blank
                    // line separates the rows from the summary. The No. of Sensors figure is k1,
                    // the count of estimates made, not the size of asensor; with no estimates
                    // fileA is empty and the text runs straight into Execution Time.
                    file.WriteLine(sa + "\nNo. of Sensors =" + fileA + "Execution Time = " + executiontimes + " ms");


                }

            }

            if (checkBox2 == true)
            {            //write into file

                // Appends to the file above when checkBox1 wrote it, else creates or overwrites
                // it, as in a run where only checkBox2 is set.
                using (StreamWriter file = new StreamWriter(textbox, checkBox1, Encoding.UTF8))
                {
                    // A second header line is written before the checkBox2 rows, even when
                    // appending after the checkBox1 section.
                    file.WriteLine("Node,X Estimated,Y Estimated,X Actual,Y Actual,Ex,Ey,Error");
                    // Same layout as the checkBox1 section, with sb, fileB and the shared
                    // execution time.
                    file.WriteLine(sb + "\nNo. of Sensors =" + fileB + "Execution Time = " + executiontimes + " ms");

                }

            }
        }
    }
}
