/*
 * Moves wireless sensors one round at a time under three mobility models, and places anchors
 * (locators) either at random or from values saved earlier, all through plain text files in the
 * folder given by location. In generate mode, each sensor update appends that round's chosen
 * velocity to inc_sen_<ID>_.txt. Each anchor placement writes the anchor's start position to
 * topo_anch_<id>_.txt and its velocity to disp_anch_<id>_.txt. In read mode the same methods load
 * these files back instead of drawing new random values. The round counter is expected to start at
 * 1, because round 1 recreates the increment files and round n reads row n-1 of them. A separate
 * gen_scenario flag appends readable setdest and set X_/Y_ lines to per-model trace files; if both
 * generate_scenario and read_scenario are true, only the generate branch runs.
 */
#undef DEBUG

using System;
using System.Collections;
using System.Threading;

namespace networkdll
{
	public partial class AnchorMobility
	{
        
		public partial class Sensorlist
		{
            /// <summary>
            /// Modified random waypoint: each living sensor first moves by the velocity set in the
            /// previous call, then gets the velocity for the next round. A new random heading
            /// pointing back toward the centre point (270, 270) is drawn only when the accumulated
            /// distance is an exact multiple of 100. Otherwise, a sensor near a wall has its
            /// velocity on that axis reflected.
            /// </summary>
            public void Modified_Random_waypoint_Update(int maxspeed, int minspeed, int counter, string location,
                bool gen_scenario, bool generate_scenario, bool read_scenario, int simulation_duration)
            {
                // Collects one trace line per moving sensor for this round; it is written once
                // after the loop, so each round adds a single block to the trace file.
                string m="";
                foreach (WirelessSensor ws in aSensors)
                {
                    // A sensor with no residual energy is skipped completely: it does not move,
                    // adds no trace line and writes no increment line, so its increment file stops
                    // growing at the round its energy ran out.
                    if (ws.ResidualEnergy > 0)
                    {
                        // The move uses the old velocity before a new one is chosen, so the trace
                        // line below records the position reached this round, not the next target.
                        // The casts drop any fractional part of dx and dy.
                        ws.x = ws.x + (int)ws.dx;
                        ws.y = ws.y + (int)ws.dy;

                        string temp = "";

                        // distance and speed calculation for this round
                        ws.distance = ws.distance + (int)Math.Sqrt(ws.dx * ws.dx + ws.dy * ws.dy);
                        // This is the average distance per round since round 1, not the length of
                        // this step. For example, a distance of 40 at counter 4 gives 10. The
                        // counter is therefore expected to be at least 1.
                        ws.speed = ws.distance / counter;

                        // save new position in movement credit file
                        m = m + "WSN at " + counter + " \"sensor_(" + ws.ID + ") setdest " + ws.x + " " + ws.y + " " + ws.speed + "\"\n";

                        // calculate new direction
                        if (generate_scenario)
                        {
                            // The distance grows by whole step lengths, so this test fires only
                            // when the running total lands exactly on a multiple of 100. With a
                            // constant step of 5, that happens every 20 rounds. A sensor with zero
                            // velocity stays at distance 0, which matches the test, so it gets a
                            // new heading every round.
                            if (ws.distance % 100 == 0)
                            {

                                // The signs make the new velocity point back toward (270, 270):
                                // the right half gets a negative dx, and the half with y below 270
                                // gets a positive dy. A sensor exactly on x = 270 or y = 270
                                // matches no branch and keeps its velocity. Random.Next excludes
                                // its upper bound, so magnitudes run from minspeed to maxspeed -
                                // 1, and it throws if minspeed exceeds maxspeed.
                                if (ws.x > 270 && ws.y < 270)
                                {
                                    ws.dx = -random.Next(minspeed, maxspeed);
                                    ws.dy = random.Next(minspeed, maxspeed);
                                }
                                else if (ws.x > 270 && ws.y > 270)
                                {
                                    ws.dx = -random.Next(minspeed, maxspeed);
                                    ws.dy = -random.Next(minspeed, maxspeed);
                                }
                                else if (ws.x < 270 && ws.y < 270)
                                {
                                    ws.dx = random.Next(minspeed, maxspeed);
                                    ws.dy = random.Next(minspeed, maxspeed);
                                }
                                else if (ws.x < 270 && ws.y > 270)
                                {
                                    ws.dx = random.Next(minspeed, maxspeed);
                                    ws.dy = -random.Next(minspeed, maxspeed);
                                }
                            }
                            else
                            {
                                // Random.Next(1, 2) always returns 1, so the axis velocity is
                                // negated and shifted by one unit. For example, x = 18 with dx =
                                // -3 gives dx = 4, and x = 522 with dx = 3 gives dx = -4. Each
                                // axis is handled on its own, so both change at a corner.
                                if (ws.x <= 20)
                                    ws.dx = -ws.dx + random.Next(1, 2);
                                else if (ws.x >= 520)
                                    ws.dx = -(ws.dx + random.Next(1, 2));

                                if (ws.y <= 20)
                                    ws.dy = -ws.dy + random.Next(1, 2);
                                else if (ws.y >= 520)
                                    ws.dy = -(ws.dy + random.Next(1, 2));

                            }
                            // The velocity is written whether or not it changed this round, so row
                            // n of the increment file always holds the velocity in force after
                            // round n.
                            temp = ws.dx + " " + ws.dy;

                            // The first round starts the file afresh, so a file left over from an
                            // earlier generation run does not keep its lines.
                            using (System.IO.FileStream fs = new System.IO.FileStream(location + "\\inc_sen_" + ws.ID + "_.txt", counter == 1 ? System.IO.FileMode.Create : System.IO.FileMode.Append))
                            {
                                using (System.IO.StreamWriter w = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                                {
                                    w.WriteLine(temp);
                                }
                            }
                        }
                        else if (read_scenario)
                        {
                            int ddx = 0;
                            int ddy = 0;
                            // The table has simulation_duration rows, so the file may hold at most
                            // that many lines. Rows beyond the last line read stay zero, so a file
                            // shorter than counter lines yields a velocity of 0, 0. A counter
                            // larger than simulation_duration indexes past the table.
                            int[,] m_input = new int[simulation_duration, 2];
                            // The whole file is read and parsed again for every sensor on every
                            // round, even though only one row is used.
                            using (System.IO.StreamReader sr = new System.IO.StreamReader(location + "\\inc_sen_" + ws.ID + "_.txt"))
                            {
                                int index = 0;
                                for (; !sr.EndOfStream; )
                                {
                                    string t = sr.ReadLine();
                                    // Each line must be two integers separated by a single space,
                                    // the format the generate branch writes. int.Parse throws on
                                    // anything else, including an empty field produced by a
                                    // doubled space.
                                    String[] words = t.Split(' ');
                                    for (int i = 0; i < 2; i++)
                                    {
                                        m_input[index, i] = int.Parse(words[i]);
                                    }
                                    index++;
                                }
                            }
                            // Row counter - 1 holds the velocity recorded at this same round
                            // during generation.
                            ddx = m_input[counter - 1, 0];
                            ddy = m_input[counter - 1, 1];
                            // The saved row is applied under the same distance and quadrant tests
                            // as in generation, so a replay matches the original run only while
                            // positions and distances stay identical. Every quadrant branch
                            // assigns the same values, so these tests only decide whether the row
                            // is taken; it is not taken when x or y is exactly 270.
                            if (ws.distance % 100 == 0)
                            {

                                if (ws.x > 270 && ws.y < 270)
                                {
                                    ws.dx = ddx;
                                    ws.dy = ddy;
                                }
                                else if (ws.x > 270 && ws.y > 270)
                                {
                                    ws.dx = ddx;
                                    ws.dy = ddy;
                                }
                                else if (ws.x < 270 && ws.y < 270)
                                {
                                    ws.dx = ddx;
                                    ws.dy = ddy;
                                }
                                else if (ws.x < 270 && ws.y > 270)
                                {
                                    ws.dx = ddx;
                                    ws.dy = ddy;
                                }
                            }
                            else
                            {
                                // Near a wall, only the axis at that wall takes its saved value,
                                // matching the per-axis reflection in the generate branch; the
                                // thresholds are the same 20 and 520.
                                if (ws.x <= 20)
                                    ws.dx = ddx;
                                else if (ws.x >= 520)
                                    ws.dx = ddx;
                                if (ws.y <= 20)
                                    ws.dy = ddy;
                                else if (ws.y >= 520)
                                    ws.dy = ddy;

                            }

                        }
                        // The direction is in degrees, with y treated as growing downward: a pure
                        // +y move gives 270, +x gives 0, -x gives 180. For diagonals, dx = 3, dy =
                        // 3 gives 360 - 45 = 315; dx = -3, dy = -3 gives 135; dx = -3, dy = 3
                        // gives 225; dx = 3, dy = -3 gives 45. When both components are zero, no
                        // branch matches and the previous direction stays.
                        if (ws.dx == 0)
                        {
                            if (ws.dy > 0)
                                ws.direction = 270;
                            else if (ws.dy < 0)
                                ws.direction = 90;
                        }
                        else if (ws.dy == 0)
                        {
                            if (ws.dx > 0)
                                ws.direction = 0;
                            else if (ws.dx < 0)
                                ws.direction = 180;
                        }
                        else if (ws.dx > 0 && ws.dy > 0)
                            ws.direction = (360 - (Math.Atan(ws.dy / ws.dx) * 180) / Math.PI);
                        else if (ws.dx < 0 && ws.dy < 0)
                            ws.direction = (180 - (Math.Atan(ws.dy / ws.dx) * 180) / Math.PI);
                        else if (ws.dx < 0 && ws.dy > 0)
                            ws.direction = (180 + (Math.Atan(ws.dy / -ws.dx) * 180) / Math.PI);
                        else if (ws.dx > 0 && ws.dy < 0)
                            ws.direction = -(Math.Atan(ws.dy / ws.dx) * 180 / Math.PI);
                    }
                }

                // The trace is appended only when gen_scenario is set, independently of the
                // generate and read flags. Because m already ends in a newline, WriteLine leaves a
                // blank line between rounds. Nothing is written for an empty sensor list.
                if ((aSensors.Count != 0) && (gen_scenario==true))
                {
                    using (System.IO.FileStream fs = new System.IO.FileStream(location + "\\Modified_Random_Waypoint_sensors.txt", System.IO.FileMode.Append))
                    {
                        using (System.IO.StreamWriter w = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                        {
                            w.WriteLine(m);
                        }
                    }
                }
            }
            /// <summary>
            /// Random direction: each living sensor keeps its velocity until it passes a wall. Then
            /// only that axis gets a fresh random magnitude pointing back inside, and the heading
            /// between walls stays constant.
            /// </summary>
            public void Random_Direction_Update(int maxspeed, int minspeed, int counter, string location,
                bool gen_scenario, bool generate_scenario, bool read_scenario, int simulation_duration)
            {
                string m="";
                foreach (WirelessSensor ws in aSensors)
                {
                    if (ws.ResidualEnergy > 0)
                    {
                        ws.x = ws.x + (int)ws.dx;
                        ws.y = ws.y + (int)ws.dy;

                        string temp = "";

                        // distance and speed calculation for this round
                        ws.distance = ws.distance + (int)Math.Sqrt(ws.dx * ws.dx + ws.dy * ws.dy);
                        ws.speed = ws.distance / counter;

                        // save new position in movement credit file
                        m = m + "WSN at " + counter + " \"sensor_(" + ws.ID + ") setdest " + ws.x + " " + ws.y + " " + ws.speed + "\"\n";

                        // calculate new direction
                        if (generate_scenario)
                        {
                            // These tests are strict (< 20, > 520), unlike the <= / >= tests in
                            // the modified waypoint update. The new value points away from the
                            // wall whatever its old sign was: x = 15 gives a dx from minspeed to
                            // maxspeed - 1, and x = 525 gives the negative of such a value. No
                            // random draw is made for a sensor between the walls.
                            if (ws.x < 20)
                                ws.dx = random.Next(minspeed, maxspeed);
                            else if (ws.x > 520)
                                ws.dx = -random.Next(minspeed, maxspeed);

                            if (ws.y < 20)
                                ws.dy = random.Next(minspeed, maxspeed);
                            else if (ws.y > 520)
                                ws.dy = -random.Next(minspeed, maxspeed);

                            // As in the other updates, row n of the increment file holds the
                            // velocity in force after round n, changed or not.
                            temp = ws.dx + " " + ws.dy;

                            using (System.IO.FileStream fs = new System.IO.FileStream(location + "\\inc_sen_" + ws.ID + "_.txt", counter == 1 ? System.IO.FileMode.Create : System.IO.FileMode.Append))
                            {
                                using (System.IO.StreamWriter w = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                                {
                                    w.WriteLine(temp);
                                }
                            }
                        }
                        else if (read_scenario)
                        {
                            int ddx = 0;
                            int ddy = 0;
                            // This read has the same limits as the modified waypoint read: at most
                            // simulation_duration lines, two space-separated integers per line,
                            // and zero rows past the end of the file.
                            int[,] m_input = new int[simulation_duration, 2];
                            using (System.IO.StreamReader sr = new System.IO.StreamReader(location + "\\inc_sen_" + ws.ID + "_.txt"))
                            {
                                int index = 0;
                                for (; !sr.EndOfStream; )
                                {
                                    string t = sr.ReadLine();
                                    String[] words = t.Split(' ');
                                    for (int i = 0; i < 2; i++)
                                    {
                                        m_input[index, i] = int.Parse(words[i]);
                                    }
                                    index++;
                                }
                            }
                            ddx = m_input[counter - 1, 0];
                            ddy = m_input[counter - 1, 1];
                            // Only an axis beyond a wall takes its saved value, so a replay
                            // matches the original run only while sensors cross the walls in the
                            // same rounds.
                            if (ws.x < 20)
                                ws.dx = ddx;
                            else if (ws.x > 520)
                                ws.dx = ddx;

                            if (ws.y < 20)
                                ws.dy = ddy;
                            else if (ws.y > 520)
                                ws.dy = ddy;

                        }
                        // Same degree mapping as in the modified waypoint update: y grows
                        // downward, and a zero velocity keeps the old direction.
                        if (ws.dx == 0)
                        {
                            if (ws.dy > 0)
                                ws.direction = 270;
                            else if (ws.dy < 0)
                                ws.direction = 90;
                        }
                        else if (ws.dy == 0)
                        {
                            if (ws.dx > 0)
                                ws.direction = 0;
                            else if (ws.dx < 0)
                                ws.direction = 180;
                        }
                        else if (ws.dx > 0 && ws.dy > 0)
                            ws.direction = (360 - (Math.Atan(ws.dy / ws.dx) * 180) / Math.PI);
                        else if (ws.dx < 0 && ws.dy < 0)
                            ws.direction = (180 - (Math.Atan(ws.dy / ws.dx) * 180) / Math.PI);
                        else if (ws.dx < 0 && ws.dy > 0)
                            ws.direction = (180 + (Math.Atan(ws.dy / -ws.dx) * 180) / Math.PI);
                        else if (ws.dx > 0 && ws.dy < 0)
                            ws.direction = -(Math.Atan(ws.dy / ws.dx) * 180 / Math.PI);
                    }
                }

                // Appends this round's block to the random direction trace, with the same
                // blank-line spacing as the other models.
                if ((aSensors.Count != 0) && (gen_scenario == true))
                {
                    using (System.IO.FileStream fs = new System.IO.FileStream(location + "\\Random_direction_sensors.txt", System.IO.FileMode.Append))
                    {
                        using (System.IO.StreamWriter w = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                        {
                            w.WriteLine(m);
                        }
                    }
                }
            }
            /// <summary>
            /// Boundless variant: a sensor leaving the 20 to 520 area on one side reappears on the
            /// opposite side, still moving the same way, with a new random speed on that axis.
            /// Inside the area, its velocity is left unchanged.
            /// </summary>
            public void Modified_Boundless_Update(int maxspeed, int minspeed, int counter, string location,
                bool gen_scenario, bool generate_scenario, bool read_scenario, int simulation_duration)
            {
                string m="";

                foreach (WirelessSensor ws in aSensors)
                {
                    if (ws.ResidualEnergy > 0)
                    {
                        // As in the other models, the position advances before the wrap check
                        // below, so the trace line for this round can show a position outside 20
                        // to 520.
                        ws.x = ws.x + (int)ws.dx;
                        ws.y = ws.y + (int)ws.dy;
                       
                        string temp = "";

                        // distance and speed calculation for this round
                        ws.distance = ws.distance + (int)Math.Sqrt(ws.dx * ws.dx + ws.dy * ws.dy);
                        ws.speed = ws.distance / counter;

                        // save new position in movement credit file
                        m = m + "WSN at " + counter + " \"sensor_(" + ws.ID + ") setdest " + ws.x + " " + ws.y + " " + ws.speed + "\"\n";
                       
                        // calculate new direction
                        if (generate_scenario)
                        {
                            // Example: x = 22 with dx = -5 moves to 17, and the trace records 17.
                            // Then x becomes 520 and dx becomes a fresh negative value, so the
                            // sensor keeps heading left from the right side. Passing x > 520 sets
                            // x = 20 with a positive dx.
                            if (ws.x < 20)
                            {
                                ws.x = 520;
                                ws.dx = -random.Next(minspeed, maxspeed);
                            }
                            else if (ws.x > 520)
                            {
                                ws.x = 20;
                                ws.dx = random.Next(minspeed, maxspeed);
                            }
                            if (ws.y < 20)
                            {
                                ws.y = 520;
                                ws.dy = -random.Next(minspeed, maxspeed);
                            }
                            else if (ws.y > 520)
                            {
                                ws.y = 20;
                                ws.dy = random.Next(minspeed, maxspeed);
                            }
                            // Only the velocity is saved, not the wrapped position; read mode
                            // repeats the wrap itself from its own position tests.
                            temp = ws.dx + " " + ws.dy;

                            using (System.IO.FileStream fs = new System.IO.FileStream(location + "\\inc_sen_" + ws.ID + "_.txt", counter == 1 ? System.IO.FileMode.Create : System.IO.FileMode.Append))
                            {
                                using (System.IO.StreamWriter w = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                                {
                                    w.WriteLine(temp);
                                }
                            }
                        }
                        else if (read_scenario)
                        {
                            int ddx = 0;
                            int ddy = 0;
                            int[,] m_input = new int[simulation_duration, 2];
                            using (System.IO.StreamReader sr = new System.IO.StreamReader(location + "\\inc_sen_" + ws.ID + "_.txt"))
                            {
                                int index = 0;
                                for (; !sr.EndOfStream; )
                                {
                                    string t = sr.ReadLine();
                                    String[] words = t.Split(' ');
                                    for (int i = 0; i < 2; i++)
                                    {
                                        m_input[index, i] = int.Parse(words[i]);
                                    }
                                    index++;
                                }
                            }
                            ddx = m_input[counter - 1, 0];
                            ddy = m_input[counter - 1, 1];
                            // The wrap is replayed on the position with the same thresholds, and
                            // the wrapped axis takes the saved velocity. Replay therefore matches
                            // only while the sensor crosses the edges in the same rounds as during
                            // generation.
                            if (ws.x < 20)
                            {
                                ws.x = 520;
                                ws.dx = ddx;
                            }
                            else if (ws.x > 520)
                            {
                                ws.x = 20;
                                ws.dx = ddx;
                            }
                            if (ws.y < 20)
                            {
                                ws.y = 520;
                                ws.dy = ddy;
                            }
                            else if (ws.y > 520)
                            {
                                ws.y = 20;
                                ws.dy = ddy;
                            }
                        }
                        // Same degree mapping as in the other two updates.
                        if (ws.dx == 0)
                        {
                            if (ws.dy > 0)
                                ws.direction = 270;
                            else if (ws.dy < 0)
                                ws.direction = 90;
                        }
                        else if (ws.dy == 0)
                        {
                            if (ws.dx > 0)
                                ws.direction = 0;
                            else if (ws.dx < 0)
                                ws.direction = 180;
                        }
                        else if (ws.dx > 0 && ws.dy > 0)
                            ws.direction = (360 - (Math.Atan(ws.dy / ws.dx) * 180) / Math.PI);
                        else if (ws.dx < 0 && ws.dy < 0)
                            ws.direction = (180 - (Math.Atan(ws.dy / ws.dx) * 180) / Math.PI);
                        else if (ws.dx < 0 && ws.dy > 0)
                            ws.direction = (180 + (Math.Atan(ws.dy / -ws.dx) * 180) / Math.PI);
                        else if (ws.dx > 0 && ws.dy < 0)
                            ws.direction = -(Math.Atan(ws.dy / ws.dx) * 180 / Math.PI);
                    }
                }

                // Appends this round's block to the boundless trace only when gen_scenario is set
                // and there is at least one sensor.
                if ((aSensors.Count != 0) && (gen_scenario==true))
                {
                    using (System.IO.FileStream fs = new System.IO.FileStream(location + "\\Modified_Boundless_sensors.txt", System.IO.FileMode.Append))
                    {
                        using (System.IO.StreamWriter w = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                        {
                            w.WriteLine(m);
                        }
                    }
                }
            }
       }
       public partial class Locatorlist
       {
            public int sangle;
            /// <summary>
            /// Receives one Locator per successful deploy or MH_deploy call. A call with neither
            /// generate_scenario nor read_scenario set adds nothing.
            /// </summary>
            public ArrayList aLocators;
            /// <summary>
            /// Created by the constructor; deploy and MH_deploy add to aLocators without acquiring
            /// it.
            /// </summary>
            public Mutex mutexLocator;
            private int iMaxX;
            private int iMaxY;
            /// <summary>
            /// Supplied by the caller rather than created here, so every draw in this class
            /// advances the caller's sequence, and the order of deploy calls decides which values
            /// each anchor gets.
            /// </summary>
            private Random random;
        
            /// <summary>
            /// Stores the area bounds and the shared generator, and starts with an empty anchor
            /// list.
            /// </summary>
            public Locatorlist(int iMaxX, int iMaxY, Random r)
            {
                this.iMaxX = iMaxX; 
                this.iMaxY = iMaxY;
                this.random = r;
                aLocators = new ArrayList();
                mutexLocator = new Mutex();
            }

            /// <summary>
            /// Places one anchor with a diagonal velocity. In generate mode it draws a random
            /// position and speed and saves them to this id's topo and disp files. In read mode it
            /// reloads the position and velocity from those files. Either way, gen_scenario adds
            /// the start position to the model's anchor trace.
            /// </summary>
            public void deploy(int maxspeed, int minspeed, int id, string location, int scenario,
                bool gen_scenario, double initialenergy, bool generate_scenario, bool read_scenario)
            {
                // Holds the model name used in the trace file name. A scenario outside 0 to 3
                // leaves it empty, giving the file name "_anchors.txt".
                string m = "";
                // randomize direction selection
                int d = random.Next(4);
                // mark anchors positive and negative speeds in both axis X and Y
                int dx = 0;
                int dy = 0;
                if (scenario == 0)
                    m = "Random_Waypoint";
                else if (scenario == 1)
                    m = "Modified_Random_Waypoint";
                else if (scenario == 2)
                    m =  "Random_Direction" ;
                else if (scenario == 3)
                    m =  "Modified_Boundless" ;


                // d is 0 to 3 and picks one of the four diagonal sign pairs. It is drawn before
                // the mode check, so read mode also consumes one draw even though it then takes
                // the velocity from the file.
                if (d == 0)
                {
                    dx = 1;
                    dy = 1;
                }
                else if (d == 1)
                {
                    dx = 1;
                    dy = -1;
                }
                else if (d == 2)
                {
                    dx = -1;
                    dy = 1;
                }
                else if (d == 3)
                {
                    dx = -1;
                    dy = -1;
                }

                if (generate_scenario)
                {
                    string topo_location = "";
                    string disp_location = "";
                    // randomize location
                    int rx = random.Next(30, 500);
                    // Random.Next excludes its upper bound, so both coordinates fall in 30 to 499,
                    // regardless of iMaxX and iMaxY.
                    int ry = random.Next(30, 500);
                    // randomize speed
                    int rdx = dx * (random.Next(minspeed, maxspeed));
                    // Each speed is a magnitude from minspeed to maxspeed - 1 carrying the
                    // diagonal sign, so with minspeed of at least 1, both axes move.
                    int rdy = dy * (random.Next(minspeed, maxspeed));
                    // add the anchor to the locators list
                    aLocators.Add(new Locator(id, rx, ry, rdx, rdy, 0, initialenergy));

                    topo_location = rx + " " + ry;
                    disp_location = rdx + " " + rdy;

                    // FileMode.Create overwrites the file, so each id keeps only its latest
                    // generated start. The read branch uses only the first line.
                    using (System.IO.FileStream fs = new System.IO.FileStream(location + "\\topo_anch_" + id + "_.txt", System.IO.FileMode.Create))
                    {
                        using (System.IO.StreamWriter w = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                        {
                            w.WriteLine(topo_location);
                        }
                    }

                    using (System.IO.FileStream fs = new System.IO.FileStream(location + "\\disp_anch_" + id + "_.txt", System.IO.FileMode.Create))
                    {
                        using (System.IO.StreamWriter w = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                        {
                            w.WriteLine(disp_location);
                        }
                    }
                    // create anchor topology scenario file
                    if (gen_scenario)
                    {
                        // Append makes the trace grow across runs: two lines per anchor, X first,
                        // then Y.
                        using (System.IO.FileStream fs = new System.IO.FileStream(location + "\\" + m + "_anchors.txt", System.IO.FileMode.Append))
                        {
                            using (System.IO.StreamWriter w = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                            {
                                w.WriteLine("Anchor_(" + id + ") set X_ " + rx +
                                    "\nAnchor_(" + id + ") set Y_ " + ry);
                            }
                        }
                    }
                }
                else if (read_scenario)
                {
                    int tx = 0;
                    int ty = 0;
                    int dx1 = 0;
                    int dy1 = 0;

                    string topo_location = "";
                    string disp_location = "";
                    // Read mode needs both files for this id. A missing file makes the reader
                    // throw, and a first line that is not two space-separated integers makes
                    // int.Parse throw.
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(location + "\\topo_anch_" + id + "_.txt"))
                    {
                        topo_location = sr.ReadLine();
                        String[] words = topo_location.Split(' ');
                        tx = int.Parse(words[0]);
                        ty = int.Parse(words[1]);
                    }
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(location + "\\disp_anch_" + id + "_.txt"))
                    {
                        disp_location = sr.ReadLine();
                        String[] words = disp_location.Split(' ');
                        // dx and dy now correspond to the motion in each direction
                        dx1 = int.Parse(words[0]);
                        dy1 = int.Parse(words[1]);
                    }
                    // add the anchor to the locators list
                    aLocators.Add(new Locator(id, tx, ty, dx1, dy1, 0, initialenergy));
                    // The trace uses the position read from file, so a replayed run logs the same
                    // X_/Y_ lines as the generated one.
                    if (gen_scenario)
                    {
                        using (System.IO.FileStream fs = new System.IO.FileStream(location + "\\" + m + "_anchors.txt", System.IO.FileMode.Append))
                        {
                            using (System.IO.StreamWriter w = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                            {
                                w.WriteLine("Anchor_(" + id + ") set X_ " + tx +
                                    "\nAnchor_(" + id + ") set Y_ " + ty);
                            }
                        }
                    }
                }

            }

            /// <summary>
            /// Manhattan placement: the anchor starts on a road intersection and moves along a
            /// single axis. Its values are generated or reloaded through the same topo/disp files
            /// that deploy uses.
            /// </summary>
            public void MH_deploy(int maxspeed, int minspeed, int ID, int No_roads, string location,
                bool gen_scenario, double initialenergy, bool generate_scenario, bool read_scenario)
            {
                // Integer spacing between roads. For example, No_roads = 5 gives t = 100 and
                // coordinates 20, 120, ..., 520, while No_roads = 3 gives t = 166 and coordinates
                // 20, 186, 352, 518. No_roads = 0 divides by zero.
                int t = 500 / No_roads;
                // randomize direction selection
                int d = random.Next(1, 5);
                // mark anchors positive and negative speeds in both axis X and Y
                int dx = 0;
                int dy = 0;
                // d is 1 to 4 and picks one of four axis directions, so one velocity component
                // ends up zero and the anchor moves along one road.
                if (d == 1)
                {
                    dx = 1;
                    dy = 0;
                }
                else if (d == 2)
                {
                    dx = -1;
                    dy = 0;
                }
                else if (d == 3)
                {
                    dx = 0;
                    dy = 1;
                }
                else if (d == 4)
                {
                    dx = 0;
                    dy = -1;
                }

                if (generate_scenario)
                {
                    string topo_location = "";
                    string disp_location = "";
                    // randomize location
                    int rx = 20 + (random.Next(0, No_roads + 1) * t);
                    // The multiplier runs from 0 to No_roads, so each coordinate lands on one of
                    // No_roads + 1 road lines.
                    int ry = 20 + (random.Next(0, No_roads + 1) * t);
                    // randomize speed
                    int rdx = dx * (random.Next(minspeed, maxspeed));
                    // Both speeds are still drawn, and one is multiplied by zero; the draw count
                    // per call stays fixed whatever d is.
                    int rdy = dy * (random.Next(minspeed, maxspeed));
                    // add the anchor to the locators list
                    aLocators.Add(new Locator(ID, rx, ry, rdx, rdy, 0, initialenergy));

                    topo_location = rx + " " + ry;
                    disp_location = rdx + " " + rdy;

                    // The file names match those in deploy, so a later call of either method with
                    // the same id overwrites these files.
                    using (System.IO.FileStream fs = new System.IO.FileStream(location + "\\topo_anch_" + ID + "_.txt", System.IO.FileMode.Create))
                    {
                        using (System.IO.StreamWriter w = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                        {
                            w.WriteLine(topo_location);
                        }
                    }

                    using (System.IO.FileStream fs = new System.IO.FileStream(location + "\\disp_anch_" + ID + "_.txt", System.IO.FileMode.Create))
                    {
                        using (System.IO.StreamWriter w = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                        {
                            w.WriteLine(disp_location);
                        }
                    }
                    // create anchor topology scenario file
                    if (gen_scenario)
                    {
                        // Anchors from this method always go to the Manhattan trace, with the same
                        // two-line X/Y format as deploy.
                        using (System.IO.FileStream fs = new System.IO.FileStream(location + "\\Manhattan_anchors.txt", System.IO.FileMode.Append))
                        {
                            using (System.IO.StreamWriter w = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                            {
                                w.WriteLine("Anchor_(" + ID + ") set X_ " + rx +
                                    "\nAnchor_(" + ID + ") set Y_ " + ry);
                            }
                        }
                    }

                }
                else if (read_scenario)
                {
                    int tx = 0;
                    int ty = 0;
                    int dx1 = 0;
                    int dy1 = 0;

                    string topo_location = "";
                    string disp_location = "";
                    // As in deploy, only the first line of each file is used. The random direction
                    // drawn above is ignored, because the velocity comes from the disp file.
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(location + "\\topo_anch_" + ID + "_.txt"))
                    {
                        topo_location = sr.ReadLine();
                        String[] words = topo_location.Split(' ');
                        tx = int.Parse(words[0]);
                        ty = int.Parse(words[1]);
                    }
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(location + "\\disp_anch_" + ID + "_.txt"))
                    {
                        disp_location = sr.ReadLine();
                        String[] words = disp_location.Split(' ');
                        // dx and dy now correspond to the motion in each direction
                        dx1 = int.Parse(words[0]);
                        dy1 = int.Parse(words[1]);
                    }
                    // add the anchor to the locators list
                    aLocators.Add(new Locator(ID, tx, ty, dx1, dy1, 0, initialenergy));
                    // The trace uses the position read from file.
                    if (gen_scenario)
                    {
                        using (System.IO.FileStream fs = new System.IO.FileStream(location + "\\Manhattan_anchors.txt", System.IO.FileMode.Append))
                        {
                            using (System.IO.StreamWriter w = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                            {
                                w.WriteLine("Anchor_(" + ID + ") set X_ " + tx +
                                    "\nAnchor_(" + ID + ") set Y_ " + ty);
                            }
                        }
                    }
                }

            }
       }
	}
}
