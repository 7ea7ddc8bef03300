/*
 * Advances wireless sensors by one simulation step under two mobility schemes, a
 * leader-and-followers group model and a freeway lane model, and builds one setdest trace line for
 * each sensor moved. A moved sensor steps by its current dx and dy and gets new accumulated
 * distance, average speed and heading. At the field edges new velocities are then either drawn at
 * random and saved to a per-sensor file, or replayed from that file. Those inc_sen_ID_.txt files
 * start afresh at counter 1 and are appended after that, so steps must run in order from 1 for
 * replay row counter-1 to match. A step's trace lines are appended to a summary file only when
 * gen_scenario is set.
 */
using System;
using System.Text;
using System.IO;
using System.CodeDom;
namespace networkdll
{
    public partial class AnchorMobility
    {
        public partial class Sensorlist
        {
            /// <summary>
            /// Moves group leaders by their own velocity and each follower by its leader's step.
            /// RPGM_combo 0 to 3 selects one to four groups. generate_scenario is checked before
            /// read_scenario, so it wins when both are set.
            /// </summary>
            public void RPGM_Update(int maxspeed,int minspeed,int counter,string location,bool gen_scenario, int RPGM_combo,bool generate_scenario,bool read_scenario,int simulation_duration)
            {
                // Collects this step's trace lines, each ending in a newline, for the summary file
                // written at the end.
                string str_sen_info = "";
                string str_direc;
                FileStream fs_rand_dir;
                StreamWriter sw_rand_dir;
                // Set only on the replay path and reset for each leader before use.
                int X_dir = 0;
                int Y_dir = 0;
                // The leader's step of this call, which its followers take too.
                double step_dx = 0, step_dy = 0;
                // Rebuilt for every replaying leader on every call, because the whole file is read
                // again each time.
                int[,] arr_dir;
                StreamReader sr_result_r;

                

                // A follower is moved only while the outer loop is on its leader, after the
                // leader's own update, so list order does not matter.
                foreach (WirelessSensor ws in aSensors)
                {
                 
                        // Leaders sit at the group boundaries. With 10 sensors and combo 1 they
                        // are IDs 0 and 5. With 9 sensors and combo 2 they are 0, 3 and 6. Any
                        // other combo value matches no sensor.
                        if (RPGM_combo == 0 &&  ws.ID == 0 || RPGM_combo == 1 && ws.ID == 0 || RPGM_combo == 1 && ws.ID == aSensors.Count / 2 || RPGM_combo == 2 && ws.ID == 0 || RPGM_combo == 2 && ws.ID == aSensors.Count / 3 || RPGM_combo == 2 && ws.ID == aSensors.Count * 2 / 3 || RPGM_combo == 3 && ws.ID == 0 || RPGM_combo == 3 && ws.ID == aSensors.Count / 4 || RPGM_combo == 3 && ws.ID == aSensors.Count / 2 || RPGM_combo == 3 && ws.ID == aSensors.Count * 3 / 4)
                        {
                            // A leader with no energy neither moves nor changes direction, and the
                            // follower check below skips its group.
                            if (ws.ResidualEnergy > 0) //if the sensor has energy
                       {
                            // Captured before the edge handling below can replace dx and dy, so
                            // followers copy the step the leader actually took, not its next
                            // velocity.
                            step_dx = ws.dx;
                            step_dy = ws.dy;
                            // The int cast drops any fraction, so a dx of 2.7 moves x by 2.
                            ws.x += (int)ws.dx;
                            ws.y += (int)ws.dy;
                           
                            
                            str_direc="";
                            // Adds the truncated length of the step: dx 3, dy 4 adds 5; dx 1, dy 1
                            // adds 1.
                            ws.distance += (int)Math.Sqrt(ws.dx * ws.dx + ws.dy * ws.dy);
                            // Average distance per step since the start, which assumes counter is
                            // at least 1.
                            ws.speed = ws.distance / counter;
                          
                            // One ns-2 style setdest line with the new position and average speed.
                            str_sen_info += "WSN at " + counter + " \"sensor_(" + ws.ID + ") setdest " + ws.x + " " + ws.y + " " + ws.speed + "\"\n" ;

                            if (generate_scenario)
                            {
                                
                            // Field is 20 to 520 on both axes (1000/2+20). A leader past an edge
                            // gets a new magnitude from the random generator, signed to point back
                            // inward. A leader inside keeps its velocity.
                            if (ws.x < 20) { ws.dx = random.Next(minspeed, maxspeed); }
                                else if (ws.x > (1000/2+20)) { ws.dx = -random.Next(minspeed, maxspeed); }
                            if (ws.y < 20) { ws.dy = random.Next(minspeed, maxspeed); }
                                else if (ws.y > (1000/2+20)) { ws.dy = -random.Next(minspeed, maxspeed); }
                                // One line per leader per step is appended; the first step starts
                                // the file afresh, so generating again replaces the old rows.
                                str_direc = ws.dx + " " + ws.dy;
                                using (fs_rand_dir = new FileStream(location + "\\inc_sen_" + ws.ID + "_.txt", counter == 1 ? FileMode.Create : FileMode.Append))
                                using (sw_rand_dir = new StreamWriter(fs_rand_dir, Encoding.UTF8))
                                {
                                    sw_rand_dir.WriteLine(str_direc);
                                }
                            }
                            else if (read_scenario)
                            {
                                // Placeholder values that are overwritten from the file row before
                                // use.
                                X_dir = 0;
                                Y_dir = 0;

                                

                                // Sized for simulation_duration rows of dx and dy. Rows the file
                                // does not fill stay 0.
                                arr_dir = new int[simulation_duration, 2];
                                
                                // Reads the file written by a generating run for this leader, one
                                // "dx dy" pair per line, split on a single space.
                                using (sr_result_r = new StreamReader(location + "\\inc_sen_" + ws.ID + "_.txt"))
                                {
                                    int counter0 = 0;
                                    while (!sr_result_r.EndOfStream)
                                    {
                                        string str = sr_result_r.ReadLine();
                                        string[] words = str.Split(' ');
                                        for (int index = 0; index < 2; index++)
                                        {
                                            // int.Parse means the saved values must be whole
                                            // numbers, as the generating branch writes them.
                                            arr_dir[counter0, index] = int.Parse(words[index]);
                                        } // end for
                                        counter0++;
                                    }
                                } // end using

                                // Replay picks row counter-1: generation writes a row for every
                                // step from counter 1, and missing rows read as 0.
                                X_dir = arr_dir[counter - 1, 0];
                                Y_dir = arr_dir[counter - 1, 1];

                                // Replay applies the saved velocity only at the same edges where
                                // generation would have drawn one, so inside the field the leader
                                // keeps moving as before.
                                if (ws.x < 20)
                                {
                                    ws.dx = X_dir;
                                }
                                else if (ws.x > (1000 / 2 + 20)) { ws.dx = X_dir; }
                                if (ws.y < 20) { ws.dy = Y_dir;}
                                else if (ws.y > (1000 / 2 + 20)) { ws.dy = Y_dir; }
                            }

                            // Heading in degrees, counted with y pointing down: dy>0 gives 270 and
                            // dy<0 gives 90. For dx 3, dy 3, Atan gives 45, so the direction is
                            // 315. If dx and dy are both 0, direction keeps its old value.
                            if (ws.dx == 0)
                            {
                                if (ws.dy > 0) ws.direction = 270;
                                else if (ws.dy < 0) ws.direction = 90;
                            }
                            else if (ws.dy == 0)
                            {
                                if (ws.dx > 0) ws.direction = 0;
                                else if (ws.dx < 0) ws.direction = 180;
                            }
                            else if (ws.dx > 0 && ws.dy > 0) { ws.direction = 360 - (double)(Math.Atan(ws.dy / ws.dx) * 180 / Math.PI); }
                            else if (ws.dx < 0 && ws.dy < 0) { ws.direction = 180 - (double)(Math.Atan(ws.dy / ws.dx) * 180 / Math.PI); }
                            else if (ws.dx < 0 && ws.dy > 0) { ws.direction = 180 + (double)(Math.Atan(ws.dy / -ws.dx) * 180 / Math.PI); }
                            else if (ws.dx > 0 && ws.dy < 0) { ws.direction = -(double)(Math.Atan(ws.dy / ws.dx) * 180 / Math.PI); }
                        }
                    }

                    // Scans every sensor as a possible follower of ws. The condition below matches
                    // only when ws is a leader.
                    foreach (WirelessSensor ws_peer in aSensors)
                    {
                        // Followers lie strictly between their leader and the next leader. With 10
                        // sensors and combo 1, leader 0 leads 1 to 4 and leader 5 leads 6 to 9.
                        // Combo 0 gives all sensors but 0 to leader 0.
                        if (RPGM_combo == 0 && ws.ID == 0 && ws_peer.ID != 0 ||
                            RPGM_combo == 1 && ws.ID == 0 && ws_peer.ID > 0 && ws_peer.ID < aSensors.Count / 2 ||
                            RPGM_combo == 1 && ws.ID == aSensors.Count / 2 && ws_peer.ID > aSensors.Count / 2 ||
                            RPGM_combo == 2 && ws.ID == 0 && ws_peer.ID > 0 && ws_peer.ID < aSensors.Count / 3 ||
                            RPGM_combo == 2 && ws.ID == aSensors.Count / 3 && ws_peer.ID > aSensors.Count / 3 &&
                         ws_peer.ID < aSensors.Count * 2 / 3 || RPGM_combo == 2 && ws.ID == aSensors.Count * 2 / 3 && ws_peer.ID > aSensors.Count * 2 / 3 || RPGM_combo == 3 &&
                                      ws.ID == 0 && ws_peer.ID > 0 && ws_peer.ID < aSensors.Count / 4 || RPGM_combo == 3 && ws.ID == aSensors.Count / 4 && ws_peer.ID > aSensors.Count / 4 &&
                              ws_peer.ID < aSensors.Count / 2 || RPGM_combo == 3 && ws.ID == aSensors.Count / 2 && ws_peer.ID > aSensors.Count / 2 && ws_peer.ID < aSensors.Count * 3 / 4 ||
                              RPGM_combo == 3 && ws.ID == aSensors.Count * 3 / 4 && ws_peer.ID > aSensors.Count * 3 / 4)

                        {
                            // Both the leader and the follower must have energy.
                            if (ws.ResidualEnergy > 0 && ws_peer.ResidualEnergy > 0) //if the sensor has energy
                            {
                                // Followers take the leader's step of this call, and distance and
                                // heading below use that step too.
                                ws_peer.x += (int)step_dx;
                                ws_peer.y += (int)step_dy;
                              
                                // The follower's distance grows by the leader's step length, even
                                // if its own dx and dy differ.
                                ws_peer.distance += (int)Math.Sqrt(step_dx * step_dx + step_dy * step_dy);
                                // The same per-step average as for leaders, based on the
                                // follower's own accumulated distance.
                                ws_peer.speed = ws_peer.distance / counter;
                            
                                str_sen_info += "WSN at " + counter + " \"sensor_(" + ws_peer.ID + ") setdest " + ws_peer.x + " " + ws_peer.y + " " + ws_peer.speed + "\"\n" ;
                             
                                // The same heading cases as the leader branch.
                                if (step_dx == 0)
                                {
                                    if (step_dy > 0) ws_peer.direction = 270;
                                    else if (step_dy < 0) ws_peer.direction = 90;
                                }
                                else if (step_dy == 0)
                                {
                                    if (step_dx > 0) ws_peer.direction = 0;
                                    else if (step_dx < 0) ws_peer.direction = 180;
                                }
                                else if (step_dx > 0 && step_dy > 0) { ws_peer.direction = 360 - (double)(Math.Atan(step_dy / step_dx) * 180 / Math.PI); }
                                else if (step_dx < 0 && step_dy < 0) { ws_peer.direction = 180 - (double)(Math.Atan(step_dy / step_dx) * 180 / Math.PI); }
                                else if (step_dx < 0 && step_dy > 0) { ws_peer.direction = 180 + (double)(Math.Atan(step_dy / -step_dx) * 180 / Math.PI); }
                                else if (step_dx > 0 && step_dy < 0) { ws_peer.direction = -(double)(Math.Atan(step_dy / step_dx) * 180 / Math.PI); }

                            }
                        }
                    }

                }
                // gen_scenario only controls this summary file. It is separate from
                // generate_scenario, which controls the per-sensor velocity files.
                if (aSensors.Count != 0 && gen_scenario)
                {
                    // Appended on every call and never recreated, so rows from earlier runs stay
                    // in the file.
                    using (FileStream fs_info = new FileStream(location + "\\RPGM_sensors.txt", FileMode.Append))
                    using (StreamWriter sw_info = new StreamWriter(fs_info, Encoding.UTF8))
                    {
                        // Every trace line already ends in a newline, so WriteLine leaves a blank
                        // line between steps.
                        sw_info.WriteLine(str_sen_info);
                        
                    }
                }
            }//end of the main method


