/*
 * Estimates sensor positions in a 2D field for one time slot, with packet loss modelled by random
 * draws against collision_percent. The constructor runs three steps in a fixed order. First a link
 * step, connect for fixed anchors or connectm for mobile ones, decides which anchors, two-hop
 * anchors and neighbours each sensor hears. Then send copies those links into per-sensor packet
 * lists, and localize turns the packets into estimates on a fixed grid. localize paints each
 * estimate onto the caller's Graphics and writes text files under path. Later slots read earlier
 * slots' estimate, sample and sector files back from that folder, so they only have data to work
 * with when earlier slots were run into the same folder with the same delimiter setting.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using networkdll;
using WirelessSensor = networkdll.AnchorMobility.WirelessSensor;
using Locator = networkdll.AnchorMobility.Locator;
using WirelessSensorConnection = networkdll.AnchorMobility.WirelessSensorConnection;
using RTS = networkdll.AnchorMobility.RTS;
using CTS = networkdll.AnchorMobility.CTS;
using pkt = networkdll.AnchorMobility.AnchorPacket;
using two_hop_apkts = networkdll.AnchorMobility.two_hop_apkts;
using spkt = networkdll.AnchorMobility.SensorPacket;
using radii_pkt = networkdll.AnchorMobility.radii_pkt;

namespace MCL_MP_collision
{
    /// <summary>
    /// Runs one localization round per call. The constructor links sensors to anchors and to each
    /// other under random packet loss, turns the links into received packets, then estimates
    /// positions, draws them and writes the slot files.
    /// </summary>
    public class MCL_MP_collision
    {
        public Label label;
        public System.DateTime timeStart;
        /// <summary>
        /// Elapsed time for this round. localize turns it into whole seconds in counter, and the
        /// link methods test its millisecond part before each attempt.
        /// </summary>
        public TimeSpan counter1;
        /// <summary>
        /// Elapsed whole seconds for this call, set at the start of localize. It decides whether
        /// the call falls on a slot boundary and, divided by slot_duration, gives the slot number
        /// inside every file name.
        /// </summary>
        public int counter;
        /// <summary>
        /// Slot length in seconds. localize divides by it both in the boundary test and in every
        /// file name, so a value of 0 throws DivideByZeroException before any slot work is done.
        /// </summary>
        public int slot_duration;
        /// <summary>
        /// Read by every link attempt in connect and connectm. Since the draw is 1 to 100, any
        /// value of 0 or below lets every attempt through, and any value of 100 or above blocks
        /// every one.
        /// </summary>
        public int collision_percent;
        public string path;
        /// <summary>
        /// Copies the run settings into fields. connect, connectm and localize read these fields,
        /// not their own arguments.
        /// </summary>
        public void set_parameters(float locatorRadius, float sensorRadius, TimeSpan counter1, int slot_duration, Boolean mobanchor, int collision_percent)
        {
            this.locatorRadius = locatorRadius;
            this.sensorRadius = sensorRadius;
            // Overwrites the field with the caller's elapsed time. localize later derives counter
            // from this value, not from a clock of its own.
            this.counter1 = counter1;
            this.slot_duration = slot_duration;
            // Selects whether the constructor links sensors to alocator (fixed) or to amlocator
            // (mobile).
            this.mobanchor = mobanchor; // mobile or fixed anchors
            // A link attempt succeeds only when a draw from 1..100 is above this value. For
            // example, 30 lets 70 of the 100 draws through, so 0 loses nothing and 100 loses
            // everything.
            this.collision_percent = collision_percent; // percentage of collision

        }
        /// <summary>
        /// Anchor range, used for one-hop links, for the anchor-to-anchor two-hop test and for the
        /// grid filters. A point fits a heard anchor within this distance, and fits a two-hop
        /// anchor in the ring out to twice this distance.
        /// </summary>
        public float locatorRadius = 0;
        /// <summary>
        /// Sensor-to-sensor link range. It also sets the width of each neighbour sector ring in the
        /// filter pass and is the unit R in drawn labels and in percent error. A value of 0 makes
        /// those labels infinite, or NaN when the error is 0.
        /// </summary>
        public float sensorRadius = 0;
        public object sender = null;
        public System.Windows.Forms.PaintEventArgs e = null;
        // Declare Local Varaibles to be used in Mobile Collision

        public System.Collections.ArrayList asensor = new ArrayList();
        /// <summary>
        /// Fixed anchors, scanned by connect when mobanchor is false. Each element is cast to
        /// Locator, so an element of another type throws InvalidCastException.
        /// </summary>
        public System.Collections.ArrayList alocator = new ArrayList();
        /// <summary>
        /// Mobile anchors, scanned by connectm when mobanchor is true. The same Locator cast and
        /// CTS lists are used as for the fixed anchors.
        /// </summary>
        public System.Collections.ArrayList amlocator = new ArrayList();
        public Boolean mobanchor = false;
        /// <summary>
        /// Seeded from the clock ticks, so two instances created in the same tick draw the same
        /// collision sequence.
        /// </summary>
        public Random rand = new Random((int)DateTime.Now.Ticks);
        public double MP_range;
        public int delimiter = 0;

        // Main Function to build new Mobile collision with Mposition
        public MCL_MP_collision(
      object sender, System.Windows.Forms.PaintEventArgs e,
      System.Collections.ArrayList asensor, System.Collections.ArrayList alocator, System.Collections.ArrayList amlocator,
        TimeSpan counter1, int slot_duration, string path,
      float locatorRadius, float sensorRadius, Boolean mobanchor, int delimiter, double MP_range, int collision_percent)
        {
            // Runs before the link step because both link methods compare distances with the
            // radius fields set here. If it ran later, the radii would still be 0, and only
            // sensors sitting exactly on an anchor or on each other would link.
            set_parameters(locatorRadius, sensorRadius, counter1, slot_duration, mobanchor, collision_percent);
            // The link step must run before send, and send before localize. localize only reads
            // the packet lists that send fills from these links.
            if (!mobanchor)
                connect(asensor, alocator);
            else
                connectm(asensor, amlocator);
            // send appends to apkts, two_hop_apkts and spkts, which the link step has just
            // replaced with empty lists. Each round therefore starts from fresh packets rather
            // than adding to the last round's.
            send(asensor);
            // e must not be null, because localize reads e.Graphics before doing any slot work.
            // locatorRadius is passed again here, and localize uses this argument for its grid and
            // filter tests.
            localize(sender, e, asensor, locatorRadius, path, delimiter, MP_range);
        }

        // Function to detect Beacons
        public void connect(System.Collections.ArrayList asensor, System.Collections.ArrayList alocator)
        {
            int i, j, c;
            // CTS lists are reset before the loop, since a lower-index sensor adds to a
            // higher-index neighbour's list.
            foreach (WirelessSensor s in asensor) s.CTS = new ArrayList();
            // The loop runs by index rather than foreach, because the neighbour scan below starts
            // at i + 1.
            for (i = 0; i < asensor.Count; i++)
            {
                // The cast throws InvalidCastException if an element is not a WirelessSensor,
                // which stops the round before send or localize run.
                WirelessSensor sensor = (WirelessSensor)asensor[i];
                // Each of these per-sensor lists is replaced, so links, packets and requests from
                // a previous round are dropped rather than accumulated. CTS is not in this group
                // because it was cleared for all sensors before the loop.
                sensor.apkts = new ArrayList();
                sensor.Connections = new ArrayList();
                sensor.spkts = new ArrayList();
                sensor.sConnection = new ArrayList();
                sensor.two_hop_apkts = new ArrayList();
                sensor.two_hop_Connections = new ArrayList();
                sensor.RTS = new ArrayList();

                // One-hop scan. Every anchor within locatorRadius of the sensor gets exactly one
                // link attempt.
                for (j = 0; j < alocator.Count; j++)
                {
                    Locator locator = (Locator)alocator[j];
                    // Euclidean distance, computed in double and narrowed to float. For example, a
                    // sensor at (100, 100) and an anchor at (130, 140) are sqrt(900 + 1600) = 50
                    // apart.
                    float d = (float)Math.Sqrt(Math.Pow((locator.x - sensor.x), 2) + Math.Pow((locator.y - sensor.y), 2));

                    // The test is inclusive, so an anchor at exactly locatorRadius is in range.
                    if (d <= locatorRadius)
                    {
                        // Any integer modulo 1 is 0, so this test always passes and every in-range
                        // pair gets one attempt.
                        if (counter1.Milliseconds % 1 == 0)
                        {
                            // Next(1, 101) returns 1 to 100 inclusive, since its upper bound is
                            // exclusive. Each attempt makes its own draw, so losses on different
                            // links are independent.
                            c = rand.Next(1, 101);
                            // The request is recorded whether or not it collides; only a success
                            // adds a CTS to the anchor and a link to the sensor.
                            sensor.RTS.Add(new RTS(locator.id));
                            if (c > collision_percent)
                            {
                                // Anchor CTS lists are not reset anywhere in this method, so they
                                // must exist before the call. Entries on the same anchor objects
                                // accumulate across calls.
                                locator.CTS.Add(new CTS(sensor.ID));
                                // send later builds anchor packets from the sLocator of each
                                // connection in this list.
                                sensor.Connections.Add(new WirelessSensorConnection(locator, sensor));
                            }
                            // Every attempt sleeps 1 ms, so a round takes at least one millisecond
                            // per in-range pair.
                            System.Threading.Thread.Sleep(1);
                        }
                        // Two-hop anchors: a second anchor within locatorRadius of a heard anchor
                        // but beyond the sensor's own reach. The distance-not-zero test keeps the
                        // heard anchor from counting as its own two-hop partner.
                        for (int k = 0; k < alocator.Count; k++)
                        {
                            Locator locator1 = (Locator)alocator[k];
                            float distBetLocators = (float)Math.Sqrt(Math.Pow((locator.x - locator1.x), 2) + Math.Pow((locator.y - locator1.y), 2));
                            float distBetLocatorsAndSensors = (float)Math.Sqrt(Math.Pow((locator1.x - sensor.x), 2) + Math.Pow((locator1.y - sensor.y), 2));
                            // For example, with locatorRadius 50, take a heard anchor 40 from the
                            // sensor and a candidate 30 beyond it on the same line. The candidate
                            // is 70 from the sensor, which is beyond reach, and 30 from the heard
                            // anchor, which is within range, so it passes. A candidate near
                            // several heard anchors is tried once per heard anchor, so it can
                            // appear several times in two_hop_Connections.
                            if (distBetLocators <= locatorRadius && distBetLocators != 0 && distBetLocatorsAndSensors > locatorRadius)
                            {
                                if (counter1.Milliseconds % 1 == 0)
                                {
                                    c = rand.Next(1, 101);
                                    // The request is logged under the two-hop anchor's id, even
                                    // though the sensor cannot reach that anchor directly.
                                    sensor.RTS.Add(new RTS(locator1.id));
                                    if (c > collision_percent)
                                    {
                                        locator1.CTS.Add(new CTS(sensor.ID));
                                        sensor.two_hop_Connections.Add(new WirelessSensorConnection(locator1, sensor));
                                    }
                                    // As with one-hop attempts, each two-hop attempt adds a 1 ms
                                    // sleep whether or not it collided.
                                    System.Threading.Thread.Sleep(1);
                                }
                            }
                        }
                    }
                }

                // Pairs are visited once, with j starting after i. Only the lower-indexed sensor
                // records the higher one as a neighbour, never the reverse.
                for (j = i + 1; j < asensor.Count; j++)
                {
                    WirelessSensor sensor1 = (WirelessSensor)asensor[j];
                    // Compared against sensorRadius, not locatorRadius. Two sensors exactly
                    // sensorRadius apart are neighbours.
                    float d = (float)Math.Sqrt(Math.Pow((sensor1.x - sensor.x), 2) + Math.Pow((sensor1.y - sensor.y), 2));
                    if (d <= sensorRadius)
                    {
                        if (counter1.Milliseconds % 1 == 0)
                        {
                            c = rand.Next(1, 101);
                            // The request names the neighbour sensor by its ID field, where anchor
                            // requests use the anchor's id field.
                            sensor.RTS.Add(new RTS(sensor1.ID));
                            if (c > collision_percent)
                            {
                                sensor1.CTS.Add(new CTS(sensor.ID));
                                // send later builds neighbour packets from the sSender of each
                                // connection in this list.
                                sensor.sConnection.Add(new WirelessSensorConnection(sensor1, sensor));
                            }
                            System.Threading.Thread.Sleep(1);
                        }

                        // An anchor reached by a neighbour but not by this sensor is also counted
                        // as a two-hop anchor of this sensor.
                        for (int k = 0; k < alocator.Count; k++)
                        {
                            // This scan runs for every in-range neighbour, whether or not the link
                            // to that neighbour succeeded above. An anchor within locatorRadius of
                            // the neighbour but beyond this sensor's reach qualifies.
                            Locator locator1 = (Locator)alocator[k];
                            float distBetLocators = (float)Math.Sqrt(Math.Pow((sensor1.x - locator1.x), 2) + Math.Pow((sensor1.y - locator1.y), 2));
                            float distBetLocatorsAndSensors = (float)Math.Sqrt(Math.Pow((locator1.x - sensor.x), 2) + Math.Pow((locator1.y - sensor.y), 2));
                            if (distBetLocators <= locatorRadius && distBetLocators != 0 && distBetLocatorsAndSensors > locatorRadius)
                            {
                                if (counter1.Milliseconds % 1 == 0)
                                {
                                    c = rand.Next(1, 101);
                                    // These attempts add to the same two_hop_Connections list as
                                    // the anchor-based scan. One anchor can therefore be listed
                                    // from both scans, or from several neighbours.
                                    sensor.RTS.Add(new RTS(locator1.id));
                                    if (c > collision_percent)
                                    {
                                        locator1.CTS.Add(new CTS(sensor.ID));
                                        sensor.two_hop_Connections.Add(new WirelessSensorConnection(locator1, sensor));
                                    }
                                    System.Threading.Thread.Sleep(1);
                                }
                            }
                        }
                    }
                }
            }
        }
        //Collision Mobile RF on Mobile locators
        public void connectm(System.Collections.ArrayList asensor, System.Collections.ArrayList amlocator)
        {
            // Runs the same steps as connect, over amlocator instead of alocator. The two methods
            // are separate copies, so a change to the link rules in one is not seen by the other.
            // They also differ in the neighbour two-hop branch noted below.
            int i, j, c;
            // Sensor CTS lists are cleared for every sensor before any attempt, because a
            // lower-index sensor adds to a higher-index neighbour's list during the loop.
            foreach (WirelessSensor s in asensor) s.CTS = new ArrayList();

            for (i = 0; i < asensor.Count; i++)
            {

                // Each per-sensor list is replaced, as in connect, before this sensor's attempts
                // begin.
                WirelessSensor sensor = (WirelessSensor)asensor[i];
                sensor.apkts = new ArrayList();
                sensor.Connections = new ArrayList();
                sensor.spkts = new ArrayList();
                sensor.sConnection = new ArrayList();
                sensor.two_hop_apkts = new ArrayList();
                sensor.two_hop_Connections = new ArrayList();
                sensor.RTS = new ArrayList();


                for (j = 0; j < amlocator.Count; j++)
                {
                    Locator locator = (Locator)amlocator[j];
                    // Sensor-to-anchor distance, tested inclusively against locatorRadius.
                    float distBetSL = (float)Math.Sqrt(Math.Pow((locator.x - sensor.x), 2) + Math.Pow((locator.y - sensor.y), 2));

                    if (distBetSL <= locatorRadius)
                    {
                        if (counter1.Milliseconds % 1 == 0)
                        {
                            // One draw per attempt, 1 to 100, kept only when it is above
                            // collision_percent.
                            c = rand.Next(1, 101);
                            sensor.RTS.Add(new RTS(locator.id));
                            if (c > collision_percent)
                            {
                                locator.CTS.Add(new CTS(sensor.ID));
                                sensor.Connections.Add(new WirelessSensorConnection(locator, sensor));
                            }
                            System.Threading.Thread.Sleep(1);
                        }
                        // Two-hop anchors found through a heard mobile anchor, with the same
                        // distance rules as in connect.
                        for (int k = 0; k < amlocator.Count; k++)
                        {
                            Locator locator1 = (Locator)amlocator[k];
                            float distBetLocators = (float)Math.Sqrt(Math.Pow((locator.x - locator1.x), 2) + Math.Pow((locator.y - locator1.y), 2));
                            float distBetLocatorsAndSensors = (float)Math.Sqrt(Math.Pow((locator1.x - sensor.x), 2) + Math.Pow((locator1.y - sensor.y), 2));
                            if (distBetLocators <= locatorRadius && distBetLocators != 0 && distBetLocatorsAndSensors > locatorRadius)
                            {
                                if (counter1.Milliseconds % 1 == 0)
                                {
                                    // A candidate near several heard anchors is tried once per
                                    // heard anchor and can be listed more than once.
                                    c = rand.Next(1, 101);
                                    sensor.RTS.Add(new RTS(locator1.id));
                                    if (c > collision_percent)
                                    {
                                        locator1.CTS.Add(new CTS(sensor.ID));
                                        sensor.two_hop_Connections.Add(new WirelessSensorConnection(locator1, sensor));
                                    }
                                    System.Threading.Thread.Sleep(1);
                                }
                            }
                        }
                    }
                }
                for (j = i + 1; j < asensor.Count; j++)
                {
                    WirelessSensor sensor1 = (WirelessSensor)asensor[j];
                    // Sensor-to-sensor distance against sensorRadius. Only sensors later in the
                    // list are visited, as in connect.
                    float distBetSS = (float)Math.Sqrt(Math.Pow((sensor1.x - sensor.x), 2) + Math.Pow((sensor1.y - sensor.y), 2));
                    if (distBetSS <= sensorRadius)
                    {
                        if (counter1.Milliseconds % 1 == 0)
                        {
                            // The neighbour request names sensor1 by ID, and a success adds this
                            // sensor to sensor1's CTS list.
                            c = rand.Next(1, 101);
                            sensor.RTS.Add(new RTS(sensor1.ID));
                            if (c > collision_percent)
                            {
                                sensor1.CTS.Add(new CTS(sensor.ID));
                                sensor.sConnection.Add(new WirelessSensorConnection(sensor1, sensor));
                            }
                            System.Threading.Thread.Sleep(1);
                        }
                        for (int k = 0; k < amlocator.Count; k++)
                        {
                            // Candidate anchors are taken from amlocator and tested against the
                            // neighbour's position, so an anchor heard only through the neighbour
                            // counts.
                            Locator locator1 = (Locator)amlocator[k];
                            float distBetLocators = (float)Math.Sqrt(Math.Pow((sensor1.x - locator1.x), 2) + Math.Pow((sensor1.y - locator1.y), 2));
                            float distBetLocatorsAndSensors = (float)Math.Sqrt(Math.Pow((locator1.x - sensor.x), 2) + Math.Pow((locator1.y - sensor.y), 2));
                            if (distBetLocators <= locatorRadius && distBetLocators != 0 && distBetLocatorsAndSensors > locatorRadius)
                            {
                                if (counter1.Milliseconds % 1 == 0)
                                {
                                    c = rand.Next(1, 101);
                                    // Here the request and the CTS name the neighbour sensor,
                                    // while the stored link names the anchor.
                                    sensor.RTS.Add(new RTS(sensor1.ID));
                                    if (c > collision_percent)
                                    {
                                        sensor1.CTS.Add(new CTS(sensor.ID));
                                        // The stored link still names the anchor, so send turns it
                                        // into a two-hop anchor packet with the anchor's id and
                                        // position.
                                        sensor.two_hop_Connections.Add(new WirelessSensorConnection(locator1, sensor));
                                    }
                                    System.Threading.Thread.Sleep(1);
                                }
                            }
                        }
                    }
                }
            }
        }

        // Function to turn the connections into received packets: 1-hop, 2-hop and neighbors
        public void send(System.Collections.ArrayList asensor)
        {
            // Reads only the lists filled by the link step. For each sensor it makes one anchor
            // packet per one-hop link, one two-hop packet per two-hop link and one sensor packet
            // per neighbour link.
            foreach (WirelessSensor sensor in asensor)
            {

                // send clears nothing itself. Calling it twice without a new link step appends
                // every packet a second time, and the grid filters then expect each duplicate to
                // match as well.
                foreach (WirelessSensorConnection connection in sensor.Connections)
                {
                    // Each anchor packet carries the anchor's id and its x and y, which the grid
                    // and filter tests measure against.
                    sensor.apkts.Add(new pkt(connection.sLocator.id, connection.sLocator.x, connection.sLocator.y));

                }
                foreach (WirelessSensorConnection connection in sensor.two_hop_Connections)
                {
                    // Duplicate two-hop links give duplicate packets here, and each one is counted
                    // separately in the two-hop matching tests.
                    sensor.two_hop_apkts.Add(new two_hop_apkts(connection.sLocator.id, connection.sLocator.x, connection.sLocator.y));

                }
                foreach (WirelessSensorConnection connection in sensor.sConnection)
                {
                    // Neighbour packets carry sSender's ID, which the filter pass later uses to
                    // build the name of that neighbour's sector file.
                    sensor.spkts.Add(new spkt(connection.sSender.ID, connection.sSender.x, connection.sSender.y));

                }
            }

        }
        // Function to Localize our sensors
        public void localize(object sender, System.Windows.Forms.PaintEventArgs e, System.Collections.ArrayList asensor, float locatorRadius, string path, int delimiter, double MP_range)
        {
            // The font is created per call and disposed at the end of localize. It is used only
            // for the error labels beside each estimate.
            var estimatedFont = new Font("Times New Roman", 7);

            // All drawing goes to the caller's paint surface, in the same coordinates as sensor
            // positions, with no scaling.
            Graphics g = e.Graphics;
            // make output graphics quality high
            g.SmoothingMode = SmoothingMode.HighQuality;
            // Brushes.Red is a shared system brush, so it is used directly and not disposed.
            Brush redBrush = Brushes.Red;
            // Motion values for the prediction pass. Each one is overwritten per sensor before it
            // is used.
            double Vx = 0;
            double Dx = 0;
            double Vy = 0;
            double Dy = 0;
            double speed = 0;
            double R_t = 0;
            double direction = 0;
            // K is the motion-prediction range: the distance the predicted-time test measures
            // against.
            double K = MP_range;
            // localized counts sensors that received an estimate in this call. It divides both
            // means and forms the top of the localized percentage.
            int localized = 0;
            // count is the running position within asensor. Every per-sensor file name is built
            // from it, and it is reset to 0 before each pass from slot 2 on.
            int count = 0;
            // totalsum sums the truncated error distances of localized sensors. totalsampsum sums
            // the number of points behind each estimate.
            int totalsum = 0;
            int meanDLE = 0;
            int totalsampsum = 0;
            int meanNumOfSamples = 0;
            float localizedpercnet = 0;
            // Packet cost summed over localized sensors. The categories below add either anchor
            // packets only, or anchor packets plus neighbour radii packets.
            int totalpktcost = 0;
            // file_delim separates fields in every file this method writes and is also the token
            // its parsers split on. kind is part of every file name. Changing delimiter between
            // calls therefore makes earlier slots' files invisible to later ones.
            string file_delim = "";
            string kind = "";
            string total_results = "";
            // delimiter 0 writes comma-separated .xls text, and 1 writes tab-separated .doc text.
            // Any other value leaves both the delimiter and the extension empty.
            if (delimiter == 0)
            {
                file_delim = ",";
                kind = "xls";
                // Header of the per-sensor table. The data rows below write their fields in this
                // column order.
                total_results = "Node" + file_delim + // ("Comm. #  " && "Node# ")
                       "EstX" + file_delim + // ("Estimated X")
                       "EstY" + file_delim + // ("Estimated Y")
                       "ActualX" + file_delim + // ("Actual X")
                       "ActualY" + file_delim + // ("Actual Y")
                       "Error" + file_delim + // ("Error")
                       "1hAnchor" + file_delim + // ("1 hope anchors")
                       "2hAnchor" + file_delim + // ("2 hope anchors")
                       "Neighbors" + file_delim + // ("Neighbors")
                       "No.samples" + file_delim + // ("no. Samples")
                       "Constraint\n"; //("constraint")
            }
            else
            {
                // Only a delimiter of exactly 1 selects tab mode.
                if (delimiter == 1)
                {
                    file_delim = "\t";
                    kind = "doc";
                    total_results = "Node" + file_delim + // ("Comm. #  " && "Node# ")
                       "EstX" + file_delim + // ("Estimated X")
                       "EstY" + file_delim + // ("Estimated Y")
                       "ActualX" + file_delim + // ("Actual X")
                       "ActualY" + file_delim + // ("Actual Y")
                       "Error" + file_delim + // ("Error")
                       "1hAnchor" + file_delim + // ("1 hope anchors")
                       "2hAnchor" + file_delim + // ("2 hope anchors")
                       "Neighbors" + file_delim + // ("Neighbors")
                       "No.samples" + file_delim + // ("no. Samples")
                       "Constraint\n"; //("constraint")
                    // Only the tab-separated table gets a rule line under its header.
                    total_results += "========================================================================\n";
                }
            }

            // angle and distance are scratch values, reused by every sector and neighbour
            // computation in this call.
            float angle = 0;
            float distance = 0;
            // radius1 to radius8 hold the farthest sample distance in each 45-degree sector,
            // counter-clockwise from the positive x axis. radius1 covers 0 up to 45 and radius8
            // covers 315 up to 360.
            float radius1 = 0;
            float radius2 = 0;
            float radius3 = 0;
            float radius4 = 0;
            float radius5 = 0;
            float radius6 = 0;
            float radius7 = 0;
            float radius8 = 0;
            // Estx and Esty hold the current sensor's estimate. They are reset per sensor in the
            // first slots and in the filter pass.
            float Estx = 0;
            float Esty = 0;
            WirelessSensor sensor;
            // Elapsed whole seconds. For example, 1 min 5 s gives 65, and 1 h gives 3600.
            if (counter1.TotalMinutes < 1)
                counter = counter1.Seconds;
            else
                counter = (int)counter1.TotalSeconds;

            // Work happens only when the elapsed seconds fall exactly on a slot boundary. The slot
            // number used in every file name is counter / slot_duration.
            if (counter % slot_duration == 0)
            {
                totalsum = 0;
                meanDLE = 0;
                // First pass over all sensors. Estimates are made here only in slots 0 and 1; in
                // later slots the pass just advances count.
                foreach (object asensor2 in asensor)
                {
                    sensor = (WirelessSensor)asensor2;
                    // Slots 0 and 1 use anchors only. Their estimate and sector files become the
                    // "previous" and "last" slots that the motion and neighbour steps read from
                    // slot 2 on.
                    if (counter == 0 || counter == slot_duration)
                    {
                        string fileName_eachsensor = "";
                        string estFileName_eachsensor = "";
                        string oneHopGridPoints = "";
                        string twoHopGridPoints = "";
                        string line = "";
                        string sectorFileName_eachsensor = "";
                        string sectorLine_eachsensor = "";
                        Estx = 0;
                        Esty = 0;
                        // Per-sensor files are keyed by the sensor's position in asensor (count),
                        // not by its ID. The neighbour step looks sector files up by neighbour.ID,
                        // so the two only line up when IDs equal list positions.
                        fileName_eachsensor = path + "\\slot" + counter / slot_duration + "_sensor" + count + "." + kind;
                        // Sector radii file for this sensor and slot. The neighbour step of slot 2
                        // reads the slot 1 copy.
                        sectorFileName_eachsensor = path + "\\slot" + counter / slot_duration + "_sectors_of_sensor" + count + "." + kind;
                        // Estimate-only file holding one "x<delim>y" line. The prediction and
                        // heading steps of the next two slots parse exactly this layout.
                        estFileName_eachsensor = path + "\\slot" + counter / slot_duration + "_sensor" + count + "_estimated." + kind;

                        // The candidate grid is 50 by 50 points from 20 to 510 in steps of 10 on
                        // both axes. Positions outside that square can never be estimated.
                        int gridY = 20;
                        // Counts, coordinate sums and point text for the two candidate sets. Each
                        // mean is its sum divided by its count.
                        int oneHopGridCount = 0;
                        int twoHopGridCount = 0;
                        float oneHopGridX = 0;
                        float oneHopGridY = 0;
                        float twoHopGridX = 0;
                        float twoHopGridY = 0;
                        // i and j only count from 1 to 50. gridY and gridX carry the real
                        // coordinates, starting at 20 and stepping by 10.
                        for (int i = 1; i < 51; i++)
                        {
                            int gridX = 20;
                            for (int j = 1; j < 51; j++)
                            {
                                // lcont counts heard anchors within locatorRadius of this point.
                                // lcont2 counts two-hop anchors whose ring holds the point.
                                int lcont = 0;
                                int lcont2 = 0;
                                foreach (pkt p in sensor.apkts)
                                {
                                    // For example, with locatorRadius 100 and a heard anchor at
                                    // (200, 200), the point (260, 280) is exactly 100 away and
                                    // counts. The point (270, 280) is about 106 away and does not.
                                    float d = (float)Math.Sqrt(Math.Pow((p.x - gridX), 2) + Math.Pow((p.y - gridY), 2));
                                    if (d <= locatorRadius)
                                        lcont++;
                                }
                                foreach (two_hop_apkts p2 in sensor.two_hop_apkts)
                                {
                                    float d2 = (float)Math.Sqrt(Math.Pow((p2.x - gridX), 2) + Math.Pow((p2.y - gridY), 2));
                                    // A two-hop anchor must lie in the ring from locatorRadius to
                                    // 2 * locatorRadius around the point.
                                    if (d2 >= locatorRadius && d2 <= 2 * locatorRadius)
                                        lcont2++;
                                }
                                // A point is kept only if it satisfies every heard anchor and
                                // every two-hop anchor. The two-hop set is preferred; 1-hop-only
                                // points are used only when no sensor point satisfies both.
                                if (lcont2 == sensor.two_hop_apkts.Count && lcont == sensor.apkts.Count && lcont != 0 && lcont2 != 0)
                                {
                                    // Sums grow by grid coordinates of at most 510 over at most
                                    // 2500 points. The total stays under 1,275,000, well inside
                                    // the range where float holds integers exactly.
                                    twoHopGridX += gridX;
                                    twoHopGridY += gridY;
                                    twoHopGridCount++;
                                    // Sample files hold one "x<delim>y" line per point, then a
                                    // blank line, then the estimate line and the actual position
                                    // line. The readers below stop at that blank line.
                                    twoHopGridPoints += gridX + file_delim + gridY + "\n";
                                }
                                else
                                    if (lcont == sensor.apkts.Count && lcont != 0 && lcont2 == 0)
                                    {
                                        // Reached when every heard anchor fits and no two-hop
                                        // anchor fits this point. A point where some but not all
                                        // two-hop anchors fit is dropped from both sets.
                                        oneHopGridX += gridX;
                                        oneHopGridY += gridY;
                                        oneHopGridCount++;
                                        oneHopGridPoints += gridX + file_delim + gridY + "\n";
                                    }
                                gridX += 10;
                            }
                            gridY += 10;
                        }
                        // A sensor with no anchor packets gets no estimate, no drawing and no file
                        // in this slot. It still counts toward count, which lowers the localized
                        // percentage.
                        if (twoHopGridCount != 0)
                        {
                            // The estimate is the mean of the kept points. For example, points
                            // (100, 200) and (120, 200) give (110, 200).
                            Estx = twoHopGridX / twoHopGridCount;
                            Esty = twoHopGridY / twoHopGridCount;
                            // The error uses the sensor's true position. It feeds only the table,
                            // the label and the totals, never the estimate itself.
                            float xdiff = Math.Abs(Estx - sensor.x);
                            float ydiff = Math.Abs(Esty - sensor.y);
                            // Only the integer part of the error distance is written and summed.
                            line = Estx + file_delim + Esty + "\n" + sensor.x + file_delim + sensor.y;
                            // Cost here counts only anchor packets, one-hop plus two-hop, since no
                            // neighbour data is used in these slots.
                            totalpktcost += sensor.apkts.Count + sensor.two_hop_apkts.Count;
                            totalsampsum += twoHopGridCount;
                            // The Neighbors column is written as "--" because slots 0 and 1 use no
                            // neighbour data.
                            total_results += count + file_delim
                                                  + Estx + file_delim
                                                  + Esty + file_delim
                                                  + sensor.x + file_delim
                                                  + sensor.y + file_delim
                                                  + (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff) + file_delim
                                                  + sensor.apkts.Count + file_delim
                                                  + sensor.two_hop_apkts.Count + file_delim
                                                  + "--" + file_delim
                                                  + twoHopGridCount + file_delim
                                                  + "2-hop anchor" + "\n";


                            // Draws a 10 by 10 filled circle centred on the estimate.
                            g.FillEllipse(redBrush, Estx - 5, Esty - 5, 10, 10);
                            // The integer error is divided by the float sensorRadius, so the label
                            // shows the error in units of R as a fraction. For example, error 15
                            // with R 30 draws "(0.5)".
                            g.DrawString("(" + (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff) / sensorRadius + ")", estimatedFont, Brushes.Black, Estx + 6, Esty + 6);
                            // Adds the same truncated error that the row shows, so the written
                            // table and the averages agree.
                            totalsum += (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff);
                            localized++;
                            // FileMode.Create replaces any older file of the same name, so running
                            // a slot again overwrites its files.
                            using (var stream = new FileStream(fileName_eachsensor, FileMode.Create))
                            using (var output = new StreamWriter(stream, Encoding.UTF8))
                                output.WriteLine(twoHopGridPoints + "\n" + line);
                            // The estimate file holds only the mean. The prediction and heading
                            // steps of later slots read it as a past position.
                            using (var stream = new FileStream(estFileName_eachsensor, FileMode.Create))
                            using (var output = new StreamWriter(stream, Encoding.UTF8))
                                output.WriteLine(Estx + file_delim + Esty);
                        }
                        else
                        {
                            // The 1-hop set is used only when the two-hop set is empty.
                            if (oneHopGridCount != 0)
                            {
                                Estx = oneHopGridX / oneHopGridCount;
                                Esty = oneHopGridY / oneHopGridCount;
                                float xdiff = Math.Abs(Estx - sensor.x);
                                float ydiff = Math.Abs(Esty - sensor.y);
                                line = Estx + file_delim + Esty + "\n" + sensor.x + file_delim + sensor.y;
                                // Cost still adds two-hop packets, even though this estimate used
                                // only 1-hop points.
                                totalpktcost += sensor.apkts.Count + sensor.two_hop_apkts.Count;
                                totalsampsum += oneHopGridCount;
                                total_results += count + file_delim
                                                  + Estx + file_delim
                                                  + Esty + file_delim
                                                  + sensor.x + file_delim
                                                  + sensor.y + file_delim
                                                  + (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff) + file_delim
                                                  + sensor.apkts.Count + file_delim
                                                  + sensor.two_hop_apkts.Count + file_delim
                                                  + "--" + file_delim
                                                  + oneHopGridCount + file_delim
                                                  + "1-hop anchor" + "\n";

                                g.FillEllipse(redBrush, Estx - 5, Esty - 5, 10, 10);
                                g.DrawString("(" + (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff) / sensorRadius + ")", estimatedFont, Brushes.Black, Estx + 6, Esty + 6);
                                totalsum += (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff);
                                localized++;
                                using (var stream = new FileStream(fileName_eachsensor, FileMode.Create))
                                using (var output = new StreamWriter(stream, Encoding.UTF8))
                                    output.WriteLine(oneHopGridPoints + "\n" + line);
                                using (var stream = new FileStream(estFileName_eachsensor, FileMode.Create))
                                using (var output = new StreamWriter(stream, Encoding.UTF8))
                                    output.WriteLine(Estx + file_delim + Esty);
                            }
                        }

                        // farthest sample point of each 45 degree sector around the estimate
                        if ((twoHopGridCount != 0) || (oneHopGridCount != 0))
                        {
                            // The sample file just written is read back, so the sector radii are
                            // measured over exactly the points that formed the estimate.
                            string allSecPkts = "";
                            // StreamReader detects the UTF-8 byte order mark written by the UTF-8
                            // StreamWriter and skips it, so parsing can start at position 0.
                            using (StreamReader reader = new StreamReader(fileName_eachsensor))
                                allSecPkts = reader.ReadToEnd();
                            // pos marks the start of the line being parsed.
                            int pos = 0;
                            // Radii are reset per sensor, so one sensor's sectors never carry into
                            // the next.
                            radius1 = 0;
                            radius2 = 0;
                            radius3 = 0;
                            radius4 = 0;
                            radius5 = 0;
                            radius6 = 0;
                            radius7 = 0;
                            radius8 = 0;
                            // An empty file or one that begins with the delimiter skips the scan,
                            // leaving all eight radii at 0.
                            if (allSecPkts.IndexOf(file_delim, pos) > pos)
                            {
                                // The body runs at least once. The guard above found a delimiter
                                // after position 0, so the first line is taken as a sample.
                                do
                                {
                                    // The y substring's length reaches the newline. float.Parse
                                    // with default styles accepts that trailing whitespace.
                                    float sec_ox1 = float.Parse(allSecPkts.Substring(pos, allSecPkts.IndexOf(file_delim, pos) - pos));
                                    float sec_oy1 = float.Parse(allSecPkts.Substring(allSecPkts.IndexOf(file_delim, pos) + 1, allSecPkts.IndexOf("\n", pos) - allSecPkts.IndexOf(file_delim, pos)));
                                    // distance and angle are both measured from the estimate, and
                                    // together they pick the sector and the candidate radius.
                                    angle = 0;
                                    // distance here is measured from the estimate to this
                                    // sample point.
                                    distance = (float)Math.Sqrt(Math.Pow(Estx - sec_ox1, 2) + Math.Pow(Esty - sec_oy1, 2));

                                    // Screen y grows downward, so angles are measured with y
                                    // flipped: a point straight above the estimate (smaller y)
                                    // gets 90 and one below gets 270.
                                    if (Estx == sec_ox1 && sec_oy1 >= Esty)
                                        angle = 270;
                                    else if (Estx == sec_ox1 && sec_oy1 <= Esty)
                                        angle = 90;
                                    else if (Esty == sec_oy1 && sec_ox1 < Estx)
                                        angle = 180;
                                    else if (Esty == sec_oy1 && sec_ox1 > Estx)
                                        angle = 0;
                                    else
                                        angle = (float)Math.Atan((Esty - sec_oy1) / (Estx - sec_ox1)) * 57;
                                    // Math.Atan returns a value strictly between -π/2 and π/2, so
                                    // only its size is kept and the quadrant tests restore the
                                    // direction. For example, estimate (100, 100) and sample (90,
                                    // 110) give a size just under 45 in the left-and-below
                                    // quadrant. The angle becomes just under 225, so the point
                                    // feeds radius5.
                                    if (angle < 0)
                                        angle = -1 * angle;

                                    // The absolute arctangent is mapped into 0..360 by quadrant,
                                    // counter-clockwise from the positive x axis as seen on
                                    // screen.
                                    if (sec_ox1 > Estx && sec_oy1 < Esty)
                                        angle = 1 * angle;
                                    else if (sec_ox1 < Estx && sec_oy1 < Esty)
                                        angle = 180 - angle;
                                    else if (sec_ox1 < Estx && sec_oy1 > Esty)
                                        angle = 180 + angle;
                                    else if (sec_ox1 > Estx && sec_oy1 > Esty)
                                        angle = 360 - angle;

                                    // Eight 45-degree sectors. radius1..radius8 keep the farthest
                                    // sample point found in each, and stay 0 when a sector has no
                                    // point.
                                    if (angle >= 0 && angle < 45)
                                    {
                                        // Math.Max(r, d) > r holds only when d exceeds r, so ties
                                        // keep the earlier value. A sample at the estimate itself,
                                        // at distance 0, never raises a radius.
                                        if (Math.Max(radius1, distance) > radius1)
                                            radius1 = distance;
                                    }
                                    else if (angle >= 45 && angle < 90)
                                    {
                                        if (Math.Max(radius2, distance) > radius2)
                                            radius2 = distance;
                                    }
                                    else if (angle >= 90 && angle < 135)
                                    {
                                        if (Math.Max(radius3, distance) > radius3)
                                            radius3 = distance;
                                    }
                                    else if (angle >= 135 && angle < 180)
                                    {
                                        if (Math.Max(radius4, distance) > radius4)
                                            radius4 = distance;
                                    }
                                    else if (angle >= 180 && angle < 225)
                                    {
                                        if (Math.Max(radius5, distance) > radius5)
                                            radius5 = distance;
                                    }
                                    else if (angle >= 225 && angle < 270)
                                    {
                                        if (Math.Max(radius6, distance) > radius6)
                                            radius6 = distance;
                                    }
                                    else if (angle >= 270 && angle < 315)
                                    {
                                        if (Math.Max(radius7, distance) > radius7)
                                            radius7 = distance;
                                    }
                                    else if (angle >= 315 && angle < 360)
                                    {
                                        if (Math.Max(radius8, distance) > radius8)
                                            radius8 = distance;
                                    }
                                    // The scan ends when the next line is empty, which is the
                                    // blank line before the estimate.
                                    pos = allSecPkts.IndexOf("\n", pos) + 1;
                                }
                                while (pos != allSecPkts.IndexOf("\n", pos));
                            }

                            // Sector file format: four lines of radius pairs (r1 r2, r3 r4, r5 r6,
                            // r7 r8), then the estimate. The neighbour step parses exactly this
                            // layout.
                            sectorLine_eachsensor = radius1 + file_delim + radius2 + "\n"
                                                   + radius3 + file_delim + radius4 + "\n"
                                                   + radius5 + file_delim + radius6 + "\n"
                                                   + radius7 + file_delim + radius8 + "\n"
                                                   + Estx + file_delim + Esty;
                            // Written whenever the sensor had grid points, even if the scan left
                            // every radius at 0. Neighbours then see a zero-radius disk in each
                            // such sector.
                            using (var stream = new FileStream(sectorFileName_eachsensor, FileMode.Create))
                            using (var output = new StreamWriter(stream, Encoding.UTF8))
                                output.WriteLine(sectorLine_eachsensor);
                        }

                    }
                    // count is bumped for every sensor whatever the slot, so after the loop it
                    // equals the number of sensors.
                    count++;
                } // end of foreach

                // From slot 2 on, three passes run in order: motion prediction writes this slot's
                // samples, neighbour sector radii are collected, then the samples are filtered
                // against every constraint.
                if (counter >= 2 * slot_duration)
                {
                    // count restarts, so each pass below names files by the same list positions as
                    // the first pass.
                    count = 0;
                    // predicted samples from the sensor's speed and direction
                    foreach (object asensor2 in asensor)
                    {
                        sensor = (WirelessSensor)asensor2;
                        // Predicts where each sensor could be from its speed and direction, and
                        // stores the grid points that pass as this slot's samples.
                        int pos = 0;
                        // The past estimates are parsed into these locals. The prediction below
                        // measures from the last one.
                        double prevX = 0;
                        double lastX = 0;
                        double prevY = 0;
                        double lastY = 0;
                        string predictedLine = "";
                        string predictedPoints = "";
                        string fileName_eachsensor = "";
                        // All of this sensor's prediction work sits in one try with an empty
                        // catch. Any exception, from a read, a parse or a write, skips this
                        // sensor's prediction.
                        try
                        {
                            string estFileName_eachsensor = "";
                            string prevEst = "";
                            string lastEst = "";
                            string prevEstFileName = "";
                            string lastEstFileName = "";
                            // This slot's sample file, written by the prediction. The filter pass
                            // reads the previous slot's name, so these points are filtered one
                            // slot later.
                            fileName_eachsensor = path + "\\slot" + counter / slot_duration + "_sensor" + count + "." + kind;
                            estFileName_eachsensor = path + "\\slot" + counter / slot_duration + "_sensor" + count + "_estimated." + kind;
                            // The estimates from two slots back and from the last slot must
                            // exist and parse; the last one is where the prediction starts. A
                            // missing or malformed file throws and skips this sensor through the
                            // catch.
                            prevEstFileName = path + "\\slot" + (counter / slot_duration - 2) + "_sensor" + count + "_estimated." + kind;
                            lastEstFileName = path + "\\slot" + (counter / slot_duration - 1) + "_sensor" + count + "_estimated." + kind;
                            using (StreamReader reader = new StreamReader(prevEstFileName))
                                prevEst = reader.ReadToEnd();
                            using (StreamReader reader = new StreamReader(lastEstFileName))
                                lastEst = reader.ReadToEnd();
                            // pos is 0, so x is the text before the first delimiter and y runs
                            // from after it to the first newline.
                            prevX = double.Parse(prevEst.Substring(pos, prevEst.IndexOf(file_delim, pos) - pos));
                            prevY = double.Parse(prevEst.Substring(prevEst.IndexOf(file_delim, pos) + 1, prevEst.IndexOf("\n", pos) - prevEst.IndexOf(file_delim, pos)));
                            lastX = double.Parse(lastEst.Substring(pos, lastEst.IndexOf(file_delim, pos) - pos));
                            lastY = double.Parse(lastEst.Substring(lastEst.IndexOf(file_delim, pos) + 1, lastEst.IndexOf("\n", pos) - lastEst.IndexOf(file_delim, pos)));

                            // speed and direction come from the sensor object itself, not from the
                            // estimates.
                            speed = sensor.speed;
                            direction = sensor.direction;
                            int gridY = 20;
                            int sumX = 0;
                            int sumY = 0;
                            int predictedSamples = 0;
                            // Direction is in degrees and is converted to radians here.
                            Vx = speed * Math.Cos(direction * Math.PI / 180);
                            // For example, speed 2 at direction 90 gives Vx of almost 0 and Vy of
                            // 2. Vy is positive upward under the flipped-y convention.
                            Vy = speed * Math.Sin(direction * Math.PI / 180);
                            for (int i = 1; i < 51; i++)
                            {
                                int gridX = 20;
                                for (int j = 1; j < 51; j++)
                                {
                                    // Dx is the x offset from the grid point to the last estimate.
                                    // Dy is its flipped-y counterpart, just below.
                                    Dx = lastX - gridX;
                                    // The y offset is taken after flipping both y values about
                                    // 520, just past the last grid row at 510, so it follows the
                                    // same upward-positive convention as the angles.
                                    Dy = Math.Abs(520 - lastY) - Math.Abs(520 - gridY);
                                    // R_t is the larger root t of |D + V t| = K, the later time at
                                    // which the moving reference is exactly K from the grid point.
                                    // For example, with V = (1, 0), D = (0, 0) and K = 10, R_t =
                                    // 10. When the speed is zero or the square root's argument is
                                    // negative, R_t is NaN or infinite and the point is rejected.
                                    R_t = (-(Vx * Dx + Vy * Dy) + Math.Sqrt((Vx * Vx + Vy * Vy) * (K * K) - Math.Pow(Vx * Dy - Dx * Vy, 2))) / (Vx * Vx + Vy * Vy);
                                    // A point is kept only if that time lies strictly between one
                                    // and five slot durations.
                                    if (R_t > slot_duration && R_t < 5 * slot_duration)
                                    {
                                        // For example, with slot_duration 5, only points with R_t
                                        // strictly between 5 and 25 are kept. An R_t of exactly 5
                                        // or 25 is dropped.
                                        predictedSamples++;
                                        sumX += gridX;
                                        sumY += gridY;
                                        predictedPoints += gridX + file_delim + gridY + "\n";
                                    }
                                    gridX += 10;
                                }
                                gridY += 10;
                            }
                            if (predictedSamples != 0)
                            {
                                // Integer division truncates the predicted mean. If no point
                                // passes, no file is written, and the filter pass later falls back
                                // to the anchor grid.
                                predictedLine = sumX / predictedSamples + file_delim + sumY / predictedSamples + "\n" + sensor.x + file_delim + sensor.y;
                                // This current-slot estimate is provisional. The filter pass below
                                // writes the same file name again whenever it produces an
                                // estimate.
                                using (var stream = new FileStream(estFileName_eachsensor, FileMode.Create))
                                using (var output = new StreamWriter(stream, Encoding.UTF8))
                                    output.WriteLine(sumX / predictedSamples + file_delim + sumY / predictedSamples);
                                // The predicted points stay in this slot's sample file until the
                                // next slot's filter pass reads them.
                                using (var stream = new FileStream(fileName_eachsensor, FileMode.Create))
                                using (var output = new StreamWriter(stream, Encoding.UTF8))
                                    output.WriteLine(predictedPoints + "\n" + predictedLine);
                            }
                        }
                        catch
                        {
                        }
                        // Advances even when the catch ran, keeping file names aligned with list
                        // positions.
                        count++;
                    }

                    // sector radii received from the neighbors
                    count = 0;
                    // Collects each neighbour's sector radii and estimate from the last slot's
                    // sector file into radii_pkt.
                    for (int sensorIndex = 0; sensorIndex < asensor.Count; sensorIndex++)
                    {
                        sensor = (WirelessSensor)asensor[sensorIndex];
                        // radii_pkt is rebuilt every slot, so only neighbours whose files exist
                        // this slot constrain the estimate.
                        sensor.radii_pkt = new ArrayList();
                        // Only neighbours in spkts are used. In the link step these are the
                        // higher-indexed sensors in range, so the last sensor in the list never
                        // has neighbour constraints.
                        foreach (spkt neighbor in sensor.spkts)
                        {
                            // Sector files are looked up by the neighbour's ID, while they were
                            // written under the list position.
                            string neighborFileName = path + "\\slot" + (counter / slot_duration - 1) + "_sectors_of_sensor" + neighbor.ID + "." + kind;
                            string neighborSectors = "";
                            float nEstx = 0;
                            float nEsty = 0;
                            float r1 = 0;
                            float r2 = 0;
                            float r3 = 0;
                            float r4 = 0;
                            float r5 = 0;
                            float r6 = 0;
                            float r7 = 0;
                            float r8 = 0;
                            // The try wraps one neighbour, so a bad or missing file drops only
                            // that neighbour.
                            try
                            {
                                using (StreamReader reader = new StreamReader(neighborFileName))
                                    neighborSectors = reader.ReadToEnd();
                                // pos steps line by line through the four radius lines and then
                                // the estimate line.
                                int pos = 0;
                                // If the file does not start with a number followed by the
                                // delimiter, a packet with all radii and the estimate at 0 is
                                // still added.
                                if (neighborSectors.IndexOf(file_delim, pos) > pos)
                                {
                                    // Each pair is read as the text before the delimiter and the
                                    // text after it up to the newline. pos then jumps past the
                                    // newline.
                                    r1 = float.Parse(neighborSectors.Substring(pos, neighborSectors.IndexOf(file_delim, pos) - pos));
                                    r2 = float.Parse(neighborSectors.Substring(neighborSectors.IndexOf(file_delim, pos) + 1, neighborSectors.IndexOf("\n", pos) - neighborSectors.IndexOf(file_delim, pos)));
                                    pos = neighborSectors.IndexOf("\n", pos) + 1;
                                    r3 = float.Parse(neighborSectors.Substring(pos, neighborSectors.IndexOf(file_delim, pos) - pos));
                                    r4 = float.Parse(neighborSectors.Substring(neighborSectors.IndexOf(file_delim, pos) + 1, neighborSectors.IndexOf("\n", pos) - neighborSectors.IndexOf(file_delim, pos)));
                                    pos = neighborSectors.IndexOf("\n", pos) + 1;
                                    r5 = float.Parse(neighborSectors.Substring(pos, neighborSectors.IndexOf(file_delim, pos) - pos));
                                    r6 = float.Parse(neighborSectors.Substring(neighborSectors.IndexOf(file_delim, pos) + 1, neighborSectors.IndexOf("\n", pos) - neighborSectors.IndexOf(file_delim, pos)));
                                    pos = neighborSectors.IndexOf("\n", pos) + 1;
                                    r7 = float.Parse(neighborSectors.Substring(pos, neighborSectors.IndexOf(file_delim, pos) - pos));
                                    r8 = float.Parse(neighborSectors.Substring(neighborSectors.IndexOf(file_delim, pos) + 1, neighborSectors.IndexOf("\n", pos) - neighborSectors.IndexOf(file_delim, pos)));
                                    pos = neighborSectors.IndexOf("\n", pos) + 1;
                                    // The fifth line is the neighbour's estimate, which is the
                                    // centre of its sector rings.
                                    nEstx = float.Parse(neighborSectors.Substring(pos, neighborSectors.IndexOf(file_delim, pos) - pos));
                                    nEsty = float.Parse(neighborSectors.Substring(neighborSectors.IndexOf(file_delim, pos) + 1, neighborSectors.IndexOf("\n", pos) - neighborSectors.IndexOf(file_delim, pos)));
                                }
                                // A missing or malformed neighbour file throws before this Add, so
                                // that neighbour is left out.
                                sensor.radii_pkt.Add(new radii_pkt(neighbor.ID, r1, r2, r3, r4, r5, r6, r7, r8, nEstx, nEsty));
                            }
                            catch
                            {
                            }
                        }
                    }

                    // filter the samples with anchors, neighbor sectors and moving direction
                    foreach (object asensor2 in asensor)
                    {
                        // Filters this slot's samples with the heard anchors, the two-hop anchors,
                        // the neighbours' sector rings and the heading, then writes the estimate
                        // and the new sector radii.
                        sensor = (WirelessSensor)asensor2;
                        int pos = 0;
                        double prevX = 0;
                        double lastX = 0;
                        double prevY = 0;
                        double lastY = 0;
                        // heading, lowerAngle and upperAngle start at 0 for every sensor. A failed
                        // heading read turns off the heading tests for that sensor only.
                        double heading = 0;
                        double lowerAngle = 0;
                        double upperAngle = 0;
                        string prevEstFileName = "";
                        string lastEstFileName = "";
                        string estFileName_eachsensor = "";
                        // The chosen estimate overwrites this file, replacing the prediction
                        // written earlier in this call.
                        estFileName_eachsensor = path + "\\slot" + counter / slot_duration + "_sensor" + count + "_estimated." + kind;
                        // These are the same two past estimate files the prediction pass read, now
                        // used for the heading.
                        prevEstFileName = path + "\\slot" + (counter / slot_duration - 2) + "_sensor" + count + "_estimated." + kind;
                        lastEstFileName = path + "\\slot" + (counter / slot_duration - 1) + "_sensor" + count + "_estimated." + kind;
                        // The heading comes from the estimates of the two slots before this one.
                        // upperAngle stays 0 when either file is missing or this is slot 1 or
                        // earlier, which turns off every heading test below.
                        if (counter > slot_duration)
                        {
                            string prevEst = "";
                            string lastEst = "";
                            double slope = 0;
                            // The empty catch means a missing or malformed past estimate leaves
                            // the heading unset rather than skipping the sensor.
                            try
                            {
                                using (StreamReader reader = new StreamReader(prevEstFileName))
                                    prevEst = reader.ReadToEnd();
                                using (StreamReader reader = new StreamReader(lastEstFileName))
                                    lastEst = reader.ReadToEnd();
                                // Parsed with the same layout as in the prediction pass: x before
                                // the delimiter, y up to the first newline.
                                prevX = double.Parse(prevEst.Substring(pos, prevEst.IndexOf(file_delim, pos) - pos));
                                prevY = double.Parse(prevEst.Substring(prevEst.IndexOf(file_delim, pos) + 1, prevEst.IndexOf("\n", pos) - prevEst.IndexOf(file_delim, pos)));
                                lastX = double.Parse(lastEst.Substring(pos, lastEst.IndexOf(file_delim, pos) - pos));
                                lastY = double.Parse(lastEst.Substring(lastEst.IndexOf(file_delim, pos) + 1, lastEst.IndexOf("\n", pos) - lastEst.IndexOf(file_delim, pos)));
                                // The same flipped-y angle convention as the sectors, taken from
                                // the older estimate toward the newer one.
                                if (prevX == lastX && lastY > prevY)
                                    heading = 270;
                                else if (prevX == lastX && lastY < prevY)
                                    heading = 90;
                                else if (prevY == lastY && lastX < prevX)
                                    heading = 180;
                                else if (prevY == lastY && lastX > prevX)
                                    heading = 0;
                                else
                                    slope = Math.Atan((lastY - prevY) / (prevX - lastX)) * 57;
                                // When a vertical or horizontal case set heading, slope stays 0
                                // and none of the quadrant cases below overwrite it.
                                if (slope < 0)
                                    slope = -slope;
                                // For example, moving from (100, 100) to (110, 90) is right and up
                                // on screen. The slope size is just under 45, so the heading is
                                // just under 45.
                                if (lastX > prevX && lastY < prevY)
                                    heading = slope;
                                else if (lastX < prevX && lastY < prevY)
                                    heading = 180 - slope;
                                else if (lastX < prevX && lastY > prevY)
                                    heading = 180 + slope;
                                else if (lastX > prevX && lastY > prevY)
                                    heading = 360 - slope;
                                // The heading window spans 45 degrees either side. upperAngle can
                                // exceed 360, and for headings under 45 lowerAngle wraps, for
                                // example heading 10 gives 325 to 55; the test below reads both
                                // across 0.
                                upperAngle = heading + 45;
                                // For example, heading 100 gives a window of 55 to 145, and
                                // heading 350 gives 305 to 395.
                                if (heading >= 45)
                                    lowerAngle = heading - 45;
                                else
                                    lowerAngle = 360 - (45 - heading);
                            }
                            catch
                            {
                            }
                        }

                        // The samples come from the file named for the previous slot number. The
                        // sector output goes to the current slot's name.
                        string fileName_eachsensor = path + "\\slot" + (counter / slot_duration - 1) + "_sensor" + count + "." + kind;
                        // Sector radii from this pass are written under the current slot number,
                        // which the next slot's neighbour step reads.
                        string sectorFileName_eachsensor = path + "\\slot" + counter / slot_duration + "_sectors_of_sensor" + count + "." + kind;
                        string line = "";
                        string sectorLine_eachsensor = "";
                        // There is one point list, count and pair of sums per category, named for
                        // the constraints their points meet. full uses both anchor kinds and
                        // neighbours. nbTwoHop and nbOneHop pair neighbours with one anchor kind.
                        // anchors and oneHop use anchors only. Mdc adds the heading test.
                        string fullMdcPoints = "";
                        string fullPoints = "";
                        string nbTwoHopMdcPoints = "";
                        string nbTwoHopPoints = "";
                        string nbOneHopMdcPoints = "";
                        string nbOneHopPoints = "";
                        string anchorsPoints = "";
                        string oneHopPoints = "";
                        int fullMdcCount = 0;
                        int fullCount = 0;
                        int nbTwoHopMdcCount = 0;
                        int nbTwoHopCount = 0;
                        int nbOneHopMdcCount = 0;
                        int nbOneHopCount = 0;
                        int anchorsCount = 0;
                        int oneHopCount = 0;
                        float fullMdcX = 0;
                        float fullMdcY = 0;
                        float fullX = 0;
                        float fullY = 0;
                        float nbTwoHopMdcX = 0;
                        float nbTwoHopMdcY = 0;
                        float nbTwoHopX = 0;
                        float nbTwoHopY = 0;
                        float nbOneHopMdcX = 0;
                        float nbOneHopMdcY = 0;
                        float nbOneHopX = 0;
                        float nbOneHopY = 0;
                        float anchorsX = 0;
                        float anchorsY = 0;
                        float oneHopX = 0;
                        float oneHopY = 0;
                        // The estimate is reset per sensor, and the sector step below treats 0 on
                        // either axis as not yet set.
                        Estx = 0;
                        Esty = 0;
                        // If the previous slot's sample file is missing, reading it throws and
                        // control moves to the catch, which builds an estimate from the anchor
                        // grid alone.
                        try
                        {
                            string samplePoints = "";
                            using (StreamReader reader = new StreamReader(fileName_eachsensor))
                                samplePoints = reader.ReadToEnd();
                            // pos was 0 already; it is reset again before scanning the sample
                            // file.
                            pos = 0;
                            if (samplePoints.IndexOf(file_delim, pos) > pos)
                            {
                                do
                                {
                                    // Both integer grid values and float means parse the same way
                                    // here, so samples from the prediction and from a filtered
                                    // file mix freely.
                                    float px = float.Parse(samplePoints.Substring(pos, samplePoints.IndexOf(file_delim, pos) - pos));
                                    float py = float.Parse(samplePoints.Substring(samplePoints.IndexOf(file_delim, pos) + 1, samplePoints.IndexOf("\n", pos) - samplePoints.IndexOf(file_delim, pos)));
                                    // radiiMatch counts neighbours whose sector ring holds the
                                    // point. The hop counts count anchors that fit. inHeading
                                    // becomes 1 when the point lies in the heading window.
                                    int radiiMatch = 0;
                                    int oneHopMatch = 0;
                                    int twoHopMatch = 0;
                                    int inHeading = 0;
                                    // lowerAngle is never negative, so only upperAngle != 0
                                    // decides whether heading is used.
                                    if (lowerAngle >= 0 && upperAngle != 0)
                                    {
                                        // Measured from the last estimate, with the same flipped-y
                                        // quadrant mapping used for the sectors and the heading.
                                        double pointAngle = 0;
                                        // Point angle is measured from the sensor's last estimate
                                        // with the flipped-y convention.
                                        if (lastX == px && py > lastY)
                                            pointAngle = 270;
                                        else if (lastX == px && py < lastY)
                                            pointAngle = 90;
                                        else if (lastY == py && px < lastX)
                                            pointAngle = 180;
                                        else if (lastY == py && px > lastX)
                                            pointAngle = 0;
                                        else
                                            pointAngle = Math.Atan((py - lastY) / (lastX - px)) * 57;
                                        if (pointAngle < 0)
                                            pointAngle = -pointAngle;
                                        if (px > lastX && py < lastY)
                                            pointAngle = 1 * pointAngle;
                                        else if (px < lastX && py < lastY)
                                            pointAngle = 180 - pointAngle;
                                        else if (px < lastX && py > lastY)
                                            pointAngle = 180 + pointAngle;
                                        else if (px > lastX && py > lastY)
                                            pointAngle = 360 - pointAngle;
                                        // Without wrap, heading 100 gives 55 to 145, and a point
                                        // at 120 passes. For heading 350 the window is 305 to 395,
                                        // and a point at 20 passes through 20 + 360 = 380. For
                                        // heading 10, 325 exceeds 55, so the second test passes
                                        // points at 330 or at 40.
                                        if (lowerAngle <= upperAngle ? pointAngle >= lowerAngle && pointAngle <= upperAngle || pointAngle + 360 <= upperAngle : pointAngle >= lowerAngle || pointAngle <= upperAngle)
                                            inHeading++;
                                    }

                                    // A sample fits a neighbour when its distance from that
                                    // neighbour's estimate lies between the neighbour's radius for
                                    // that sector and that radius plus sensorRadius.
                                    foreach (radii_pkt rp in sensor.radii_pkt)
                                    {
                                        angle = 0;
                                        // distance runs from the neighbour's estimate to the
                                        // sample, not from this sensor's estimate.
                                        distance = (float)Math.Sqrt(Math.Pow(rp.estx - px, 2) + Math.Pow(rp.esty - py, 2));
                                        if (rp.estx == px && py > rp.esty)
                                            angle = 270;
                                        else if (rp.estx == px && py < rp.esty)
                                            angle = 90;
                                        else if (rp.esty == py && px < rp.estx)
                                            angle = 180;
                                        else if (rp.esty == py && px > rp.estx)
                                            angle = 0;
                                        else
                                            angle = (float)Math.Atan((rp.esty - py) / (rp.estx - px)) * 57;
                                        if (angle < 0)
                                            angle = -1 * angle;
                                        if (px > rp.estx && py < rp.esty)
                                            angle = 1 * angle;
                                        else if (px < rp.estx && py < rp.esty)
                                            angle = 180 - angle;
                                        else if (px < rp.estx && py > rp.esty)
                                            angle = 180 + angle;
                                        else if (px > rp.estx && py > rp.esty)
                                            angle = 360 - angle;

                                        // The sector is chosen by the sample's direction as seen
                                        // from the neighbour's estimate, with the same 45-degree
                                        // sectors the radii were built with.
                                        if (angle >= 0 && angle < 45)
                                        {
                                            // For example, with r1 of 40 and sensorRadius of 30, a
                                            // point 55 away in this sector matches, while points
                                            // 35 or 75 away do not. A sector whose radius is 0
                                            // becomes a disk of radius sensorRadius.
                                            if (distance >= rp.r1 && distance <= rp.r1 + sensorRadius)
                                                radiiMatch++;
                                        }
                                        else if (angle >= 45 && angle < 90)
                                        {
                                            if (distance >= rp.r2 && distance <= rp.r2 + sensorRadius)
                                                radiiMatch++;
                                        }
                                        else if (angle >= 90 && angle < 135)
                                        {
                                            if (distance >= rp.r3 && distance <= rp.r3 + sensorRadius)
                                                radiiMatch++;
                                        }
                                        else if (angle >= 135 && angle < 180)
                                        {
                                            if (distance >= rp.r4 && distance <= rp.r4 + sensorRadius)
                                                radiiMatch++;
                                        }
                                        else if (angle >= 180 && angle < 225)
                                        {
                                            if (distance >= rp.r5 && distance <= rp.r5 + sensorRadius)
                                                radiiMatch++;
                                        }
                                        else if (angle >= 225 && angle < 270)
                                        {
                                            if (distance >= rp.r6 && distance <= rp.r6 + sensorRadius)
                                                radiiMatch++;
                                        }
                                        else if (angle >= 270 && angle < 315)
                                        {
                                            if (distance >= rp.r7 && distance <= rp.r7 + sensorRadius)
                                                radiiMatch++;
                                        }
                                        else if (angle >= 315 && angle < 360)
                                        {
                                            if (distance >= rp.r8 && distance <= rp.r8 + sensorRadius)
                                                radiiMatch++;
                                        }
                                    }
                                    foreach (pkt p in sensor.apkts)
                                    {
                                        // The same one-hop and two-hop tests as the grid search,
                                        // now applied to each sample.
                                        float d = (float)Math.Sqrt(Math.Pow((p.x - px), 2) + Math.Pow((p.y - py), 2));
                                        if (d <= locatorRadius)
                                            oneHopMatch++;
                                    }
                                    foreach (two_hop_apkts p2 in sensor.two_hop_apkts)
                                    {
                                        float d2 = (float)Math.Sqrt(Math.Pow((p2.x - px), 2) + Math.Pow((p2.y - py), 2));
                                        if (d2 >= locatorRadius && d2 <= 2 * locatorRadius)
                                            twoHopMatch++;
                                    }

                                    // Categories are tried in a fixed order, from the most
                                    // constraints to the fewest, and each point joins only the
                                    // first one it meets. The estimate is later taken from the
                                    // first category that is not empty, in the same order.
                                    if (lowerAngle >= 0 && upperAngle != 0)
                                    {
                                        // This first category alone also demands a match with more
                                        // than one neighbour.
                                        if (inHeading != 0 && radiiMatch == sensor.radii_pkt.Count && twoHopMatch == sensor.two_hop_apkts.Count && oneHopMatch == sensor.apkts.Count && radiiMatch > 1 && oneHopMatch != 0 && twoHopMatch != 0)
                                        {
                                            fullMdcX += px;
                                            fullMdcY += py;
                                            fullMdcCount++;
                                            fullMdcPoints += px + file_delim + py + "\n";
                                        }
                                        else if (radiiMatch == sensor.radii_pkt.Count && twoHopMatch == sensor.two_hop_apkts.Count && oneHopMatch == sensor.apkts.Count && radiiMatch != 0 && oneHopMatch != 0 && twoHopMatch != 0 && inHeading == 0)
                                        {
                                            // The plain full category needs inHeading == 0. A
                                            // point that meets every constraint inside the heading
                                            // window but matched only one neighbour passes none of
                                            // the neighbour categories. Such a point lands in the
                                            // anchors category instead.
                                            fullX += px;
                                            fullY += py;
                                            fullCount++;
                                            fullPoints += px + file_delim + py + "\n";
                                        }
                                        else if (inHeading != 0 && radiiMatch == sensor.radii_pkt.Count && twoHopMatch == sensor.two_hop_apkts.Count && sensor.apkts.Count == 0 && radiiMatch != 0 && oneHopMatch == 0 && twoHopMatch != 0)
                                        {
                                            // The nbTwoHop categories apply only to sensors that
                                            // heard no anchor directly.
                                            nbTwoHopMdcX += px;
                                            nbTwoHopMdcY += py;
                                            nbTwoHopMdcCount++;
                                            nbTwoHopMdcPoints += px + file_delim + py + "\n";
                                        }
                                        else if (radiiMatch == sensor.radii_pkt.Count && twoHopMatch == sensor.two_hop_apkts.Count && sensor.apkts.Count == 0 && radiiMatch != 0 && oneHopMatch == 0 && twoHopMatch != 0 && inHeading == 0)
                                        {
                                            nbTwoHopX += px;
                                            nbTwoHopY += py;
                                            nbTwoHopCount++;
                                            nbTwoHopPoints += px + file_delim + py + "\n";
                                        }
                                        else if (inHeading != 0 && radiiMatch == sensor.radii_pkt.Count && oneHopMatch == sensor.apkts.Count && radiiMatch != 0 && oneHopMatch != 0 && twoHopMatch == 0)
                                        {
                                            // Here twoHopMatch must be 0 rather than equal to the
                                            // two-hop count. A sensor with two-hop anchors can
                                            // still land here at points where none of them fits.
                                            nbOneHopMdcX += px;
                                            nbOneHopMdcY += py;
                                            nbOneHopMdcCount++;
                                            nbOneHopMdcPoints += px + file_delim + py + "\n";
                                        }
                                        else if (radiiMatch == sensor.radii_pkt.Count && oneHopMatch == sensor.apkts.Count && radiiMatch != 0 && oneHopMatch != 0 && twoHopMatch == 0 && inHeading == 0)
                                        {
                                            nbOneHopX += px;
                                            nbOneHopY += py;
                                            nbOneHopCount++;
                                            nbOneHopPoints += px + file_delim + py + "\n";
                                        }
                                        else if (twoHopMatch == sensor.two_hop_apkts.Count && oneHopMatch == sensor.apkts.Count && oneHopMatch != 0 && twoHopMatch != 0)
                                        {
                                            // The anchor-only categories ignore neighbours and the
                                            // heading.
                                            anchorsX += px;
                                            anchorsY += py;
                                            anchorsCount++;
                                            anchorsPoints += px + file_delim + py + "\n";
                                        }
                                        else if (oneHopMatch == sensor.apkts.Count && oneHopMatch != 0 && twoHopMatch == 0)
                                        {
                                            oneHopX += px;
                                            oneHopY += py;
                                            oneHopCount++;
                                            oneHopPoints += px + file_delim + py + "\n";
                                        }
                                    }
                                    else
                                    {
                                        // Without a heading, the categories marked with mdc cannot
                                        // fill, and the two-hop-without-anchor neighbour cases are
                                        // not tried at all.
                                        if (radiiMatch == sensor.radii_pkt.Count && twoHopMatch == sensor.two_hop_apkts.Count && oneHopMatch == sensor.apkts.Count && radiiMatch != 0 && oneHopMatch != 0 && twoHopMatch != 0)
                                        {
                                            // Without a heading, a point that meets every anchor
                                            // constraint and at least one neighbour goes to full.
                                            // Matching more than one neighbour is not required
                                            // here.
                                            fullX += px;
                                            fullY += py;
                                            fullCount++;
                                            fullPoints += px + file_delim + py + "\n";
                                        }
                                        else if (radiiMatch == sensor.radii_pkt.Count && oneHopMatch == sensor.apkts.Count && radiiMatch != 0 && oneHopMatch != 0 && twoHopMatch == 0)
                                        {
                                            nbOneHopX += px;
                                            nbOneHopY += py;
                                            nbOneHopCount++;
                                            nbOneHopPoints += px + file_delim + py + "\n";
                                        }
                                        else if (twoHopMatch == sensor.two_hop_apkts.Count && oneHopMatch == sensor.apkts.Count && oneHopMatch != 0 && twoHopMatch != 0)
                                        {
                                            anchorsX += px;
                                            anchorsY += py;
                                            anchorsCount++;
                                            anchorsPoints += px + file_delim + py + "\n";
                                        }
                                        else if (oneHopMatch == sensor.apkts.Count && oneHopMatch != 0 && twoHopMatch == 0)
                                        {
                                            oneHopX += px;
                                            oneHopY += py;
                                            oneHopCount++;
                                            oneHopPoints += px + file_delim + py + "\n";
                                        }
                                    }
                                    // Moves pos to the next line. The loop ends on the blank line
                                    // before the estimate.
                                    pos = samplePoints.IndexOf("\n", pos) + 1;
                                }
                                while (pos != samplePoints.IndexOf("\n", pos));

                                // The estimate is the float mean of the first non-empty category's
                                // sums. This differs from the truncated integer mean of the
                                // prediction pass.
                                if (fullMdcCount != 0)
                                {
                                    Estx = fullMdcX / fullMdcCount;
                                    Esty = fullMdcY / fullMdcCount;
                                    float xdiff = Math.Abs(Estx - sensor.x);
                                    float ydiff = Math.Abs(Esty - sensor.y);
                                    line = Estx + file_delim + Esty + "\n" + sensor.x + file_delim + sensor.y;
                                    // Communication cost adds one packet per neighbour's radii for
                                    // the neighbour categories, but not for the anchor-only ones
                                    // below.
                                    totalpktcost += sensor.apkts.Count + sensor.two_hop_apkts.Count + sensor.radii_pkt.Count;
                                    totalsampsum += fullMdcCount;
                                    // The Neighbors column carries the number of radii packets.
                                    // Rows from this pass end with an extra delimiter after the
                                    // constraint text.
                                    total_results += count + file_delim + Estx + file_delim + Esty + file_delim + sensor.x + file_delim + sensor.y + file_delim
                                                  + (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff) + file_delim + sensor.apkts.Count + file_delim + sensor.two_hop_apkts.Count + file_delim
                                                  + sensor.radii_pkt.Count + file_delim + fullMdcCount + file_delim + "1-hop 2-hop anchors and neighbors with mdc" + file_delim + "\n";
                                    // Uses the same marker and the same label scaled by R as the
                                    // first slots.
                                    g.FillEllipse(redBrush, Estx - 5, Esty - 5, 10, 10);
                                    g.DrawString("(" + (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff) / sensorRadius + ")", estimatedFont, Brushes.Black, Estx + 6, Esty + 6);
                                    totalsum += (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff);
                                    localized++;
                                    // The chosen points overwrite the previous slot's sample file,
                                    // which is also the file the sector step re-reads just below.
                                    using (var stream = new FileStream(fileName_eachsensor, FileMode.Create))
                                    using (var output = new StreamWriter(stream, Encoding.UTF8))
                                        output.WriteLine(fullMdcPoints + "\n" + line);
                                    // Overwrites the provisional predicted estimate, so the next
                                    // slot's prediction and heading start from the filtered
                                    // result.
                                    using (var stream = new FileStream(estFileName_eachsensor, FileMode.Create))
                                    using (var output = new StreamWriter(stream, Encoding.UTF8))
                                        output.WriteLine(Estx + file_delim + Esty);
                                }
                                else if (fullCount != 0)
                                {
                                    Estx = fullX / fullCount;
                                    Esty = fullY / fullCount;
                                    float xdiff = Math.Abs(Estx - sensor.x);
                                    float ydiff = Math.Abs(Esty - sensor.y);
                                    line = Estx + file_delim + Esty + "\n" + sensor.x + file_delim + sensor.y;
                                    totalpktcost += sensor.apkts.Count + sensor.two_hop_apkts.Count + sensor.radii_pkt.Count;
                                    totalsampsum += fullCount;
                                    total_results += count + file_delim + Estx + file_delim + Esty + file_delim + sensor.x + file_delim + sensor.y + file_delim
                                                  + (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff) + file_delim + sensor.apkts.Count + file_delim + sensor.two_hop_apkts.Count + file_delim
                                                  + sensor.radii_pkt.Count + file_delim + fullCount + file_delim + "1-hop 2-hop anchors and neighbors" + file_delim + "\n";
                                    g.FillEllipse(redBrush, Estx - 5, Esty - 5, 10, 10);
                                    g.DrawString("(" + (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff) / sensorRadius + ")", estimatedFont, Brushes.Black, Estx + 6, Esty + 6);
                                    totalsum += (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff);
                                    localized++;
                                    using (var stream = new FileStream(fileName_eachsensor, FileMode.Create))
                                    using (var output = new StreamWriter(stream, Encoding.UTF8))
                                        output.WriteLine(fullPoints + "\n" + line);
                                    using (var stream = new FileStream(estFileName_eachsensor, FileMode.Create))
                                    using (var output = new StreamWriter(stream, Encoding.UTF8))
                                        output.WriteLine(Estx + file_delim + Esty);
                                }
                                else if (nbTwoHopMdcCount != 0)
                                {
                                    Estx = nbTwoHopMdcX / nbTwoHopMdcCount;
                                    Esty = nbTwoHopMdcY / nbTwoHopMdcCount;
                                    float xdiff = Math.Abs(Estx - sensor.x);
                                    float ydiff = Math.Abs(Esty - sensor.y);
                                    line = Estx + file_delim + Esty + "\n" + sensor.x + file_delim + sensor.y;
                                    totalpktcost += sensor.apkts.Count + sensor.two_hop_apkts.Count + sensor.radii_pkt.Count;
                                    totalsampsum += nbTwoHopMdcCount;
                                    total_results += count + file_delim + Estx + file_delim + Esty + file_delim + sensor.x + file_delim + sensor.y + file_delim
                                                  + (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff) + file_delim + sensor.apkts.Count + file_delim + sensor.two_hop_apkts.Count + file_delim
                                                  + sensor.radii_pkt.Count + file_delim + nbTwoHopMdcCount + file_delim + "1-hop neighbors and 2-hop anchors with mdc" + file_delim + "\n";
                                    g.FillEllipse(redBrush, Estx - 5, Esty - 5, 10, 10);
                                    g.DrawString("(" + (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff) / sensorRadius + ")", estimatedFont, Brushes.Black, Estx + 6, Esty + 6);
                                    totalsum += (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff);
                                    localized++;
                                    using (var stream = new FileStream(fileName_eachsensor, FileMode.Create))
                                    using (var output = new StreamWriter(stream, Encoding.UTF8))
                                        output.WriteLine(nbTwoHopMdcPoints + "\n" + line);
                                    using (var stream = new FileStream(estFileName_eachsensor, FileMode.Create))
                                    using (var output = new StreamWriter(stream, Encoding.UTF8))
                                        output.WriteLine(Estx + file_delim + Esty);
                                }
                                else if (nbTwoHopCount != 0)
                                {
                                    Estx = nbTwoHopX / nbTwoHopCount;
                                    Esty = nbTwoHopY / nbTwoHopCount;
                                    float xdiff = Math.Abs(Estx - sensor.x);
                                    float ydiff = Math.Abs(Esty - sensor.y);
                                    line = Estx + file_delim + Esty + "\n" + sensor.x + file_delim + sensor.y;
                                    totalpktcost += sensor.apkts.Count + sensor.two_hop_apkts.Count + sensor.radii_pkt.Count;
                                    totalsampsum += nbTwoHopCount;
                                    total_results += count + file_delim + Estx + file_delim + Esty + file_delim + sensor.x + file_delim + sensor.y + file_delim
                                                  + (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff) + file_delim + sensor.apkts.Count + file_delim + sensor.two_hop_apkts.Count + file_delim
                                                  + sensor.radii_pkt.Count + file_delim + nbTwoHopCount + file_delim + "1-hop neighbors and 2-hop anchors" + file_delim + "\n";
                                    g.FillEllipse(redBrush, Estx - 5, Esty - 5, 10, 10);
                                    g.DrawString("(" + (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff) / sensorRadius + ")", estimatedFont, Brushes.Black, Estx + 6, Esty + 6);
                                    totalsum += (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff);
                                    localized++;
                                    using (var stream = new FileStream(fileName_eachsensor, FileMode.Create))
                                    using (var output = new StreamWriter(stream, Encoding.UTF8))
                                        output.WriteLine(nbTwoHopPoints + "\n" + line);
                                    using (var stream = new FileStream(estFileName_eachsensor, FileMode.Create))
                                    using (var output = new StreamWriter(stream, Encoding.UTF8))
                                        output.WriteLine(Estx + file_delim + Esty);
                                }
                                else if (nbOneHopMdcCount != 0)
                                {
                                    Estx = nbOneHopMdcX / nbOneHopMdcCount;
                                    Esty = nbOneHopMdcY / nbOneHopMdcCount;
                                    float xdiff = Math.Abs(Estx - sensor.x);
                                    float ydiff = Math.Abs(Esty - sensor.y);
                                    line = Estx + file_delim + Esty + "\n" + sensor.x + file_delim + sensor.y;
                                    totalpktcost += sensor.apkts.Count + sensor.two_hop_apkts.Count + sensor.radii_pkt.Count;
                                    totalsampsum += nbOneHopMdcCount;
                                    total_results += count + file_delim + Estx + file_delim + Esty + file_delim + sensor.x + file_delim + sensor.y + file_delim
                                                  + (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff) + file_delim + sensor.apkts.Count + file_delim + sensor.two_hop_apkts.Count + file_delim
                                                  + sensor.radii_pkt.Count + file_delim + nbOneHopMdcCount + file_delim + "1-hop anchors and neighbors with mdc" + file_delim + "\n";
                                    g.FillEllipse(redBrush, Estx - 5, Esty - 5, 10, 10);
                                    g.DrawString("(" + (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff) / sensorRadius + ")", estimatedFont, Brushes.Black, Estx + 6, Esty + 6);
                                    totalsum += (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff);
                                    localized++;
                                    using (var stream = new FileStream(fileName_eachsensor, FileMode.Create))
                                    using (var output = new StreamWriter(stream, Encoding.UTF8))
                                        output.WriteLine(nbOneHopMdcPoints + "\n" + line);
                                    using (var stream = new FileStream(estFileName_eachsensor, FileMode.Create))
                                    using (var output = new StreamWriter(stream, Encoding.UTF8))
                                        output.WriteLine(Estx + file_delim + Esty);
                                }
                                else if (nbOneHopCount != 0)
                                {
                                    Estx = nbOneHopX / nbOneHopCount;
                                    Esty = nbOneHopY / nbOneHopCount;
                                    float xdiff = Math.Abs(Estx - sensor.x);
                                    float ydiff = Math.Abs(Esty - sensor.y);
                                    line = Estx + file_delim + Esty + "\n" + sensor.x + file_delim + sensor.y;
                                    totalpktcost += sensor.apkts.Count + sensor.two_hop_apkts.Count + sensor.radii_pkt.Count;
                                    totalsampsum += nbOneHopCount;
                                    total_results += count + file_delim + Estx + file_delim + Esty + file_delim + sensor.x + file_delim + sensor.y + file_delim
                                                  + (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff) + file_delim + sensor.apkts.Count + file_delim + sensor.two_hop_apkts.Count + file_delim
                                                  + sensor.radii_pkt.Count + file_delim + nbOneHopCount + file_delim + "1-hop anchors and neighbors" + file_delim + "\n";
                                    g.FillEllipse(redBrush, Estx - 5, Esty - 5, 10, 10);
                                    g.DrawString("(" + (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff) / sensorRadius + ")", estimatedFont, Brushes.Black, Estx + 6, Esty + 6);
                                    totalsum += (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff);
                                    localized++;
                                    using (var stream = new FileStream(fileName_eachsensor, FileMode.Create))
                                    using (var output = new StreamWriter(stream, Encoding.UTF8))
                                        output.WriteLine(nbOneHopPoints + "\n" + line);
                                    using (var stream = new FileStream(estFileName_eachsensor, FileMode.Create))
                                    using (var output = new StreamWriter(stream, Encoding.UTF8))
                                        output.WriteLine(Estx + file_delim + Esty);
                                }
                                else if (anchorsCount != 0)
                                {
                                    // The Neighbors column still reports radii_pkt.Count here,
                                    // although this category ignores neighbours.
                                    Estx = anchorsX / anchorsCount;
                                    Esty = anchorsY / anchorsCount;
                                    float xdiff = Math.Abs(Estx - sensor.x);
                                    float ydiff = Math.Abs(Esty - sensor.y);
                                    line = Estx + file_delim + Esty + "\n" + sensor.x + file_delim + sensor.y;
                                    totalpktcost += sensor.apkts.Count + sensor.two_hop_apkts.Count;
                                    totalsampsum += anchorsCount;
                                    total_results += count + file_delim + Estx + file_delim + Esty + file_delim + sensor.x + file_delim + sensor.y + file_delim
                                                  + (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff) + file_delim + sensor.apkts.Count + file_delim + sensor.two_hop_apkts.Count + file_delim
                                                  + sensor.radii_pkt.Count + file_delim + anchorsCount + file_delim + "1-hop and 2-hop anchors" + file_delim + "\n";
                                    g.FillEllipse(redBrush, Estx - 5, Esty - 5, 10, 10);
                                    g.DrawString("(" + (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff) / sensorRadius + ")", estimatedFont, Brushes.Black, Estx + 6, Esty + 6);
                                    totalsum += (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff);
                                    localized++;
                                    using (var stream = new FileStream(fileName_eachsensor, FileMode.Create))
                                    using (var output = new StreamWriter(stream, Encoding.UTF8))
                                        output.WriteLine(anchorsPoints + "\n" + line);
                                    using (var stream = new FileStream(estFileName_eachsensor, FileMode.Create))
                                    using (var output = new StreamWriter(stream, Encoding.UTF8))
                                        output.WriteLine(Estx + file_delim + Esty);
                                }
                                else if (oneHopCount != 0)
                                {
                                    Estx = oneHopX / oneHopCount;
                                    Esty = oneHopY / oneHopCount;
                                    float xdiff = Math.Abs(Estx - sensor.x);
                                    float ydiff = Math.Abs(Esty - sensor.y);
                                    line = Estx + file_delim + Esty + "\n" + sensor.x + file_delim + sensor.y;
                                    totalpktcost += sensor.apkts.Count + sensor.two_hop_apkts.Count;
                                    totalsampsum += oneHopCount;
                                    total_results += count + file_delim + Estx + file_delim + Esty + file_delim + sensor.x + file_delim + sensor.y + file_delim
                                                  + (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff) + file_delim + sensor.apkts.Count + file_delim + sensor.two_hop_apkts.Count + file_delim
                                                  + sensor.radii_pkt.Count + file_delim + oneHopCount + file_delim + "1-hop anchors" + file_delim + "\n";
                                    g.FillEllipse(redBrush, Estx - 5, Esty - 5, 10, 10);
                                    g.DrawString("(" + (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff) / sensorRadius + ")", estimatedFont, Brushes.Black, Estx + 6, Esty + 6);
                                    totalsum += (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff);
                                    localized++;
                                    using (var stream = new FileStream(fileName_eachsensor, FileMode.Create))
                                    using (var output = new StreamWriter(stream, Encoding.UTF8))
                                        output.WriteLine(oneHopPoints + "\n" + line);
                                    using (var stream = new FileStream(estFileName_eachsensor, FileMode.Create))
                                    using (var output = new StreamWriter(stream, Encoding.UTF8))
                                        output.WriteLine(Estx + file_delim + Esty);
                                }
                                else
                                {
                                    // no filtered sample: fall back to the anchors grid
                                    string twoHopGridPoints = "";
                                    string oneHopGridPoints = "";
                                    // The same 50 by 50 grid search as slots 0 and 1, run when the
                                    // sample file was read but every category stayed empty.
                                    int gridY = 20;
                                    int twoHopGridCount = 0;
                                    int oneHopGridCount = 0;
                                    float oneHopGridX = 0;
                                    float oneHopGridY = 0;
                                    float twoHopGridX = 0;
                                    float twoHopGridY = 0;
                                    for (int i = 1; i < 51; i++)
                                    {
                                        int gridX = 20;
                                        for (int j = 1; j < 51; j++)
                                        {
                                            int lcont = 0;
                                            int lcont2 = 0;
                                            foreach (pkt p in sensor.apkts)
                                            {
                                                float d = (float)Math.Sqrt(Math.Pow((p.x - gridX), 2) + Math.Pow((p.y - gridY), 2));
                                                if (d <= locatorRadius)
                                                    lcont++;
                                            }
                                            foreach (two_hop_apkts p2 in sensor.two_hop_apkts)
                                            {
                                                float d2 = (float)Math.Sqrt(Math.Pow((p2.x - gridX), 2) + Math.Pow((p2.y - gridY), 2));
                                                if (d2 >= locatorRadius && d2 <= 2 * locatorRadius)
                                                    lcont2++;
                                            }
                                            if (lcont2 == sensor.two_hop_apkts.Count && lcont == sensor.apkts.Count && lcont != 0 && lcont2 != 0)
                                            {
                                                twoHopGridX += gridX;
                                                twoHopGridY += gridY;
                                                twoHopGridCount++;
                                                twoHopGridPoints += gridX + file_delim + gridY + "\n";
                                            }
                                            else if (lcont == sensor.apkts.Count && lcont != 0 && lcont2 == 0)
                                            {
                                                oneHopGridX += gridX;
                                                oneHopGridY += gridY;
                                                oneHopGridCount++;
                                                oneHopGridPoints += gridX + file_delim + gridY + "\n";
                                            }
                                            gridX += 10;
                                        }
                                        gridY += 10;
                                    }
                                    // If even the grid yields nothing, nothing is written, and the
                                    // sector step re-reads the unchanged previous samples.
                                    if (twoHopGridCount != 0)
                                    {
                                        Estx = twoHopGridX / twoHopGridCount;
                                        Esty = twoHopGridY / twoHopGridCount;
                                        float xdiff = Math.Abs(Estx - sensor.x);
                                        float ydiff = Math.Abs(Esty - sensor.y);
                                        line = Estx + file_delim + Esty + "\n" + sensor.x + file_delim + sensor.y;
                                        // Cost counts only anchor packets on this grid path.
                                        totalpktcost += sensor.apkts.Count + sensor.two_hop_apkts.Count;
                                        totalsampsum += twoHopGridCount;
                                        // The constraint text ends with one apostrophe here and
                                        // two in the catch below. This lets a reader of the table
                                        // tell the two grid paths apart.
                                        total_results += count + file_delim + Estx + file_delim + Esty + file_delim + sensor.x + file_delim + sensor.y + file_delim
                                                      + (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff) + file_delim + sensor.apkts.Count + file_delim + sensor.two_hop_apkts.Count + file_delim
                                                      + sensor.radii_pkt.Count + file_delim + twoHopGridCount + file_delim + "2-hop anchors' \n";
                                        g.FillEllipse(redBrush, Estx - 5, Esty - 5, 10, 10);
                                        g.DrawString("(" + (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff) / sensorRadius + ")", estimatedFont, Brushes.Black, Estx + 6, Esty + 6);
                                        totalsum += (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff);
                                        localized++;
                                        using (var stream = new FileStream(fileName_eachsensor, FileMode.Create))
                                        using (var output = new StreamWriter(stream, Encoding.UTF8))
                                            output.WriteLine(twoHopGridPoints + "\n" + line);
                                        using (var stream = new FileStream(estFileName_eachsensor, FileMode.Create))
                                        using (var output = new StreamWriter(stream, Encoding.UTF8))
                                            output.WriteLine(Estx + file_delim + Esty);
                                    }
                                    else if (oneHopGridCount != 0)
                                    {
                                        Estx = oneHopGridX / oneHopGridCount;
                                        Esty = oneHopGridY / oneHopGridCount;
                                        float xdiff = Math.Abs(Estx - sensor.x);
                                        float ydiff = Math.Abs(Esty - sensor.y);
                                        line = Estx + file_delim + Esty + "\n" + sensor.x + file_delim + sensor.y;
                                        totalpktcost += sensor.apkts.Count + sensor.two_hop_apkts.Count;
                                        totalsampsum += oneHopGridCount;
                                        total_results += count + file_delim + Estx + file_delim + Esty + file_delim + sensor.x + file_delim + sensor.y + file_delim
                                                      + (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff) + file_delim + sensor.apkts.Count + file_delim + sensor.two_hop_apkts.Count + file_delim
                                                      + sensor.radii_pkt.Count + file_delim + oneHopGridCount + file_delim + "1-hop anchors' \n";
                                        g.FillEllipse(redBrush, Estx - 5, Esty - 5, 10, 10);
                                        g.DrawString("(" + (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff) / sensorRadius + ")", estimatedFont, Brushes.Black, Estx + 6, Esty + 6);
                                        totalsum += (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff);
                                        localized++;
                                        using (var stream = new FileStream(fileName_eachsensor, FileMode.Create))
                                        using (var output = new StreamWriter(stream, Encoding.UTF8))
                                            output.WriteLine(oneHopGridPoints + "\n" + line);
                                        using (var stream = new FileStream(estFileName_eachsensor, FileMode.Create))
                                        using (var output = new StreamWriter(stream, Encoding.UTF8))
                                            output.WriteLine(Estx + file_delim + Esty);
                                    }
                                }
                            }

                            // farthest sample point of each 45 degree sector around the estimate
                            string allSecPkts = "";
                            // Reads the sample file again. It holds the chosen points if an
                            // estimate was written, or the previous slot's unfiltered samples if
                            // not.
                            using (StreamReader reader = new StreamReader(fileName_eachsensor))
                                allSecPkts = reader.ReadToEnd();
                            pos = 0;
                            radius1 = 0;
                            radius2 = 0;
                            radius3 = 0;
                            radius4 = 0;
                            radius5 = 0;
                            radius6 = 0;
                            radius7 = 0;
                            radius8 = 0;
                            if (allSecPkts.IndexOf(file_delim, pos) > pos)
                            {
                                // Skips past every sample line to the blank line, then reads the
                                // estimate that follows it, so the radii are measured around the
                                // file's own estimate.
                                do
                                    pos = allSecPkts.IndexOf("\n", pos) + 1;
                                while (pos != allSecPkts.IndexOf("\n", pos));
                                // When the skip loop stops on a blank line this test holds, and
                                // the estimate is read from the line after it.
                                if (pos == allSecPkts.IndexOf("\n", pos))
                                {
                                    pos = pos + 1;
                                    Estx = float.Parse(allSecPkts.Substring(pos, allSecPkts.IndexOf(file_delim, pos) - pos));
                                    Esty = float.Parse(allSecPkts.Substring(allSecPkts.IndexOf(file_delim, pos) + 1, allSecPkts.IndexOf("\n", pos) - allSecPkts.IndexOf(file_delim, pos)));
                                }
                            }
                            // A second scan from the top measures each sample against that
                            // estimate.
                            pos = 0;
                            if (allSecPkts.IndexOf(file_delim, pos) > pos)
                            {
                                do
                                {
                                    float sec_ox1 = float.Parse(allSecPkts.Substring(pos, allSecPkts.IndexOf(file_delim, pos) - pos));
                                    float sec_oy1 = float.Parse(allSecPkts.Substring(allSecPkts.IndexOf(file_delim, pos) + 1, allSecPkts.IndexOf("\n", pos) - allSecPkts.IndexOf(file_delim, pos)));
                                    angle = 0;
                                    // After a filtered or grid estimate, the estimate read from
                                    // the file equals the mean just computed, so the radii
                                    // describe the chosen points around it.
                                    distance = (float)Math.Sqrt(Math.Pow(Estx - sec_ox1, 2) + Math.Pow(Esty - sec_oy1, 2));

                                    if (Estx == sec_ox1 && sec_oy1 >= Esty)
                                        angle = 270;
                                    else if (Estx == sec_ox1 && sec_oy1 <= Esty)
                                        angle = 90;
                                    else if (Esty == sec_oy1 && sec_ox1 < Estx)
                                        angle = 180;
                                    else if (Esty == sec_oy1 && sec_ox1 > Estx)
                                        angle = 0;
                                    else
                                        angle = (float)Math.Atan((Esty - sec_oy1) / (Estx - sec_ox1)) * 57;
                                    if (angle < 0)
                                        angle = -1 * angle;

                                    if (sec_ox1 > Estx && sec_oy1 < Esty)
                                        angle = 1 * angle;
                                    else if (sec_ox1 < Estx && sec_oy1 < Esty)
                                        angle = 180 - angle;
                                    else if (sec_ox1 < Estx && sec_oy1 > Esty)
                                        angle = 180 + angle;
                                    else if (sec_ox1 > Estx && sec_oy1 > Esty)
                                        angle = 360 - angle;

                                    if (angle >= 0 && angle < 45)
                                    {
                                        if (Math.Max(radius1, distance) > radius1)
                                            radius1 = distance;
                                    }
                                    else if (angle >= 45 && angle < 90)
                                    {
                                        if (Math.Max(radius2, distance) > radius2)
                                            radius2 = distance;
                                    }
                                    else if (angle >= 90 && angle < 135)
                                    {
                                        if (Math.Max(radius3, distance) > radius3)
                                            radius3 = distance;
                                    }
                                    else if (angle >= 135 && angle < 180)
                                    {
                                        if (Math.Max(radius4, distance) > radius4)
                                            radius4 = distance;
                                    }
                                    else if (angle >= 180 && angle < 225)
                                    {
                                        if (Math.Max(radius5, distance) > radius5)
                                            radius5 = distance;
                                    }
                                    else if (angle >= 225 && angle < 270)
                                    {
                                        if (Math.Max(radius6, distance) > radius6)
                                            radius6 = distance;
                                    }
                                    else if (angle >= 270 && angle < 315)
                                    {
                                        if (Math.Max(radius7, distance) > radius7)
                                            radius7 = distance;
                                    }
                                    else if (angle >= 315 && angle < 360)
                                    {
                                        if (Math.Max(radius8, distance) > radius8)
                                            radius8 = distance;
                                    }
                                    pos = allSecPkts.IndexOf("\n", pos) + 1;
                                }
                                while (pos != allSecPkts.IndexOf("\n", pos));
                                // If the estimate is still 0 on either axis, it is read again from
                                // the line after the blank line where the scan stopped.
                                if (Estx == 0 || Esty == 0)
                                {
                                    if (pos == allSecPkts.IndexOf("\n", pos))
                                    {
                                        pos = pos + 1;
                                        Estx = float.Parse(allSecPkts.Substring(pos, allSecPkts.IndexOf(file_delim, pos) - pos));
                                        Esty = float.Parse(allSecPkts.Substring(allSecPkts.IndexOf(file_delim, pos) + 1, allSecPkts.IndexOf("\n", pos) - allSecPkts.IndexOf(file_delim, pos)));
                                    }
                                }
                            }
                            // Written under the current slot number unless an exception ended the
                            // try first. The next slot's neighbour step reads this file.
                            sectorLine_eachsensor = radius1 + file_delim + radius2 + "\n"
                                                   + radius3 + file_delim + radius4 + "\n"
                                                   + radius5 + file_delim + radius6 + "\n"
                                                   + radius7 + file_delim + radius8 + "\n"
                                                   + Estx + file_delim + Esty;
                            // FileMode.Create replaces any sector file already written for this
                            // slot.
                            using (var stream = new FileStream(sectorFileName_eachsensor, FileMode.Create))
                            using (var output = new StreamWriter(stream, Encoding.UTF8))
                                output.WriteLine(sectorLine_eachsensor);
                        }
                        catch
                        {
                            // no samples of the previous slot: fall back to the anchors grid
                            string twoHopGridPoints = "";
                            // This catch runs for any exception raised in the try, not only a
                            // missing sample file. It repeats the anchor grid search of the first
                            // slots.
                            string oneHopGridPoints = "";
                            int gridY = 20;
                            int twoHopGridCount = 0;
                            int oneHopGridCount = 0;
                            float oneHopGridX = 0;
                            float oneHopGridY = 0;
                            float twoHopGridX = 0;
                            float twoHopGridY = 0;
                            for (int i = 1; i < 51; i++)
                            {
                                int gridX = 20;
                                for (int j = 1; j < 51; j++)
                                {
                                    int lcont = 0;
                                    int lcont2 = 0;
                                    foreach (pkt p in sensor.apkts)
                                    {
                                        float d = (float)Math.Sqrt(Math.Pow((p.x - gridX), 2) + Math.Pow((p.y - gridY), 2));
                                        if (d <= locatorRadius)
                                            lcont++;
                                    }
                                    foreach (two_hop_apkts p2 in sensor.two_hop_apkts)
                                    {
                                        float d2 = (float)Math.Sqrt(Math.Pow((p2.x - gridX), 2) + Math.Pow((p2.y - gridY), 2));
                                        if (d2 >= locatorRadius && d2 <= 2 * locatorRadius)
                                            lcont2++;
                                    }
                                    if (lcont2 == sensor.two_hop_apkts.Count && lcont == sensor.apkts.Count && lcont != 0 && lcont2 != 0)
                                    {
                                        twoHopGridX += gridX;
                                        twoHopGridY += gridY;
                                        twoHopGridCount++;
                                        twoHopGridPoints += gridX + file_delim + gridY + "\n";
                                    }
                                    else if (lcont == sensor.apkts.Count && lcont != 0 && lcont2 == 0)
                                    {
                                        oneHopGridX += gridX;
                                        oneHopGridY += gridY;
                                        oneHopGridCount++;
                                        oneHopGridPoints += gridX + file_delim + gridY + "\n";
                                    }
                                    gridX += 10;
                                }
                                gridY += 10;
                            }
                            // The two-hop grid set is tried first, then the 1-hop set, as in the
                            // first slots. If both are empty, the sensor gets no estimate this
                            // slot.
                            if (twoHopGridCount != 0)
                            {
                                Estx = twoHopGridX / twoHopGridCount;
                                Esty = twoHopGridY / twoHopGridCount;
                                float xdiff = Math.Abs(Estx - sensor.x);
                                float ydiff = Math.Abs(Esty - sensor.y);
                                line = Estx + file_delim + Esty + "\n" + sensor.x + file_delim + sensor.y;
                                totalpktcost += sensor.apkts.Count + sensor.two_hop_apkts.Count;
                                totalsampsum += twoHopGridCount;
                                // Rows from this path write "--" in the Neighbors column, since no
                                // radii were used.
                                total_results += count + file_delim + Estx + file_delim + Esty + file_delim + sensor.x + file_delim + sensor.y + file_delim
                                              + (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff) + file_delim + sensor.apkts.Count + file_delim + sensor.two_hop_apkts.Count + file_delim
                                              + "--" + file_delim + twoHopGridCount + file_delim + "2-hop anchors'' \n";
                                g.FillEllipse(redBrush, Estx - 5, Esty - 5, 10, 10);
                                g.DrawString("(" + (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff) / sensorRadius + ")", estimatedFont, Brushes.Black, Estx + 6, Esty + 6);
                                totalsum += (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff);
                                localized++;
                                // Writes the points under the previous slot's sample name and the
                                // estimate under the current slot's name. These are the same
                                // targets the filtered path uses.
                                using (var stream = new FileStream(fileName_eachsensor, FileMode.Create))
                                using (var output = new StreamWriter(stream, Encoding.UTF8))
                                    output.WriteLine(twoHopGridPoints + "\n" + line);
                                using (var stream = new FileStream(estFileName_eachsensor, FileMode.Create))
                                using (var output = new StreamWriter(stream, Encoding.UTF8))
                                    output.WriteLine(Estx + file_delim + Esty);
                            }
                            else if (oneHopGridCount != 0)
                            {
                                Estx = oneHopGridX / oneHopGridCount;
                                Esty = oneHopGridY / oneHopGridCount;
                                float xdiff = Math.Abs(Estx - sensor.x);
                                float ydiff = Math.Abs(Esty - sensor.y);
                                line = Estx + file_delim + Esty + "\n" + sensor.x + file_delim + sensor.y;
                                totalpktcost += sensor.apkts.Count + sensor.two_hop_apkts.Count;
                                totalsampsum += oneHopGridCount;
                                total_results += count + file_delim + Estx + file_delim + Esty + file_delim + sensor.x + file_delim + sensor.y + file_delim
                                              + (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff) + file_delim + sensor.apkts.Count + file_delim + sensor.two_hop_apkts.Count + file_delim
                                              + "--" + file_delim + oneHopGridCount + file_delim + "1-hop anchors'' \n";
                                g.FillEllipse(redBrush, Estx - 5, Esty - 5, 10, 10);
                                g.DrawString("(" + (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff) / sensorRadius + ")", estimatedFont, Brushes.Black, Estx + 6, Esty + 6);
                                totalsum += (int)Math.Sqrt(xdiff * xdiff + ydiff * ydiff);
                                localized++;
                                using (var stream = new FileStream(fileName_eachsensor, FileMode.Create))
                                using (var output = new StreamWriter(stream, Encoding.UTF8))
                                    output.WriteLine(oneHopGridPoints + "\n" + line);
                                using (var stream = new FileStream(estFileName_eachsensor, FileMode.Create))
                                using (var output = new StreamWriter(stream, Encoding.UTF8))
                                    output.WriteLine(Estx + file_delim + Esty);
                            }
                        }
                        // count must be bumped on every path, since it both names the files and
                        // gives the sensor total for the percentage.
                        count++;
                    }
                }

                // With no localized sensor, both means and the percentage remain 0.
                if (localized != 0)
                {
                    // Both means use integer division. For example, error sum 95 over 4 sensors
                    // gives 23.
                    meanDLE = totalsum / localized;
                    // This is the mean number of points behind each estimate, again truncated by
                    // integer division.
                    meanNumOfSamples = totalsampsum / localized;
                }
                // The localized share is sensors with an estimate over all sensors, in percent.
                // For example, 8 of 10 gives 80.
                if (count != 0 && localized != 0)
                    localizedpercnet = (float)localized / count * 100;

                // saving on totalfiles  slot%d.doc

                using (var stream = new FileStream(path + "\\MCL_MP_collision_of_slot" + counter / slot_duration + "." + kind, FileMode.Create))
                using (var output = new StreamWriter(stream, Encoding.UTF8))
                {
                    // The per-slot file repeats the per-sensor table, then the averages. Percent
                    // error is meanDLE / sensorRadius, the error in units of R.
                    output.WriteLine(total_results + "\n\n\n" + "Average" + file_delim + "error = " + file_delim
                                     + (meanDLE) + file_delim + "m" + "\n"
                                     + "Percent" + file_delim + " error = " + file_delim + (meanDLE) / sensorRadius + file_delim + "R" + "\n"
                                     + "Communication" + file_delim + "cost = " + file_delim + (totalpktcost) + file_delim + "packet" + "\n"
                                     + "Avg.Number of" + file_delim + "samples = " + file_delim + (meanNumOfSamples) + file_delim + "sample" + "\n"
                                     + "Localized" + file_delim + "sensors =" + file_delim + (localizedpercnet) + file_delim + "%");
                }

                // The .doc row pads with extra tabs to line up under its two-line header; the .xls
                // row has one field per column.
                if (delimiter == 1) // .doc
                    total_results = (counter / slot_duration) + file_delim + (meanDLE) / sensorRadius + file_delim
                                  + file_delim + file_delim + (totalpktcost) + file_delim + file_delim + file_delim + (meanNumOfSamples) + file_delim
                                  + file_delim + (localizedpercnet);
                else// .xls
                    total_results = (counter / slot_duration) + file_delim + (meanDLE) / sensorRadius + file_delim
                                    + (totalpktcost) + file_delim + (meanNumOfSamples) + file_delim + (localizedpercnet);

                // saving total results of all slots
                if (counter == 0)
                    using (var stream = new FileStream(path + "\\MCL_MP_collision_total_results." + kind, FileMode.Create))
                    using (var output = new StreamWriter(stream, Encoding.UTF8))
                    {
                        // The overall file is recreated only at second 0 and appended at every
                        // other slot. A run that does not start at 0 appends to whatever file is
                        // already there.
                        if (delimiter == 1) // .doc
                            output.WriteLine("Slot" + file_delim + "Localization" + file_delim + "Communication" + file_delim + "Number of" + file_delim + "Localized\nNo." + file_delim + "Error \"R\"" + file_delim + file_delim + "Cost \"packet\"" + file_delim + "samples \"sample\"" + file_delim + "Sensors \"%\"" + "\n===================================================================\n" + total_results);
                        else// .xls
                            output.WriteLine("Slot" + file_delim + "Localization" + file_delim + "Communication" + file_delim + "Number of" + file_delim + "Localized\nNo." + file_delim + "Error \"R\"" + file_delim + "Cost \"packet\"" + file_delim + "samples \"sample\"" + file_delim + "Sensors \"%\""
                                           + "\n" + total_results);
                    }
                else
                    using (var stream = new FileStream(path + "\\MCL_MP_collision_total_results." + kind, FileMode.Append))
                    using (var output = new StreamWriter(stream, Encoding.UTF8))
                        output.WriteLine(total_results);

            }
            // Runs after the slot work, or directly when counter is not a multiple of
            // slot_duration.
            estimatedFont.Dispose();
        }// end of function
    }// end of class
}// end of nameSpace
