/*
 * Advances a wireless sensor network simulation by one step and supplies the numeric models that
 * the step and the channel use. Process moves mobile sensors and mobile anchors with the mobility
 * model chosen by combo2 or combo4. It then refills each group to its configured size through the
 * matching deploy call, flags a repaint and can pause. Energy_Model takes ResidualEnergy from a
 * node for sending, receiving and moving, never below zero, and Delay turns packet size, rate and
 * distance into seconds. Propagation_Model turns transmit power into received power by Friis,
 * two-ray ground or log-normal shadowing, with the shadowing term drawn from the seeded Rand
 * generator, and WirelessChannel's constructor stores the radio settings before starting send and,
 * when flagged, attack.
 */
using System;
using System.Collections;

namespace networkdll
{
    public partial class AnchorMobility
    {
        public partial class WirelessSensorNetwork
        {
            /// <summary>
            /// Runs one simulation step and returns true, or false when a mobility index is out of
            /// range; in that case bAbort is set and the repaint flag and the sleep below are
            /// skipped. counter and the scenario arguments are passed unchanged to every mobility
            /// update.
            /// </summary>
            public bool Process(bool bSleep, int counter)
            {
                bool process = true;
                // iProcessTime counts every call, including calls that end in an abort further
                // down.
                iProcessTime += 1;

                //****************************
                //*       mobility           *
                //****************************

                if (radio2 == true && radio1 == false)
                {
                    // Indices 0 to 6 pick the model; only 4 and 5 also take No_roads, only 0 takes
                    // pausetime and only 6 takes RPGM_combo.
                    if (combo2 == 0)
                    {
                        sensors.Random_waypoint_Update(stepx, stepy, pausetime, counter, scenario, gen_scenario, Generate_Scenario, Read_Scenario, Simulation_Duration);
                    }
                    else if (combo2 == 1) //modified random wayppoint
                    {
                        sensors.Modified_Random_waypoint_Update(stepx, stepy, counter, scenario, gen_scenario, Generate_Scenario, Read_Scenario, Simulation_Duration);
                    }
                    else if (combo2 == 2)   //random direction
                    {
                        sensors.Random_Direction_Update(stepx, stepy, counter, scenario, gen_scenario, Generate_Scenario, Read_Scenario, Simulation_Duration);
                    }
                    else if (combo2 == 3)  //modified boundless
                    {
                        sensors.Modified_Boundless_Update(stepx, stepy, counter, scenario, gen_scenario, Generate_Scenario, Read_Scenario, Simulation_Duration);
                    }
                    else if (combo2 == 4) //manhattan
                    {
                        sensors.Manhattan_Update(stepx, stepy, counter, No_roads, scenario, gen_scenario, Generate_Scenario, Read_Scenario, Simulation_Duration);
                    }
                    else if (combo2 == 5)
                    {
                        sensors.FW_Update(stepx, stepy, counter, No_roads, scenario, gen_scenario, Generate_Scenario, Read_Scenario, Simulation_Duration);
                    }
                    else if (combo2 == 6)
                    {
                        sensors.RPGM_Update(stepx, stepy, counter, scenario, gen_scenario, RPGM_combo, Generate_Scenario, Read_Scenario, Simulation_Duration);
                    }
                    else
                    {
                        // With combo2 outside 0..6 no deploy could top up the nodes below, so the
                        // run stops here.
                        System.Windows.Forms.MessageBox.Show("Please, select sensor's mobility model");
                        bAbort = true;
                        return false;
                    }


                    // i is passed to each deploy call as its index and grows by one per pass, so a
                    // step that must replace three nodes passes 0, 1 and 2.
                    int i = 0;
                    // This tops up nodes that were lost during the update. The loop ends only when
                    // a deploy call adds a node.
                    while (sensors.aSensors.Count < noMobSensors)
                    {
                        // Models 0 to 3 share one deploy routine that receives combo2 itself,
                        // while 4, 5 and 6 each have their own; 6 also receives the target count
                        // noMobSensors.
                        if (combo2 == 0 || combo2 == 1 || combo2 == 2 || combo2 == 3)
                            sensors.deploy(stepx, stepy, i, scenario, combo2, gen_scenario, initialenergy, Generate_Scenario, Read_Scenario);
                        else if (combo2 == 4)
                            sensors.MH_deploy(stepx, stepy, i, No_roads, scenario, gen_scenario, initialenergy, Generate_Scenario, Read_Scenario);
                        else if (combo2 == 5)
                            sensors.FW_deploy(stepx, stepy, i, No_roads, scenario, gen_scenario, initialenergy, Generate_Scenario, Read_Scenario);
                        else if (combo2 == 6)
                            sensors.RPGM_deploy(stepx, stepy, i, RPGM_combo, scenario, gen_scenario, noMobSensors, initialenergy, Generate_Scenario, Read_Scenario);
                        i++;
                    }
                }
                // Anchors move only when they are mobile and not static; the sensor branch has
                // already run, so within one step sensors move before anchors.
                if (staticanchors == false && mobileanchors == true)
                {
                    // Same index-to-model mapping as combo2 for sensors, applied to the locators
                    // collection.
                    if (combo4 == 0)
                    {
                        locators.Random_waypoint_Update(stepx, stepy, pausetime, counter, scenario, gen_scenario, Generate_Scenario, Read_Scenario, Simulation_Duration);
                    }
                    else if (combo4 == 1) //modified random wayppoint
                    {
                        locators.Modified_Random_waypoint_Update(stepx, stepy, counter, scenario, gen_scenario, Generate_Scenario, Read_Scenario, Simulation_Duration);
                    }
                    else if (combo4 == 2)   //random direction
                    {
                        locators.Random_Direction_Update(stepx, stepy, counter, scenario, gen_scenario, Generate_Scenario, Read_Scenario, Simulation_Duration);
                    }
                    else if (combo4 == 3)  //modified boundless
                    {
                        locators.Modified_Boundless_Update(stepx, stepy, counter, scenario, gen_scenario, Generate_Scenario, Read_Scenario, Simulation_Duration);
                    }
                    else if (combo4 == 4) //manhattan
                    {
                        locators.Manhattan_Update(stepx, stepy, counter, No_roads, scenario, gen_scenario, Generate_Scenario, Read_Scenario, Simulation_Duration);
                    }
                    else if (combo4 == 5)
                    {
                        locators.FW_Update(stepx, stepy, counter, No_roads, scenario, gen_scenario, Generate_Scenario, Read_Scenario, Simulation_Duration);
                    }
                    else if (combo4 == 6)
                    {
                        locators.RPGM_Update(stepx, stepy, counter, scenario, gen_scenario, RPGM_combo, Generate_Scenario, Read_Scenario, Simulation_Duration);
                    }
                    else
                    {
                        // As for sensors: with combo4 outside 0..6 the run stops here.
                        System.Windows.Forms.MessageBox.Show("Please, select anchor's mobility model");
                        bAbort = true;
                        return false;
                    }

                    // i restarts at zero here, so sensor and anchor replacements are numbered
                    // independently.
                    int i = 0;
                    // Same top-up rule as for sensors.
                    while (locators.aLocators.Count < noRLocators)
                    {
                        // As for sensors, models 0 to 3 share deploy with combo4 passed in, and
                        // model 6 receives the target count noRLocators.
                        if (combo4 == 0 || combo4 == 1 || combo4 == 2 || combo4 == 3)
                            locators.deploy(stepx, stepy, i, scenario, combo4, gen_scenario, initialenergy, Generate_Scenario, Read_Scenario);
                        else if (combo4 == 4)
                            locators.MH_deploy(stepx, stepy, i, No_roads, scenario, gen_scenario, initialenergy, Generate_Scenario, Read_Scenario);
                        else if (combo4 == 5)
                            locators.FW_deploy(stepx, stepy, i, No_roads, scenario, gen_scenario, initialenergy, Generate_Scenario, Read_Scenario);
                        else if (combo4 == 6)
                            locators.RPGM_deploy(stepx, stepy, i, RPGM_combo, scenario, gen_scenario, noRLocators, initialenergy, Generate_Scenario, Read_Scenario);
                        i++;
                    }
                }

                // A repaint is requested only while no paint is in progress, so a step that
                // overlaps drawing leaves bPaint as it was.
                if (bPainting == false)
                    bPaint = true;

                // One step lasts thread_sleep milliseconds, so the window can show each move.
                if (bSleep)
                    System.Threading.Thread.Sleep(thread_sleep);

                // process is not changed after its first assignment, so every step that reaches
                // here reports true.
                return process;
            }
        }

