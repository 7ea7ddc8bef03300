/*
 * Advances every locator with energy left once per simulation step under one of two models: grid
 * motion along evenly spaced roads inside the 20..520 square, turning at crossings and edges, or
 * motion that steers toward the centre and bounces off the walls. Both methods move first, update
 * distance, speed and the queued setdest lines, then pick the next velocity. With
 * generate_scenario the choices are appended to per-locator files in location; with read_scenario
 * a later run reads them back to replay the same moves. The heading is then recomputed, and with
 * gen_scenario the setdest lines go to a per-model log.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace networkdll
{
    public partial class AnchorMobility
    {
        public partial class Locatorlist
        {
            /// <summary>
            /// Advances every locator with energy left by one step of grid motion; counter is the
            /// current step number and must be at least 1. Road lines sit at 20 + k * roadsep on
            /// both axes, bounded by the 20..520 square. After moving, a locator that has just
            /// reached a road line may keep going or turn, chosen by two random draws in generate
            /// mode or by the rows recorded for step counter in read mode. When neither flag is
            /// set, locators keep their velocity and only move. Random.Next requires minspeed to be
            /// no greater than maxspeed.
            /// </summary>
            public void Manhattan_Update(int maxspeed, int minspeed, int counter, int No_roads, string location, bool gen_scenario, bool generate_scenario, bool read_scenario, int simulation_duration)
            {
                // Spacing between road lines, by integer division. With No_roads 5 it is 100,
                // giving lines at 20, 120, ..., 520; with No_roads 3 it is 166, giving 20, 186,
                // 352 and 518, so the last line falls short of the 520 edge. A No_roads of zero
                // throws DivideByZeroException here, before any locator moves.
                int roadsep = 500 / No_roads;
                // Collects one setdest line per live locator for this step; the block is written
                // once after the loop, and only when gen_scenario is set and the list is
                // non-empty.
                string unanchors = "";
                string st0, st1;
                foreach (Locator loc in aLocators)
                {
                    // Locators with no residual energy are left untouched: they do not move, get
                    // no setdest line, write or read no scenario rows and keep their old heading.
                    if (loc.ResidualEnergy > 0.0)
                    {
                        // The move happens before the turn decision, so every test below sees the
                        // position after this step, and a newly chosen velocity takes effect only
                        // on the next call.
                        loc.x += (int)loc.dx;
                        loc.y += (int)loc.dy;
                        st0 = "";
                        st1 = "";
                        // Distance grows by the step length cast to int: 7 for an axis-aligned
                        // move with dx 7, or 5 for dx 3, dy 4. Speed is the integer average per
                        // step, so 95 units at counter 10 gives 9. The division is integer, so a
                        // counter of zero throws.
                        loc.distance += (int)System.Math.Sqrt(loc.dx * loc.dx + loc.dy * loc.dy);
                        loc.speed = (int)loc.distance / counter;
                        // Each line reads WSN at <counter> "anchor_(<id>) setdest <x> <y> <speed>"
                        // and ends in a newline, using the position after this step's move.
                        unanchors += "WSN at " + counter.ToString() + " \"anchor_(" + loc.id + ") setdest " + loc.x + " " + loc.y + " " + loc.speed + "\"\n";
                        // Generate mode takes precedence: when generate_scenario is true,
                        // read_scenario is ignored.
                        if (generate_scenario)
                        {
                            int ran1, ran2;
                            // ran1 is 1 or 2 and ran2 is 1 to 4, because Random.Next excludes its
                            // upper bound. At an interior crossing ran2 of 3 or 4 means straight
                            // on (half the time), while 1 and 2 each give one turn; on an edge
                            // ran1 picks one of two ways. Both draws are logged every step, even
                            // with no crossing reached, so the prob file holds one row per step
                            // from counter 1.
                            ran1 = random.Next(1, 3);
                            ran2 = random.Next(1, 5);
                            st1 = ran1 + " " + ran2;
                            // The first step starts the file afresh, so a second run in the same
                            // folder replaces the old lines.
                            using (StreamWriter sw = new StreamWriter(new FileStream((location + "\\prob_anch_" + loc.id + "_.txt"), counter == 1 ? System.IO.FileMode.Create : System.IO.FileMode.Append), Encoding.UTF8))
                            {
                                sw.WriteLine(st1);
                            }
                            // Eastbound branch. Here and below, east means dx > 0 (heading 0),
                            // west dx < 0, up dy < 0 (heading 90) and down dy > 0 (heading 270). A
                            // velocity with both parts non-zero, or both zero, matches none of the
                            // four branches and is then logged unchanged.
                            if ((loc.dx > 0) && (loc.dy == 0))
                            {
                                // Tries each road index in turn and stops at the first branch that
                                // matches. The corner branches do not depend on i, so when they
                                // apply they fire on the first index whose earlier tests fail.
                                for (int i = 0; i < No_roads; i++)
                                {
                                    // Interior crossing test: line L = 20 + roadsep + i*roadsep
                                    // counts as reached when x >= L and x - L < |dx|, so the step
                                    // just taken passed L or ended on it. Example: roadsep 100, L
                                    // 120, dx 7, x moved from 115 to 122; 122 - 120 = 2 < 7, so
                                    // the crossing fires. The square bounds keep this branch to
                                    // positions strictly inside the grid, leaving the edges to the
                                    // branches below.
                                    if (((loc.x - (20 + roadsep + i * roadsep)) < System.Math.Abs(loc.dx)) && loc.x >= (20 + roadsep + i * roadsep) && loc.x > 20 && loc.x < 520 && loc.y > 20 && loc.y < 520)
                                    {
                                        // Straight on gets a fresh eastward speed; the two turns
                                        // send the locator up or down, each with a new speed drawn
                                        // from minspeed up to but not including maxspeed.
                                        if (ran2 > 2)
                                        {
                                            loc.dx = random.Next(minspeed, maxspeed);
                                            loc.dy = 0;
                                        }
                                        else if (ran2 == 1)
                                        {
                                            loc.dx = 0;
                                            loc.dy = -random.Next(minspeed, maxspeed);
                                        }
                                        else if (ran2 == 2)
                                        {
                                            loc.dx = 0;
                                            loc.dy = random.Next(minspeed, maxspeed);
                                        }
                                        break;
                                    }
                                    else if (((loc.x - (20 + i * roadsep)) < System.Math.Abs(loc.dx)) && loc.x >= (20 + i * roadsep) && loc.y <= 20 && loc.x < 520)
                                    {
                                        if (ran1 == 1)
                                        {
                                            loc.dx = random.Next(minspeed, maxspeed);
                                            loc.dy = 0;
                                        }
                                        else if (ran1 == 2)
                                        {
                                            loc.dx = 0;
                                            loc.dy = random.Next(minspeed, maxspeed);
                                        }
                                        break;
                                    }
                                    else if (loc.y <= 20 && loc.x >= 520)
                                    {
                                        loc.dx = 0;
                                        loc.dy = random.Next(minspeed, maxspeed);
                                        break;
                                    }
                                    else if (loc.y >= 520 && loc.x >= 520)
                                    {
                                        loc.dx = 0;
                                        loc.dy = -random.Next(minspeed, maxspeed);
                                        break;
                                    }
                                    else if (((loc.x - (20 + i * roadsep)) < System.Math.Abs(loc.dx)) && loc.x >= (20 + i * roadsep) && loc.y >= 520)
                                    {
                                        if (ran1 == 1)
                                        {
                                            loc.dx = random.Next(minspeed, maxspeed);
                                            loc.dy = 0;
                                        }
                                        else if (ran1 == 2)
                                        {
                                            loc.dx = 0;
                                            loc.dy = -random.Next(minspeed, maxspeed);
                                        }
                                        break;
                                    }
                                }
                                // Runs whether or not the loop broke. The loop's branches all need
                                // x < 520 or a y on an edge, so this is the only rule that fires
                                // for an eastbound locator on the right edge between the corners:
                                // it turns up for ran1 1 and down for ran1 2.
                                if (loc.x >= 520 && loc.y > 20 && loc.y < 520)
                                {
                                    if (ran1 == 1)
                                    {
                                        loc.dx = 0;
                                        loc.dy = -random.Next(minspeed, maxspeed);
                                    }
                                    else if (ran1 == 2)
                                    {
                                        loc.dx = 0;
                                        loc.dy = random.Next(minspeed, maxspeed);
                                    }
                                }

                            }
                            else if ((loc.dx < 0) && (loc.dy == 0))
                            {
                                for (int i = 0; i < No_roads; i++)
                                {
                                    if (((loc.x - (20 + roadsep + i * roadsep)) < System.Math.Abs(loc.dx)) && loc.x >= (20 + roadsep + i * roadsep) && loc.x > 20 && loc.x < 520 && loc.y > 20 && loc.y < 520)
                                    {
                                        // Straight on keeps a westward speed; ran2 1 turns down
                                        // and ran2 2 turns up, the reverse of the eastbound
                                        // mapping.
                                        if (ran2 > 2)
                                        {
                                            loc.dx = -random.Next(minspeed, maxspeed);
                                            loc.dy = 0;
                                        }
                                        else if (ran2 == 1)
                                        {
                                            loc.dx = 0;
                                            loc.dy = random.Next(minspeed, maxspeed);
                                        }
                                        else if (ran2 == 2)
                                        {
                                            loc.dx = 0;
                                            loc.dy = -random.Next(minspeed, maxspeed);
                                        }
                                        break;
                                    }
                                    else if (((loc.x - (20 + i * roadsep)) < System.Math.Abs(loc.dx)) && loc.x >= (20 + i * roadsep) && loc.y <= 20)
                                    {
                                        if (ran1 == 1)
                                        {
                                            loc.dx = -random.Next(minspeed, maxspeed);
                                            loc.dy = 0;
                                        }
                                        else if (ran1 == 2)
                                        {
                                            loc.dx = 0;
                                            loc.dy = random.Next(minspeed, maxspeed);

                                        }
                                        break;
                                    }
                                    else if (loc.x <= 20 && loc.y <= 20)
                                    {
                                        loc.dx = 0;
                                        loc.dy = random.Next(minspeed, maxspeed);
                                        break;
                                    }
                                    else if (loc.x <= 20 && loc.y >= 520)
                                    {
                                        loc.dx = 0;
                                        loc.dy = -random.Next(minspeed, maxspeed);
                                        break;
                                    }
                                    else if (((loc.x - (20 + i * roadsep)) < System.Math.Abs(loc.dx)) && loc.x >= (20 + i * roadsep) && loc.y >= 520)
                                    {
                                        if (ran1 == 1)
                                        {
                                            loc.dx = -random.Next(minspeed, maxspeed);
                                            loc.dy = 0;
                                        }
                                        else if (ran1 == 2)
                                        {
                                            loc.dx = 0;
                                            loc.dy = -random.Next(minspeed, maxspeed);

                                        }
                                        break;
                                    }
                                }
                                // A westbound locator on the left edge between the corners turns
                                // up for ran1 1 and down for ran1 2; none of the loop's branches
                                // can match there, since the interior one needs x > 20 and the
                                // others need y on an edge.
                                if (loc.x <= 20 && loc.y > 20 && loc.y < 520)
                                {
                                    if (ran1 == 1)
                                    {
                                        loc.dx = 0;
                                        loc.dy = -random.Next(minspeed, maxspeed);
                                    }
                                    else if (ran1 == 2)
                                    {
                                        loc.dx = 0;
                                        loc.dy = random.Next(minspeed, maxspeed);
                                    }
                                }

                            }
                            else if ((loc.dx == 0) && (loc.dy > 0))
                            {
                                for (int i = 0; i < No_roads; i++)
                                {
                                    if (((loc.y - (20 + roadsep + i * roadsep)) < System.Math.Abs(loc.dy)) && loc.y >= (20 + roadsep + i * roadsep) && loc.x > 20 && loc.x < 520 && loc.y > 20 && loc.y < 520)
                                    {
                                        if (ran2 > 2)
                                        {
                                            loc.dx = 0;
                                            loc.dy = random.Next(minspeed, maxspeed);
                                        }
                                        else if (ran2 == 1)
                                        {
                                            loc.dx = random.Next(minspeed, maxspeed);
                                            loc.dy = 0;
                                        }
                                        else if (ran2 == 2)
                                        {
                                            loc.dx = -random.Next(minspeed, maxspeed);
                                            loc.dy = 0;
                                        }
                                        break;
                                    }
                                    else if (((loc.y - (20 + i * roadsep)) < System.Math.Abs(loc.dy)) && loc.y >= (20 + i * roadsep) && loc.x <= 20)
                                    {
                                        if (ran1 == 1)
                                        {
                                            loc.dx = 0;
                                            loc.dy = random.Next(minspeed, maxspeed);
                                        }
                                        else if (ran1 == 2)
                                        {
                                            loc.dx = random.Next(minspeed, maxspeed);
                                            loc.dy = 0;

                                        }
                                        break;
                                    }
                                    else if (loc.y >= 520 && loc.x >= 520)
                                    {
                                        loc.dx = -random.Next(minspeed, maxspeed);
                                        loc.dy = 0;
                                        break;
                                    }
                                    else if (loc.x <= 20 && loc.y >= 520)
                                    {
                                        loc.dx = random.Next(minspeed, maxspeed);
                                        loc.dy = 0;
                                        break;
                                    }
                                    else if (((loc.y - (20 + i * roadsep)) < System.Math.Abs(loc.dy)) && loc.y >= (20 + i * roadsep) && loc.x >= 520)
                                    {
                                        if (ran1 == 1)
                                        {
                                            loc.dx = 0;
                                            loc.dy = random.Next(minspeed, maxspeed);
                                        }
                                        else if (ran1 == 2)
                                        {
                                            loc.dx = -random.Next(minspeed, maxspeed);
                                            loc.dy = 0;

                                        }
                                        break;
                                    }
                                }
                                // On the bottom edge between the corners the locator turns along
                                // the edge: west for ran1 1, east for ran1 2.
                                if (loc.y >= 520 && loc.x > 20 && loc.x < 520)
                                {
                                    if (ran1 == 1)
                                    {
                                        loc.dx = -random.Next(minspeed, maxspeed);
                                        loc.dy = 0;
                                    }
                                    else if (ran1 == 2)
                                    {
                                        loc.dx = random.Next(minspeed, maxspeed);
                                        loc.dy = 0;
                                    }
                                }
                            }
                            else if ((loc.dx == 0) && (loc.dy < 0))
                            {
                                // Upward branch: like the downward one with y decreasing, so the
                                // crossing window lies ahead of the locator as in the westbound
                                // case. At an interior crossing ran2 1 turns west and ran2 2 east,
                                // and the top corners send it west from the right and east from
                                // the left.
                                for (int i = 0; i < No_roads; i++)
                                {
                                    if (((loc.y - (20 + roadsep + i * roadsep)) < System.Math.Abs(loc.dy)) && loc.y >= (20 + roadsep + i * roadsep) && loc.x > 20 && loc.x < 520 && loc.y > 20 && loc.y < 520)
                                    {
                                        if (ran2 > 2)
                                        {
                                            loc.dx = 0;
                                            loc.dy = -random.Next(minspeed, maxspeed);
                                        }
                                        else if (ran2 == 1)
                                        {
                                            loc.dx = -random.Next(minspeed, maxspeed);
                                            loc.dy = 0;
                                        }
                                        else if (ran2 == 2)
                                        {
                                            loc.dx = random.Next(minspeed, maxspeed);
                                            loc.dy = 0;
                                        }
                                        break;
                                    }
                                    else if (((loc.y - (20 + i * roadsep)) < System.Math.Abs(loc.dy)) && loc.y >= (20 + i * roadsep) && loc.x <= 20)
                                    {
                                        if (ran1 == 1)
                                        {
                                            loc.dx = 0;
                                            loc.dy = -random.Next(minspeed, maxspeed);
                                        }
                                        else if (ran1 == 2)
                                        {
                                            loc.dx = random.Next(minspeed, maxspeed);
                                            loc.dy = 0;

                                        }
                                        break;
                                    }
                                    else if (loc.x >= 520 && loc.y <= 20)
                                    {
                                        loc.dx = -random.Next(minspeed, maxspeed);
                                        loc.dy = 0;
                                        break;
                                    }
                                    else if (loc.x <= 20 && loc.y <= 20)
                                    {
                                        loc.dx = random.Next(minspeed, maxspeed);
                                        loc.dy = 0;
                                        break;
                                    }
                                    else if (((loc.y - (20 + i * roadsep)) < System.Math.Abs(loc.dy)) && loc.y >= (20 + i * roadsep) && loc.x >= 520)
                                    {
                                        if (ran1 == 1)
                                        {
                                            loc.dx = 0;
                                            loc.dy = -random.Next(minspeed, maxspeed);
                                        }
                                        else if (ran1 == 2)
                                        {
                                            loc.dx = -random.Next(minspeed, maxspeed);
                                            loc.dy = 0;

                                        }
                                        break;
                                    }
                                }
                                // On the top edge between the corners: east for ran1 1, west for
                                // ran1 2.
                                if (loc.y <= 20 && loc.x > 20 && loc.x < 520)
                                {
                                    if (ran1 == 1)
                                    {
                                        loc.dx = random.Next(minspeed, maxspeed);
                                        loc.dy = 0;
                                    }
                                    else if (ran1 == 2)
                                    {
                                        loc.dx = -random.Next(minspeed, maxspeed);
                                        loc.dy = 0;
                                    }
                                }
                            }
                            // The resulting velocity is logged every step, changed or not, so row
                            // n of the inc file holds the velocity in force after step n. Read
                            // mode takes the same row index from this file and the prob file.
                            st0 = loc.dx + " " + loc.dy;
                            using (StreamWriter sw = new StreamWriter(new FileStream((location + "\\inc_anch_" + loc.id + "_.txt"), counter == 1 ? System.IO.FileMode.Create : System.IO.FileMode.Append), Encoding.UTF8))
                            {
                                sw.WriteLine(st0);
                            }
                        }
                        else if (read_scenario)
                        {
                            // Replay: the same decision tree runs, but the new velocity comes from
                            // the rows logged for this step instead of fresh random numbers. The
                            // path is reproduced only when the run starts from the same positions
                            // and velocities with the same No_roads, because the branch taken
                            // still depends on where the locator is.
                            int p = 0, q = 0, Ran1 = 0, Ran2 = 0;
                            // Both files are read in full on every call for every live locator.
                            // Each array holds simulation_duration rows, so a file with more rows
                            // than that throws IndexOutOfRangeException, and a file with fewer
                            // than counter rows gives a row of zeros below.
                            int[,] dx_dy = new int[simulation_duration, 2];
                            int[,] prob = new int[simulation_duration, 2];
                            using (StreamReader sr1 = new StreamReader(location + "\\prob_anch_" + loc.id + "_.txt"))
                            {
                                string line1;
                                int cntr1 = 0;
                                while (!sr1.EndOfStream)
                                {
                                    line1 = sr1.ReadLine();
                                    string[] sp1 = line1.Split(' ');
                                    for (int l = 0; l < 2; l++)
                                    {
                                        // Each line must hold two space-separated integers:
                                        // int.Parse throws FormatException on other text, and a
                                        // line with a single field throws
                                        // IndexOutOfRangeException. Both files must exist, or the
                                        // StreamReader constructor throws.
                                        prob[cntr1, l] = int.Parse(sp1[l]);
                                    }
                                    cntr1 += 1;
                                }
                            }
                            using (StreamReader sr = new StreamReader(location + "\\inc_anch_" + loc.id + "_.txt"))
                            {
                                string line;
                                int cntr = 0;
                                while (!sr.EndOfStream)
                                {
                                    line = sr.ReadLine();
                                    string[] sp = line.Split(' ');
                                    for (int j = 0; j < 2; j++)
                                    {
                                        dx_dy[cntr, j] = int.Parse(sp[j]);
                                    }
                                    cntr += 1;
                                }
                            }
                            // Step counter was logged as row counter - 1, since generation begins
                            // at counter 1 on a fresh file.
                            Ran1 = prob[counter - 1, 0];
                            Ran2 = prob[counter - 1, 1];
                            p = dx_dy[counter - 1, 0];
                            q = dx_dy[counter - 1, 1];
                            // The recorded velocity already carries its sign, so both turn cases
                            // (Ran2 1 and 2) assign the same q, and straight on takes p. Generate
                            // mode logged the velocity after its own decision, so assigning p or q
                            // where the same branch fires recreates that decision; where no branch
                            // fires the current velocity is kept, as it was when logged.
                            if ((loc.dx > 0) && (loc.dy == 0))
                            {
                                for (int i = 0; i < No_roads; i++)
                                {
                                    if (((loc.x - (20 + roadsep + i * roadsep)) < System.Math.Abs(loc.dx)) && loc.x >= (20 + roadsep + i * roadsep) && loc.x > 20 && loc.x < 520 && loc.y > 20 && loc.y < 520)
                                    {
                                        if (Ran2 > 2)
                                        {
                                            loc.dx = p;
                                            loc.dy = 0;
                                        }
                                        else if (Ran2 == 1)
                                        {
                                            loc.dx = 0;
                                            loc.dy = q;
                                        }
                                        else if (Ran2 == 2)
                                        {
                                            loc.dx = 0;
                                            loc.dy = q;
                                        }
                                        break;
                                    }
                                    else if (((loc.x - (20 + i * roadsep)) < System.Math.Abs(loc.dx)) && loc.x >= (20 + i * roadsep) && loc.y <= 20 && loc.x < 520)
                                    {
                                        if (Ran1 == 1)
                                        {
                                            loc.dx = p;
                                            loc.dy = 0;
                                        }
                                        else if (Ran1 == 2)
                                        {
                                            loc.dx = 0;
                                            loc.dy = q;
                                        }
                                        break;
                                    }
                                    else if (loc.y <= 20 && loc.x >= 520)
                                    {
                                        loc.dx = 0;
                                        loc.dy = q;
                                        break;
                                    }
                                    else if (loc.y >= 520 && loc.x >= 520)
                                    {
                                        loc.dx = 0;
                                        loc.dy = q;
                                        break;
                                    }
                                    else if (((loc.x - (20 + i * roadsep)) < System.Math.Abs(loc.dx)) && loc.x >= (20 + i * roadsep) && loc.y >= 520)
                                    {
                                        if (Ran1 == 1)
                                        {
                                            loc.dx = p;
                                            loc.dy = 0;
                                        }
                                        else if (Ran1 == 2)
                                        {
                                            loc.dx = 0;
                                            loc.dy = q;
                                        }
                                        break;
                                    }
                                }
                                // Both Ran1 values assign q here for the same reason: the recorded
                                // dy already says up or down.
                                if (loc.x >= 520 && loc.y > 20 && loc.y < 520)
                                {
                                    if (Ran1 == 1)
                                    {
                                        loc.dx = 0;
                                        loc.dy = q;
                                    }
                                    else if (Ran1 == 2)
                                    {
                                        loc.dx = 0;
                                        loc.dy = q;
                                    }
                                }

                            }
                            else if ((loc.dx < 0) && (loc.dy == 0))
                            {
                                for (int i = 0; i < No_roads; i++)
                                {
                                    if (((loc.x - (20 + roadsep + i * roadsep)) < System.Math.Abs(loc.dx)) && loc.x >= (20 + roadsep + i * roadsep) && loc.x > 20 && loc.x < 520 && loc.y > 20 && loc.y < 520)
                                    {
                                        if (Ran2 > 2)
                                        {
                                            loc.dx = p;
                                            loc.dy = 0;
                                        }
                                        else if (Ran2 == 1)
                                        {
                                            loc.dx = 0;
                                            loc.dy = q;
                                        }
                                        else if (Ran2 == 2)
                                        {
                                            loc.dx = 0;
                                            loc.dy = q;
                                        }
                                        break;
                                    }
                                    else if (((loc.x - (20 + i * roadsep)) < System.Math.Abs(loc.dx)) && loc.x >= (20 + i * roadsep) && loc.y <= 20)
                                    {
                                        if (Ran1 == 1)
                                        {
                                            loc.dx = p;
                                            loc.dy = 0;
                                        }
                                        else if (Ran1 == 2)
                                        {
                                            loc.dx = 0;
                                            loc.dy = q;
                                        }
                                        break;
                                    }
                                    else if (loc.x <= 20 && loc.y <= 20)
                                    {
                                        loc.dx = 0;
                                        loc.dy = q;
                                        break;
                                    }
                                    else if (loc.x <= 20 && loc.y >= 520)
                                    {
                                        loc.dx = 0;
                                        loc.dy = q;
                                        break;
                                    }
                                    else if (((loc.x - (20 + i * roadsep)) < System.Math.Abs(loc.dx)) && loc.x >= (20 + i * roadsep) && loc.y >= 520)
                                    {
                                        if (Ran1 == 1)
                                        {
                                            loc.dx = p;
                                            loc.dy = 0;
                                        }
                                        else if (Ran1 == 2)
                                        {
                                            loc.dx = 0;
                                            loc.dy = q;
                                        }
                                        break;
                                    }
                                }
                                if (loc.x <= 20 && loc.y > 20 && loc.y < 520)
                                {
                                    if (Ran1 == 1)
                                    {
                                        loc.dx = 0;
                                        loc.dy = q;
                                    }
                                    else if (Ran1 == 2)
                                    {
                                        loc.dx = 0;
                                        loc.dy = q;
                                    }
                                }

                            }
                            else if ((loc.dx == 0) && (loc.dy > 0))
                            {
                                // Downward replay: straight on takes q, and every turn east or
                                // west takes p with its recorded sign.
                                for (int i = 0; i < No_roads; i++)
                                {
                                    if (((loc.y - (20 + roadsep + i * roadsep)) < System.Math.Abs(loc.dy)) && loc.y >= (20 + roadsep + i * roadsep) && loc.x > 20 && loc.x < 520 && loc.y > 20 && loc.y < 520)
                                    {
                                        if (Ran2 > 2)
                                        {
                                            loc.dx = 0;
                                            loc.dy = q;
                                        }
                                        else if (Ran2 == 1)
                                        {
                                            loc.dx = p;
                                            loc.dy = 0;
                                        }
                                        else if (Ran2 == 2)
                                        {
                                            loc.dx = p;
                                            loc.dy = 0;
                                        }
                                        break;
                                    }
                                    else if (((loc.y - (20 + i * roadsep)) < System.Math.Abs(loc.dy)) && loc.y >= (20 + i * roadsep) && loc.x <= 20)
                                    {
                                        if (Ran1 == 1)
                                        {
                                            loc.dx = 0;
                                            loc.dy = q;
                                        }
                                        else if (Ran1 == 2)
                                        {
                                            loc.dx = p;
                                            loc.dy = 0;
                                        }
                                        break;
                                    }
                                    else if (loc.y >= 520 && loc.x >= 520)
                                    {
                                        loc.dx = p;
                                        loc.dy = 0;
                                        break;
                                    }
                                    else if (loc.x <= 20 && loc.y >= 520)
                                    {
                                        loc.dx = p;
                                        loc.dy = 0;
                                        break;
                                    }
                                    else if (((loc.y - (20 + i * roadsep)) < System.Math.Abs(loc.dy)) && loc.y >= (20 + i * roadsep) && loc.x >= 520)
                                    {
                                        if (Ran1 == 1)
                                        {
                                            loc.dx = 0;
                                            loc.dy = q;
                                        }
                                        else if (Ran1 == 2)
                                        {
                                            loc.dx = p;
                                            loc.dy = 0;
                                        }
                                        break;
                                    }
                                }
                                if (loc.y >= 520 && loc.x > 20 && loc.x < 520)
                                {
                                    if (Ran1 == 1)
                                    {
                                        loc.dx = p;
                                        loc.dy = 0;
                                    }
                                    else if (Ran1 == 2)
                                    {
                                        loc.dx = p;
                                        loc.dy = 0;
                                    }
                                }
                            }
                            else if ((loc.dx == 0) && (loc.dy < 0))
                            {
                                // Upward replay mirrors the downward one: straight on takes q,
                                // every turn takes p.
                                for (int i = 0; i < No_roads; i++)
                                {
                                    if (((loc.y - (20 + roadsep + i * roadsep)) < System.Math.Abs(loc.dy)) && loc.y >= (20 + roadsep + i * roadsep) && loc.x > 20 && loc.x < 520 && loc.y > 20 && loc.y < 520)
                                    {
                                        if (Ran2 > 2)
                                        {
                                            loc.dx = 0;
                                            loc.dy = q;
                                        }
                                        else if (Ran2 == 1)
                                        {
                                            loc.dx = p;
                                            loc.dy = 0;
                                        }
                                        else if (Ran2 == 2)
                                        {
                                            loc.dx = p;
                                            loc.dy = 0;
                                        }
                                        break;
                                    }
                                    else if (((loc.y - (20 + i * roadsep)) < System.Math.Abs(loc.dy)) && loc.y >= (20 + i * roadsep) && loc.x <= 20)
                                    {
                                        if (Ran1 == 1)
                                        {
                                            loc.dx = 0;
                                            loc.dy = q;
                                        }
                                        else if (Ran1 == 2)
                                        {
                                            loc.dx = p;
                                            loc.dy = 0;
                                        }
                                        break;
                                    }
                                    else if (loc.x >= 520 && loc.y <= 20)
                                    {
                                        loc.dx = p;
                                        loc.dy = 0;
                                        break;
                                    }
                                    else if (loc.x <= 20 && loc.y <= 20)
                                    {
                                        loc.dx = p;
                                        loc.dy = 0;
                                        break;
                                    }
                                    else if (((loc.y - (20 + i * roadsep)) < System.Math.Abs(loc.dy)) && loc.y >= (20 + i * roadsep) && loc.x >= 520)
                                    {
                                        if (Ran1 == 1)
                                        {
                                            loc.dx = 0;
                                            loc.dy = q;
                                        }
                                        else if (Ran1 == 2)
                                        {
                                            loc.dx = p;
                                            loc.dy = 0;
                                        }
                                        break;
                                    }
                                }
                                if (loc.y <= 20 && loc.x > 20 && loc.x < 520)
                                {
                                    if (Ran1 == 1)
                                    {
                                        loc.dx = p;
                                        loc.dy = 0;
                                    }
                                    else if (Ran1 == 2)
                                    {
                                        loc.dx = p;
                                        loc.dy = 0;
                                    }
                                }
                            }
                        }
                        // Heading in degrees, with east 0, up 90, west 180 and down 270. A zero
                        // velocity leaves the old heading unchanged.
                        if (loc.dx == 0)
                        {
                            if (loc.dy > 0)
                                loc.direction = 270;
                            else if (loc.dy < 0)
                                loc.direction = 90;
                        }
                        else if (loc.dy == 0)
                        {
                            if (loc.dx > 0)
                                loc.direction = 0;
                            else if (loc.dx < 0)
                                loc.direction = 180;
                        }
                        else if (loc.dx > 0 && loc.dy > 0)
                        {
                            // Diagonal cases take atan of dy/dx and shift it by quadrant. With dx
                            // 3, dy 3, atan gives 45 and the heading is 315; dx -3, dy -3 gives
                            // 180 - 45 = 135; dx -3, dy 3 gives 180 + 45 = 225; dx 3, dy -3 gives
                            // 45.
                            loc.direction = 360 - (System.Math.Atan((loc.dy) / (loc.dx)) * 180 / System.Math.PI);
                        }
                        else if (loc.dx < 0 && loc.dy < 0)
                        {
                            loc.direction = 180 - ((System.Math.Atan((loc.dy) / (loc.dx))) * 180 / System.Math.PI);
                        }
                        else if (loc.dx < 0 && loc.dy > 0)
                        {
                            loc.direction = 180 + ((System.Math.Atan((loc.dy) / -(loc.dx))) * 180 / System.Math.PI);
                        }
                        else if (loc.dx > 0 && loc.dy < 0)
                            loc.direction = -((System.Math.Atan((loc.dy) / (loc.dx))) * 180 / System.Math.PI);
                    }

                }
                // Appends this step's setdest block to Manhattan_anchors.txt. The file is opened
                // in Append mode on every step and never truncated, so lines from earlier runs in
                // the same folder stay. WriteLine adds a newline after the block's own trailing
                // one, leaving a blank line between steps.
                if ((aLocators.Count != 0) && (gen_scenario))
                    using (StreamWriter sw = new StreamWriter(new FileStream(location + "\\Manhattan_anchors.txt", System.IO.FileMode.Append), Encoding.UTF8))
                    {
                        sw.WriteLine(unanchors);
                    }
            }

            /// <summary>
            /// Advances every locator with energy left, moving only on steps where counter is a
            /// multiple of pausetime and holding still in between. On a move step a new velocity
            /// toward the centre (270, 270) is chosen whenever the travelled distance is a multiple
            /// of 100; otherwise the velocity is reflected at the 20 and 520 walls. Generate mode
            /// logs each velocity to the locator's inc file and read mode replays it from there.
            /// counter and pausetime must be non-zero.
            /// </summary>
            public void Random_waypoint_Update(int maxspeed, int minspeed, int pausetime, int counter, string location, bool gen_scenario, bool generate_scenario, bool read_scenario, int simulation_duration)
            {
                string unanchors = "";
                string st0;
                foreach (Locator loc in aLocators)
                {
                    if (loc.ResidualEnergy > 0.0)
                    {
                        // Move steps only: with pausetime 3, locators move at counter 3, 6, 9 and
                        // so on and keep their position at the other steps. A pausetime of zero
                        // throws DivideByZeroException.
                        if (counter % pausetime == 0)
                        {
                            loc.x += (int)loc.dx;
                            loc.y += (int)loc.dy;
                            st0 = "";
                            loc.distance += (int)System.Math.Sqrt(loc.dx * loc.dx + loc.dy * loc.dy);
                            // The average still divides by counter, so pause steps count in it: 30
                            // units at counter 9 with pausetime 3 gives 3.
                            loc.speed = (int)loc.distance / counter;
                            unanchors += "WSN at " + counter.ToString() + " \"anchor_(" + loc.id + ") setdest " + loc.x + " " + loc.y + " " + loc.speed + "\"\n";
                            if (generate_scenario == true)
                            {

                                // The travelled distance decides between steering and bouncing. A
                                // locator moving dx 3, dy 4 from distance 0 adds 5 per move and
                                // takes the steering branch on every 20th move, as long as its
                                // velocity stays the same. Any distance that is not a multiple of
                                // 100 falls to the wall test.
                                if ((loc.distance % 100) == 0)
                                {
                                    // Each quadrant around (270, 270) gets a velocity pointing
                                    // back toward that point, with both parts drawn fresh. A
                                    // locator with x or y exactly 270 matches no quadrant and
                                    // keeps its velocity.
                                    if (loc.x > 270 && loc.y < 270)
                                    {
                                        loc.dx = -random.Next(minspeed, maxspeed);
                                        loc.dy = random.Next(minspeed, maxspeed);
                                    }
                                    else if (loc.x > 270 && loc.y > 270)
                                    {
                                        loc.dx = -random.Next(minspeed, maxspeed);
                                        loc.dy = -random.Next(minspeed, maxspeed);
                                    }
                                    else if (loc.x < 270 && loc.y < 270)
                                    {
                                        loc.dx = random.Next(minspeed, maxspeed);
                                        loc.dy = random.Next(minspeed, maxspeed);
                                    }
                                    else if (loc.x < 270 && loc.y > 270)
                                    {
                                        loc.dx = random.Next(minspeed, maxspeed);
                                        loc.dy = -random.Next(minspeed, maxspeed);
                                    }
                                }
                                else
                                {
                                    // Reflection at the walls. Random.Next(1, 2) always returns 1,
                                    // so when the locator was heading into the wall the reversed
                                    // component points away from it and is one unit larger: dx -4
                                    // at x 18 becomes 5, dx 4 at x 523 becomes -5. The x and y
                                    // tests are separate, so a locator in a corner reflects on
                                    // both axes; away from the walls the velocity is unchanged.
                                    if (loc.x <= 20)
                                        loc.dx = -loc.dx + random.Next(1, 2);
                                    else if (loc.x >= 520)
                                        loc.dx = -loc.dx - random.Next(1, 2);
                                    if (loc.y <= 20)
                                        loc.dy = -loc.dy + random.Next(1, 2);
                                    else if (loc.y >= 520)
                                        loc.dy = -loc.dy - random.Next(1, 2);
                                }
                                // A line is written on every move step. Pause steps write nothing,
                                // so the line count matches the move steps, not counter. The first
                                // move step (counter == pausetime) starts the file afresh.
                                st0 = loc.dx + " " + loc.dy;
                                using (StreamWriter sw = new StreamWriter(new FileStream((location + "\\inc_anch_" + loc.id + "_.txt"), counter == pausetime ? System.IO.FileMode.Create : System.IO.FileMode.Append), Encoding.UTF8))
                                {
                                    sw.WriteLine(st0);
                                }
                            }
                            else if (read_scenario)
                            {
                                // Replay reads the whole inc file on every move step for every
                                // live locator; the file must exist, and its row count must not
                                // exceed simulation_duration, or the read throws.
                                int p = 0, q = 0;
                                int[,] dx_dy = new int[simulation_duration, 2];
                                using (StreamReader sr = new StreamReader(location + "\\inc_anch_" + loc.id + "_.txt"))
                                {
                                    string line;
                                    int cntr = 0;
                                    while (!sr.EndOfStream)
                                    {
                                        line = sr.ReadLine();
                                        string[] sp = line.Split(' ');
                                        for (int j = 0; j < 2; j++)
                                        {
                                            dx_dy[cntr, j] = int.Parse(sp[j]);
                                        }
                                        cntr += 1;
                                    }
                                }
                                // The file was written only on move steps, so move step
                                // counter/pausetime reads row counter/pausetime - 1.
                                p = dx_dy[counter / pausetime - 1, 0];
                                q = dx_dy[counter / pausetime - 1, 1];
                                // The same tests as generate mode decide whether the velocity
                                // changes, and the recorded p and q replace it. The recorded
                                // values already carry the signs each quadrant would draw, so all
                                // four quadrants assign them alike, and a position with x or y
                                // exactly 270 keeps its velocity just as it did when the row was
                                // written.
                                if ((loc.distance % 100) == 0)
                                {
                                    if (loc.x > 270 && loc.y < 270)
                                    {
                                        loc.dx = p;
                                        loc.dy = q;
                                    }
                                    else if (loc.x > 270 && loc.y > 270)
                                    {
                                        loc.dx = p;
                                        loc.dy = q;
                                    }
                                    else if (loc.x < 270 && loc.y < 270)
                                    {
                                        loc.dx = p;
                                        loc.dy = q;
                                    }
                                    else if (loc.x < 270 && loc.y > 270)
                                    {
                                        loc.dx = p;
                                        loc.dy = q;
                                    }
                                }
                                else
                                {
                                    // At a wall only the component generate mode reflected is
                                    // replaced: dx at the left or right wall, dy at the top or
                                    // bottom. Away from the walls the velocity is kept, matching
                                    // the unchanged row logged for that step.
                                    if (loc.x <= 20)
                                        loc.dx = p;
                                    else if (loc.x >= 520)
                                        loc.dx = p;
                                    if (loc.y <= 20)
                                        loc.dy = q;
                                    else if (loc.y >= 520)
                                        loc.dy = q;
                                }
                            }
                        }
                        // Runs on pause steps too, so the heading is recomputed from the unchanged
                        // velocity; the angles follow the same convention and worked values as in
                        // Manhattan_Update.
                        if (loc.dx == 0)
                        {
                            if (loc.dy > 0)
                                loc.direction = 270;
                            else if (loc.dy < 0)
                                loc.direction = 90;
                        }
                        else if (loc.dy == 0)
                        {
                            if (loc.dx > 0)
                                loc.direction = 0;
                            else if (loc.dx < 0)
                                loc.direction = 180;
                        }
                        else if (loc.dx > 0 && loc.dy > 0)
                        {
                            loc.direction = 360 - (System.Math.Atan((loc.dy) / (loc.dx)) * 180 / System.Math.PI);
                        }
                        else if (loc.dx < 0 && loc.dy < 0)
                        {
                            loc.direction = 180 - ((System.Math.Atan((loc.dy) / (loc.dx))) * 180 / System.Math.PI);
                        }
                        else if (loc.dx < 0 && loc.dy > 0)
                        {
                            loc.direction = 180 + ((System.Math.Atan((loc.dy) / -(loc.dx))) * 180 / System.Math.PI);
                        }
                        else if (loc.dx > 0 && loc.dy < 0)
                            loc.direction = -((System.Math.Atan((loc.dy) / (loc.dx))) * 180 / System.Math.PI);
                    }

                }
                // Appends the setdest block to Random_Waypoint_anchors.txt without ever truncating
                // it. On pause steps no setdest lines are queued, so the file gets only the blank
                // line from WriteLine.
                if ((aLocators.Count != 0) && (gen_scenario))
                    using (StreamWriter sw = new StreamWriter(new FileStream(location + "\\Random_Waypoint_anchors.txt", System.IO.FileMode.Append), Encoding.UTF8))
                    {
                        sw.WriteLine(unanchors);
                    }
            }
        }
    }
}
