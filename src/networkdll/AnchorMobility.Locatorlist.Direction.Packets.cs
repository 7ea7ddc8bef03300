/*
 * Moves each anchor that still has energy one step per call under one of three mobility patterns,
 * and keeps its travelled distance, average speed and heading current. Each update method first
 * applies the step vector chosen on the previous call, then picks the next vector, then derives a
 * heading in degrees from it. In generate mode every chosen vector goes to a per-anchor text file;
 * in replay mode the vectors are read back from that file, so a later run can repeat a generated
 * track. The methods share the anchor list and the random generator of the enclosing list, and
 * counter is expected to be 1 on the first step and one higher on each later call, since it
 * divides the distance and indexes the replay table. The remaining classes are plain holders whose
 * constructors only store their arguments in fields.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography;

namespace networkdll
{
    public partial class AnchorMobility
    {

        /// <summary>
        /// storing anchors in this class
        /// </summary>
        public partial class Locatorlist
        {
            /// <summary>
            /// generates the waypoint nodes which move towards the center of the simulation area
            /// followed by a random choice towards any direction
            /// </summary>
            /// <param name="maxspeed"></param>
            /// <param name="minspeed"></param>
            /// <param name="counter"></param>
            /// <param name="location"></param>
            /// <param name="gen_scenario"></param>
            /// <param name="generate_scenario"></param>
            /// <param name="read_scenario"></param>
            public void Modified_Random_waypoint_Update(int maxspeed, int minspeed, int counter, string location, 
                bool gen_scenario, bool generate_scenario, bool read_scenario, int simulation_duration)
            {
                // Collects one trace line per moving anchor for this step; it is written out only
                // at the end, and only when gen_scenario is set and the list is not empty.
                string network_anchor = "";
                foreach (Locator l in aLocators)
                {
                    // Anchors whose residual energy is zero or below keep their position,
                    // distance, speed and heading unchanged, and get neither a trace line nor an
                    // increment row for this step.
                    if (l.ResidualEnergy > 0)
                    {
                        // The vector chosen on the previous call is applied first, so a vector
                        // picked further down takes effect only on the next call; the cast drops
                        // any fractional part toward zero.
                        l.x = l.x + (int)l.dx;
                        l.y = l.y + (int)l.dy;
                        string anchor_inc = "";
                        // Distance grows by the step length cut down to a whole number: a step of
                        // (3, 4) adds 5, and a step of (1, 1) adds 1 because the root 1.41 is
                        // truncated.
                        l.distance += (int)Math.Sqrt((l.dx * l.dx) + (l.dy * l.dy));
                        // Speed is the average distance per step since the start, not the length
                        // of the current step: after 20 steps of length 5 the distance is 100 and
                        // the speed is 100 / 20 = 5. A counter of 0 would divide by zero.
                        l.speed = l.distance / counter;
                        // Each trace line holds the step number, the anchor id in anchor_(id)
                        // form, the new position and the average speed, such as WSN at 3
                        // "anchor_(7) setdest 120 85 5", and ends with a newline.
                        network_anchor += "WSN at " + counter + " \"anchor_(" + l.id + ") setdest " + l.x + " " + l.y + " " + l.speed + "\"\n";
                        // Generate mode draws new vectors and records them, and replay mode takes
                        // them from the file that generate mode wrote. With neither flag set the
                        // vector stays as it is and only position, distance, speed and heading
                        // change; if both are set, generate wins.
                        if (generate_scenario)
                        {
                            // A new heading is drawn only when the accumulated distance lands
                            // exactly on a multiple of 100, a distance of 0 included. With steps
                            // of length 5 from 0 that happens every 20 steps; a distance that
                            // jumps over a multiple does not trigger it.
                            if (l.distance % 100 == 0)
                            {
                                // Each quadrant branch chooses signs that point the step toward
                                // (270, 270), so an anchor at (400, 100) gets a negative dx and a
                                // positive dy. random.Next returns minspeed up to maxspeed minus
                                // one, so minspeed must not exceed maxspeed. An anchor lying
                                // exactly on x = 270 or y = 270 matches no branch and keeps its
                                // vector.
                                if (l.x > 270 && l.y < 270)
                                {
                                    l.dx = -random.Next(minspeed, maxspeed);
                                    l.dy = random.Next(minspeed, maxspeed);
                                }
                                else if (l.x > 270 && l.y > 270)
                                {
                                    l.dx = -random.Next(minspeed, maxspeed);
                                    l.dy = -random.Next(minspeed, maxspeed);
                                }
                                else if (l.x < 270 && l.y < 270)
                                {
                                    l.dx = random.Next(minspeed, maxspeed);
                                    l.dy = random.Next(minspeed, maxspeed);
                                }
                                else if (l.x < 270 && l.y > 270)
                                {
                                    l.dx = random.Next(minspeed, maxspeed);
                                    l.dy = -random.Next(minspeed, maxspeed);
                                }
                            }
                            else
                            {
                                // Between redirections a component is reversed at the band from 20
                                // to 520, and random.Next(1, 2) always returns 1: at x = 18 a dx
                                // of -4 becomes 4 + 1 = 5, and at x = 522 a dx of 4 becomes -4 - 1
                                // = -5.
                                if (l.x <= 20)
                                    l.dx = -l.dx + random.Next(1, 2);
                                else if (l.x >= 520)
                                    l.dx = -l.dx - random.Next(1, 2);
                                // The y test is independent of the x test, so at a corner both
                                // components can reverse in the same step.
                                if (l.y <= 20)
                                    l.dy = -l.dy + random.Next(1, 2);
                                else if (l.y >= 520)
                                    l.dy = -l.dy - random.Next(1, 2);
                            }

                            // The row recorded is the vector after this step's choice, and it is
                            // written even when nothing changed it, so the file gets one row for
                            // each step this anchor moves.
                            anchor_inc = l.dx + " " + l.dy;

                            // The first step starts the file afresh, so a file left by an earlier
                            // run does not put its old lines before the new ones.
                            using (var fs_recon = new FileStream(location + @"\inc_anch_" + l.id + "_.txt", counter == 1 ? FileMode.Create : FileMode.Append))
                            using (var sw = new StreamWriter(fs_recon, Encoding.UTF8))
                            {

                                sw.WriteLine(anchor_inc);

                            }
                        }
                        else if (read_scenario)
                        {
                            int anchor_incX = 0;
                            int anchor_incY = 0;

                            // The replay table has one row per simulation step, with dx in column
                            // 0 and dy in column 1, so the file must not hold more than
                            // simulation_duration lines.
                            int[,] incremt = new int[simulation_duration, 2];

                            // The whole increments file of this anchor is read again on every
                            // call, and the file must exist, so generate mode has to have run
                            // first with the same location and anchor ids. A location with a
                            // trailing backslash would double the separator added here.
                            using (StreamReader readFile = new StreamReader(location + @"\inc_anch_" + l.id + "_.txt"))
                            {
                                int count = 0;
                                while (!readFile.EndOfStream)
                                {
                                    string line = readFile.ReadLine();

                                    // Each line needs at least two values separated by single
                                    // spaces, each parsable as an int; extra values are ignored,
                                    // while a blank line or a value such as 2.5 makes parsing
                                    // throw.
                                    string[] values = line.Split(' ');

                                    for (int i = 0; i < 2; i++)
                                    {
                                        incremt[count, i] = int.Parse(values[i]);
                                    }

                                    count++;
                                }
                            }


                            // Row counter - 1 is the vector recorded on the same step in generate
                            // mode, so step 1 uses the first line; rows beyond the end of the file
                            // stay 0.
                            anchor_incX = incremt[counter - 1, 0];
                            anchor_incY = incremt[counter - 1, 1];


                            // Replay takes the recorded vector only under the same conditions in
                            // which generate mode drew a new one; all four quadrant branches
                            // assign the same pair, and a point on the 270 lines still keeps its
                            // vector.
                            if (l.distance % 100 == 0)
                            {
                                if (l.x > 270 && l.y < 270)
                                {
                                    l.dx = anchor_incX;
                                    l.dy = anchor_incY;
                                }
                                else if (l.x > 270 && l.y > 270)
                                {
                                    l.dx = anchor_incX;
                                    l.dy = anchor_incY;
                                }
                                else if (l.x < 270 && l.y < 270)
                                {
                                    l.dx = anchor_incX;
                                    l.dy = anchor_incY;
                                }
                                else if (l.x < 270 && l.y > 270)
                                {
                                    l.dx = anchor_incX;
                                    l.dy = anchor_incY;
                                }
                            }
                            else
                            {
                                // At the border the recorded component takes the place of the
                                // reversal that generate mode computes.
                                if (l.x <= 20)
                                    l.dx = anchor_incX;
                                else if (l.x >= 520)
                                    l.dx = anchor_incX;

                                if (l.y <= 20)
                                    l.dy = anchor_incY;
                                else if (l.y >= 520)
                                    l.dy = anchor_incY;
                            }
                        }

                        // The heading in degrees is taken from the vector with y growing downward
                        // and is measured counterclockwise from the positive x axis; when both
                        // components are 0, the previous heading is kept.
                        if (l.dx == 0)
                        {
                            if (l.dy > 0)
                                l.direction = 270;
                            else if (l.dy < 0)
                                l.direction = 90;
                        }
                        else if (l.dy == 0)
                        {
                            // Worked cases: (3, 3) gives 360 - 45 = 315, (-3, -3) gives 180 - 45 =
                            // 135, (-3, 3) gives 180 + 45 = 225, and (3, -3) gives -(-45) = 45.
                            if (l.dx > 0)
                                l.direction = 0;
                            else if (l.dx < 0)
                                l.direction = 180;
                        }
                        else if (l.dx > 0 && l.dy > 0)
                            l.direction = 360 - (double)(((Math.Atan(l.dy / l.dx)) * 180) / Math.PI);
                        else if (l.dx < 0 && l.dy < 0)
                            l.direction = 180 - (double)(((Math.Atan(l.dy / l.dx)) * 180) / Math.PI);
                        else if (l.dx < 0 && l.dy > 0)
                            l.direction = 180 + (double)(((Math.Atan(l.dy / (-l.dx))) * 180) / Math.PI);
                        else if (l.dx > 0 && l.dy < 0)
                            l.direction = -1 * (double)(((Math.Atan(l.dy / l.dx)) * 180) / Math.PI);
                    }
                }
                // The trace file is opened for append, so lines from earlier runs stay ahead of
                // the new ones. Because the last line already ends in a newline, WriteLine leaves
                // a blank line between steps.
                if ((aLocators.Count > 0) && gen_scenario)
                {
                    using (var fs_recon = new FileStream(location + @"\Modified_Random_Waypoint_anchors.txt", FileMode.Append))
                    using (var sw = new StreamWriter(fs_recon, Encoding.UTF8))
                    {

                        sw.WriteLine(network_anchor);

                    }
                }
            }

            /// <summary>
            /// generates the random direction pattern of movement for anchors
            /// </summary>
            /// <param name="maxspeed"></param>
            /// <param name="minspeed"></param>
            /// <param name="counter"></param>
            /// <param name="location"></param>
            /// <param name="gen_scenario"></param>
            /// <param name="generate_scenario"></param>
            /// <param name="read_scenario"></param>
            public void Random_Direction_Update(int maxspeed, int minspeed, int counter, string location, bool gen_scenario,
                bool generate_scenario, bool read_scenario, int simulation_duration)
            {
                // This update uses the same step order, bookkeeping and trace format as the
                // modified waypoint update; only the rule for changing the vector differs.
                string network_anchor = "";			
                foreach(Locator l in aLocators)
                {
                    if(l.ResidualEnergy>0)
                    {
                        l.x = l.x + (int)l.dx;
                        l.y = l.y + (int)l.dy;
                        string anchor_inc = "";
                        l.distance += (int)Math.Sqrt((l.dx*l.dx)+(l.dy*l.dy));
                        l.speed = l.distance/counter;
                        network_anchor += "WSN at "+counter+" \"anchor_("+l.id+") setdest "+l.x+" "+l.y+" "+l.speed+"\"\n";
                        if (generate_scenario)
                        {
                            // A component is redrawn, with its sign pointing back inside, only
                            // when the anchor is strictly past an edge, so an anchor exactly at 20
                            // or 520 keeps going. Inside the band the vector never changes, which
                            // gives straight runs from edge to edge: at x = 15, dx becomes a
                            // positive value from minspeed to maxspeed minus one.
                            if (l.x < 20)
                                l.dx = random.Next(minspeed, maxspeed);
                            else if (l.x > 520)
                                l.dx = -random.Next(minspeed, maxspeed);
                            // y is checked on its own, so at a corner both components can be
                            // redrawn in one step.
                            if (l.y < 20)
                                l.dy = random.Next(minspeed, maxspeed);
                            else if (l.y > 520)
                                l.dy = -random.Next(minspeed, maxspeed);

                            // A row is recorded on every step even while the vector is unchanged,
                            // which keeps row numbers equal to step numbers for replay.
                            anchor_inc = l.dx + " " + l.dy;

                            // All three patterns use this same per-anchor file name, so runs of
                            // different patterns on one location create or extend the same file.
                            using (var fs_recon = new FileStream(location + @"\inc_anch_" + l.id + "_.txt", counter == 1 ? FileMode.Create : FileMode.Append))
                            using (var sw = new StreamWriter(fs_recon, Encoding.UTF8))
                            {

                                sw.WriteLine(anchor_inc);

                            }
                        }
                        else if (read_scenario)
                        {
                            int anchor_incX = 0;
                            int anchor_incY = 0;


                            // This uses the same replay table and line format as the waypoint
                            // update: simulation_duration rows with two int columns.
                            int[,] incremt = new int[simulation_duration, 2];
                            using (StreamReader readFile = new StreamReader(location + @"\inc_anch_" + l.id + "_.txt"))
                            {
                                int count = 0;
                                while (!readFile.EndOfStream)
                                {
                                    string line = readFile.ReadLine();
                                    string[] values = line.Split(' ');

                                    for (int i = 0; i < 2; i++)
                                    {
                                        incremt[count, i] = int.Parse(values[i]);
                                    }

                                    count++;
                                }
                            }

                            // The row for this step is applied under the same strict < 20 and >
                            // 520 tests that generate mode uses.
                            anchor_incX = incremt[counter - 1, 0];
                            anchor_incY = incremt[counter - 1, 1];


                            if (l.x < 20)
                                l.dx = anchor_incX;
                            else if (l.x > 520)
                                l.dx = anchor_incX;
                            if (l.y < 20)
                                l.dy = anchor_incY;
                            else if (l.y > 520)
                                l.dy = anchor_incY;
                        }

                        // The heading uses the same mapping as the waypoint update; a vector of
                        // (-3, 0), for example, gives 180.
                        if(l.dx==0)
                        {
                            if(l.dy > 0)
                                l.direction = 270;
                            else if(l.dy < 0)
                                l.direction = 90;
                        }
                        else if(l.dy==0)
                        {
                            if(l.dx > 0)
                                l.direction = 0;
                            else if(l.dx < 0)
                                l.direction = 180;		
                        }
                        else if(l.dx > 0 && l.dy > 0)
                            l.direction = 360 - (double)(((Math.Atan(l.dy/l.dx))*180)/Math.PI);
                        else if(l.dx < 0 && l.dy < 0)
                            l.direction = 180 - (double)(((Math.Atan(l.dy/l.dx))*180)/Math.PI);
                        else if(l.dx < 0 && l.dy > 0)
                            l.direction = 180 + (double)(((Math.Atan(l.dy/(-l.dx)))*180)/Math.PI);
                        else if(l.dx > 0 && l.dy < 0)
                            l.direction = -1 * (double)(((Math.Atan(l.dy/l.dx))*180)/Math.PI);
                    }
                }
                // Trace lines for this pattern go to a file of their own, which is also opened for
                // append.
                if ((aLocators.Count > 0) && gen_scenario)
                {
                    using (var fs_recon = new FileStream(location + @"\Random_Direction_anchors.txt", FileMode.Append))
                    using (var sw = new StreamWriter(fs_recon, Encoding.UTF8))
                    {

                        sw.WriteLine(network_anchor);

                    }
                }
            }
            

            /// <summary>
            /// generates the modified boundless pattern of  anchor movement
            /// </summary>
            /// <param name="maxspeed"></param>
            /// <param name="minspeed"></param>
            /// <param name="counter"></param>
            /// <param name="location"></param>
            /// <param name="gen_scenario"></param>
            /// <param name="generate_scenario"></param>
            /// <param name="read_scenario"></param>
            /// <param name="simulation_duration"></param>
            public void Modified_Boundless_Update(int maxspeed, int minspeed, int counter, string location, bool gen_scenario, 
                bool generate_scenario, bool read_scenario, int simulation_duration)
            {
                string network_anchor = "";
                foreach (Locator l in aLocators)
                {
                    if (l.ResidualEnergy > 0)
                    {
                        l.x = l.x + (int)l.dx;
                        // The position can leave the band here. The trace line below records that
                        // out-of-range position, and the wrap further down takes effect from the
                        // next step.
                        l.y = l.y + (int)l.dy;
                        string anchor_inc = "";
                        l.distance += (int)Math.Sqrt((l.dx * l.dx) + (l.dy * l.dy));
                        l.speed = l.distance / counter;
                        network_anchor += "WSN at " + counter + " \"anchor_(" + l.id + ") setdest " + l.x + " " + l.y + " " + l.speed + "\"\n";
                        if (generate_scenario)
                        {

                            // Crossing an edge moves the anchor to the opposite edge and redraws
                            // the component with the sign of its travel: an anchor at x = 15 jumps
                            // to 520 with a negative dx, so it goes on moving left from the right
                            // side.
                            if (l.x < 20)
                            {
                                l.x = 520;
                                l.dx = -random.Next(minspeed, maxspeed);
                            }
                            else if (l.x > 520)
                            {
                                l.x = 20;
                                l.dx = random.Next(minspeed, maxspeed);
                            }
                            // y wraps on its own, so leaving through a corner, for example at (10,
                            // 530), puts the anchor at the diagonally opposite corner (520, 20).
                            if (l.y < 20)
                            {
                                l.y = 520;
                                l.dy = -random.Next(minspeed, maxspeed);
                            }
                            else if (l.y > 520)
                            {
                                l.y = 20;
                                l.dy = random.Next(minspeed, maxspeed);
                            }

                            // The recorded row holds any redrawn vector but not the jump in
                            // position; replay repeats that jump from the same tests.
                            anchor_inc = l.dx + " " + l.dy;

                            using (var fs_recon = new FileStream(location + @"\inc_anch_" + l.id + "_.txt", counter == 1 ? FileMode.Create : FileMode.Append))
                            using (var sw = new StreamWriter(fs_recon, Encoding.UTF8))
                            {

                                sw.WriteLine(anchor_inc);

                            }
                        }
                        else if (read_scenario)
                        {
                            int anchor_incX = 0;
                            int anchor_incY = 0;


                            // Replay reads the file into a table of simulation_duration rows with
                            // two int columns, in the same format as the other patterns.
                            int[,] incremt = new int[simulation_duration, 2];
                            using (StreamReader readFile = new StreamReader(location + @"\inc_anch_" + l.id + "_.txt"))
                            {
                                int count = 0;
                                while (!readFile.EndOfStream)
                                {
                                    string line = readFile.ReadLine();
                                    string[] values = line.Split(' ');

                                    for (int i = 0; i < 2; i++)
                                    {
                                        incremt[count, i] = int.Parse(values[i]);
                                    }

                                    count++;
                                }
                            }


                            // The row for this step comes from counter - 1, so steps and file rows
                            // must stay aligned.
                            anchor_incX = incremt[counter - 1, 0];
                            anchor_incY = incremt[counter - 1, 1];

                            // Replay applies the same wrap to the position and takes the recorded
                            // component, so a replayed anchor follows the generated track as long
                            // as each row matches its step.
                            if (l.x < 20)
                            {
                                l.x = 520;
                                l.dx = anchor_incX;
                            }
                            else if (l.x > 520)
                            {
                                l.x = 20;
                                l.dx = anchor_incX;
                            }

                            // As in generate mode, y wraps on its own after x.
                            if (l.y < 20)
                            {
                                l.y = 520;
                                l.dy = anchor_incY;
                            }
                            else if (l.y > 520)
                            {
                                l.y = 20;
                                l.dy = anchor_incY;
                            }
                        }

                        // The heading uses the same mapping as the other patterns: (0, 5) gives
                        // 270 and (0, -5) gives 90.
                        if (l.dx == 0)
                        {
                            if (l.dy > 0)
                                l.direction = 270;
                            else if (l.dy < 0)
                                l.direction = 90;
                        }
                        else if (l.dy == 0)
                        {
                            if (l.dx > 0)
                                l.direction = 0;
                            else if (l.dx < 0)
                                l.direction = 180;
                        }
                        else if (l.dx > 0 && l.dy > 0)
                            l.direction = 360 - (double)(((Math.Atan(l.dy / l.dx)) * 180) / Math.PI);
                        else if (l.dx < 0 && l.dy < 0)
                            l.direction = 180 - (double)(((Math.Atan(l.dy / l.dx)) * 180) / Math.PI);
                        else if (l.dx < 0 && l.dy > 0)
                            l.direction = 180 + (double)(((Math.Atan(l.dy / (-l.dx))) * 180) / Math.PI);
                        else if (l.dx > 0 && l.dy < 0)
                            l.direction = -1 * (double)(((Math.Atan(l.dy / l.dx)) * 180) / Math.PI);
                    }
                }
                // The trace for this pattern is appended to its own file, under the same
                // gen_scenario and non-empty list condition.
                if ((aLocators.Count > 0) && gen_scenario)
                {
                    using (var fs_recon = new FileStream(location + @"\Modified_Boundless_anchors.txt", FileMode.Append))
                    using (var sw = new StreamWriter(fs_recon, Encoding.UTF8))
                    {

                        sw.WriteLine(network_anchor);

                    }
                }
            }

        }


        /// <summary>
        /// class storing the different types of packet
        /// </summary>
        public class AnchorPacket
        {
            /// <summary>
            /// x coordinate stored inside packet
            /// </summary>
            public int x;
            /// <summary>
            /// y coordinate stored inside packet
            /// </summary>
            public int y;
            /// <summary>
            /// stores the signal strength in terms of meters assuming given transmitter power
            /// </summary>
            public int sangle;
            /// <summary>
            /// the sender id
            /// </summary>
            public int ID;
            /// <summary>
            /// packet construction for physical attack level in MCL-MP
            /// </summary>
            /// <param name="ID"></param>
            /// <param name="x"></param>
            /// <param name="y"></param>
            public AnchorPacket(int ID,int x,int y)
            {
                // With this constructor both sangle and prlevel keep the default 0.
                this.ID = ID;
                this.x = x;
                this.y = y;
            }
            /// <summary>
            /// packet construction for signal strength level in MCL
            /// </summary>
            /// <param name="ID"></param>
            /// <param name="x"></param>
            /// <param name="y"></param>
            /// <param name="sangle"></param>
            public AnchorPacket(int ID,int x,int y,int sangle)
            {
                // Overload resolution picks this constructor for a plain int fourth argument,
                // integer literals included; the prlevel constructor is reached only with an
                // argument typed short, such as (short)3.
                this.ID = ID;
                this.x = x;
                this.y = y;
                this.sangle = sangle;
            }
            /// <summary>
            /// prlevel is set only by the constructor that takes a short and stays 0 otherwise.
            /// </summary>
            public short prlevel;
            /// <summary>
            /// packet construction for physical attack level in IMCL, signal strength level in MCL-KALMAN
            /// </summary>
            /// <param name="ID"></param>
            /// <param name="x"></param>
            /// <param name="y"></param>
            /// <param name="prlevel"></param>
            public AnchorPacket(int ID,int x,int y,short prlevel)
            {
                // sangle is not set here and stays 0.
                this.prlevel = prlevel;
                this.ID = ID;
                this.x = x;
                this.y = y;
            }
        }

        /// <summary>
        /// structure to hold temperature values with time
        /// </summary>
        public class BSS_Pkt
        {
            /// <summary>
            /// stores temperature from sensor measurement with error
            /// </summary>
            public double temperature;
            /// <summary>
            /// stores the time at wich the value has been obtained
            /// </summary>
            public double rcvtime;
            /// <summary>
            /// estx and esty are private and set only by the constructor; nothing in this class
            /// exposes them.
            /// </summary>
            private int estx;
            private int esty;
            /// <summary>
            /// constructing the structure 
            /// </summary>
            /// <param name="temperature"></param>
            /// <param name="rcvtime"></param>
            /// <param name="estx"></param>
            /// <param name="esty"></param>
            public BSS_Pkt(double temperature,double rcvtime,int estx,int esty) // Sensor recieves Broadcast Sensor Signal with localized Anchor
            {
                this.temperature = temperature;
                this.rcvtime = rcvtime;
                this.estx = estx;
                this.esty = esty;
            }
        }

        /// <summary>
        /// Holds a ciphertext together with a public key and an ECDiffieHellmanCng key object, the
        /// pair from which DeriveKeyMaterial derives a shared secret.
        /// </summary>
        public class EncryptedPacket
        {
            public byte[] Encrypted;
            public ECDiffieHellmanPublicKey anchor_public_key;
            public ECDiffieHellmanCng sensor_private_key;
            public EncryptedPacket(byte[] enc, ECDiffieHellmanPublicKey anchor_public_key, ECDiffieHellmanCng sensor_private_key)
            {
                // The byte array and key objects are stored by reference and stay shared with the
                // caller, so disposing the key object elsewhere also affects this packet.
                this.Encrypted = enc;
                this.anchor_public_key = anchor_public_key;
                this.sensor_private_key = sensor_private_key;
            }
        }

        /// <summary>
        /// It has the same fields and constructor as EncryptedPacket but is a separate type, so the
        /// two can be told apart by type.
        /// </summary>
        public class enc_spoof_pkts
        {
            public byte[] Encrypted;
            public ECDiffieHellmanPublicKey anchor_public_key;
            public ECDiffieHellmanCng sensor_private_key;
            public enc_spoof_pkts(byte[] enc, ECDiffieHellmanPublicKey anchor_public_key, ECDiffieHellmanCng sensor_private_key)
            {
                this.Encrypted = enc;
                this.anchor_public_key = anchor_public_key;
                this.sensor_private_key = sensor_private_key;
            }
        }

        /// <summary>
        /// It has the same shape as EncryptedPacket, except that its ECDiffieHellmanCng field is
        /// named for an anchor; the references are stored as given.
        /// </summary>
        public class EncryptedLocatorPacket
        {
            public byte[] Encrypted;
            public ECDiffieHellmanPublicKey anchor_public_key;
            public ECDiffieHellmanCng anchor_private_key;
            public EncryptedLocatorPacket(byte[] enc, ECDiffieHellmanPublicKey anchor_public_key, ECDiffieHellmanCng anchor_private_key)
            {
                this.Encrypted = enc;
                this.anchor_public_key = anchor_public_key;
                this.anchor_private_key = anchor_private_key;
            }
        }

        /// <summary>
        /// Holds an id, an int nonce and an int array. The array is stored by reference, so later
        /// changes to the caller's array show through here.
        /// </summary>
        public class pkt_nonce_LHs
        {
            public int ID;
            public int Nonce;
            public int[] LHs;
            public pkt_nonce_LHs(int ID, int Nonce,int[] LHs)
            {
                this.ID = ID;
                this.Nonce = Nonce;
                this.LHs = LHs;
            }
        }

        /// <summary>
        /// It carries only an id and an int nonce, without the array of pkt_nonce_LHs.
        /// </summary>
        public class pkt_nonce
        {
            public int ID;
            public int Nonce;
            public pkt_nonce(int ID, int Nonce)
            {
                this.ID = ID;
                this.Nonce = Nonce;
            }
        }
        /// <summary>
        /// Wraps one int slot value, stored as given.
        /// </summary>
        public class Slot
        {
            public int slot;
            public Slot(int slot)
            {
                this.slot = slot;
            }
        }
        /// <summary>
        /// Carries only a sender id. CTS below has the identical shape, but as a separate type it
        /// can be told apart by type.
        /// </summary>
        public class RTS
        {
            public int ID;
            public RTS(int ID)
            {
                this.ID = ID;
            }
        }
        public class CTS
        {
            public int ID;
            public CTS(int ID)
            {
                this.ID = ID;
            }
        }

        /// <summary>
        /// anchor packet for ISAC schemes
        /// </summary>
        public class SensorPacket
        {
            /// <summary>
            /// x coordinate on which the anchor is located
            /// </summary>
            public int x;
            /// <summary>
            /// y coordinate on whihc the anchor is located
            /// </summary>
            public int y;
            /// <summary>
            /// the anchor id
            /// </summary>
            public int ID;
            /// <summary>
            /// temperature that the anchor will send in this packet to the sensors
            /// </summary>
            public double temperature;

            /// <summary>
            /// anchor packet construction for ISAC schemes
            /// </summary>
            /// <param name="ID"></param>
            /// <param name="x"></param>
            /// <param name="y"></param>
            public SensorPacket(int ID, int x, int y)
            {
                // With this constructor temperature keeps the default 0.0.
                this.ID = ID;
                this.x = x;
                this.y = y;
            }
            /// <param name="ID"></param>
            /// <param name="x"></param>
            /// <param name="y"></param>
            /// <param name="temperature"></param>
            public SensorPacket(int ID, int x, int y, double temperature)
            {
                // This constructor also sets the temperature the packet carries.
                this.ID = ID;
                this.x = x;
                this.y = y;
                this.temperature = temperature;
            }
        }

        /// <summary>
        ///  anchor packet for MCL-MP
        /// </summary>
        public class radii_pkt
        {
            /// <summary>
            /// Holds eight float values r1 through r8 together with an id and an estimated
            /// position.
            /// </summary>
            public float r1;
            public float r2;
            public float r3;
            public float r4;
            public float r5;
            public float r6;
            public float r7;
            public float r8;
            public float estx;
            public float esty;
            public int id;
            /// <summary>
            /// All arguments are positional, in the order id, then the eight values, then estx and
            /// esty; swapping two floats compiles without warning.
            /// </summary>
            public radii_pkt(int id, float r1, float r2, float r3, float r4, float r5, float r6, float r7, float r8, float estx, float esty)
            {
                this.id = id;
                this.r1 = r1;
                this.r2 = r2;
                this.r3 = r3;
                this.r4 = r4;
                this.r5 = r5;
                this.r6 = r6;
                this.r7 = r7;
                this.r8 = r8;
                this.estx = estx;
                this.esty = esty;
            }
        }

        /// <summary>
        /// Carries the same id and position data as the three-argument AnchorPacket constructor,
        /// but as a separate type.
        /// </summary>
        public class two_hop_apkts
        {
            public int x;
            public int y;
            public int ID;
            public two_hop_apkts(int ID, int x, int y) {
                this.ID = ID;
                this.x = x;
                this.y = y;
            }
        }

        public class enc_two_hop_apkts
        {
            /// <summary>
            /// Keeps the ciphertext as a string, whereas the other encrypted holders use a byte
            /// array.
            /// </summary>
            public string Encrypted;
            public enc_two_hop_apkts(string enc)
            {
                this.Encrypted = enc;
            }
        }

        /// <summary>
        /// class for beacon packets with vulnerabiltiy in it
        /// every other class is self explanatory
        /// </summary>
        public class bpkt
        {
            public int bx;
            public int by;
            public int lx;
            public int ly;
            public int sangle;
            public int bID;
            public int lID;
            /// <summary>
            /// The constructor takes the bID group first, then the lID group, then sangle. All are
            /// plain ints, so arguments in the wrong order still compile.
            /// </summary>
            public bpkt(int bID,int bx,int by,int lID,int lx,int ly,int sangle)
            {
                this.bID = bID;
                this.bx = bx;
                this.by = by;
                this.lID = lID;
                this.lx = lx;
                this.ly = ly;
                this.sangle = sangle;
            }
        }

        /// <summary>
        /// anchor
        /// </summary>
        public class Beacon
        {
            /// <summary>
            /// The fields are declared as x, y, id, but the constructor takes id first;
            /// BeaconRadius is stored without any range check.
            /// </summary>
            public int x;
            public int y;
            public int id;
            public int BeaconRadius;
            /// <summary>
            /// anchor beacon construction
            /// </summary>
            /// <param name="id"></param>
            /// <param name="x"></param>
            /// <param name="y"></param>
            /// <param name="BeaconRadius"></param>
            public Beacon(int id, int x, int y,int BeaconRadius)
            {
                this.x = x;
                this.y = y;
                this.id = id;
                this.BeaconRadius = BeaconRadius;
            }
        }
    }
}