        /// <summary>
        /// Holds one energy store plus timing counters; the Tx, Rcv and mobility methods charge the
        /// node passed in, whereas Decrease_sleep_Energy and the lifetime queries use this object's
        /// own energy field.
        /// </summary>
        public class Energy_Model
        {
            /// <summary>
            /// energy starts at zero until setenergy or Decrease_sleep_Energy changes it.
            /// </summary>
            public double energy;
            public double initialenergy = 1000;
            public int sleep_mode;

            public float totalsleeptime;
            public float totalrcvtime;
            public float totalsndtime;
            public float last_time_gosleep;
            public float max_inroutetime;
            public bool nodeon;

            //********************************
            //*                              *
            //*           Tx Mode            *
            //*                              *
            //********************************
            public void Decrease_Tx_Energy_BSS(Base_Station tx_BSS, double txtime, double P_tx)
            {
                // Energy is power times time, in joules when P_tx is in watts and txtime in
                // seconds; for example 0.042 W for 0.1 s costs 0.0042.
                double Econsumed = P_tx * txtime;

                // Clamping keeps ResidualEnergy from going negative: a node with 0.003 left that
                // is charged 0.0042 ends at exactly 0, not -0.0012.
                if (tx_BSS.ResidualEnergy <= Econsumed)
                    tx_BSS.ResidualEnergy = 0;
                else
                    tx_BSS.ResidualEnergy -= Econsumed;
            }

