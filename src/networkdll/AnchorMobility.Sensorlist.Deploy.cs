/*
 * Adds at most one wireless sensor per call to a shared list, either drawing its start position
 * and velocity from a caller-supplied Random or reading them back from two per-sensor text files.
 * Each deploy variant picks a direction, and in generate mode places the sensor by its own rule
 * and writes "X Y" to topo_sen_ID_.txt and "vx vy" to disp_sen_ID_.txt. In read mode it parses
 * those same two files. Generate mode must therefore have run for an ID in the same folder before
 * read mode can load it. When gen_scenario is set, either mode also appends the coordinates to a
 * summary file for the model.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using System.Threading;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;

namespace networkdll
{
    public partial class AnchorMobility
    {
        public partial class Sensorlist
        {
            /// <summary>
            /// Holds the WirelessSensor objects built by the deploy methods, in call order; each
            /// call appends and none removes.
            /// </summary>
            public ArrayList aSensors;
            /// <summary>
            /// Built with the parameterless Mutex constructor, so it starts unowned; the deploy
            /// methods here do not acquire it.
            /// </summary>
            public Mutex mutexSensor;
            private int iMaxX;
            private int iMaxY;
            /// <summary>
            /// Shared generator from the caller. Every method here draws from it, so the order of
            /// deploy calls decides which values each sensor gets, and a seeded Random gives a
            /// repeatable layout.
            /// </summary>
            private Random random;

            /// <summary>
            /// Must run before any deploy call: it creates the empty sensor list and the mutex, and
            /// stores the generator the deploy methods draw from.
            /// </summary>
            public Sensorlist(int iMaxX, int iMaxY, Random r)
            {
                this.iMaxX = iMaxX;
                this.iMaxY = iMaxY;
                this.random = r;
                aSensors = new ArrayList();
                mutexSensor = new Mutex();
            }

            // random waypoint, modified random waypoint, random direction and modified boundless mobility models
            public void deploy(int maxspeed, int minspeed, int ID, string location, int scenario, bool gen_scenario, double initialenergy, bool generate_scenario, bool read_scenario)
            {
                // If generate_scenario and read_scenario are both true, only the generate branch
                // runs. If both are false, no sensor is added, but the direction draw has still
                // consumed a value from random.
                string scenario_name = "";

                // Next(4) returns 0 to 3, one of the four diagonal directions. This draw happens
                // even in read mode, so the Random sequence advances the same way whichever branch
                // runs.
                int SignX = random.Next(4);
                int speedx_direction = 0;
                int speedy_direction = 0;
                // The name only chooses the summary file; positions and speeds do not depend on
                // scenario. A value outside 0 to 3 leaves the name empty, so the summary file
                // becomes "_sensors.txt".
                if (scenario == 0)
                    scenario_name = "Random_Waypoint";
                else if (scenario == 1)
                    scenario_name = "Modified_Random_Waypoint";
                else if (scenario == 2)
                    scenario_name = "Random_Direction";
                else if (scenario == 3)
                    scenario_name = "Modified_Boundless";

                // Each case gives a diagonal pair of signs. For example SignX 2 gives (-1, +1),
                // and with speed draws 4 and 3 the sensor moves with vx -4, vy 3.
                if (SignX == 0)
                {
                    speedx_direction = 1;
                    speedy_direction = 1;
                }
                else if (SignX == 1)
                {
                    speedx_direction = 1;
                    speedy_direction = -1;
                }
                else if (SignX == 2)            // for sensor maobility
                {
                    speedx_direction = -1;
                    speedy_direction = 1;
                }
                else if (SignX == 3)
                {
                    speedx_direction = -1;
                    speedy_direction = -1;
                }
                // Generate mode: random position and speed, saved so a later read-mode run can
                // rebuild the same sensor.
                if (generate_scenario == true)
                {
                    string topo, disp;
                    topo = "";
                    disp = "";

                    // Next's upper bound is exclusive, so X and Y fall in 30..499 and each speed
                    // magnitude in minspeed..maxspeed-1. Equal bounds give exactly minspeed, and
                    // minspeed greater than maxspeed makes Next throw ArgumentOutOfRangeException.
                    int sensorX = random.Next(30, 500);
                    int sensorY = random.Next(30, 500);
                    int vx = speedx_direction * random.Next(minspeed, maxspeed);
                    int vy = speedy_direction * random.Next(minspeed, maxspeed);

                    // The sensor enters the list before the files are written, so if a write
                    // throws the sensor stays in aSensors without saved files.
                    aSensors.Add(new WirelessSensor(ID, sensorX, sensorY, vx, vy, 0, initialenergy));

                    // Single-space format the read branch splits on; for example X 120, Y 45 is
                    // stored as "120 45", and velocity -4, 3 as "-4 3".
                    topo = sensorX + " " + sensorY;
                    disp = vx + " " + vy;

                    // FileMode.Create replaces any earlier file for this ID. Encoding.UTF8 writes
                    // a byte order mark, which the StreamReader in read mode detects and skips by
                    // default.
                    using (System.IO.FileStream fs = new System.IO.FileStream(location + "\\" + "topo_sen_" + ID + "_.txt", System.IO.FileMode.Create))
                        using (System.IO.StreamWriter writer = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                            writer.WriteLine(topo);
                    using (System.IO.FileStream fs = new System.IO.FileStream(location + "\\" + "disp_sen_" + ID + "_.txt", System.IO.FileMode.Create))
                        using (System.IO.StreamWriter writer = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                            writer.WriteLine(disp);

                    // Append creates the file if needed and adds two lines per sensor. ID 3 at
                    // (120, 45) gives "Sensor_(3) set X_ 120" and then "Sensor_(3) set Y_ 45",
                    // split by the embedded "\n".
                    if (gen_scenario == true)
                        using (System.IO.FileStream fs = new System.IO.FileStream(location + "\\" + scenario_name + "_sensors.txt", System.IO.FileMode.Append))
                            using (System.IO.StreamWriter writer = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                                writer.WriteLine("Sensor_(" + ID + ") set X_ " + sensorX + "\nSensor_(" + ID + ") set Y_ " + sensorY);
                }
                else if (read_scenario == true)
                {
                    // Read mode takes position and velocity only from the files and draws nothing
                    // more from random after the direction draw.
                    int sensorX = 0;
                    int sensorY = 0;
                    int vx = 0;
                    int vy = 0;
                    string topo, disp;
                    topo = "";
                    disp = "";
                    // A missing file throws FileNotFoundException. An empty file makes ReadLine
                    // return null, so Split throws NullReferenceException. A non-integer token
                    // throws FormatException. Tokens after the second are ignored.
                    using (StreamReader sr = new StreamReader(location + "\\" + "topo_sen_" + ID + "_.txt"))
                    {
                        topo = sr.ReadLine();
                        string[] values = topo.Split(' ');
                        sensorX = int.Parse(values[0]);
                        sensorY = int.Parse(values[1]);
                    }
                    using (StreamReader sr = new StreamReader(location + "\\" + "disp_sen_" + ID + "_.txt"))
                    {
                        disp = sr.ReadLine();
                        string[] values = disp.Split(' ');
                        vx = int.Parse(values[0]);
                        vy = int.Parse(values[1]);
                    }

                    // Energy comes from the initialenergy argument, not from the files, so a
                    // replay can change it while keeping positions.
                    aSensors.Add(new WirelessSensor(ID, sensorX, sensorY, vx, vy, 0, initialenergy));
                    // In read mode this logs the loaded coordinates, so the summary file matches
                    // the replayed layout.
                    if (gen_scenario == true)
                        using (System.IO.FileStream fs = new System.IO.FileStream(location + "\\" + scenario_name + "_sensors.txt", System.IO.FileMode.Append))
                            using (System.IO.StreamWriter writer = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                                writer.WriteLine("Sensor_(" + ID + ") set X_ " + sensorX + "\nSensor_(" + ID + ") set Y_ " + sensorY);
                }
            }

            /// <summary>
            /// Grid variant: sensors start at road intersections and move along one axis.
            /// </summary>
            public void MH_deploy(int maxspeed, int minspeed, int ID, int No_roads, string location, bool gen_scenario, double initialenergy, bool generate_scenario, bool read_scenario)
            {
                // Integer division: 4 roads give a width of 125, 3 roads give 166. A No_roads of 0
                // throws DivideByZeroException before anything is drawn.
                int MH_roadwidth = 500 / No_roads;

                // Next(1, 5) yields 1 to 4, one axis-aligned direction each, so one velocity
                // component is always zero.
                int dirx = random.Next(1, 5);
                int speedx_direction = 0;
                int speedy_direction = 0;
                if (dirx == 1)
                {
                    speedx_direction = 1;
                    speedy_direction = 0;
                }
                else if (dirx == 2)
                {
                    speedx_direction = -1;
                    speedy_direction = 0;
                }
                else if (dirx == 3)
                {
                    speedx_direction = 0;
                    speedy_direction = 1;
                }
                else if (dirx == 4)
                {
                    speedx_direction = 0;
                    speedy_direction = -1;
                }
                if (generate_scenario == true)
                {
                    string topo, disp;
                    topo = "";
                    disp = "";

                    // The road index runs from 0 to No_roads inclusive. With 4 roads X and Y are
                    // each one of 20, 145, 270, 395, 520, so every start point lies on an
                    // intersection, including the road at 520.
                    int sensorX = 20 + random.Next(0, No_roads + 1) * MH_roadwidth;
                    int sensorY = 20 + random.Next(0, No_roads + 1) * MH_roadwidth;
                    // Both speed draws happen even for the zero component, so each generated
                    // sensor consumes two speed values from random.
                    int vx = speedx_direction * random.Next(minspeed, maxspeed);
                    int vy = speedy_direction * random.Next(minspeed, maxspeed);

                    aSensors.Add(new WirelessSensor(ID, sensorX, sensorY, vx, vy, 0, initialenergy));

                    topo = sensorX + " " + sensorY;
                    disp = vx + " " + vy;

                    using (System.IO.FileStream fs = new System.IO.FileStream(location + "\\" + "topo_sen_" + ID + "_.txt", System.IO.FileMode.Create))
                        using (System.IO.StreamWriter writer = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                            writer.WriteLine(topo);

                    using (System.IO.FileStream fs = new System.IO.FileStream(location + "\\" + "disp_sen_" + ID + "_.txt", System.IO.FileMode.Create))
                        using (System.IO.StreamWriter writer = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                            writer.WriteLine(disp);

                    // The summary file name is fixed here, not taken from a scenario number.
                    if (gen_scenario == true)
                        using (System.IO.FileStream fs = new System.IO.FileStream(location + "\\" + "Manhattan_sensors.txt", System.IO.FileMode.Append))
                            using (System.IO.StreamWriter writer = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                                writer.WriteLine("Sensor_(" + ID + ") set X_ " + sensorX + "\nSensor_(" + ID + ") set Y_ " + sensorY);
                }
                else if (read_scenario == true)
                {
                    int sensorX = 0;
                    int sensorY = 0;
                    int vx = 0;
                    int vy = 0;
                    string topo, disp;
                    topo = "";
                    disp = "";
                    // Same file format and failure behaviour as the read branch of deploy.
                    using (StreamReader sr = new StreamReader(location + "\\" + "topo_sen_" + ID + "_.txt"))
                    {
                        topo = sr.ReadLine();
                        string[] values = topo.Split(' ');
                        sensorX = int.Parse(values[0]);
                        sensorY = int.Parse(values[1]);
                    }
                    using (StreamReader sr = new StreamReader(location + "\\" + "disp_sen_" + ID + "_.txt"))
                    {
                        disp = sr.ReadLine();
                        string[] values = disp.Split(' ');
                        vx = int.Parse(values[0]);
                        vy = int.Parse(values[1]);
                    }

                    aSensors.Add(new WirelessSensor(ID, sensorX, sensorY, vx, vy, 0, initialenergy));
                    if (gen_scenario == true)
                        using (System.IO.FileStream fs = new System.IO.FileStream(location + "\\" + "Manhattan_sensors.txt", System.IO.FileMode.Append))
                            using (System.IO.StreamWriter writer = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                                writer.WriteLine("Sensor_(" + ID + ") set X_ " + sensorX + "\nSensor_(" + ID + ") set Y_ " + sensorY);
                }
            }

            /// <summary>
            /// Two-way road variant: the lower half of the road indices carries sensors moving in
            /// +Y, the upper half sensors moving in -Y, with X fixed.
            /// </summary>
            public void FW_deploy(int maxspeed, int minspeed, int ID, int No_roads, string location, bool gen_scenario, double initialenergy, bool generate_scenario, bool read_scenario)
            {
                // Same integer width as the grid variant; No_roads of 0 throws
                // DivideByZeroException.
                int FW_roadwidth = 500 / No_roads;

                // The lane and position are drawn here before the mode check, so read mode also
                // consumes these values from random and then discards them.
                int dirx = random.Next(2);
                int sensorX = 20;
                int sensorY = 20;
                int directionx = 0;
                int directiony = 0;
                if (dirx == 0)
                {
                    directionx = 0;
                    directiony = 1;
                    // Indices 0 to (No_roads+1)/2 - 1. With 4 roads, (4+1)/2 is 2, so X is 20 or
                    // 145 and Y is 20..499.
                    sensorX = 20 + random.Next(0, (No_roads + 1) / 2) * FW_roadwidth;
                    sensorY = random.Next(20, 500);

                }
                else if (dirx == 1)
                {
                    directionx = 0;
                    directiony = -1;
                    // Indices (No_roads+1)/2 to No_roads. With 4 roads X is 270, 395 or 520 and Y
                    // is 40..519. With 1 road the two halves give X 20 and X 520.
                    sensorX = 20 + random.Next((No_roads + 1) / 2, (No_roads + 1)) * FW_roadwidth;
                    sensorY = random.Next(40, 500 + 20);
                }

                if (generate_scenario == true)
                {
                    string topo, disp;
                    topo = "";
                    disp = "";

                    // directionx is 0 in both lanes, so vx is always 0, yet the draw still
                    // consumes a value.
                    int vx = directionx * random.Next(minspeed, maxspeed);
                    int vy = directiony * random.Next(minspeed, maxspeed);

                    topo = sensorX + " " + sensorY;
                    disp = vx + " " + vy;

                    aSensors.Add(new WirelessSensor(ID, sensorX, sensorY, vx, vy, 0, initialenergy));

                    using (System.IO.FileStream fs = new System.IO.FileStream(location + "\\" + "topo_sen_" + ID + "_.txt", System.IO.FileMode.Create))
                        using (System.IO.StreamWriter writer = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                            writer.WriteLine(topo);

                    using (System.IO.FileStream fs = new System.IO.FileStream(location + "\\" + "disp_sen_" + ID + "_.txt", System.IO.FileMode.Create))
                        using (System.IO.StreamWriter writer = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                            writer.WriteLine(disp);

                    if (gen_scenario == true)
                        using (System.IO.FileStream fs = new System.IO.FileStream(location + "\\" + "Freeway_sensors.txt", System.IO.FileMode.Append))
                            using (System.IO.StreamWriter writer = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                                writer.WriteLine("Sensor_(" + ID + ") set X_ " + sensorX + "\nSensor_(" + ID + ") set Y_ " + sensorY);
                }
                else if (read_scenario == true)
                {
                    // Separate locals keep the parsed file values apart from the position drawn
                    // above, which read mode does not use.
                    int sensorX1 = 0;
                    int sensorY1 = 0;
                    int vx1 = 0;
                    int vy1 = 0;
                    string topo, disp;
                    topo = "";
                    disp = "";

                    using (StreamReader sr = new StreamReader(location + "\\" + "topo_sen_" + ID + "_.txt"))
                    {
                        topo = sr.ReadLine();
                        string[] values = topo.Split(' ');
                        sensorX1 = int.Parse(values[0]);
                        sensorY1 = int.Parse(values[1]);
                    }
                    using (StreamReader sr = new StreamReader(location + "\\" + "disp_sen_" + ID + "_.txt"))
                    {
                        disp = sr.ReadLine();
                        string[] values = disp.Split(' ');
                        vx1 = int.Parse(values[0]);
                        vy1 = int.Parse(values[1]);
                    }

                    aSensors.Add(new WirelessSensor(ID, sensorX1, sensorY1, vx1, vy1, 0, initialenergy));
                    if (gen_scenario == true)
                        using (System.IO.FileStream fs = new System.IO.FileStream(location + "\\" + "Freeway_sensors.txt", System.IO.FileMode.Append))
                            using (System.IO.StreamWriter writer = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                                writer.WriteLine("Sensor_(" + ID + ") set X_ " + sensorX1 + "\nSensor_(" + ID + ") set Y_ " + sensorY1);
                }
            }

            /// <summary>
            /// Group variant: ID and Nosensors split sensors into up to four areas, and the whole
            /// group shares one random diagonal direction sign per call.
            /// </summary>
            public void RPGM_deploy(int maxspeed, int minspeed, int ID, int RPGM_combo, string location, bool gen_scenario, int Nosensors, double initialenergy, bool generate_scenario, bool read_scenario)
            {
                // Draw order is the sign, a default 30..499 position, then a second position when
                // RPGM_combo is 0 to 3. Any other combo keeps the default position.
                int SignX = random.Next(4);
                int sensorX = random.Next(30, 500);
                int sensorY = random.Next(30, 500);

                // Combo 0 puts every sensor in the lower square, X and Y in 30..249.
                if (RPGM_combo == 0)
                {
                    sensorX = random.Next(30, 250);
                    sensorY = random.Next(30, 250);
                }
                else if (RPGM_combo == 1)
                {
                    // Integer half: with Nosensors 10, IDs 0 to 4 go to the lower square, and IDs
                    // 5 and up get X 290..509 with Y 30..249.
                    if (ID < Nosensors / 2)
                    {
                        sensorX = random.Next(30, 250);
                        sensorY = random.Next(30, 250);
                    }
                    else if (!(ID < Nosensors / 2))
                    {
                        sensorX = random.Next(290, 510);
                        sensorY = random.Next(30, 250);
                    }
                }
                else if (RPGM_combo == 2)
                {
                    // Thirds by integer division: with Nosensors 10, 10/3 is 3 and 20/3 is 6. IDs
                    // 0-2 go low-left, 3-5 high-X, and 6 and up high-Y.
                    if (ID < (Nosensors / 3))
                    {
                        sensorX = random.Next(30, 250);
                        sensorY = random.Next(30, 250);
                    }
                    else if (ID >= (Nosensors / 3) && ID < (Nosensors * 2 / 3))
                    {
                        sensorX = random.Next(290, 510);
                        sensorY = random.Next(30, 250);
                    }
                    else if (!(ID < (Nosensors * 2 / 3)))
                    {
                        sensorX = random.Next(30, 250);
                        sensorY = random.Next(290, 510);
                    }
                }
                else if (RPGM_combo == 3)
                {
                    // Quarters: with Nosensors 10 the cut points are 2, 5 and 7. IDs 0-1 go
                    // low-left, 2-4 high-X, 5-6 high-Y, and 7-9 have both coordinates in 290..509.
                    if (ID < Nosensors / 4)
                    {
                        sensorX = random.Next(30, 250);
                        sensorY = random.Next(30, 250);
                    }
                    else if (ID >= Nosensors / 4 && ID < Nosensors / 2)
                    {
                        sensorX = random.Next(290, 510);
                        sensorY = random.Next(30, 250);
                    }
                    else if (ID >= Nosensors / 2 && ID < (Nosensors * 3 / 4))
                    {
                        sensorX = random.Next(30, 250);
                        sensorY = random.Next(290, 510);
                    }
                    else if (!(ID < (Nosensors * 3 / 4)))
                    {
                        sensorX = random.Next(290, 510);
                        sensorY = random.Next(290, 510);
                    }
                }
                // This uses the same diagonal sign pattern as deploy.
                int speedx_direction = 0;
                int speedy_direction = 0;
                if (SignX == 0)
                {
                    speedx_direction = 1;
                    speedy_direction = 1;
                }
                else if (SignX == 1)
                {
                    speedx_direction = 1;
                    speedy_direction = -1;
                }
                else if (SignX == 2)            // for sensor maobility
                {
                    speedx_direction = -1;
                    speedy_direction = 1;
                }
                else if (SignX == 3)
                {
                    speedx_direction = -1;
                    speedy_direction = -1;
                }

                // Speed ranges and file writes match deploy; only the summary file name differs.
                if (generate_scenario == true)
                {
                    string topo, disp;
                    topo = "";
                    disp = "";
                    // Magnitudes fall in minspeed..maxspeed-1, with the signs from SignX applied.
                    int vx = speedx_direction * random.Next(minspeed, maxspeed);
                    int vy = speedy_direction * random.Next(minspeed, maxspeed);

                    topo = sensorX + " " + sensorY;
                    disp = vx + " " + vy;

                    aSensors.Add(new WirelessSensor(ID, sensorX, sensorY, vx, vy, 0, initialenergy));

                    using (System.IO.FileStream fs = new System.IO.FileStream(location + "\\" + "topo_sen_" + ID + "_.txt", System.IO.FileMode.Create))
                        using (System.IO.StreamWriter writer = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                            writer.WriteLine(topo);

                    using (System.IO.FileStream fs = new System.IO.FileStream(location + "\\" + "disp_sen_" + ID + "_.txt", System.IO.FileMode.Create))
                        using (System.IO.StreamWriter writer = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                            writer.WriteLine(disp);


                    if (gen_scenario == true)
                        using (System.IO.FileStream fs = new System.IO.FileStream(location + "\\" + "RPGM_sensors.txt", System.IO.FileMode.Append))
                            using (System.IO.StreamWriter writer = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                                writer.WriteLine("Sensor_(" + ID + ") set X_ " + sensorX + "\nSensor_(" + ID + ") set Y_ " + sensorY);
                }
                else if (read_scenario == true)
                {
                    // Read mode discards the areas drawn above and uses only the saved files.
                    int sensorX1 = 0;
                    int sensorY1 = 0;
                    int vx1 = 0;
                    int vy1 = 0;
                    string topo, disp;
                    topo = "";
                    disp = "";

                    using (StreamReader sr = new StreamReader(location + "\\" + "topo_sen_" + ID + "_.txt"))
                    {
                        topo = sr.ReadLine();
                        string[] values = topo.Split(' ');
                        sensorX1 = int.Parse(values[0]);
                        sensorY1 = int.Parse(values[1]);
                    }
                    using (StreamReader sr = new StreamReader(location + "\\" + "disp_sen_" + ID + "_.txt"))
                    {
                        disp = sr.ReadLine();
                        string[] values = disp.Split(' ');
                        vx1 = int.Parse(values[0]);
                        vy1 = int.Parse(values[1]);
                    }

                    // Energy again comes from the argument, so a replayed run starts every sensor
                    // with the given initialenergy.
                    aSensors.Add(new WirelessSensor(ID, sensorX1, sensorY1, vx1, vy1, 0, initialenergy));
                    if (gen_scenario == true)
                        using (System.IO.FileStream fs = new System.IO.FileStream(location + "\\" + "RPGM_sensors.txt", System.IO.FileMode.Append))
                            using (System.IO.StreamWriter writer = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
                                writer.WriteLine("Sensor_(" + ID + ") set X_ " + sensorX1 + "\nSensor_(" + ID + ") set Y_ " + sensorY1);
                }
            }
        }
    }
}