            /// <summary>
            /// Moves every sensor that has energy along its current velocity. A sensor leaving the
            /// top or bottom edge is put back at the opposite edge on a lane, chosen at random or
            /// replayed.
            /// </summary>
            public void FW_Update(int maxspeed, int minspeed, int counter, int No_roads, string location, bool gen_scenario, bool generate_scenario, bool read_scenario, int simulation_duration)
            {
                // Lane spacing in x: with 5 roads, lanes are 100 apart starting at x = 20.
                // No_roads must be nonzero.
                int space = 500 / No_roads;
                string str_sen_info = "";
                string str_direc;
                FileStream fs_rand_dir;
                StreamWriter sw_rand_dir;

                int X_dir;
                int Y_dir;
                StreamReader sr_result_r;
                int[,] arr_dir;


                // Unlike the group model, every sensor with energy moves and there are no leaders.
                foreach (WirelessSensor ws in aSensors)
                {
                    // A sensor with no energy stays put and gets no trace line.
                    if (ws.ResidualEnergy > 0) //if the sensor has energy
                    {
                        // Fractions of dx and dy are dropped by the int casts.
                        ws.x += (int)ws.dx;
                        ws.y += (int)ws.dy;
                        str_direc = "";
                        // Truncated step length added to the running distance, as in the group
                        // model.
                        ws.distance += (int)Math.Sqrt(ws.dx * ws.dx + ws.dy * ws.dy);
                        ws.speed = ws.distance / counter;
                        // The trace records the position reached before any wrap below, so a
                        // wrapped sensor's new lane shows up only on the next step.
                        str_sen_info += "WSN at " + counter + " \"sensor_(" + ws.ID + ") setdest " + ws.x + " " + ws.y + " " + ws.speed + "\"\n";

                          if (generate_scenario)
                            {
                            // A sensor that went above y = 20 restarts at the bottom (y 520)
                            // moving up, on one of the upper lane indices. With 5 roads these
                            // start at (5+1)/2 = 3.
                            if (ws.y < 20)
                            {
                                // Lane index times spacing plus the 20 margin gives x. With 5
                                // roads, index 4 gives 420.
                                ws.x = 20 + random.Next((No_roads + 1) / 2, (No_roads + 1)) * space;
                                ws.y = 1000/2+20;
                                ws.dy = -random.Next(minspeed, maxspeed);
                            }
                            else if (ws.y > 1000/2+20)
                            {
                                // A sensor that went below y = 520 restarts at the top (y 20)
                                // moving down, on one of the lower lane indices, starting from 0.
                                ws.x = 20 + random.Next(0, (No_roads + 1) / 2) * space;
                                ws.y = 20;
                                ws.dy = random.Next(minspeed, maxspeed);
                            }
                            // The record stores the lane x position, not dx, and replay assigns it
                            // back to x. Only dy is stored, so dx stays whatever it was before.
                            // The first step starts the file afresh.
                            str_direc = ws.x + " " + ws.dy;
                            // Each step appends one "x dy" row for this sensor, whether or not it
                            // wrapped.
                            using (fs_rand_dir = new FileStream(location + "\\inc_sen_" + ws.ID + "_.txt", counter == 1 ? FileMode.Create : FileMode.Append))
                            using (sw_rand_dir = new StreamWriter(fs_rand_dir, Encoding.UTF8))
                            {
                                sw_rand_dir.WriteLine(str_direc);
                            }
                        }
                        else if (read_scenario)
                        {
                            X_dir = 0;
                            Y_dir = 0;



                            // One row per step, with x and dy as ints. Unfilled rows stay 0.
                            arr_dir = new int[simulation_duration, 2];

                            // Loads the rows a generating run saved, reading the whole file again
                            // on every call.
                            using (sr_result_r = new StreamReader(location + "\\inc_sen_" + ws.ID + "_.txt"))
                            {
                                int counter0 = 0;
                                while (!sr_result_r.EndOfStream)
                                {
                                    string str = sr_result_r.ReadLine();
                                    string[] words = str.Split(' ');
                                    for (int index = 0; index < 2; index++)
                                    {
                                        arr_dir[counter0, index] = int.Parse(words[index]);
                                    } // end for
                                    counter0++;
                                }
                            } // end using

                            // Row counter-1 holds the values written on the same step of the
                            // generating run.
                            X_dir = arr_dir[counter - 1, 0];
                            Y_dir = arr_dir[counter - 1, 1];

                            // The saved lane x and dy are applied only when the sensor crosses an
                            // edge, matching where generation drew them.
                            if (ws.y < 20)
                            {
                                ws.x = X_dir;
                                ws.y = 1000 / 2 + 20;
                                ws.dy = Y_dir;
                            }
                            else if (ws.y > 1000/2+20)
                            {
                                ws.x = X_dir;
                                ws.y = 20;
                                ws.dy = Y_dir;
                            }
                        }

                        // The same heading rules as the group model. In this model dx is never
                        // changed, so heading follows only dy when dx is 0.
                        if (ws.dx == 0)
                        {
                            if (ws.dy > 0) ws.direction = 270;
                            else if (ws.dy < 0) ws.direction = 90;
                        }
                        else if (ws.dy == 0)
                        {
                            if (ws.dx > 0) ws.direction = 0;
                            else if (ws.dx < 0) ws.direction = 180;
                        }
                        else if (ws.dx > 0 && ws.dy > 0) { ws.direction = 360 - (double)(Math.Atan(ws.dy / ws.dx) * 180 / Math.PI); }
                        else if (ws.dx < 0 && ws.dy < 0) { ws.direction = 180 - (double)(Math.Atan(ws.dy / ws.dx) * 180 / Math.PI); }
                        else if (ws.dx < 0 && ws.dy > 0) { ws.direction = 180 + (double)(Math.Atan(ws.dy / -ws.dx) * 180 / Math.PI); }
                        else if (ws.dx > 0 && ws.dy < 0) { ws.direction = -(double)(Math.Atan(ws.dy / ws.dx) * 180 / Math.PI); }
                    }
                }

                // The summary is written only when gen_scenario is set, and only if there are
                // sensors.
                if (aSensors.Count != 0 && gen_scenario)
                {
                    // Appended on every call. A blank line separates steps because each trace line
                    // already ends in a newline.
                    using (FileStream fs_info = new FileStream(location + "\\Freeway_sensors.txt", FileMode.Append))
                    using (StreamWriter sw_info = new StreamWriter(fs_info, Encoding.UTF8))
                    {
                        sw_info.WriteLine(str_sen_info);
                    }
                }
            }//end of the main method
        }
    }
}