            /// <summary>
            /// The overloads for locators, sensors and adversaries repeat the same
            /// multiply-and-clamp rule, so a change to the energy formula must be made in each of
            /// them.
            /// </summary>
            public void Decrease_Tx_Energy(Locator tx_locator, double txtime, double P_tx)
            {
                double Econsumed = P_tx * txtime;

                if (tx_locator.ResidualEnergy <= Econsumed)
                    tx_locator.ResidualEnergy = 0;
                else
                    tx_locator.ResidualEnergy -= Econsumed;
            }

            public void Decrease_Tx_Energy(WirelessSensor tx_sensor, double txtime, double P_tx)
            {
                double Econsumed = P_tx * txtime;

                if (tx_sensor.ResidualEnergy <= Econsumed)
                    tx_sensor.ResidualEnergy = 0;
                else
                    tx_sensor.ResidualEnergy -= Econsumed;
            }

            public void Decrease_Tx_Energy(Adversary tx_adversary, double txtime, double P_tx)
            {
                double Econsumed = P_tx * txtime;

                if (tx_adversary.ResidualEnergy <= Econsumed)
                    tx_adversary.ResidualEnergy = 0;
                else
                    tx_adversary.ResidualEnergy -= Econsumed;
            }

            //********************************
            //*                              *
            //*           Rcv Mode           *
            //*                              *
            //********************************

            public void Decrease_Rcv_Energy_BSS(Base_Station rx_BSS, double rcvtime, double P_rcv)
            {
                // Receive cost follows the same rule; a 512-byte packet at 38000 bit/s takes about
                // 0.1078 s, which at 0.029 W costs about 0.0031.
                double Econsumed = P_rcv * rcvtime;

                if (rx_BSS.ResidualEnergy <= Econsumed)
                    rx_BSS.ResidualEnergy = 0;
                else
                    rx_BSS.ResidualEnergy -= Econsumed;
            }

            /// <summary>
            /// Sensor and locator overloads below repeat the base-station receive rule with the
            /// same clamp at zero.
            /// </summary>
            public void Decrease_Rcv_Energy(WirelessSensor rx_sensor, double rcvtime, double P_rcv)
            {
                double Econsumed = P_rcv * rcvtime;

                if (rx_sensor.ResidualEnergy <= Econsumed)
                    rx_sensor.ResidualEnergy = 0;
                else
                    rx_sensor.ResidualEnergy -= Econsumed;
            }

