/*
 * Lays out a simulated wireless sensor network and then steps it through time. The constructor
 * copies a long list of settings into public fields and calls BuildNetwork last. BuildNetwork
 * fills the sensor, anchor (Locator), beacon, base-station and adversary lists, either from fixed
 * layouts, from fresh random draws saved as "x y" lines under the scenario folder, or by reading
 * those files back. RunSimulation must come after construction, because it uses those lists. It
 * then loops tick by tick on the shared counter, calling Process every tick. On every
 * slot_duration-th tick, under lock(this), it runs temperature generation, channel, routing, one
 * localization method, sensed data and mobility energy drain, in that order.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Collections;
using System.IO;


namespace networkdll
{
    public partial class AnchorMobility
    {
        public partial class WirelessSensorNetwork
        {

            /// <summary>
            /// Copies each argument into its field, then calls BuildNetwork last. BuildNetwork
            /// reads NoSensors, the scenario flags, the radii and the layout choices, so calling it
            /// earlier would build the network from the field defaults instead of these arguments.
            /// BSSRadius, check_Sec_MP, check_application1 and check_application2 are not
            /// arguments, so they keep their field values unless set from outside.
            /// </summary>
            public WirelessSensorNetwork(int NoSensors,
            int iMaxX, int iMaxY,
            int LocatorRadius, int sensorRadius, int sangle1, int sangle2, int sangle3, int sangle4, int sangle5, int sangle6, int sangle7, int sangle8, int Sweepangle, int stepx, int stepy, bool radio1, bool radio2, int combo1, int combo2, int combo3, int BeaconRadius, int noBeacons, bool checkBeacons, int noMobSensors, int noRLocators, int pausetime, bool staticanchors, bool mobileanchors, 
            int combo4, int thread_sleep, int No_roads, string scenario, bool gen_scenario, bool checkBSS, int RPGM_combo, int no_adversary, bool checkAdversary, int AdversaryRadius,
            int sensormodel, double initialenergy, int Simulation_Duration, bool generate_scenario, bool read_scenario, int slot_duration, double avg_temp,
            double max_temp, double temp_std_dev, string trace_location, bool check_MCL, bool check_IMCL, bool check_MP, bool check_Unsec_kalman, bool check_Sec_kalman, double DOI, int wormholelink, bool checkWormholeAttack, bool checkSybilAttack, bool checkReplyAttack, bool checkSpoofAttack,
            int comboPropagation, double shadowing_reception, double shadowing_std_dv, double shadowing_pathloss, double Packet_Size, double Negotiation_pkt, double Ack_packet, bool checkWormhole_Sybil_Defense, bool checkReplayAttack_Defense, bool checkSpoofingAttack_Defense,
            int Corruption_Unit, double Pkt_Err_Rate, int file_extention, string MCL_location, string IMCL_location, double MP_range, string MP_location, double q, double r_x, double r_y, double r_vx, double r_vy, double ax_noise, double ay_noise, 
            string MCL_kalman_location, string MCL_kalman_secure_location, bool Check_DOI)
            {
                this.RPGM_combo = RPGM_combo;
                this.checkBSS = checkBSS;
                // gen_scenario is stored but never read here; BuildNetwork and RunSimulation test
                // Generate_Scenario, which comes from generate_scenario.
                this.gen_scenario = gen_scenario;
                this.combo4 = combo4;
                this.staticanchors = staticanchors;
                this.mobileanchors = mobileanchors;
                this.radio1 = radio1;
                this.radio2 = radio2;
                this.combo1 = combo1;
                this.combo2 = combo2;
                this.combo3 = combo3;
                this.stepx = stepx;
                this.stepy = stepy;
                // Several arguments are stored under other names: no_adversary becomes
                // NoAdversaries, DOI becomes DegreeOfIrregularity, q becomes ProcessNoise, and
                // r_x, r_y, r_vx, r_vy become the four MeasurementNoise fields.
                this.NoAdversaries = no_adversary;
                this.checkAdversary = checkAdversary;
                this.noBeacons = noBeacons;
                this.checkBeacons = checkBeacons;
                this.noRLocators = noRLocators;
                this.pausetime = pausetime;

                this.iMaxX = iMaxX;
                this.iMaxY = iMaxY;
                this.thread_sleep = thread_sleep;
                this.No_roads = No_roads;
                // These stay null until RunSimulation creates them, so reading sensors.aSensors or
                // locators.aLocators before a run throws NullReferenceException.
                sensors = null;
                locators = null;
                // The seed is the tick count cast to int, which keeps only its low 32 bits. Two
                // networks built at the same tick value get the same random sequence, so they
                // produce the same random layouts.
                Rng = new Random((int)System.DateTime.Now.Ticks);

                this.sensorRadius = sensorRadius;
                this.LocatorRadius = LocatorRadius;
                this.BeaconRadius = BeaconRadius;
                this.AdversaryRadius = AdversaryRadius;
                this.sangle1 = sangle1;
                this.sangle2 = sangle2;
                this.sangle3 = sangle3;
                this.sangle4 = sangle4;
                this.sangle5 = sangle5;
                this.sangle6 = sangle6;
                this.sangle7 = sangle7;
                this.sangle8 = sangle8;
                this.Sweepangle = Sweepangle;
                this.scenario = scenario;
                this.initialenergy = initialenergy;
                this.Simulation_Duration = Simulation_Duration;
                this.Generate_Scenario = generate_scenario;
                this.Read_Scenario = read_scenario;
                this.slot_duration = slot_duration;
                this.avg_temp = avg_temp;
                this.max_temp = max_temp;
                this.temp_std_dev = temp_std_dev;
                this.trace_location = trace_location;
                this.check_MCL = check_MCL;
                this.check_IMCL = check_IMCL;
                this.check_MP = check_MP;
                this.check_Unsec_kalman = check_Unsec_kalman;
                this.check_Sec_kalman = check_Sec_kalman;
                this.DegreeOfIrregularity = DOI;
                this.wormholelink = wormholelink;

                this.checkWormholeAttack = checkWormholeAttack;
                this.checkSybilAttack = checkSybilAttack;
                this.checkReplyAttack = checkReplyAttack;
                this.checkSpoofAttack = checkSpoofAttack;
                this.sensormodel = sensormodel;
                this.comboPropagation = comboPropagation;
                this.shadowing_reception = shadowing_reception;
                this.shadowing_std_dv = shadowing_std_dv;
                this.shadowing_pathloss = shadowing_pathloss;
                this.Packet_Size = Packet_Size;
                this.Negotiation_pkt = Negotiation_pkt;
                this.Ack_packet = Ack_packet;
                this.checkWormhole_Sybil_Defense = checkWormhole_Sybil_Defense;
                this.checkReplayAttack_Defense = checkReplayAttack_Defense;
                this.checkSpoofingAttack_Defense = checkSpoofingAttack_Defense;
                this.Corruption_Unit = Corruption_Unit;
                this.Pkt_Err_Rate = Pkt_Err_Rate;
                this.file_extention = file_extention;
                this.MCL_location = MCL_location;
                this.IMCL_location = IMCL_location;
                this.MP_location = MP_location;
                this.MP_range = MP_range;
                this.ProcessNoise = q;
                this.MeasurementNoiseX = r_x;
                this.MeasurementNoiseY = r_y;
                this.MeasurementNoiseVx = r_vx;
                this.MeasurementNoiseVy = r_vy;
                this.ax_noise = ax_noise;
                this.ay_noise = ay_noise;
                this.MCL_kalman_location = MCL_kalman_location;
                this.MCL_kalman_secure_location = MCL_kalman_secure_location;
                this.Check_DOI = Check_DOI;

                this.noMobSensors = noMobSensors;
                this.NoSensors = NoSensors;
                BuildNetwork();
            }

            /// <summary>
            /// These initialisers matter only for fields the constructor does not overwrite, or for
            /// reads made before construction ends.
            /// </summary>
            public bool gen_scenario = false;

            public bool radio1 = true;
            public bool radio2 = false;

            public bool staticanchors = true;
            public bool mobileanchors = false;

            public int No_roads = 5;
            public int stepx = 1;
            public int stepy = 1;
            public int combo1 = 0;
            public int combo2 = 0;

            public int combo3 = 50;
            public bool checkBSS = false;

            public bool checkAdversary = false;

            public int noBeacons = 50;
            public bool checkBeacons = false;

            public int noMobSensors = 20;
            public int noRLocators = 8;
            public int NoSensors = 10;

            public int NoAdversaries = 10;
            /// <summary>
            /// BSSRadius is fixed at 250 here and is not a constructor argument, so every base
            /// station built below uses 250 unless the field is changed before BuildNetwork runs.
            /// </summary>
            public int iMaxX = 500, iMaxY = 500, thread_sleep = 1000, LocatorRadius = 250, sensorRadius = 50, BeaconRadius = 125,BSSRadius = 250, AdversaryRadius=250;

            /// <summary>
            /// RunSimulation checks bAbort before each tick, and it holds bRunningSimulation true
            /// for the length of its loop.
            /// </summary>
            public bool bRunningSimulation = false, bPaint = false, bPainting = false, bAbort = false, bTesting = false;

            public int iLastUpdated = 0, iProcessTime = 0, iPacketsDelivered = 0;
            public Thread tSimulation = null;
            /// <summary>
            /// Tick counter shared across calls. RunSimulation never resets it, so a second call
            /// resumes where the first stopped, and once it reaches Simulation_Duration the loop
            /// body does not run at all.
            /// </summary>
            public int counter = 0;

            public Sensorlist sensors;
            public Locatorlist locators;

            /// <summary>
            /// BuildNetwork replaces all five lists on each call. Every item is inserted at an
            /// index equal to its running id, which starts at 0 and equals the current Count, so
            /// the list position of each item is its id.
            /// </summary>
            public ArrayList aSensors, aLocators, aBeacons, aBase_Stations, aAdversaries;
            public int combo4, RPGM_combo, pausetime, Sweepangle, sangle1, sangle2, sangle3, sangle4, sangle5, sangle6, sangle7, sangle8;
            public string scenario;
            public DateTime timeStart;
            public Random Rng;
            public int sangle;
            public double initialenergy;
            public int Simulation_Duration;
            public bool Generate_Scenario, Read_Scenario;
            public int slot_duration;
            public double avg_temp, max_temp;
            public double temp_std_dev;
            public string trace_location;
            public bool check_MCL, check_IMCL, check_MP, check_Unsec_kalman, check_Sec_kalman;
            /// <summary>
            /// The constructor never sets these three flags; RunSimulation reads all three, so they
            /// stay false unless assigned from outside.
            /// </summary>
            public bool check_Sec_MP, check_application1, check_application2;
            public double DegreeOfIrregularity;
            public int wormholelink;
            public bool checkWormholeAttack, checkSybilAttack, checkReplyAttack, checkSpoofAttack;
            public int sensormodel, comboPropagation;
            public double shadowing_reception, shadowing_std_dv, shadowing_pathloss;
            public double Packet_Size, Negotiation_pkt, Ack_packet;
            public bool checkWormhole_Sybil_Defense, checkReplayAttack_Defense, checkSpoofingAttack_Defense;
            public int Corruption_Unit;
            public double Pkt_Err_Rate;
            public int file_extention;
            public string MCL_location;
            public string IMCL_location;
            public string MP_location;
            public string MCL_kalman_location;
            public string MCL_kalman_secure_location;
            public double MP_range, ProcessNoise, MeasurementNoiseX, MeasurementNoiseY, MeasurementNoiseVx, MeasurementNoiseVy, ax_noise, ay_noise;
            public bool Check_DOI;

            /// <summary>
            /// Fills the lists in a fixed order: sensors (only when radio1 is set and radio2 is
            /// not), adversaries, static anchors and beacons (only when staticanchors is set and
            /// mobileanchors is not), then base stations. Layout 4 adds its two anchors in the
            /// sensor step. The static-anchor step has no case for combo1 4, so with that layout
            /// those two anchors are the only ones.
            /// </summary>
            public void BuildNetwork()
            {
                aSensors = new ArrayList();
                aLocators = new ArrayList();
                aBeacons = new ArrayList();
                aBase_Stations = new ArrayList();
                aAdversaries = new ArrayList();


                //Creating the anchors as computed above
                if (radio1 == true && radio2 == false)
                {
                    // Fixed test layout. It ignores Generate_Scenario and Read_Scenario, and it
                    // always builds 2 anchors and 25 sensors.
                    if (combo1 == 4)
                    {
                        int ai = 0;
                        // ai takes the values 0 and 1, and each inserts one anchor, so the loop
                        // runs exactly twice, giving anchors at (20,520) and (520,520).
                        while (aLocators.Count < 2)
                        {
                            if (ai == 0)
                            {
                                Locator op = new Locator(ai, 20, 520, LocatorRadius, sangle1, initialenergy);
                                aLocators.Insert(ai, op);

                            }
                            else if (ai == 1)
                            {
                                Locator op = new Locator(ai, 520, 520, LocatorRadius, sangle2, initialenergy);
                                aLocators.Insert(ai, op);

                            }

                            ai = ai + 1;
                        }

                        int sid = 0;
                        int ssx = 50 + 20;
                        int ssy = 50 + 20;
                        // Trace: ssx starts at 70 and moves by 100 through 170, 270, 370 and 470.
                        // At 470 the test 470 < 430 fails, so x returns to 70 and y grows by 100.
                        // This gives a 5 by 5 grid with x and y each in {70, 170, 270, 370, 470}.
                        while (aSensors.Count < 25)
                        {
                            WirelessSensor ws = new WirelessSensor(sid, ssx, ssy);
                            aSensors.Insert(sid, ws);
                            if (ssx < 500 - 50 - 20)
                                ssx = ssx + 100;
                            else
                            {
                                ssx = 50 + 20;
                                ssy = ssy + 100;
                            }
                            sid++;
                        }

                    }
                    else
                    {
                        // If neither Generate_Scenario nor Read_Scenario is set, this branch
                        // creates no sensors at all.
                        if(Generate_Scenario)
                        {
                            int ss = 0;
                            int sx = 0;
                            int sy = 0;
                            string scpt_ = "";
                            while (aSensors.Count < NoSensors)
                            {                                
                                // Next(iMaxX - 10) gives 0..iMaxX-11, and the +5 shifts it to
                                // 5..iMaxX-6. For iMaxX 500 that is 5..494, which keeps sensors 5
                                // units from each edge.
                                sx = Rng.Next(iMaxX - 10) + 5;
                                sy = Rng.Next(iMaxY - 10) + 5;
                                // One "x y" line per sensor, space separated; the read branch
                                // below splits on a single space and parses exactly these two
                                // fields.
                                scpt_ = "" + sx + " " + sy;
                                // The first sensor starts the file afresh and each further one
                                // appends its line, so generating twice into the same folder
                                // replaces the old lines.
                                using (FileStream file = new FileStream(scenario + "\\" + "sensor_topology.txt", ss == 0 ? FileMode.Create : FileMode.Append, System.IO.FileAccess.Write))
                                using (StreamWriter writer = new StreamWriter(file, Encoding.UTF8))
                                {
                                    // Opening and closing the file for each sensor flushes every
                                    // line to disk before the next draw.
                                    writer.WriteLine(scpt_);
                                }
                                WirelessSensor ws = new WirelessSensor(ss, sx, sy, 0, 0, 0, initialenergy);
                                aSensors.Insert(ss, ws);
                                ss++;
                            }
                        }
                        else if(Read_Scenario)
                        {
                            // T3D holds NoSensors rows. A file with more lines throws
                            // IndexOutOfRangeException. With fewer lines the missing rows stay 0,
                            // so those sensors are placed at (0,0).
                            int ss = 0;
                            int sx = 0;
                            int sy = 0;
                            int[,] T3D = new int[NoSensors, 2];
                            using (StreamReader readtext = new StreamReader(scenario + "\\" + "sensor_topology.txt"))
                            {
                                int si = 0;
                                while (!readtext.EndOfStream)
                                {
                                    string line = readtext.ReadLine();
                                    // A line with fewer than two space-separated fields throws
                                    // IndexOutOfRangeException. A blank or non-numeric field
                                    // throws FormatException from int.Parse.
                                    string[] nos = line.Split(' ');
                                    for (int j = 0; j < 2; j++)
                                    {
                                        T3D[si,j] = int.Parse(nos[j]);
                                    }
                                    si++;
                                }
                            }
                            // Sensors take file rows in order, so row k becomes sensor id k, which
                            // matches the ids given when the file was generated.
                            while (aSensors.Count < NoSensors)
                            {
                                sx = T3D[ss, 0];
                                sy = T3D[ss, 1];
                                WirelessSensor ws = new WirelessSensor(ss, sx, sy, 0, 0, 0, initialenergy);
                                aSensors.Insert(ss, ws);
                                ss++;
                            }
                        }
                    }
                }

                //Adversaries
                if (checkAdversary && Generate_Scenario)
                {
                    int ss = 0;
                    int sx = 0;
                    int sy = 0;
                    string scpt_ = "";
                    while (aAdversaries.Count < NoAdversaries)
                    {                        
                        sx = Rng.Next(iMaxX - 10);
                        sy = Rng.Next(iMaxY - 10);
                        scpt_ = "" + sx + " " + sy;
                        // Kept in its own file, adv_topology.txt, with the same "x y" format and
                        // the same start-afresh rule as the sensor file.
                        using (FileStream file = new FileStream(scenario + "\\" + "adv_topology.txt", ss == 0 ? FileMode.Create : FileMode.Append, System.IO.FileAccess.Write))
                        using (StreamWriter writer = new StreamWriter(file, Encoding.UTF8))
                        {
                            writer.WriteLine(scpt_);
                        }
                        Adversary ws = new Adversary(ss, sx, sy, AdversaryRadius);
                        aAdversaries.Insert(ss, ws);
                        ss++;
                    }
                    
                }else if(checkAdversary && Read_Scenario)
                {
                    int ss = 0;
                    int sx = 0;
                    int sy = 0;
                    // The same sizing rule as the sensor read applies: extra lines throw, and
                    // missing lines leave adversaries at (0,0).
                    int[,] A2D = new int[NoAdversaries, 2];
                    using (StreamReader readtext = new StreamReader(scenario + "\\" + "adv_topology.txt"))
                    {
                        int si = 0;
                        while (!readtext.EndOfStream)
                        {
                            string line = readtext.ReadLine();
                            string[] nos = line.Split(' ');
                            for (int j = 0; j < 2; j++)
                            {
                                A2D[si, j] = int.Parse(nos[j]);
                            }
                            si++;
                        }
                    }
                    while (aAdversaries.Count < NoAdversaries)
                    {
                        sx = A2D[ss, 0];
                        sy = A2D[ss, 1];
                        Adversary ws = new Adversary(ss, sx, sy, AdversaryRadius);
                        aAdversaries.Insert(ss, ws);
                        ss++;
                    }
                }

                // combo1 picks the anchor layout. Values 0 to 3 and 5 to 7 are handled here; any
                // other value, 4 included, adds no anchors in this step.
                if (staticanchors == true && mobileanchors == false)
                {
                    if (combo1 == 0)
                    {
                        // Random layout. As with sensors, it creates no anchors when neither
                        // scenario mode is set.
                        if(Generate_Scenario)
                        {
                            int ai = 0;
                            int x = 0;
                            int y = 0;
                            string scpt_ = "";
                            // Layout 0 saves its random anchor positions to topology.txt,
                            // one line per anchor, starting the file afresh.
                            while (aLocators.Count < noRLocators)
                            {                                
                                x = Rng.Next(iMaxX - 10) + 5;
                                y = Rng.Next(iMaxY - 10) + 5;
                                scpt_ = "" + x  + " " + y ;
                                using (FileStream file = new FileStream(scenario + "\\" + "topology.txt", ai == 0 ? FileMode.Create : FileMode.Append, System.IO.FileAccess.Write))
                                using (StreamWriter writer = new StreamWriter(file, Encoding.UTF8))
                                {
                                    writer.WriteLine(scpt_);
                                }
                                // The angle is drawn from Next(0, 315), so 0..314. The drawn angle
                                // is not written to topology.txt.
                                Locator op = new Locator(ai, x, y, LocatorRadius,
                                    Rng.Next(0, 315), initialenergy);
                                aLocators.Insert(ai, op);
                                ai++;
                            }
                        }else if(Read_Scenario)
                        {
                            int ai = 0;
                            int x = 0;
                            int y = 0;
                            // Only positions come from the file. The angles are drawn again from
                            // Rng, which is seeded by time, so a read scenario repeats anchor
                            // positions but not their angles. The same sizing rule applies as for
                            // the sensor file.
                            int[,] T2D = new int[noRLocators, 2];
                            using (StreamReader readtext = new StreamReader(scenario + "\\" + "topology.txt"))
                            {
                                int si = 0;
                                while (!readtext.EndOfStream)
                                {
                                    string line = readtext.ReadLine();
                                    string[] nos = line.Split(' ');
                                    for (int j = 0; j < 2; j++)
                                    {
                                        T2D[si, j] = int.Parse(nos[j]);
                                    }
                                    si++;
                                }
                            }
                            while (aLocators.Count < noRLocators)
                            {
                                x = T2D[ai, 0];
                                y = T2D[ai, 1];
                                Locator op = new Locator(ai, x, y, LocatorRadius,
                                    Rng.Next(0, 315), initialenergy);
                                aLocators.Insert(ai, op);
                                ai++;
                            }

                        }
                    }
                    else if (combo1 == 1)
                    {
                        // Eight anchors at the corners and edge midpoints of a grid with lines at
                        // 20, 270 and 520, leaving out the centre (270,270). Each uses one of
                        // sangle1 to sangle8 in order. The starting x and y values are always
                        // overwritten.
                        int x = 20;
                        int y = 20;
                        int ai = 0;
                        while (aLocators.Count < 8)
                        {
                            if (ai == 0)
                            {
                                x = 20;
                                y = 20;
                                Locator op = new Locator(ai, x, y, LocatorRadius, sangle1, initialenergy);
                                aLocators.Insert(ai, op);

                            }
                            else if (ai == 1)
                            {
                                x = 270;
                                y = 20;
                                Locator op = new Locator(ai, x, y, LocatorRadius, sangle2, initialenergy);
                                aLocators.Insert(ai, op);

                            }
                            else if (ai == 2)
                            {
                                x = 520;
                                y = 20;
                                Locator op = new Locator(ai, x, y, LocatorRadius, sangle3, initialenergy);
                                aLocators.Insert(ai, op);

                            }
                            else if (ai == 3)
                            {
                                x = 20;
                                y = 270;
                                Locator op = new Locator(ai, x, y, LocatorRadius, sangle4, initialenergy);
                                aLocators.Insert(ai, op);

                            }
                            else if (ai == 4)
                            {
                                x = 520;
                                y = 270;
                                Locator op = new Locator(ai, x, y, LocatorRadius, sangle5, initialenergy);
                                aLocators.Insert(ai, op);

                            }
                            else if (ai == 5)
                            {
                                x = 20;
                                y = 520;
                                Locator op = new Locator(ai, x, y, LocatorRadius, sangle6, initialenergy);
                                aLocators.Insert(ai, op);

                            }
                            else if (ai == 6)
                            {
                                x = 270;
                                y = 520;
                                Locator op = new Locator(ai, x, y, LocatorRadius, sangle7, initialenergy);
                                aLocators.Insert(ai, op);

                            }
                            else if (ai == 7)
                            {
                                x = 520;
                                y = 520;
                                Locator op = new Locator(ai, x, y, LocatorRadius, sangle8, initialenergy);
                                aLocators.Insert(ai, op);

                            }
                            ai = ai + 1;
                        }
                    }
                    else if (combo1 == 2)
                    {
                        // Five anchors in a plus shape: (270,20), (20,270), (270,270), (520,270)
                        // and (270,520), using sangle1 to sangle5.
                        int x = 20;
                        int y = 20;
                        int ai = 0;
                        while (aLocators.Count < 5)
                        {
                            if (ai == 0)
                            {
                                x = 270;
                                y = 20;
                                Locator op = new Locator(ai, x, y, LocatorRadius, sangle1, initialenergy);
                                aLocators.Insert(ai, op);

                            }
                            else if (ai == 1)
                            {
                                x = 20;
                                y = 270;
                                Locator op = new Locator(ai, x, y, LocatorRadius, sangle2, initialenergy);
                                aLocators.Insert(ai, op);

                            }
                            else if (ai == 2)
                            {
                                x = 270;
                                y = 270;
                                Locator op = new Locator(ai, x, y, LocatorRadius, sangle3, initialenergy);
                                aLocators.Insert(ai, op);

                            }
                            else if (ai == 3)
                            {
                                x = 520;
                                y = 270;
                                Locator op = new Locator(ai, x, y, LocatorRadius, sangle4, initialenergy);
                                aLocators.Insert(ai, op);

                            }
                            else if (ai == 4)
                            {
                                x = 270;
                                y = 520;
                                Locator op = new Locator(ai, x, y, LocatorRadius, sangle5, initialenergy);
                                aLocators.Insert(ai, op);

                            }
                            ai = ai + 1;
                        }
                    }
                    else if (combo1 == 3)
                    {
                        // Six anchors in two rows, at y 100 and y 400, each with x 145, 270 and
                        // 395, using sangle1 to sangle6.
                        int x = 20;
                        int y = 20;
                        int ai = 0;
                        while (aLocators.Count < 6)
                        {
                            if (ai == 0)
                            {
                                x = 145;
                                y = 100;
                                Locator op = new Locator(ai, x, y, LocatorRadius, sangle1, initialenergy);
                                aLocators.Insert(ai, op);

                            }
                            else if (ai == 1)
                            {
                                x = 270;
                                y = 100;
                                Locator op = new Locator(ai, x, y, LocatorRadius, sangle2, initialenergy);
                                aLocators.Insert(ai, op);

                            }
                            else if (ai == 2)
                            {
                                x = 395;
                                y = 100;
                                Locator op = new Locator(ai, x, y, LocatorRadius, sangle3, initialenergy);
                                aLocators.Insert(ai, op);

                            }
                            else if (ai == 3)
                            {
                                x = 145;
                                y = 400;
                                Locator op = new Locator(ai, x, y, LocatorRadius, sangle4, initialenergy);
                                aLocators.Insert(ai, op);

                            }
                            else if (ai == 4)
                            {
                                x = 270;
                                y = 400;
                                Locator op = new Locator(ai, x, y, LocatorRadius, sangle5, initialenergy);
                                aLocators.Insert(ai, op);

                            }
                            else if (ai == 5)
                            {
                                x = 395;
                                y = 400;
                                Locator op = new Locator(ai, x, y, LocatorRadius, sangle6, initialenergy);
                                aLocators.Insert(ai, op);

                            }
                            ai = ai + 1;
                        }
                    }
                    else if (combo1 == 5)
                    {
                        // Both loops run for i and j from 1 to 9, giving 81 anchors with ids
                        // 0..80. x starts at 20 and the +50 offset is added, so columns and rows
                        // fall at 70, 120 and so on up to 470. Each angle is random.
                        int y = 20;
                        int ai = 0;
                        for (int i = 1; i < 10; i++)
                        {
                            int x = 20;
                            for (int j = 1; j < 10; j++)
                            {
                                Locator op = new Locator(ai, x + 50, y + 50, LocatorRadius,
                                    Rng.Next(0, 315), initialenergy);
                                aLocators.Insert(ai, op);
                                x = x + 50;
                                ai++;
                            }
                            y = y + 50;
                        }
                    }
                    else if (combo1 == 6)
                    {
                        // A 5 by 5 grid of 25 anchors spaced 100 apart. With the +50 offset, x and
                        // y each take the values 70, 170, 270, 370 and 470.
                        int y = 20;
                        int ai = 0;
                        for (int i = 1; i < 6; i++)
                        {
                            int x = 20;
                            for (int j = 1; j < 6; j++)
                            {
                                Locator op = new Locator(ai, x + 50, y + 50, LocatorRadius,
                                    Rng.Next(0, 315), initialenergy);
                                aLocators.Insert(ai, op);
                                x = x + 100;
                                ai++;
                            }
                            y = y + 100;
                        }
                    }
                    else if (combo1 == 7)
                    {
                        // Four rows of seven, 28 anchors in all. With the +50 offset, x runs from
                        // 130 to 430 in steps of 50, and y takes 130, 230, 330 and 430.
                        int y = 80;
                        int ai = 0;
                        for (int i = 1; i < 5; i++)
                        {
                            int x = 80;
                            for (int j = 1; j < 8; j++)
                            {
                                Locator op = new Locator(ai, x + 50, y + 50, LocatorRadius,
                                    Rng.Next(0, 315), initialenergy);
                                aLocators.Insert(ai, op);
                                x = x + 50;
                                ai++;
                            }
                            y = y + 100;
                        }
                    }
                    // Beacons are built only inside the static-anchor branch. They are placed at
                    // random in 0..iMaxX-11 and 0..iMaxY-11 and never saved, so Read_Scenario does
                    // not reproduce them.
                    if (checkBeacons == true)
                    {
                        int aij = 0;
                        while (aBeacons.Count < noBeacons)
                        {
                            Beacon be = new Beacon(aij,
                                Rng.Next(iMaxX - 10), Rng.Next(iMaxY - 10), BeaconRadius);
                            aBeacons.Insert(aij, be);
                            aij++;
                        }

                    }
                }

                // Five base stations at fixed points: the four corners (20 or 520 on each axis)
                // and the centre (270,270). They are built whatever the anchor and sensor settings
                // are.
                if (checkBSS == true)
                {
                    int bt = 0;
                    while (aBase_Stations.Count < 5)
                    {
                        if (bt == 0)
                        {
                            Base_Station bs = new Base_Station(bt, 20, 20, BSSRadius, initialenergy);
                            aBase_Stations.Insert(bt, bs);

                        }
                        else if (bt == 1)
                        {
                            Base_Station bs = new Base_Station(bt, 520, 20, BSSRadius, initialenergy);
                            aBase_Stations.Insert(bt, bs);

                        }
                        else if (bt == 2)
                        {
                            Base_Station bs = new Base_Station(bt, 20, 520, BSSRadius, initialenergy);
                            aBase_Stations.Insert(bt, bs);

                        }
                        else if (bt == 3)
                        {
                            Base_Station bs = new Base_Station(bt, 520, 520, BSSRadius, initialenergy);
                            aBase_Stations.Insert(bt, bs);

                        }
                        else if (bt == 4)
                        {
                            Base_Station bs = new Base_Station(bt, 270, 270, BSSRadius, initialenergy);
                            aBase_Stations.Insert(bt, bs);

                        }
                        bt = bt + 1;
                    }
                }
            }
            /// <summary>
            /// Runs from the current counter up to Simulation_Duration, or until bAbort is set. It
            /// creates new Sensorlist and Locatorlist objects on every call, so the mobile lists
            /// start over while counter does not. BuildNetwork must already have run, because the
            /// static lists come from it.
            /// </summary>
            public void RunSimulation()
            {
                // Clearing bAbort here drops any abort request made before the call; only a
                // request made during the loop stops it.
                bAbort = false;
                bRunningSimulation = true;
                timeStart = DateTime.Now;
                sensors = new Sensorlist(iMaxX, iMaxY, Rng);
                locators = new Locatorlist(iMaxX, iMaxY, Rng);
                Energy_Model E = new Energy_Model();

                ArrayList activeSensors = new ArrayList(),
                activeLocators = new ArrayList();
                // These assignments share the list objects rather than copying them, so every
                // stage below works on the same sensor and anchor objects. With radio1 set, the
                // sensors are those built by BuildNetwork; otherwise they come from the new
                // Sensorlist.
                if (radio1)
                    activeSensors = aSensors;
                else
                    activeSensors = sensors.aSensors;

                if (mobileanchors == true)
                    activeLocators = locators.aLocators;
                else
                    activeLocators = aLocators;

                // The cast applies to DegreeOfIrregularity before the multiply, so the fraction is
                // dropped first. DOI 0.2 gives seed 0 and DOI 1.5 gives seed 10, so these draws
                // repeat from run to run.
                var rand_num = new Random((int)DegreeOfIrregularity*10);
                // When DOI is nonzero, 10 is added to the draw. Example: R 250 and DOI 0.2 give
                // (int)(1.2 * 250) + 1 = 301, so Next(250, 301) returns 250..300, and the radius
                // becomes 260..310. LocatorRadius is a field, so the new value also applies to any
                // later BuildNetwork call.
                if (Check_DOI && counter == 0)
                {
                    // The radius is drawn from [LocatorRadius, (1 + DOI) * LocatorRadius]. The +1
                    // is there because Random.Next treats its upper bound as exclusive. With DOI 0
                    // the range is [R, R+1), so the radius stays R. It is drawn once, before the
                    // first tick; a run that continues keeps it rather than drawing on it again.
                    if (DegreeOfIrregularity == 0)
                        LocatorRadius = rand_num.Next(LocatorRadius, (int)((1.0 + DegreeOfIrregularity) * LocatorRadius) + 1);
                    else
                        LocatorRadius = rand_num.Next(LocatorRadius, (int)((1.0 + DegreeOfIrregularity) * LocatorRadius) + 1) + 10;
                }
                while (!bAbort && counter < Simulation_Duration)
                {
                    // Process runs on every tick, including ticks that fall between slots, and
                    // always before that tick's slot work.
                    Process(true, counter);

                    // Slot work runs only on ticks that are multiples of slot_duration, so ticks
                    // 0, s, 2s and so on. A slot_duration of 0 makes the modulo throw
                    // DivideByZeroException. The window's paint localizer holds the same lock.
                    if(counter%slot_duration== 0)
                    lock (this)
                    {
                        //Generate Temperature
                        if (check_application1 || check_application2)
                            new Application1.Application1(activeSensors, avg_temp, max_temp, temp_std_dev, scenario, trace_location, Generate_Scenario, Read_Scenario,
                                                         Simulation_Duration, counter / slot_duration, slot_duration, counter, initialenergy, check_application1, check_application2);
                        else
                        {
                        // counter / slot_duration is the slot index; for example, tick 20 with
                        // slot_duration 5 is slot 4. This object, and those built after it, are
                        // assigned to locals that are never read again, so any effect comes from
                        // their constructors. When either application flag is set, Application1 is
                        // built instead of this generator.
                        TemperatureDataGenerator Temp = new TemperatureDataGenerator(activeSensors, avg_temp, max_temp, temp_std_dev, scenario, trace_location, Generate_Scenario, Read_Scenario,
                                                                                    Simulation_Duration, counter / slot_duration, slot_duration, counter, initialenergy);
                        }
                        //Generate seed packets
                        WirelessChannel W_C = new WirelessChannel(counter, trace_location, LocatorRadius, sensorRadius, BSSRadius, activeLocators, activeSensors, aBase_Stations, aAdversaries, AdversaryRadius, wormholelink, checkWormholeAttack, 
                            checkSybilAttack, checkReplyAttack, checkSpoofAttack, sensormodel, comboPropagation, shadowing_reception, shadowing_std_dv, shadowing_pathloss, Packet_Size, Negotiation_pkt, Ack_packet, max_temp, check_IMCL,check_MP);
                        //Routing
                        Routing R_P = new Routing(counter, trace_location, scenario, activeSensors, activeLocators, checkWormholeAttack, 
                            checkSybilAttack, checkReplyAttack, checkSpoofAttack, checkWormhole_Sybil_Defense,checkReplayAttack_Defense,checkSpoofingAttack_Defense,LocatorRadius,check_Sec_kalman || check_Sec_MP,
                            sensormodel, Packet_Size, Corruption_Unit, Pkt_Err_Rate, check_MCL, check_IMCL, check_MP, check_Unsec_kalman, check_Sec_kalman, Generate_Scenario,Read_Scenario);

                        //MCL Execution
                        if(check_MCL)
                        {
                            // Only the first set flag picks a localization method. The order is
                            // MCL, IMCL, MP, unsecured Kalman, secured Kalman, then secure MP; if
                            // none is set, no localization step runs. The routing step before this
                            // gets check_Sec_kalman or check_Sec_MP as a single combined flag.
                            MCL.MCL M_C_L = new MCL.MCL(activeSensors, activeLocators, counter, slot_duration, MCL_location, trace_location, LocatorRadius, sensorRadius, file_extention, 
                                sensormodel, initialenergy,activeLocators.Count);
                        }else if(check_IMCL)
                        {
                            IMCL.IMCL I_M_C_L = new IMCL.IMCL(activeSensors, activeLocators, counter, slot_duration, IMCL_location, trace_location, LocatorRadius, sensorRadius, file_extention, 
                                sensormodel, initialenergy, combo2,Check_DOI,DegreeOfIrregularity,activeLocators.Count);
                        }
                        else if(check_MP)
                        {
                            // Unlike MCL and IMCL, this call gets no anchor list, only the anchor
                            // count, along with MP_range.
                            MCL_MP.MCL_MP MP = new MCL_MP.MCL_MP(activeSensors, counter, slot_duration, MP_location, trace_location, LocatorRadius, sensorRadius, file_extention, MP_range, sensormodel, initialenergy, 
                                combo2,activeLocators.Count,Check_DOI, DegreeOfIrregularity);
                        }
                        else if(check_Unsec_kalman)
                        {
                            // The noise settings go in the order ProcessNoise, then the X, Y, Vx
                            // and Vy measurement noises, then ax and ay; the secured variant below
                            // uses the same order.
                            Kalman_Filter.Kalman_Filter kalmanMCL = new Kalman_Filter.Kalman_Filter(activeSensors, counter, slot_duration, MCL_kalman_location, trace_location, LocatorRadius, sensorRadius,
                                                                                        file_extention,
                                                                                        ProcessNoise, MeasurementNoiseX, MeasurementNoiseY, MeasurementNoiseVx, MeasurementNoiseVy, ax_noise, ay_noise,
                                                                                        sensormodel, initialenergy);
                        }else if(check_Sec_kalman)
                        {
                            MCL_Kalman_Secure.MCL_Kalman_Secure kalmanMCL = new MCL_Kalman_Secure.MCL_Kalman_Secure(activeSensors, counter, slot_duration, MCL_kalman_secure_location, trace_location, LocatorRadius, sensorRadius,
                                                                                                                    file_extention,
                                                                                                                    ProcessNoise, MeasurementNoiseX, MeasurementNoiseY, MeasurementNoiseVx, MeasurementNoiseVy, ax_noise, ay_noise,
                                                                                                                    checkWormholeAttack, checkSybilAttack, checkReplyAttack, checkSpoofAttack, checkWormhole_Sybil_Defense,
                                                                                                                    checkSpoofingAttack_Defense, checkReplayAttack_Defense, sensormodel,
                                                                                                                    initialenergy, combo2, Check_DOI, DegreeOfIrregularity);
                        }
                        else if(check_Sec_MP)
                        {
                            Secure_MP.Secure_MCL_MP SMP = new Secure_MP.Secure_MCL_MP(activeSensors, counter, slot_duration, MP_location, trace_location, LocatorRadius, sensorRadius, file_extention, sensormodel, initialenergy);
                        }

                        // Built on every slot after the localization step, from the same active
                        // sensor list.
                        Sensed_Data S_D = new Sensed_Data(activeSensors);
                        
                        //Decrease mobility Energy
                        foreach (WirelessSensor osens in sensors.aSensors)
                        {
                            // The drain loops over sensors.aSensors and locators.aLocators, not
                            // over the active lists, so with radio1 set the sensors built by
                            // BuildNetwork are not charged here. Each node is charged
                            // slot_duration once per slot, so the total charge matches the ticks
                            // covered.
                            E.Decrease_Mobility_Energy(osens, slot_duration);
                        }
                        foreach (Locator oLocator in locators.aLocators)
                        {
                            E.Decrease_Mobility_Energy(oLocator, slot_duration);
                        }
                    }

                    // The increment comes after the slot test, so tick 0 runs slot work and each
                    // slot test sees the tick just processed.
                    counter++;
                }
                // Reached only when the loop ends through bAbort or by reaching
                // Simulation_Duration. If any stage throws, the flag stays true.
                bRunningSimulation = false;
            }




        }

    }
}
