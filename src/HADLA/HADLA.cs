/*
 * Simulates locating wireless sensors with directional locators. A locator reaches a sensor when
 * the sensor lies within its radius and inside its beam, set by a start angle and a sweep width,
 * and the locator then gives the sensor a packet holding its position and the bearing. The HADLA
 * constructor runs the stages in order: set_parameters fills the fields that connect reads,
 * connect fills each sensor's Connections, send turns them into packets in apkts, and localize
 * reads the packets. localize rebuilds each sensor's position from its first packet by inverting a
 * log-distance path-loss model, optionally with random Gaussian fading, then draws the estimates
 * and writes per-sensor errors as CSV to a file.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text;
using networkdll;
using WirelessSensor = networkdll.AnchorMobility.WirelessSensor;
using WirelessSensorConnection = networkdll.AnchorMobility.WirelessSensorConnection;
using Locator = networkdll.AnchorMobility.Locator;
using pkt = networkdll.AnchorMobility.AnchorPacket;

namespace HADLA
{
    /// <summary>
    /// Bare window holding only the designer container; nothing in it calls the simulator.
    /// </summary>
    public class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds designer-created components so Dispose can release them; it is null until
        /// InitializeComponent runs.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Form1()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose, not when called from the
            // finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "Form1";
        }
        #endregion
    }

    // DLA & HAD Algo Class

    public class HADLA
    {
        public string textbox;
        public bool checkBox1;
        public bool checkBox2;
        public int textBox1;
        public int textBox2;
        public int textBox3;
        /// <summary>
        /// Beam range and width; connect reads these fields rather than its arguments, so
        /// set_parameters must run before connect.
        /// </summary>
        public float locatorRadius = 0;
        public float sweepangle = 0;
        /// <summary>
        /// Start angles in degrees, given to the first eight locators by their position in the
        /// locator list; any further locators keep their own angle.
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
        /// Clock readings in 100-nanosecond ticks taken around localize's loop; executiontime is
        /// their difference.
        /// </summary>
        public long start;
        public long end;
        public long executiontime;
        public object sender = null; // Event Sender
        public PaintEventArgs e = null; // Event Arguments
        public ArrayList asensor = new ArrayList(); // Arraylist for Sensors
        public ArrayList alocator = new ArrayList(); // Arraylist for Locators
        /// <summary>
        /// The unchecked cast keeps the low 32 bits of the tick count, so each instance gets a
        /// clock-based seed for the fading jitter.
        /// </summary>
        public Random r = new Random(unchecked((int)DateTime.Now.Ticks)); // RNG

        /// <summary>
        /// Runs the whole simulation on construction, changing the sensors' Connections and apkts
        /// lists and the locators' angles in place; drawing goes to e.Graphics, so e must come from
        /// a paint event in progress.
        /// </summary>
        public HADLA
        (
            object sender, 
            PaintEventArgs e, 
            ArrayList asensor, 
            ArrayList alocator, 
            bool checkBox1,
            bool checkBox2,
            int textBox1,
            int textBox2,
            int textBox3,
            float locatorRadius, 
            float sweepangle,
            int sangle1,
            int sangle2,
            int sangle3,
            int sangle4,
            int sangle5,
            int sangle6,
            int sangle7,
            int sangle8,
            string textbox
        )
        {
            // Must come first, since connect reads the radius, sweep and start angles from the
            // fields set here.
            set_parameters(
                locatorRadius,
                sweepangle,
                sangle1,
                sangle2,
                sangle3,
                sangle4,
                sangle5,
                sangle6,
                sangle7,
                sangle8
            );
            connect(asensor, alocator);
            // Needs the Connections lists that connect has just rebuilt.
            send(asensor);
            // Reads the packets that send placed in apkts; the check boxes choose plain estimates,
            // faded estimates or both, and textbox is the output file path.
            localize(sender, e, asensor, checkBox1, checkBox2, textBox1, textBox2, textBox3, locatorRadius, sweepangle, textbox);
        }
        /// <summary>
        /// Copies the beam settings into fields only; the start angles reach the locators later,
        /// when connect runs.
        /// </summary>
        public void set_parameters
        (
            float locatorRadius,
            float sweepangle,
            int sangle1,
            int sangle2,
            int sangle3,
            int sangle4,
            int sangle5,
            int sangle6,
            int sangle7,
            int sangle8
        )
        {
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


        // Establish Connections

        public void connect(
            ArrayList asensor, 
            ArrayList alocator
        )
        {
            // Each sensor's packet and connection lists are replaced, so running connect again
            // discards earlier results rather than adding to them.
            for (int i = 0; i < asensor.Count; i++)
            {
                WirelessSensor s = (WirelessSensor)asensor[i];
                s.apkts = new ArrayList();
                s.Connections = new ArrayList();

                for (int j = 0; j < alocator.Count; j++)
                {
                    Locator o = (Locator)alocator[j];

                    // The start angle is reset for every sensor-locator pair because the search
                    // loop below moves o.sangle; without the reset, later sensors would be tested
                    // against a shifted beam.
                    if (j == 0)
                        o.sangle = sangle1;
                    if (j == 1)
                        o.sangle = sangle2;
                    if (j == 2)
                        o.sangle = sangle3;
                    if (j == 3)
                        o.sangle = sangle4;
                    if (j == 4)
                        o.sangle = sangle5;
                    if (j == 5)
                        o.sangle = sangle6;
                    if (j == 6)
                        o.sangle = sangle7;
                    if (j == 7)
                        o.sangle = sangle8;

                    float dist = (float)System.Math.Sqrt(System.Math.Pow(o.x - s.x, 2) + System.Math.Pow(o.y - s.y, 2));
                    // Radians are turned into degrees with 180/pi, and the result is floored.
                    // Example: a sensor 10 right and 10 below a locator has dist 14.14 and
                    // acos(10/14.14) = 0.785 rad, which gives 45.
                    int angl = (int)System.Math.Floor(System.Math.Acos(System.Math.Abs(s.x - o.x) / dist) * 180 / System.Math.PI);
                    // Angle from the vertical axis, also floored to whole degrees and within
                    // 0..90.
                    int angr = (int)System.Math.Floor(System.Math.Acos(System.Math.Abs(s.y - o.y) / dist) * 180 / System.Math.PI);
                    // These turn the quadrant angle into a full bearing from 0 to 360 degrees.
                    // Example: a sensor 10 left and 10 below a locator has angr 45, so angw is
                    // 135; one 10 left and 10 above has angl 45, so angn is 225.
                    int angw = angr+90;
                    int angn = angl+180;
                    int ane = angr+270;

                    // Sensors beyond the beam's range get no connection from this locator.
                    if (dist <= locatorRadius)
                    {
                        // Subtracted from the bearing stored in the connection; localize adds the
                        // same 5 back before using the angle.
                        int offset = 5;
                        // Points on an axis pass two of these tests, so the first matching branch
                        // decides; a sensor straight to the right of the locator is handled here
                        // with bearing 0.
                        if (s.x >= o.x && s.y >= o.y)
                        {
                            // The bearing must fall inside the beam's window, from the start angle
                            // to the start angle plus the sweep.
                            if (angl >= o.sangle && angl <= o.sangle + sweepangle)
                            {
                                if (angl == o.sangle && angl <= o.sangle + sweepangle)
                                {
                                    s.Connections.Add(new WirelessSensorConnection(o, s, o.sangle - offset));
                                }
                                else
                                {
                                    // Steps o.sangle up one degree at a time until it equals the
                                    // bearing, then records the bearing minus 5. Example: start
                                    // 30, sweep 45 and bearing 45 move o.sangle 15 times and store
                                    // 40. o.sangle is left at the bearing until the next pair
                                    // resets it.
                                    for (int i2 = 1; i2 <= sweepangle + 1; i2++)
                                    {
                                        if (angl == o.sangle)
                                        {
                                            s.Connections.Add(new WirelessSensorConnection(o, s, o.sangle - offset));
                                            break;
                                        }
                                        o.sangle = o.sangle + 1;
                                    }
                                }
                            }
                        }
                        else if (s.x <= o.x && s.y >= o.y)
                        {
                            // Same window test and search as the first quadrant, using this
                            // quadrant's bearing.
                            if (angw >= o.sangle && angw <= o.sangle + sweepangle)
                            {
                                if (angw == o.sangle && angw <= o.sangle + sweepangle)
                                {
                                    s.Connections.Add(new WirelessSensorConnection(o, s, o.sangle - offset));
                                }
                                else
                                {
                                    for (int i2 = 1; i2 <= sweepangle + 1; i2++)
                                    {
                                        if (angw == o.sangle)
                                        {
                                            s.Connections.Add(new WirelessSensorConnection(o, s, o.sangle - offset));
                                            break;
                                        }
                                        o.sangle = o.sangle + 1;
                                    }
                                }
                            }
                        }
                        else if (s.x <= o.x && s.y <= o.y)
                        {
                            // Same window test and search, with the bearing in 180..270.
                            if (angn >= o.sangle && angn <= o.sangle + sweepangle)
                            {
                                if (angn == o.sangle && angn <= o.sangle + sweepangle)
                                {
                                    s.Connections.Add(new WirelessSensorConnection(o, s, o.sangle - offset));
                                }
                                else
                                {
                                    for (int i2 = 1; i2 <= sweepangle + 1; i2++)
                                    {
                                        if (angn == o.sangle)
                                        {
                                            s.Connections.Add(new WirelessSensorConnection(o, s, o.sangle - offset));
                                            break;
                                        }
                                        o.sangle = o.sangle + 1;
                                    }
                                }
                            }
                        }
                        else if (s.x >= o.x && s.y <= o.y)
                        {
                            // Same window test and search, with the bearing in 270..360.
                            if (ane >= o.sangle && ane <= o.sangle + sweepangle)
                            {
                                if (ane == o.sangle && ane <= o.sangle + sweepangle)
                                {
                                    s.Connections.Add(new WirelessSensorConnection(o, s, o.sangle - offset));
                                }
                                else
                                {
                                    for (int i2 = 1; i2 <= sweepangle + 1; i2++)
                                    {
                                        if (ane == o.sangle)
                                        {
                                            s.Connections.Add(new WirelessSensorConnection(o, s, o.sangle - offset));
                                            break;
                                        }
                                        o.sangle = o.sangle + 1;
                                    }
                                }
                            }
                        }


                    }
                }
            }
        }

        // Locator transmits packet to a connected Sensor Node

        public void send
        (
            ArrayList asensor
        )
        {
            // Iterate through the whole sensor node arraylist
            foreach (WirelessSensor s in asensor)
            {
                // Iterate through the sensor node's locator connection list
                foreach (WirelessSensorConnection c in s.Connections)
                {
                    // Transmit locator packet and load to sensor node packet arraylist (apkts)
                    s.apkts.Add(new pkt(c.sLocator.id, c.sLocator.x, c.sLocator.y, c.Sangle));
                }
            }
        }

        // Localize Sensor Node Locations
        
        public void localize(
            object sender,
            PaintEventArgs e,
            ArrayList asensor,
            bool checkBox1,
            bool checkBox2,
            int textBox1,
            int textBox2,
            int textBox3,
            float locatorRadius,
            float sweepangle,
            string textbox
        )
        {
            // Estimates are drawn onto the graphics of the paint event that was passed in.
            Graphics g = e.Graphics;
            Brush brush = Brushes.CornflowerBlue;
            string data = "", data2 = "", summary = "", summary2 = "", elapsed_time = "";

            // count and errorSum collect the plain estimates, and count2 and errorSum2 the faded
            // ones; node is the index of the current sensor in asensor.
            int node = 0, xEst, yEst, distx, disty, errorSum = 0, count = 0, errorSum2 = 0, count2 = 0, variance, mean;
            double ljitter, rdm, fade;
            float k, d, power, p, r0, dtemp, dbFactor;

            // The timed span covers packet reading, both estimation modes and drawing, but not the
            // file writes.
            start = DateTime.Now.Ticks;

            foreach (WirelessSensor s in asensor)
            {
                int[] id, x, y, sa;
                // Nine slots per sensor, or one per packet when more arrived. Only slot 0 is used
                // for the estimate.
                id = new int[Math.Max(9, s.apkts.Count)];
                x = new int[Math.Max(9, s.apkts.Count)];
                y = new int[Math.Max(9, s.apkts.Count)];
                sa = new int[Math.Max(9, s.apkts.Count)];
                int i = 0;

                // Iterate through the sensor node's locator packet arraylist
                foreach (pkt pk in s.apkts)
                {
                    id[i] = pk.ID; // Locator ID
                    x[i] = pk.x; // Locator X
                    y[i] = pk.y; // Locator Y
                    sa[i] = pk.sangle; // Sweep Angle
                    i++;
                    

                    // Both modes run inside the packet loop but act only when i is 1. Each sensor
                    // is therefore estimated once, from its first packet, which comes from the
                    // first connected locator in list order. A sensor with no packets gets no
                    // estimate and no CSV row.
                    if (checkBox1 == true)
                    {
                        // Perform Locator Emulation
                        if (i == 1)
                        {
                            xEst = 0;
                            yEst = 0;
                            // Fixed path-loss exponent for the plain mode.
                            k = 2.0F;

                            // Pathloss Modelling
                            d = (float)System.Math.Sqrt(System.Math.Pow(x[0] - s.x, 2) + System.Math.Pow(y[0] - s.y, 2));
                            // Received power in the log-distance model: -30 at unit distance,
                            // falling 10k dB for each tenfold increase in distance. Example: d 100
                            // and k 2 give -70.
                            power = (float)(-30 - 10 * k * System.Math.Log10(d / 1));
                            p = (float)System.Math.Pow(10, power / 10);
                            r0 = (float)System.Math.Pow(10, -3);
                            // Inverting the model gives back the true distance. p/r0 is 10 to the
                            // power (power+30)/10, which is d to the -k, and raising that to -1/k
                            // gives d. For d 100, p/r0 is 0.0001 and dtemp is 100, so plain-mode
                            // error comes only from the floored bearing and integer truncation.
                            dtemp = 1 * (float)System.Math.Pow((p / r0), (-1 / k));

                            // Calculate estimated locations of Sensor Node
                            if ((sa[0] + 5 >= 0) && (sa[0] + 5 < 90))
                            {
                                // The estimate steps dtemp from the locator along the bearing
                                // sa[0]+5. Each branch reduces the angle to its quadrant and sets
                                // the signs, which in effect applies cos and sin of the full
                                // bearing. A sum outside 0..359 matches no branch, and the
                                // estimate stays at (0, 0).
                                xEst = (int)(dtemp * System.Math.Cos(((sa[0] + 5) * System.Math.PI) / 180)) + x[0];
                                yEst = (int)(dtemp * System.Math.Sin(((sa[0] + 5) * System.Math.PI) / 180)) + y[0];
                            }
                            else if ((sa[0] + 5 >= 90) && (sa[0] + 5 < 180))
                            {
                                xEst = x[0] - (int)(dtemp * System.Math.Cos(((180 - (sa[0] + 5)) * System.Math.PI) / 180));
                                yEst = (int)(dtemp * System.Math.Sin(((180 - (sa[0] + 5)) * System.Math.PI) / 180)) + y[0];
                            }
                            else if ((sa[0] + 5 >= 180) && (sa[0] + 5 < 270))
                            {
                                xEst = x[0] - (int)(dtemp * System.Math.Cos(((sa[0] + 5 - 180) * System.Math.PI) / 180));
                                yEst = y[0] - (int)(dtemp * System.Math.Sin(((sa[0] + 5 - 180) * System.Math.PI) / 180));
                            }
                            else if ((sa[0] + 5 >= 270) && (sa[0] + 5 < 360))
                            {
                                xEst = (int)(dtemp * System.Math.Cos(((360 - (sa[0] + 5)) * System.Math.PI) / 180)) + x[0];
                                yEst = y[0] - (int)(dtemp * System.Math.Sin(((360 - (sa[0] + 5)) * System.Math.PI) / 180));
                            }


                            // Calculate error in estimated location from actual location
                            distx = System.Math.Abs(xEst - s.x);
                            disty = System.Math.Abs(yEst - s.y);
                            // The error is the straight-line distance from the estimate to the
                            // true position, truncated to an integer before it is summed.
                            count++;
                            errorSum += (int)System.Math.Sqrt(distx * distx + disty * disty);
                            // One CSV row per estimated sensor, in the column order of the header
                            // written at the end.
                            data += node + "," + xEst + "," + yEst + "," + s.x + "," + s.y + "," + distx + "," + disty + "," + (int)System.Math.Sqrt(distx * distx + disty * disty) + "\n";


                            // Paint Estimated location node on the locator map
                            g.FillEllipse(brush, xEst - 5, yEst - 5, 10, 10);
                        }

                        // Rebuilt after every packet so it holds the latest totals; the average
                        // uses integer division, so errors 3, 4 and 6 give 13 / 3 = 4.
                        if (count != 0)
                            summary = count + "\n Average Localization Error =" + (errorSum / count) + "\n";
                    }

                    if (checkBox2 == true)
                    {
                        // Perform Locator Emulation & Path Fading
                        if (i == 1)
                        {
                            xEst = 0;
                            yEst = 0;
                            // In the faded mode the path-loss exponent comes from the caller as a
                            // whole number.
                            k = textBox1;

                            // Pathloss Modelling
                            d = (float)System.Math.Sqrt(System.Math.Pow(x[0] - s.x, 2) + System.Math.Pow(y[0] - s.y, 2));

                            // Draws a whole number from 0 to 99, so rdm lies between 0.00 and
                            // 0.99.
                            ljitter = r.Next(100);  // Y-axis value for PDF variance
                            rdm = ljitter/100;
                            // variance and mean are whole numbers from the caller and shape the
                            // Gaussian density below.
                            variance = textBox2;
                            mean = textBox3;
                            // A Gaussian density evaluated at rdm with the given mean and
                            // variance. The result is added to the received power in dB.
                            fade = System.Math.Pow(System.Math.E, -0.5 * ((rdm - mean) * (rdm - mean) / variance)) / System.Math.Sqrt(2 * System.Math.PI * variance);
                            // 10 divided by ln 10, about 4.343, the factor between natural-log
                            // units and decibels.
                            dbFactor = (float)(10 / System.Math.Log(10, System.Math.E));

                            // A positive fade raises the received power, which shrinks the
                            // inverted distance by 10 to the power -fade/(10k). Example: mean 0,
                            // variance 1 and rdm 0 give a fade of 0.399, and with k 2 the distance
                            // is scaled by about 0.955.
                            power = (float)(-30 - 10 * k * System.Math.Log10(d / 1) + fade);
                            p = (float)System.Math.Pow(10, power / 10);
                            // Same reference as the plain mode, so without the fade and the
                            // variance factor, dtemp would again equal d.
                            r0 = (float)System.Math.Pow(10, -3);
                            // The last factor, exp(-variance / (2 * dbFactor^2 * k^2)), scales the
                            // inverted distance by the fading variance. For example, variance = 4
                            // and k = 2 give about exp(-0.0265) = 0.974.
                            dtemp = (float)(1 * System.Math.Pow((p / r0), (-1 / k)) * System.Math.Pow(System.Math.E, (-variance / (2 * dbFactor * dbFactor * k * k))));

                            // Calculate estimated locations of Sensor Node
                            if ((sa[0] + 5 >= 0) && (sa[0] + 5 < 90))
                            {
                                xEst = (int)(dtemp * System.Math.Cos(((sa[0] + 5) * System.Math.PI) / 180)) + x[0];
                                yEst = (int)(dtemp * System.Math.Sin(((sa[0] + 5) * System.Math.PI) / 180)) + y[0];
                            }
                            else if ((sa[0] + 5 >= 90) && (sa[0] + 5 < 180))
                            {
                                xEst = x[0] - (int)(dtemp * System.Math.Cos(((180 - (sa[0] + 5)) * System.Math.PI) / 180));
                                yEst = (int)(dtemp * System.Math.Sin(((180 - (sa[0] + 5)) * System.Math.PI) / 180)) + y[0];
                            }
                            else if ((sa[0] + 5 >= 180) && (sa[0] + 5 < 270))
                            {
                                xEst = x[0] - (int)(dtemp * System.Math.Cos(((sa[0] + 5 - 180) * System.Math.PI) / 180));
                                yEst = y[0] - (int)(dtemp * System.Math.Sin(((sa[0] + 5 - 180) * System.Math.PI) / 180));
                            }
                            else if ((sa[0] + 5 >= 270) && (sa[0] + 5 < 360))
                            {
                                xEst = (int)(dtemp * System.Math.Cos(((360 - (sa[0] + 5)) * System.Math.PI) / 180)) + x[0];
                                yEst = y[0] - (int)(dtemp * System.Math.Sin(((360 - (sa[0] + 5)) * System.Math.PI) / 180));
                            }


                            // Calculate error in estimated location from actual location
                            distx = System.Math.Abs(xEst - s.x);
                            disty = System.Math.Abs(yEst - s.y);
                            // count2 and errorSum2 keep the faded results apart from the plain
                            // ones, so each mode gets its own average.
                            count2++;
                            errorSum2 += (int)System.Math.Sqrt(distx * distx + disty * disty);
                            data2 += node + "," + xEst + "," + yEst + "," + s.x + "," + s.y + "," + distx + "," + disty + "," + (int)System.Math.Sqrt(distx * distx + disty * disty) + "\n";


                            // Paint Estimated location node on the locator map
                            g.FillEllipse(brush, xEst - 5, yEst - 5, 10, 10);
                        }

                        // Same rolling summary as the plain mode, for the faded estimates.
                        if (count2 != 0)
                            summary2 = count2 + "\n Average Localization Error =" + (errorSum2 / count2) + "\n";
                    }
                }
                // Counts every sensor, including those without packets, so node in the CSV matches
                // the sensor's position in the list.
                node++;
            }
            end = DateTime.Now.Ticks;
            executiontime = end - start;
            // Dividing ticks by 10000 gives milliseconds, but the integer division drops the
            // fraction before the cast to double, so 123456 ticks print as 12.
            elapsed_time = " " + (double)(executiontime / 10000);

            // The plain results overwrite any file already at the path in textbox.
            if (checkBox1 == true)
            {
                using (StreamWriter outputFile = new StreamWriter(textbox, false, Encoding.UTF8))
                {
                    outputFile.WriteLine("Node,X Estimated,Y Estimated,X Actual,Y Actual,Ex,Ey,Error");
                    // data ends in a newline, so a blank line separates the rows from the summary;
                    // with no estimates, summary is empty and the sensor count is left blank.
                    outputFile.WriteLine(data + "\nNo. of Sensors =" + summary + "Execution Time = " + elapsed_time + " ms");
                }

            }
            if (checkBox2 == true)
            {
                // Writes to the same path as above, so when both options are set, this output
                // is appended after the unfaded results.
                using (StreamWriter outputFile = new StreamWriter(textbox, checkBox1, Encoding.UTF8))
                {
                    outputFile.WriteLine("Node,X Estimated,Y Estimated,X Actual,Y Actual,Ex,Ey,Error");
                    // The faded section repeats the header and carries the same elapsed time,
                    // which covers both modes together.
                    outputFile.WriteLine(data2 + "\nNo. of Sensors =" + summary2 + "Execution Time = " + elapsed_time + " ms");
                }
            }

        }
    }

}