            public void Decrease_Rcv_Energy(Locator rx_locator, double rcvtime, double P_rcv)
            {
                double Econsumed = P_rcv * rcvtime;

                if (rx_locator.ResidualEnergy <= Econsumed)
                    rx_locator.ResidualEnergy = 0;
                else
                    rx_locator.ResidualEnergy -= Econsumed;
            }

            //************************************
            //*                                  *
            //*           Mobility Mode          *
            //*                                  *
            //************************************

            public void Decrease_Mobility_Energy(WirelessSensor sensor, double slot_duration)
            {
                //E=PM*t
                double Econsumed = (sensor.speed * slot_duration) * 0.002;

                // The cost grows with distance moved, speed times slot_duration, scaled by 0.002;
                // a sensor at 5 units per second over a 1 s slot loses 0.01.
                if (sensor.ResidualEnergy <= Econsumed)
                    sensor.ResidualEnergy = 0;
                else
                    sensor.ResidualEnergy -= Econsumed;
            }

            /// <summary>
            /// Locator version of the same movement charge, also clamped at zero.
            /// </summary>
            public void Decrease_Mobility_Energy(Locator locator, double slot_duration)
            {
                double Econsumed = (locator.speed * slot_duration) * 0.002;

                if (locator.ResidualEnergy <= Econsumed)
                    locator.ResidualEnergy = 0;
                else
                    locator.ResidualEnergy -= Econsumed;
            }

            //************************************
            //*                                  *
            //*           sleeping Current       *
            //*                                  *
            //************************************

            public void Decrease_sleep_Energy(double idletime, double P_idle)
            {
                // This draws on the model's own energy field, not on a node's ResidualEnergy, so
                // idle drain is kept apart from the per-node charges above.
                double Econsumed = P_idle * idletime;

                if (energy <= Econsumed)
                    energy = 0;
                else
                    energy -= Econsumed;
            }
            //************************************
            //*                                  *
            //*           Lifetime Command       *
            //*                                  *
            //************************************

            public double getenergy()
            {
                return energy;
            }

            public void setenergy(double e)
            {
                energy = e;
            }

            //Here we assume all resouces to be consumed by transmission
            public double Max_Tx_time(double P_tx)
            {
                // Dividing the remaining energy by one constant power gives how long that activity
                // alone could last; 1000 units at 0.042 W last about 23810 s. A zero power gives
                // an infinite double, not an exception.
                return (energy / P_tx);
            }

            //Here we assume all resources to be consumed by receivning
            public double Max_Rcv_time(double P_rcv)
            {
                // Same division for receiving; with 1000 units at 0.029 W the result is about
                // 34483 s.
                return (energy / P_rcv);
            }

            public double MaxIdletime(double P_idle)
            {
                return (energy / P_idle);
            }

            /// <summary>
            /// These getters return public fields that no method of this class updates, so their
            /// values come from code that writes the fields directly.
            /// </summary>
            public float max_inroute_time()
            {
                return max_inroutetime;
            }

            public bool node_on()
            {
                return nodeon;
            }

            public float total_sndtime()
            {
                return totalsndtime;
            }

            public float total_rcvtime()
            {
                return totalrcvtime;
            }

            public float total_sleeptime()
            {
                return totalsleeptime;
            }
        }

        /// <summary>
        /// Times are in seconds when sizes are bytes, rates bits per second and distances metres;
        /// the methods use their own arguments, not the three fields.
        /// </summary>
        public class Delay
        {
            public double pkt_size;
            public double sensor_data_rate;
            public double Link_length;

            public double txtime(double pkt_size, double rate)
            {
                // Bytes become bits before dividing by the rate: 512 bytes at 38000 bit/s gives
                // 4096 / 38000, about 0.108 s.
                return ((pkt_size * 8) / rate);
            }

            public double rcvtime(double pkt_size, double rate)
            {
                // Receiving uses the same formula, so sender and receiver of one packet are
                // charged over equal spans.
                return ((pkt_size * 8) / rate);
            }

