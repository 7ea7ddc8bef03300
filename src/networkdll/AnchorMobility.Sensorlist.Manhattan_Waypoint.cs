/*
 * Advances each sensor in aSensors that still has energy by one simulation step, under either a
 * grid-of-roads model or a random-waypoint model, and then recomputes its heading in degrees. Both
 * updates follow one pattern: move by the current velocity, add a setdest line to a trace, then
 * either draw new velocities and store them in per-sensor text files under location
 * (generate_scenario), or read those files back and apply the stored velocities (read_scenario).
 * The per-sensor files are created afresh on the first step and appended to afterwards, so a run
 * generated with counter counting up can be replayed step by step from the same folder. The
 * separate gen_scenario flag appends each step's trace block to a shared mobility file.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Linq;

namespace networkdll
{
    public partial class AnchorMobility
    {


        public partial class Sensorlist
        {

            #region random_manhattan
            /// <summary>
            /// Moves sensors over an area bounded by 20 and 520 on both axes, crossed by road lines
            /// No_roads spacings apart; a sensor only goes straight or turns when it is within one
            /// step of a road line or an edge. counter is the step number from 1: it averages the
            /// speed, picks Create on step 1, and selects row counter - 1 on replay.
            /// Random.Next(minspeed, maxspeed) returns minspeed up to maxspeed - 1 and throws if
            /// minspeed is greater than maxspeed.
            /// </summary>
            public void Manhattan_Update(int maxspeed, int minspeed, int counter, int No_roads, string location, bool gen_scenario, bool generate_scenario, bool read_scenario, int simulation_duration)
            {
                // Collects one setdest line per moving sensor; it is written once after the loop,
                // so one step's lines form one block in the trace file.
                string text_for_sensor_mobility_file_txt = "";
                // Road spacing by integer division: with No_roads = 5 the spacing is 100, so the
                // tests below compare against 20 + step + j * step (120 up to 520) and against 20
                // + j * step (20 up to 420). No_roads = 0 throws here.
                int step = 500 / No_roads;
                // Draws from the shared random field happen in list order, so the values a sensor
                // receives depend on how many draws the sensors before it made in the same step.
                foreach (WirelessSensor x in aSensors)//Moving Sensors
                {
                    // A sensor without residual energy is skipped entirely: it does not move, gets
                    // no trace line, no file rows and no heading update, so its files stop growing
                    // from that step on.
                    if (x.ResidualEnergy > 0)
                    {

                        // The position moves first, using the velocity chosen on the previous
                        // call; the tests below look at where the sensor now stands, and any new
                        // velocity takes effect on the next call.
                        x.x = x.x + (int)x.dx;
                        x.y = x.y + (int)x.dy;
                        string text_for_sen_inc_txt = "";
                        string text_for_sen_prob_txt = "";
                        // Distance is a running total of step lengths, each truncated to a whole
                        // number: a step of (3, 4) adds 5, one of (1, 1) adds 1.
                        x.distance = x.distance + (int)Math.Sqrt(x.dx * x.dx + x.dy * x.dy);
                        // Speed is the average distance per step since the start, for example 250
                        // units after 10 steps gives 25.
                        x.speed = x.distance / counter;
                        // Each line reads WSN at <step> "sensor_(<ID>) setdest <x> <y> <speed>",
                        // using the position after this step's move.
                        text_for_sensor_mobility_file_txt = text_for_sensor_mobility_file_txt + "WSN at " + counter + " \"sensor_(" + x.ID + ") setdest " + x.x + " " + x.y + " " + x.speed + "\"\n";
                        // Generation wins when both flags are set, because read_scenario is only
                        // tested in the else branch; with neither flag the sensor keeps its
                        // velocity unchanged.
                        if (generate_scenario)
                        {
                            // Random.Next excludes its upper bound, so r1 is 1 or 2, an even
                            // choice at edges, and r2 is 1 to 4, so at inner crossings going
                            // straight (3 or 4) has probability one half and each turn one
                            // quarter.
                            int r1 = random.Next(1, 3);
                            int r2 = random.Next(1, 5);

                            // Both draws are stored before they are used, one row per step, so
                            // that replay can take the same branch even though the new velocity
                            // itself comes from the inc file.
                            text_for_sen_prob_txt = r1 + " " + r2;
                            // The first step starts the file afresh and later steps append, so a
                            // replay indexing from the first line reads this generation's rows.
                            using (FileStream fs = new FileStream(location + "\\prob_sen_" + x.ID + "_.txt", counter == 1 ? FileMode.Create : FileMode.Append))
                            using (StreamWriter w = new StreamWriter(fs, Encoding.UTF8))
                            {
                                w.WriteLine(text_for_sen_prob_txt);
                            }

                            // Heading in positive x. The loop looks for the first road line the
                            // sensor stands at or just past, by less than one step: with step 100,
                            // dx = 8 and x.x = 225, j = 0 fails (225 - 120 is not below 8) and j =
                            // 1 matches (225 - 220 = 5). Every case breaks out of the loop, so
                            // only the first match acts and a sensor cannot turn twice in one
                            // step.
                            if (x.dx > 0 && x.dy == 0)
                            {
                                for (int j = 0; j < No_roads; j++)
                                {
                                    // Inner crossing, with the sensor strictly inside the area on
                                    // both axes.
                                    if ((x.x - (20 + step + j * step)) < Math.Abs(x.dx) && x.x >= 20 + step + j * step && x.x > 20 && x.x < 520 && x.y > 20 && x.y < 520)
                                    {
                                        // r2 of 3 or 4 keeps the heading with a freshly drawn
                                        // speed, r2 = 1 turns to negative y and r2 = 2 to positive
                                        // y.
                                        if (r2 > 2)
                                        {
                                            x.dx = random.Next(minspeed, maxspeed);
                                            x.dy = 0;
                                        }
                                        else if (r2 == 1)
                                        {
                                            x.dx = 0;
                                            x.dy = -random.Next(minspeed, maxspeed);
                                        }
                                        else if (r2 == 2)
                                        {
                                            x.dx = 0;
                                            x.dy = random.Next(minspeed, maxspeed);
                                        }
                                        break;
                                    }
                                    else if ((x.x - (20 + j * step)) < Math.Abs(x.dx) && x.x >= 20 + j * step && x.y <= 20 && x.x < 520)
                                    {
                                        // Along the top edge, where y is at most 20, lines are
                                        // counted from the border at 20 itself; r1 = 1 keeps going
                                        // in positive x with a new speed, r1 = 2 turns into
                                        // positive y, away from the edge.
                                        if (r1 == 1)
                                        {
                                            x.dx = random.Next(minspeed, maxspeed);
                                            x.dy = 0;
                                        }
                                        else if (r1 == 2)
                                        {
                                            x.dx = 0;
                                            x.dy = random.Next(minspeed, maxspeed);
                                        }
                                        break;
                                    }
                                    else if (x.y <= 20 && x.x >= 520)
                                    {
                                        // Top-right corner: positive y is the only way on, so no
                                        // draw is consulted. This test does not use j, so it fires
                                        // on the first pass of the loop.
                                        x.dx = 0;
                                        x.dy = random.Next(minspeed, maxspeed);
                                        break;

                                    }
                                    else if (x.y >= 520 && x.x >= 520)
                                    {
                                        // Bottom-right corner: negative y is the only way on.
                                        x.dx = 0;
                                        x.dy = -random.Next(minspeed, maxspeed);
                                        break;

                                    }
                                    else if ((x.x - (20 + j * step)) < Math.Abs(x.dx) && x.x >= 20 + j * step && x.y >= 520)
                                    {
                                        // Along the bottom edge, r1 = 1 keeps going in positive x
                                        // and r1 = 2 turns into negative y, back into the area.
                                        if (r1 == 1)
                                        {
                                            x.dx = random.Next(minspeed, maxspeed);
                                            x.dy = 0;
                                        }
                                        else if (r1 == 2)
                                        {
                                            x.dx = 0;
                                            x.dy = -random.Next(minspeed, maxspeed);
                                        }
                                        break;
                                    }

                                }
                                // Tested after the loop, on the right edge between the corners;
                                // every loop case needs x.x below 520 or y on an edge, so this
                                // only acts when none of them did. The sensor must turn, and r1
                                // picks negative y (1) or positive y (2).
                                if (x.x >= 520 && x.y > 20 && x.y < 520)
                                {
                                    if (r1 == 1)
                                    {
                                        x.dx = 0;
                                        x.dy = -random.Next(minspeed, maxspeed);
                                    }
                                    else if (r1 == 2)
                                    {
                                        x.dx = 0;
                                        x.dy = random.Next(minspeed, maxspeed);
                                    }

                                }
                            }
                            else if (x.dx < 0 && x.dy == 0)
                            {
                                // Heading in negative x, with the same tests and the signs of the
                                // new speeds flipped. Because the tests still ask for x.x at or
                                // beyond a line by less than |dx|, a sensor moving this way
                                // matches while it stands just before the line, and the decision
                                // is made one step ahead of reaching it.
                                for (int j = 0; j < No_roads; j++)
                                {
                                    if ((x.x - (20 + step + j * step)) < Math.Abs(x.dx) && x.x >= 20 + step + j * step && x.x > 20 && x.x < 520 && x.y > 20 && x.y < 520)
                                    {
                                        // r2 of 3 or 4 keeps going in negative x, r2 = 1 turns to
                                        // positive y and r2 = 2 to negative y.
                                        if (r2 > 2)
                                        {
                                            x.dx = -random.Next(minspeed, maxspeed);
                                            x.dy = 0;
                                        }
                                        else if (r2 == 1)
                                        {
                                            x.dx = 0;
                                            x.dy = random.Next(minspeed, maxspeed);
                                        }
                                        else if (r2 == 2)
                                        {
                                            x.dx = 0;
                                            x.dy = -random.Next(minspeed, maxspeed);
                                        }
                                        break;
                                    }
                                    else if ((x.x - (20 + j * step)) < Math.Abs(x.dx) && x.x >= 20 + j * step && x.y <= 20)
                                    {
                                        // Top edge: r1 = 1 keeps going in negative x, r1 = 2 turns
                                        // into positive y.
                                        if (r1 == 1)
                                        {
                                            x.dx = -random.Next(minspeed, maxspeed);
                                            x.dy = 0;
                                        }
                                        else if (r1 == 2)
                                        {
                                            x.dx = 0;
                                            x.dy = random.Next(minspeed, maxspeed);
                                        }
                                        break;
                                    }
                                    else if (x.x <= 20 && x.y <= 20)
                                    {
                                        // Top-left corner: positive y is the only way on.
                                        x.dx = 0;
                                        x.dy = random.Next(minspeed, maxspeed);
                                        break;
                                    }
                                    else if (x.x <= 20 && x.y >= 520)
                                    {
                                        // Bottom-left corner: negative y is the only way on.
                                        x.dx = 0;
                                        x.dy = -random.Next(minspeed, maxspeed);
                                        break;
                                    }
                                    else if ((x.x - (20 + j * step)) < Math.Abs(x.dx) && x.x >= 20 + j * step && x.y >= 520)
                                    {
                                        // Bottom edge: r1 = 1 keeps going in negative x, r1 = 2
                                        // turns into negative y.
                                        if (r1 == 1)
                                        {
                                            x.dx = -random.Next(minspeed, maxspeed);
                                            x.dy = 0;
                                        }
                                        else if (r1 == 2)
                                        {
                                            x.dx = 0;
                                            x.dy = -random.Next(minspeed, maxspeed);
                                        }
                                        break;
                                    }

                                }
                                // Left edge between the corners, reached when no loop case
                                // matched: the sensor must turn, r1 = 1 to negative y and r1 = 2
                                // to positive y.
                                if (x.x <= 20 && x.y > 20 && x.y < 520)
                                {
                                    if (r1 == 1)
                                    {
                                        x.dx = 0;
                                        x.dy = -random.Next(minspeed, maxspeed);
                                    }
                                    else if (r1 == 2)
                                    {
                                        x.dx = 0;
                                        x.dy = random.Next(minspeed, maxspeed);
                                    }

                                }

                            }
                            else if (x.dx == 0 && x.dy > 0)
                            {
                                // Heading in positive y: the same scheme with the axes swapped,
                                // testing x.y against the road lines.
                                for (int j = 0; j < No_roads; j++)
                                {
                                    if ((x.y - (20 + step + j * step)) < Math.Abs(x.dy) && x.y >= 20 + step + j * step && x.x > 20 && x.x < 520 && x.y > 20 && x.y < 520)
                                    {
                                        // r2 of 3 or 4 keeps going in positive y, r2 = 1 turns to
                                        // positive x and r2 = 2 to negative x.
                                        if (r2 > 2)
                                        {
                                            x.dx = 0;
                                            x.dy = random.Next(minspeed, maxspeed);
                                        }
                                        else if (r2 == 1)
                                        {
                                            x.dx = random.Next(minspeed, maxspeed);
                                            x.dy = 0;
                                        }
                                        else if (r2 == 2)
                                        {
                                            x.dx = -random.Next(minspeed, maxspeed);
                                            x.dy = 0;
                                        }
                                        break;
                                    }
                                    else if ((x.y - (20 + j * step)) < Math.Abs(x.dy) && x.y >= 20 + j * step && x.x <= 20)
                                    {
                                        // Left edge: r1 = 1 keeps going in positive y, r1 = 2
                                        // turns into positive x.
                                        if (r1 == 1)
                                        {
                                            x.dx = 0;
                                            x.dy = random.Next(minspeed, maxspeed);
                                        }
                                        else if (r1 == 2)
                                        {
                                            x.dx = random.Next(minspeed, maxspeed);
                                            x.dy = 0;
                                        }
                                        break;
                                    }
                                    else if (x.y >= 520 && x.x >= 520)
                                    {
                                        // Bottom-right corner: negative x is the only way on.
                                        x.dx = -random.Next(minspeed, maxspeed);
                                        x.dy = 0;
                                        break;
                                    }
                                    else if (x.x <= 20 && x.y >= 520)
                                    {
                                        // Bottom-left corner: positive x is the only way on.
                                        x.dx = random.Next(minspeed, maxspeed);
                                        x.dy = 0;
                                        break;
                                    }
                                    else if ((x.y - (20 + j * step)) < Math.Abs(x.dy) && x.y >= 20 + j * step && x.x >= 520)
                                    {
                                        // Right edge: r1 = 1 keeps going in positive y, r1 = 2
                                        // turns into negative x.
                                        if (r1 == 1)
                                        {
                                            x.dx = 0;
                                            x.dy = random.Next(minspeed, maxspeed);
                                        }
                                        else if (r1 == 2)
                                        {
                                            x.dx = -random.Next(minspeed, maxspeed);
                                            x.dy = 0;
                                        }
                                        break;
                                    }

                                }
                                // Bottom edge between the corners: the sensor must turn, r1 = 1 to
                                // negative x and r1 = 2 to positive x.
                                if (x.y >= 520 && x.x > 20 && x.x < 520)
                                {
                                    if (r1 == 1)
                                    {
                                        x.dx = -random.Next(minspeed, maxspeed);
                                        x.dy = 0;
                                    }
                                    else if (r1 == 2)
                                    {
                                        x.dx = random.Next(minspeed, maxspeed);
                                        x.dy = 0;
                                    }

                                }


                            }
                            else if (x.dx == 0 && x.dy < 0)
                            {
                                // Heading in negative y; as with negative x, the tests match while
                                // the sensor stands within one step before a line.
                                for (int j = 0; j < No_roads; j++)
                                {
                                    if ((x.y - (20 + step + j * step)) < Math.Abs(x.dy) && x.y >= 20 + step + j * step && x.x > 20 && x.x < 520 && x.y > 20 && x.y < 520)
                                    {
                                        // r2 of 3 or 4 keeps going in negative y, r2 = 1 turns to
                                        // negative x and r2 = 2 to positive x.
                                        if (r2 > 2)
                                        {
                                            x.dx = 0;
                                            x.dy = -random.Next(minspeed, maxspeed);
                                        }
                                        else if (r2 == 1)
                                        {
                                            x.dx = -random.Next(minspeed, maxspeed);
                                            x.dy = 0;
                                        }
                                        else if (r2 == 2)
                                        {
                                            x.dx = random.Next(minspeed, maxspeed);
                                            x.dy = 0;
                                        }
                                        break;
                                    }
                                    else if ((x.y - (20 + j * step)) < Math.Abs(x.dy) && x.y >= 20 + j * step && x.x <= 20)
                                    {
                                        // Left edge: r1 = 1 keeps going in negative y, r1 = 2
                                        // turns into positive x.
                                        if (r1 == 1)
                                        {
                                            x.dx = 0;
                                            x.dy = -random.Next(minspeed, maxspeed);
                                        }
                                        else if (r1 == 2)
                                        {
                                            x.dx = random.Next(minspeed, maxspeed);
                                            x.dy = 0;
                                        }
                                        break;
                                    }
                                    else if (x.x >= 520 && x.y <= 20)
                                    {
                                        // Top-right corner: negative x is the only way on.
                                        x.dx = -random.Next(minspeed, maxspeed);
                                        x.dy = 0;
                                        break;
                                    }
                                    else if (x.x <= 20 && x.y <= 20)
                                    {
                                        // Top-left corner: positive x is the only way on.
                                        x.dx = random.Next(minspeed, maxspeed);
                                        x.dy = 0;
                                        break;
                                    }
                                    else if ((x.y - (20 + j * step)) < Math.Abs(x.dy) && x.y >= 20 + j * step && x.x >= 520)
                                    {
                                        // Right edge: r1 = 1 keeps going in negative y, r1 = 2
                                        // turns into negative x.
                                        if (r1 == 1)
                                        {
                                            x.dx = 0;
                                            x.dy = -random.Next(minspeed, maxspeed);
                                        }
                                        else if (r1 == 2)
                                        {
                                            x.dx = -random.Next(minspeed, maxspeed);
                                            x.dy = 0;
                                        }
                                        break;
                                    }

                                }
                                // Top edge between the corners: the sensor must turn, r1 = 1 to
                                // positive x and r1 = 2 to negative x.
                                if (x.y <= 20 && x.x > 20 && x.x < 520)
                                {
                                    if (r1 == 1)
                                    {
                                        x.dx = random.Next(minspeed, maxspeed);
                                        x.dy = 0;
                                    }
                                    else if (r1 == 2)
                                    {
                                        x.dx = -random.Next(minspeed, maxspeed);
                                        x.dy = 0;
                                    }

                                }


                            }

                            // The row holds the velocity after this step's decision, or the old
                            // one when nothing matched, including a zero or diagonal velocity that
                            // fits none of the four headings, so each step adds exactly one row to
                            // each file.
                            text_for_sen_inc_txt = x.dx + " " + x.dy;
                            using (FileStream fs = new FileStream(location + "\\inc_sen_" + x.ID + "_.txt", counter == 1 ? FileMode.Create : FileMode.Append))
                            using (StreamWriter w = new StreamWriter(fs, Encoding.UTF8))
                            {
                                w.WriteLine(text_for_sen_inc_txt);
                            }
                        }
                        else if (read_scenario)
                        {
                            // In replay the names change roles: z1 and z2 receive the stored draws
                            // from the prob file, while r1 and r2 receive the stored velocity
                            // components from the inc file.
                            int r1 = 0;
                            int r2 = 0;
                            int z1 = 0;
                            int z2 = 0;
                            // Each array has simulation_duration rows; a file with more rows than
                            // that throws while filling it, and rows beyond the end of the file
                            // stay zero.
                            int[,] inc = new int[simulation_duration, 2];
                            int[,] prob = new int[simulation_duration, 2];
                            // Both files are read in full again on every call for every sensor;
                            // each line must hold two integers separated by a single space, or
                            // int.Parse throws.
                            using (StreamReader st = new StreamReader(location + "\\prob_sen_" + x.ID + "_.txt"))
                            {
                                int j = 0;
                                while (!st.EndOfStream)
                                {
                                    string whole_file = st.ReadLine();
                                    string[] split_file = whole_file.Split(' ');
                                    for (int y = 0; y < 2; y++)
                                    {
                                        prob[j, y] = int.Parse(split_file[y]);
                                    }
                                    j++;
                                }
                            }
                            using (StreamReader st = new StreamReader(location + "\\inc_sen_" + x.ID + "_.txt"))
                            {
                                int j = 0;
                                while (!st.EndOfStream)
                                {
                                    string whole_file = st.ReadLine();
                                    string[] split_file = whole_file.Split(' ');
                                    for (int y = 0; y < 2; y++)
                                    {
                                        inc[j, y] = int.Parse(split_file[y]);
                                    }
                                    j++;
                                }
                            }
                            // Step counter reads row counter - 1, matching the file being created
                            // on step 1 during generation. If counter lies past the rows read, all
                            // four values are zero: no draw test matches, and the corner cases set
                            // the velocity to zero.
                            z1 = prob[counter - 1, 0]; z2 = prob[counter - 1, 1];
                            r1 = inc[counter - 1, 0]; r2 = inc[counter - 1, 1];

                            // The position tests repeat those of generation, so the same case is
                            // chosen as long as the sensor stands where it did when the files were
                            // written. Each case copies a stored component whose sign is already
                            // in the file, which is why both turns assign dy = r2: a turn to
                            // negative y stored as the row 0 -7 gives dy = -7 whichever of z2 = 1
                            // or 2 was drawn.
                            if (x.dx > 0 && x.dy == 0)
                            {
                                for (int j = 0; j < No_roads; j++)
                                {
                                    if ((x.x - (20 + step + j * step)) < Math.Abs(x.dx) && x.x >= 20 + step + j * step && x.x > 20 && x.x < 520 && x.y > 20 && x.y < 520)
                                    {
                                        // A stored draw of 3 or 4 keeps the heading with the
                                        // stored speed r1.
                                        if (z2 > 2)
                                        {
                                            x.dx = r1;
                                            x.dy = 0;
                                        }
                                        else if (z2 == 1)
                                        {
                                            x.dx = 0;
                                            x.dy = r2;
                                        }
                                        else if (z2 == 2)
                                        {
                                            x.dx = 0;
                                            x.dy = r2;
                                        }
                                        break;
                                    }
                                    else if ((x.x - (20 + j * step)) < Math.Abs(x.dx) && x.x >= 20 + j * step && x.y <= 20 && x.x < 520)
                                    {
                                        // Top edge: z1 = 1 keeps the stored dx, z1 = 2 takes the
                                        // stored dy.
                                        if (z1 == 1)
                                        {
                                            x.dx = r1;
                                            x.dy = 0;
                                        }
                                        else if (z1 == 2)
                                        {
                                            x.dx = 0;
                                            x.dy = r2;
                                        }
                                        break;
                                    }
                                    else if (x.y <= 20 && x.x >= 520)
                                    {
                                        // Corners had a single choice in generation, so the stored
                                        // dy is applied without looking at the draws.
                                        x.dx = 0;
                                        x.dy = r2;
                                        break;

                                    }
                                    else if (x.y >= 520 && x.x >= 520)
                                    {
                                        x.dx = 0;
                                        x.dy = r2;
                                        break;

                                    }
                                    else if ((x.x - (20 + j * step)) < Math.Abs(x.dx) && x.x >= 20 + j * step && x.y >= 520)
                                    {
                                        // Bottom edge: z1 = 1 keeps the stored dx, z1 = 2 takes
                                        // the stored dy.
                                        if (z1 == 1)
                                        {
                                            x.dx = r1;
                                            x.dy = 0;
                                        }
                                        else if (z1 == 2)
                                        {
                                            x.dx = 0;
                                            x.dy = r2;
                                        }
                                        break;
                                    }

                                }
                                // Right edge: either draw takes the stored dy, whose sign already
                                // records which way generation turned.
                                if (x.x >= 520 && x.y > 20 && x.y < 520)
                                {
                                    if (z1 == 1)
                                    {
                                        x.dx = 0;
                                        x.dy = r2;
                                    }
                                    else if (z1 == 2)
                                    {
                                        x.dx = 0;
                                        x.dy = r2;
                                    }

                                }
                            }
                            else if (x.dx < 0 && x.dy == 0)
                            {
                                // Heading in negative x, replayed with the same structure; the
                                // stored r1 already carries the negative sign.
                                for (int j = 0; j < No_roads; j++)
                                {
                                    if ((x.x - (20 + step + j * step)) < Math.Abs(x.dx) && x.x >= 20 + step + j * step && x.x > 20 && x.x < 520 && x.y > 20 && x.y < 520)
                                    {
                                        if (z2 > 2)
                                        {
                                            x.dx = r1;
                                            x.dy = 0;
                                        }
                                        else if (z2 == 1)
                                        {
                                            x.dx = 0;
                                            x.dy = r2;
                                        }
                                        else if (z2 == 2)
                                        {
                                            x.dx = 0;
                                            x.dy = r2;
                                        }
                                        break;
                                    }
                                    else if ((x.x - (20 + j * step)) < Math.Abs(x.dx) && x.x >= 20 + j * step && x.y <= 20)
                                    {
                                        // Top edge: z1 = 1 keeps the stored dx, z1 = 2 takes the
                                        // stored dy.
                                        if (z1 == 1)
                                        {
                                            x.dx = r1;
                                            x.dy = 0;
                                        }
                                        else if (z1 == 2)
                                        {
                                            x.dx = 0;
                                            x.dy = r2;
                                        }
                                        break;
                                    }
                                    else if (x.x <= 20 && x.y <= 20)
                                    {
                                        // Corners apply the stored dy directly.
                                        x.dx = 0;
                                        x.dy = r2;
                                        break;
                                    }
                                    else if (x.x <= 20 && x.y >= 520)
                                    {
                                        x.dx = 0;
                                        x.dy = r2;
                                        break;
                                    }
                                    else if ((x.x - (20 + j * step)) < Math.Abs(x.dx) && x.x >= 20 + j * step && x.y >= 520)
                                    {
                                        if (z1 == 1)
                                        {
                                            x.dx = r1;
                                            x.dy = 0;
                                        }
                                        else if (z1 == 2)
                                        {
                                            x.dx = 0;
                                            x.dy = r2;
                                        }
                                        break;
                                    }

                                }
                                // Left edge: either draw takes the stored dy.
                                if (x.x <= 20 && x.y > 20 && x.y < 520)
                                {
                                    if (z1 == 1)
                                    {
                                        x.dx = 0;
                                        x.dy = r2;
                                    }
                                    else if (z1 == 2)
                                    {
                                        x.dx = 0;
                                        x.dy = r2;
                                    }

                                }

                            }
                            else if (x.dx == 0 && x.dy > 0)
                            {
                                // Heading in positive y: going straight takes the stored dy, and
                                // both turns take the stored dx.
                                for (int j = 0; j < No_roads; j++)
                                {
                                    if ((x.y - (20 + step + j * step)) < Math.Abs(x.dy) && x.y >= 20 + step + j * step && x.x > 20 && x.x < 520 && x.y > 20 && x.y < 520)
                                    {
                                        if (z2 > 2)
                                        {
                                            x.dx = 0;
                                            x.dy = r2;
                                        }
                                        else if (z2 == 1)
                                        {
                                            x.dx = r1;
                                            x.dy = 0;
                                        }
                                        else if (z2 == 2)
                                        {
                                            x.dx = r1;
                                            x.dy = 0;
                                        }
                                        break;
                                    }
                                    else if ((x.y - (20 + j * step)) < Math.Abs(x.dy) && x.y >= 20 + j * step && x.x <= 20)
                                    {
                                        // Left edge: z1 = 1 keeps the stored dy, z1 = 2 takes the
                                        // stored dx.
                                        if (z1 == 1)
                                        {
                                            x.dx = 0;
                                            x.dy = r2;
                                        }
                                        else if (z1 == 2)
                                        {
                                            x.dx = r1;
                                            x.dy = 0;
                                        }
                                        break;
                                    }
                                    else if (x.y >= 520 && x.x >= 520)
                                    {
                                        // Corners apply the stored dx directly.
                                        x.dx = r1;
                                        x.dy = 0;
                                        break;
                                    }
                                    else if (x.x <= 20 && x.y >= 520)
                                    {
                                        x.dx = r1;
                                        x.dy = 0;
                                        break;
                                    }
                                    else if ((x.y - (20 + j * step)) < Math.Abs(x.dy) && x.y >= 20 + j * step && x.x >= 520)
                                    {
                                        // Right edge: z1 = 1 keeps the stored dy, z1 = 2 takes the
                                        // stored dx.
                                        if (z1 == 1)
                                        {
                                            x.dx = 0;
                                            x.dy = r2;
                                        }
                                        else if (z1 == 2)
                                        {
                                            x.dx = r1;
                                            x.dy = 0;
                                        }
                                        break;
                                    }

                                }
                                // Bottom edge: either draw takes the stored dx.
                                if (x.y >= 520 && x.x > 20 && x.x < 520)
                                {
                                    if (z1 == 1)
                                    {
                                        x.dx = r1;
                                        x.dy = 0;
                                    }
                                    else if (z1 == 2)
                                    {
                                        x.dx = r1;
                                        x.dy = 0;
                                    }

                                }


                            }
                            else if (x.dx == 0 && x.dy < 0)
                            {
                                // Heading in negative y, replayed like positive y with the stored
                                // signs.
                                for (int j = 0; j < No_roads; j++)
                                {
                                    if ((x.y - (20 + step + j * step)) < Math.Abs(x.dy) && x.y >= 20 + step + j * step && x.x > 20 && x.x < 520 && x.y > 20 && x.y < 520)
                                    {
                                        if (z2 > 2)
                                        {
                                            x.dx = 0;
                                            x.dy = r2;
                                        }
                                        else if (z2 == 1)
                                        {
                                            x.dx = r1;
                                            x.dy = 0;
                                        }
                                        else if (z2 == 2)
                                        {
                                            x.dx = r1;
                                            x.dy = 0;
                                        }
                                        break;
                                    }
                                    else if ((x.y - (20 + j * step)) < Math.Abs(x.dy) && x.y >= 20 + j * step && x.x <= 20)
                                    {
                                        // Left edge: z1 = 1 keeps the stored dy, z1 = 2 takes the
                                        // stored dx.
                                        if (z1 == 1)
                                        {
                                            x.dx = 0;
                                            x.dy = r2;
                                        }
                                        else if (z1 == 2)
                                        {
                                            x.dx = r1;
                                            x.dy = 0;
                                        }
                                        break;
                                    }
                                    else if (x.x >= 520 && x.y <= 20)
                                    {
                                        // Corners apply the stored dx directly.
                                        x.dx = r1;
                                        x.dy = 0;
                                        break;
                                    }
                                    else if (x.x <= 20 && x.y <= 20)
                                    {
                                        x.dx = r1;
                                        x.dy = 0;
                                        break;
                                    }
                                    else if ((x.y - (20 + j * step)) < Math.Abs(x.dy) && x.y >= 20 + j * step && x.x >= 520)
                                    {
                                        if (z1 == 1)
                                        {
                                            x.dx = 0;
                                            x.dy = r2;
                                        }
                                        else if (z1 == 2)
                                        {
                                            x.dx = r1;
                                            x.dy = 0;
                                        }
                                        break;
                                    }

                                }
                                // Top edge: either draw takes the stored dx.
                                if (x.y <= 20 && x.x > 20 && x.x < 520)
                                {
                                    if (z1 == 1)
                                    {
                                        x.dx = r1;
                                        x.dy = 0;
                                    }
                                    else if (z1 == 2)
                                    {
                                        x.dx = r1;
                                        x.dy = 0;
                                    }

                                }


                            }

                        }
                        // Heading in degrees with positive y pointing down, as on screen, so
                        // angles grow counterclockwise as seen. The diagonal cases give (3, 3) as
                        // 360 - 45 = 315, (-3, -3) as 180 - 45 = 135, (-3, 3) as 225 and (3, -3)
                        // as 45, keeping results from 0 to below 360. A zero velocity matches no
                        // case and keeps the last heading. Every velocity this update sets has one
                        // component zero.
                        if (x.dx == 0)
                        {
                            // With no x part, positive y (down) maps to 270 and negative y to 90.
                            if (x.dy > 0)
                                x.direction = 270;
                            else if (x.dy < 0)
                                x.direction = 90;
                        }
                        else if (x.dy == 0)
                        {
                            // With no y part, positive x maps to 0 and negative x to 180.
                            if (x.dx > 0)
                                x.direction = 0;
                            else if (x.dx < 0)
                                x.direction = 180;
                        }
                        else if (x.dx > 0 && x.dy > 0)
                            x.direction = 360 - (Math.Atan(x.dy / x.dx) * 180 / Math.PI);
                        else if (x.dx < 0 && x.dy < 0)
                            x.direction = 180 - (Math.Atan(x.dy / x.dx) * 180 / Math.PI);
                        else if (x.dx < 0 && x.dy > 0)
                            x.direction = 180 + (Math.Atan(x.dy / -x.dx) * 180 / Math.PI);
                        else if (x.dx > 0 && x.dy < 0)
                            x.direction = -(Math.Atan(x.dy / x.dx) * 180 / Math.PI);


                    }
                }
                // The trace file is opened in Append mode on every call and never recreated, so
                // traces from earlier runs in the same folder remain. Each line already ends in a
                // newline and WriteLine adds one more, so steps are separated by a blank line, and
                // a step in which no sensor had energy still writes an empty line.
                if (aSensors.Count != 0 && gen_scenario)
                {
                    using (FileStream fs = new FileStream(location + "\\Manhattan_sensors.txt", FileMode.Append))
                    using (StreamWriter w = new StreamWriter(fs, Encoding.UTF8))
                    {
                        w.WriteLine(text_for_sensor_mobility_file_txt);
                    }
                }
            }
            #endregion


            #region random_waypoint
            /// <summary>
            /// Moves sensors only on steps where counter is a multiple of pausetime; pausetime = 0
            /// throws in the modulo. On a move step, a sensor whose total distance is a multiple of
            /// 100 gets a new velocity toward the point (270, 270); otherwise only a velocity
            /// component at an area edge is reflected. Replay needs only the inc file, since the
            /// choice of case depends only on position and distance.
            /// </summary>
            public void Random_waypoint_Update(int maxspeed, int minspeed, int pausetime, int counter, string location, bool gen_scenario, bool generate_scenario, bool read_scenario, int simulation_duration)
            {
                string text_for_sensor_mobility_file_txt = "";
                foreach (WirelessSensor x in aSensors)//Moving Sensors
                {
                    // A sensor without residual energy does not move, gets no trace line, no file
                    // row and no heading update.
                    if (x.ResidualEnergy > 0)
                    {
                        // With pausetime = 5 the sensor moves at counter 5, 10, 15 and holds still
                        // in between; the heading below is still recomputed on every call.
                        if (counter % pausetime == 0)
                        {
                            x.x = x.x + (int)x.dx;
                            x.y = x.y + (int)x.dy;
                            string text_for_sen_inc_txt = "";
                            x.distance = x.distance + (int)Math.Sqrt(x.dx * x.dx + x.dy * x.dy);
                            // Speed averages over all steps, paused ones included: 50 units by
                            // counter 10 gives 5.
                            x.speed = x.distance / counter;
                            // Only move steps add a line, so on paused steps the buffer stays
                            // empty.
                            text_for_sensor_mobility_file_txt = text_for_sensor_mobility_file_txt + "WSN at " + counter + " \"sensor_(" + x.ID + ") setdest " + x.x + " " + x.y + " " + x.speed + "\"\n";
                            if (generate_scenario)
                            {
                                // Distance grows in whole units per move, so this fires only when
                                // the total lands exactly on a multiple of 100: moves adding 60
                                // and then 40 reach 100 and fire, while totals of 99 and then 106
                                // skip it.
                                if (x.distance % 100 == 0)
                                { //more biased to appraoch centur area of scenario

                                    // Each quadrant case points the velocity toward (270, 270):
                                    // for x above 270 and y below, dx becomes negative and dy
                                    // positive. A sensor exactly on x = 270 or y = 270 matches
                                    // none of the four cases and keeps its velocity.
                                    if (x.x > 270 && x.y < 270) //first quadrant
                                    {

                                        x.dx = -(random.Next(minspeed, maxspeed));
                                        x.dy = random.Next(minspeed, maxspeed);




                                    }

                                    else if (x.x > 270 && x.y > 270) //4thquadrant
                                    {

                                        x.dx = -(random.Next(minspeed, maxspeed));
                                        x.dy = -(random.Next(minspeed, maxspeed));




                                    }
                                    else if (x.x < 270 && x.y < 270) //2nd quadrant
                                    {
                                        x.dx = random.Next(minspeed, maxspeed);
                                        x.dy = random.Next(minspeed, maxspeed);

                                    }

                                    else if (x.x < 270 && x.y > 270) //3rd quadrant
                                    {
                                        x.dx = random.Next(minspeed, maxspeed);
                                        x.dy = -(random.Next(minspeed, maxspeed));


                                    }


                                }
                                else
                                {
                                    // Reflection at the edges: Random.Next(1, 2) always returns 1,
                                    // so at x = 18 a dx of -5 becomes 6 and at x = 525 a dx of 5
                                    // becomes -6. Away from the edges the velocity stays as it
                                    // was.
                                    if (x.x <= 20)
                                        x.dx = (-x.dx + random.Next(1, 2));
                                    else if (x.x >= 520)
                                        x.dx = -(x.dx + random.Next(1, 2));

                                    // The same reflection for y: at y = 18 a dy of -4 becomes 5,
                                    // and at y = 530 a dy of 4 becomes -5.
                                    if (x.y <= 20)
                                        x.dy = -x.dy + random.Next(1, 2);
                                    else if (x.y >= 520)
                                        x.dy = -(x.dy + random.Next(1, 2));



                                }
                                // The row is written on every move step, whether or not the
                                // velocity changed, so that each move has its own row. The first
                                // move step (counter == pausetime) starts the file afresh.
                                text_for_sen_inc_txt = x.dx + " " + x.dy;
                                using (FileStream fs = new FileStream(location + "\\inc_sen_" + x.ID + "_.txt", counter == pausetime ? FileMode.Create : FileMode.Append))
                                using (StreamWriter w = new StreamWriter(fs, Encoding.UTF8))
                                {
                                    w.WriteLine(text_for_sen_inc_txt);
                                }
                            }
                            else if (read_scenario)
                            {
                                // r1 and r2 receive the stored dx and dy of this move step.
                                int r1 = 0;
                                int r2 = 0;
                                // The array has simulation_duration rows while the file holds one
                                // row per move step, for example 20 rows for 100 steps with
                                // pausetime 5; rows not filled stay zero, so reading past them
                                // sets the velocity to zero in the cases below.
                                int[,] inc = new int[simulation_duration, 2];
                                using (StreamReader st = new StreamReader(location + "\\inc_sen_" + x.ID + "_.txt"))
                                {
                                    int j = 0;
                                    while (!st.EndOfStream)
                                    {
                                        string whole_file = st.ReadLine();
                                        string[] split_file = whole_file.Split(' ');
                                        for (int y = 0; y < 2; y++)
                                        {
                                            inc[j, y] = int.Parse(split_file[y]);
                                        }
                                        j++;
                                    }
                                }
                                // The file has one row per move step, so move step counter/pausetime
                                // reads row counter/pausetime - 1.
                                r1 = inc[counter / pausetime - 1, 0]; r2 = inc[counter / pausetime - 1, 1];
                                // The tests repeat generation's but copy the stored row instead of
                                // drawing, with signs taken from the file. All four quadrant cases
                                // copy the same row, and a point on x = 270 or y = 270 matches
                                // none and keeps its velocity, as it did in generation.
                                if (x.distance % 100 == 0)
                                { //more biased to appraoch centur area of scenario

                                    if (x.x > 270 && x.y < 270) //first quadrant
                                    {
                                        x.dx = r1;
                                        x.dy = r2;

                                    }

                                    else if (x.x > 270 && x.y > 270) //4thquadrant
                                    {
                                        x.dx = r1;
                                        x.dy = r2;

                                    }
                                    else if (x.x < 270 && x.y < 270) //2nd quadrant
                                    {
                                        x.dx = r1;
                                        x.dy = r2;


                                    }

                                    else if (x.x < 270 && x.y > 270) //3rd quadrant
                                    {
                                        x.dx = r1;
                                        x.dy = r2;



                                    }
                                }
                                else
                                {
                                    // At an edge only the component generation reflected is
                                    // replaced, and the stored row already holds the reflected
                                    // value; elsewhere the stored row equals the unchanged
                                    // velocity, so leaving it as it is gives the same result.
                                    if (x.x <= 20)
                                        x.dx = r1;
                                    else if (x.x >= 520)
                                        x.dx = r1;

                                    if (x.y <= 20)
                                        x.dy = r2;
                                    else if (x.y >= 520)
                                        x.dy = r2;
                                }
                            }
                        }
                        // Same heading mapping as in the grid update; here diagonal velocities are
                        // common, so the arctangent cases apply, and the heading is recomputed
                        // even on paused steps.
                        if (x.dx == 0)
                        {
                            if (x.dy > 0)
                                x.direction = 270;
                            else if (x.dy < 0)
                                x.direction = 90;
                        }
                        else if (x.dy == 0)
                        {
                            if (x.dx > 0)
                                x.direction = 0;
                            else if (x.dx < 0)
                                x.direction = 180;
                        }
                        else if (x.dx > 0 && x.dy > 0)
                            x.direction = 360 - (Math.Atan(x.dy / x.dx) * 180 / Math.PI);
                        else if (x.dx < 0 && x.dy < 0)
                            x.direction = 180 - (Math.Atan(x.dy / x.dx) * 180 / Math.PI);
                        else if (x.dx < 0 && x.dy > 0)
                            x.direction = 180 + (Math.Atan(x.dy / -x.dx) * 180 / Math.PI);
                        else if (x.dx > 0 && x.dy < 0)
                            x.direction = -(Math.Atan(x.dy / x.dx) * 180 / Math.PI);

                    }
                }
                // Written on every call, including paused steps, where the empty buffer adds a
                // blank line to the trace file.
                if (aSensors.Count != 0 && gen_scenario)
                {
                    using (FileStream fs = new FileStream(location + "\\Random_Waypoint_sensors.txt", FileMode.Append))
                    using (StreamWriter w = new StreamWriter(fs, Encoding.UTF8))
                    {
                        w.WriteLine(text_for_sensor_mobility_file_txt);
                    }
                }
            }
            #endregion

        }

    }
}