            public double propagation_delay(double distance)
            {
                // Distance over the speed of light, taken as 3e8 m/s; 300 m gives 1 microsecond.
                return (distance / 300000000);
            }

            public double RTT(double distance)
            {
                return (2 * propagation_delay(distance));
            }

            public double total_txtime(double pkt_size, double rate, double distance)
            {
                // Transmission time plus one-way flight, with no queueing: 512 bytes over 300 m at
                // 38000 bit/s gives about 0.10779 s plus 0.000001 s.
                return (txtime(pkt_size, rate) + propagation_delay(distance));
            }
        }

        /// <summary>
        /// Deterministic generator: each draw hashes the current Seed into 16 bits and then
        /// advances Seed, so two instances built with the same seed and flag give the same
        /// sequence.
        /// </summary>
        public class Rand
        {
            long seed;
            bool randomNextSeed;
            public Rand() { Seed = 0; RandomNextSeed = false; }
            public Rand(long seed) { Seed = seed; RandomNextSeed = false; }
            public Rand(long seed, bool randomNextSeed) { Seed = seed; RandomNextSeed = randomNextSeed; }
            public long Seed { get { return seed; } set { seed = value; } }
            public bool RandomNextSeed { get { return randomNextSeed; } set { randomNextSeed = value; } }
            /// <summary>
            /// Char takes the 16-bit value whole; the byte cast below keeps only its low 8 bits.
            /// </summary>
            public char NextChar { get { return (char)computeRandom(); } }
            public byte NextByte { get { return (byte)computeRandom(); } }
            /// <summary>
            /// Even values are negated and odd ones kept, so 4 gives -4 and 5 gives 5; the cast to
            /// short wraps results outside its range.
            /// </summary>
            public short NextShort { get { int i = computeRandom(); return (short)(((i & 1) == 0) ? -i : i); } }
            public ushort NextUShort { get { return computeRandom(); } }
            public int NextInt
            {
                get
                {
                    int i = 0;
                    // Four 16-bit draws are shifted in, but a 32-bit int keeps only the last two,
                    // so the result is (third << 16) + fourth while Seed still advances four
                    // times.
                    for (int i1 = 0; i1 < 4; i1++) i = (i << 16) + NextUShort;
                    return i;
                }
            }
            public long NextLong
            {
                get
                {
                    long i = 0;
                    // In 64 bits all four draws fit, the first in the top bits, where it can make
                    // the value negative.
                    for (int i1 = 0; i1 < 4; i1++) i = (i << 16) + NextUShort;
                    return i;
                }
            }
            public float NextFloat { get { return (float)NextDouble; } }
            public double NextDouble
            {
                get
                {
                    // The absolute value of the long divided by 2^63 maps the draw into the range
                    // 0 to 1.
                    double i = NextLong;
                    i = (i < 0) ? -i : i;
                    i /= 9.2233720368547758E+18;
                    return (i < 0) ? ((i > 1.0) ? 1 : 0) : i;
                }
            }
            public byte NextFlat_Byte(byte min, byte max)
            {
                return (byte)NextFlat_Int(min, max);
            }
            public int NextFlat_Int(int min, int max)
            {
                // The float result is truncated toward zero by the cast.
                return (int)NextFlat_Float(min, max);
            }
            public float NextFlat_Float(float min, float max)
            {
                // Scales a unit draw onto the span from min to max: min 2, max 6 and a draw of
                // 0.25 give 2 + 4 * 0.25 = 3.
                float i = max - min;
                float j = (max < min) ? max : min;
                return (float)(j + i * NextFloat);
            }
            public double NextFlat_Double(double min, double max)
            {
                double i = max - min;
                double j = (max < min) ? max : min;
                return (double)(j + i * NextDouble);
            }
            public byte NextGuass_Byte(byte ave, byte sigma)
            {
                int j = 0;
                // Averages four flat draws over ave ± 3·sigma, which gives a bell-shaped spread;
                // ave 10 and sigma 2 draw from 4 to 16.
                int sum = sigma + sigma + sigma;
                int min = ave - sum;
                int max = ave + sum;
                for (int i = 0; i < 4; i++) j += NextFlat_Int(min, max);
                return (byte)(j / 4);
            }
            public int NextGuass_Int(int ave, int sigma)
            {
                int j = 0;
                int sum = sigma + sigma + sigma;
                int min = ave - sum;
                int max = ave + sum;
                // Each draw is already truncated, and the sum is divided with integer division,
                // which also truncates toward zero.
                for (int i = 0; i < 4; i++) j += NextFlat_Int(min, max);
                return j / 4;
            }
            public float NextGuass_Float(float ave, float sigma)
            {
                float j = 0;
                float sum = sigma + sigma + sigma;
                float min = ave - sum;
                float max = ave + sum;
                // Float version keeps fractions throughout; the result stays between min and max.
                for (int i = 0; i < 4; i++) j += NextFlat_Float(min, max);
                return j / 4;
            }
            public double NextGuass_Double(double ave, double sigma)
            {
                double j = 0;
                double sum = sigma + sigma + sigma;
                double min = ave - sum;
                double max = ave + sum;
                // Used by Propagation_Model.Shadowing with ave 0, so its dB term stays within
                // ±3·std_db.
                for (int i = 0; i < 4; i++) j += NextFlat_Double(min, max);
                return j / 4;
            }
            protected virtual ushort computeRandom()
            {
                // The value returned comes from Seed before it changes; Seed then grows by one,
                // and with RandomNextSeed also by a second hash, which makes the seed steps
                // uneven.
                ushort t = compute_NoSeedChange();
                Seed += 1;
                if (RandomNextSeed)
                {
                    Seed += compute_NoSeedChange();
                }
                return t;
            }
            protected virtual ushort compute_NoSeedChange()
            {
                // Mixes the seed through three add, shift and xor rounds with fixed constants and
                // keeps the low 16 bits; the output depends only on Seed.
                long i4 = Seed;
                long[] ia = new long[3]{8335643131775725884,6027889151979011489,
    4801889136663799875};
                for (int i = 0; i < ia.Length; i++)
                {
                    i4 += ia[i];
                    i4 -= (i4 << 3);
                    i4 ^= ia[i] >> 7;
                    i4 ^= (i4 >> 11);
                }
                return (ushort)(i4 & 0xFFFF);
            }
        }

        /// <summary>
        /// Results are in the unit of Pt; Gt, Gr and L default to 1, so they drop out unless
        /// changed, and each model writes lambda as a side effect.
        /// </summary>
        public class Propagation_Model
        {
            public double Gt = 1.0;
            public double Gr = 1.0;
            public double L = 1.0;//system loss
            public double lambda;
            public double ht;
            public double hr;
            /// <summary>
            /// Friis free-space power Pt·Gt·Gr·(λ/4πd)²/L; at 914 MHz λ is about 0.328 m, so at 1 m
            /// with Pt 0.042 W the result is about 2.87e-5 W.
            /// </summary>
            public double Friis(double Pt, double Frequency, double d)
            {
                //Pt: transmit power
                //d distance
                //lambda, wavelength (λ=c/Frequency
                lambda = 300000000 / Frequency;
                //Gt and Gr, transmit and receive antenna gains  (assume to be 1)
                double tmp = lambda / (4 * Math.PI * d);
                //L, system loss (usually no lost => L=1)
                return Pt * Gt * Gr * (tmp * tmp) / L;
            }

            public double Two_Ray_Ground(double Pt, double Frequency, double d)
            {
                lambda = 300000000 / Frequency;
                // Both antenna heights are tied to a quarter wavelength, overwriting ht and hr, so
                // the result falls with the fourth power of d: doubling d divides it by 16.
                ht = hr = lambda / 4;
                return Pt * Gt * Gr * (hr * hr * ht * ht) / (d * d * d * d * L);
            }

            public double Crossover_Distance(double Frequency)
            {
                lambda = 300000000 / Frequency;
                // With both heights λ/4, the crossover formula 4π·ht·hr/λ reduces to π·λ/4, about
                // 0.258 m at 914 MHz.
                return (4 * Math.PI * (lambda / 4) * (lambda / 4) / lambda);
            }

            /// <summary>
            /// Inverse complementary error function: a fitted first estimate followed by one
            /// correction step; y must lie strictly between 0 and 2 because the log of ex needs ex
            /// &gt; 0.
            /// </summary>
            public double inv_erfc(double y)
            {
                double a, b, c, d, e, x;

                double ex = y;
                // Inputs above 1 are folded onto 2 - y and the sign is flipped at the end, using
                // erfc(-x) = 2 - erfc(x).
                if (y > 1) ex = 2 - y;

                e = .916461398268964 - System.Math.Log(ex);
                d = System.Math.Sqrt(e);
                c = (System.Math.Log(d) + .488826640273108) / e;
                b = 1 / (d + .231729200323405);
                x = d * (1 - c * (c * .124610454613712 + .5)) - ((((-.0728846765585675
    * b + .269999308670029) * b + .150689047360223) *
    b + .116065025341614) * b + .499999303439796) * b;

                b = 3.97886080735226 / (x + 3.97886080735226);
                d = b - .5;

                a = (((((((((1.1264809618897792E-3 * d + 1.0573929962342305E-4) * d - 3.512871461291E-3) * d - 7.71708358954121E-4) * d + 6.856494260745586E-3) * d + 3.3972191036777586E-3) * d - 1.1274916933250487E-2) * d - 1.185981170477711E-2) * d + 1.4296198869789802E-2) * d + 3.464942077890999E-2) * d + 2.209959270121791E-3;
                a = ((((((((((((a * d - 7.434243572417848E-2) * d - 1.058721779415955E-1) * d + 1.4729793833148512E-2) * d + 3.168476385201359E-1) * d + 7.136576358687303E-1) * d + 1.0537502497084714E0) * d + 1.2144873077999523E0) * d + 1.1637458193156083E0) * d + 9.56464974744799E-1) * d + 6.862659482740978E-1) * d + 4.343974923314301E-1) * d + 2.4404451059319093E-1) * b - ex * System.Math.Exp((x * x) - .12078223763524522);
                // a combines a series term with ex times an exponential of x, and this line uses
                // it to correct the first estimate x.
                x += a * (x * a + 1);

                if (y > 1) x = -x;
                return x;
            }
            public double inv_Q(double y)
            {

                // Q(x) = erfc(x/√2)/2, so its inverse is √2·erfc⁻¹(2y); y = 0.5 gives about 0, and
                // y must lie in (0, 1).
                double x = System.Math.Sqrt(2) * inv_erfc(2 * y);
                return x;

            }

            /// <summary>
            /// Power at dist after mean path loss, shifted by the deviation Xq·std_db that the
            /// Gaussian tail exceeds with probability prob; the reference power is Friis at d0 = 1
            /// m.
            /// </summary>
            public double RXThresh_Shadowing(double prob, double pathlossExp, double std_db, double Pt, double Frequency, double dist)
            {
                double d0 = 1;
                double outage_prob = prob;

                double Pr0 = Friis(Pt, Frequency, d0);

                // Mean path loss in dB relative to d0: exponent 2 at 100 m gives -40 dB, and with
                // prob 0.5 Xq is about 0, so the result is Pr0·1e-4, about 2.87e-9 W for the 914
                // MHz settings.
                double X1 = -10 * pathlossExp * System.Math.Log10(dist / d0);
                double Xq = inv_Q(outage_prob);
                double Xd = Xq * std_db + X1;

                double rx_thresh_W = Pr0 * System.Math.Pow(10, Xd / 10);

                return (rx_thresh_W);
            }
            public double Shadowing(double Pt, double Frequency, double dist, double pathlossExp, double std_db)
            {
                double d0 = 1;
                // Seeding with the distance truncated to a whole number makes the term repeatable:
                // 10.3 m and 10.9 m both seed 10 and get the same draw, since each call starts a
                // fresh generator.
                Rand random = new Rand((long)dist);
                double randomstd = random.NextGuass_Double(0, std_db);
                double Pr0 = Friis(Pt, Frequency, d0);
                double X1 = -10 * pathlossExp * System.Math.Log10(dist / d0);

                // Path loss and the random term are both in dB, so they add before the conversion
                // back to a linear power ratio.
                double Xd = X1 + randomstd;
                double rx_thresh_W = Pr0 * System.Math.Pow(10, Xd / 10);
                return (rx_thresh_W);
            }
        }

        public partial class WirelessChannel
        {
            public WirelessSensor Receiver;
            public WirelessSensor Sender;
            public ArrayList M_node_list;

            public int Num_nodes;
            public string path;
            public int propagationmodel;
            public double Correct_Reception_Rate;
            public double StandardDeviation;
            public double Path_Loss;

            public double TransmitPower;
            public double ReceivePower;
            public double Frequency;
            public double Data_Rate;
            public bool IMCL;
            public bool MP;
            /// <summary>
            /// The radii default to 0 and are replaced by the constructor arguments.
            /// </summary>
            public float locatorRadius = 0;
            public float sensorRadius = 0;
            public float BSSRadius = 0;
            public double now;
            /// <summary>
            /// These lists start empty; the constructor passes its list parameters straight to send
            /// and attack and does not assign them to these fields.
            /// </summary>
            public ArrayList alocator = new ArrayList();
            public ArrayList amlocator = new ArrayList();
            public ArrayList asensor = new ArrayList();
            public ArrayList astatic_sensors = new ArrayList();
            public ArrayList aBase_Stations = new ArrayList(); 

            public double max_temperature;

            public bool mobanchor = false;
            public bool stcsensors = false;

            /// <summary>
            /// The packet-size defaults are replaced by the constructor arguments.
            /// </summary>
            public double Pkt_size = 512;
            public double negotiation_pkt = 210;

            public double Ack_pkt = 40;

            public WirelessChannel(double now, string path, float locatorRadius, float sensorRadius, float BSSRadius, ArrayList alocator, ArrayList asensor, ArrayList aBase_Stations, ArrayList aAdversary, float AdvRadius, int WormholeLink, bool checkWormholeAttack, bool checkSybilAttack, bool checkReplayAttack, bool checkSpoofingAttack, int sensormodel, int PropagationModel, double Correct_Reception_Rate, double std_dv, double Path_Loss, double pkt_size, double negotiation_pkt, double Ack_pkt, double max_temperature, bool IMCL, bool MP
                                    )
            {
                this.locatorRadius = locatorRadius;
                this.sensorRadius = sensorRadius;
                this.BSSRadius = BSSRadius;
                this.path = path;
                propagationmodel = PropagationModel;
                this.Correct_Reception_Rate = Correct_Reception_Rate;
                this.StandardDeviation = std_dv;
                this.Path_Loss = Path_Loss;
                this.Pkt_size = pkt_size;
                this.negotiation_pkt = negotiation_pkt;
                this.Ack_pkt = Ack_pkt;
                this.now = now;
                this.max_temperature = max_temperature;

                this.IMCL = IMCL;
                this.MP = MP;

                // sensormodel 0 and 1 set transmit and receive power in watts, frequency in Hz and
                // rate in bit/s; any other value leaves all four at 0.
                if (sensormodel == 0)
                {
                    TransmitPower = 0.042;//42 mW
                    ReceivePower = 0.029;//29 mW
                    Frequency = 914e6;//914 MHz
                    Data_Rate = 38000;//38Kbps
                }
                else if (sensormodel == 1)
                {
                    TransmitPower = 0.035;//0.035 W (35mw)
                    ReceivePower = 0.038;//0.038W (38 mW)
                    Frequency = 2483000000;//2483 MHz
                    Data_Rate = 250000;// 250 kbps

                }

                // send is called only after every field above is assigned, so any of them it reads
                // already holds the constructor's values; attack follows it only when at least one
                // attack flag is set.
                send(asensor, alocator, aBase_Stations);


                //Attacks
                if (checkWormholeAttack || checkSybilAttack || checkSpoofingAttack || checkReplayAttack)
                    attack(asensor, alocator, aAdversary, AdvRadius, WormholeLink, checkWormholeAttack, checkSybilAttack, checkSpoofingAttack, checkReplayAttack);




            }


        }
    }
}
