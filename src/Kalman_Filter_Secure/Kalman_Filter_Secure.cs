/*
 * Simulates one localization round for a wireless sensor network. Adversaries may inject wormhole,
 * Sybil, replay or spoofed anchor reports, and optional defences filter them. The constructor runs
 * a fixed sequence: store settings, build sensor, locator and adversary links, encrypt each
 * sensor's anchor reports, decrypt and filter them, then run a Kalman filter on the averaged
 * reports and draw and log the results. Each step reads the list fields that the previous step
 * left on the sensor and locator objects, so the order cannot change. Packets are sealed with AES
 * keys derived through elliptic-curve Diffie-Hellman.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using networkdll;
using static networkdll.AnchorMobility;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using localizationAlgorithms;

namespace Kalman_Filter_Secure
{
    public class Kalman_Filter_Secure
    {
        /// <summary>
        /// Receives the text Encrypt_Send builds from each genuine ciphertext; dec_label receives
        /// the decoded reports that Receive_Decrypt keeps, or under the spoofing defence every
        /// report it decodes.
        /// </summary>
        public Label enc_label;
        public Label dec_label;

        public int delimiter = 0;
        /// <summary>
        /// Receive_Decrypt tests the three defence flags in order (wormhole/Sybil, then replay,
        /// then spoofing) and applies only the first one set; the attack flags decide which forged
        /// packets Encrypt_Send appends.
        /// </summary>
        public bool checkWormhole_Sybil_Defense = false, checkReplayAttack_Defense = false, checkSpoofingAttack_Defense = false, checkWormholeAttack = false, checkSybilAttack = false,
            checkReplayAttack = false, checkSpoofingAttack = false;
        /// <summary>
        /// Largest distance between two adversaries at different spots that still lets them form a
        /// wormhole pair in connect and connectm.
        /// </summary>
        public int WormholeLink = 0;

        /// <summary>
        /// Ranges used by the link tests: locator to sensor within locatorRadius, sensor to sensor
        /// within sensorRadius, node to base station within BSSRadius, adversary to sensor within
        /// AdvRadius.
        /// </summary>
        public float locatorRadius = 0, sensorRadius = 0, BSSRadius = 0, AdvRadius = 0;
        public object sender = null;
        public PaintEventArgs e = null;
        public ArrayList asensor = new ArrayList();
        public ArrayList alocator = new ArrayList();
        public ArrayList amlocator = new ArrayList();
        public ArrayList aBase_Stations = new ArrayList();
        public ArrayList aAdversary = new ArrayList();

        public bool mobanchor = false;

        /// <summary>
        /// Elapsed simulation time; its Milliseconds part is the slot stamp every link must match,
        /// and its seconds decide whether localize does any work.
        /// </summary>
        public TimeSpan counter1;
        /// <summary>
        /// counter is derived from counter1 inside localize; slot_duration is the slot length in
        /// seconds and must be nonzero, since localize takes counter modulo it.
        /// </summary>
        public int counter, slot_duration, collision_percent;
        public DateTime timeStart;

        public string path;

        /// <summary>
        /// Tick stamps taken around Receive_Decrypt; localize adds their difference to the
        /// computation time it reports.
        /// </summary>
        public long start_decrypt,end_decrypt, decrypttime;

        public Kalman_Filter_Secure(object sender, PaintEventArgs e, ArrayList asensor, ArrayList alocator, ArrayList amlocator, TimeSpan counter1, int slot_duration, string path, float locatorRadius, float sensorRadius, bool mobanchor,
          int delimiter, int collision_percent, float BSSRadius, ArrayList aBase_Stations, double q, double r_x, double r_y, double r_vx, double r_vy, double ax_noise, double ay_noise, Label encrypt_label,
           Label decrypt_label, ArrayList aAdversary, float AdvRadius, bool checkWormhole_Sybil_Defence, bool checkWormholeAttack, bool checkSybilAttack, bool checkReplayAttack, bool checkReplayAttack_Defense,
           bool checkSpoofingAttack, bool checkSpoofingAttack_Defense, int WormholeLink)
        {
            // Settings go into fields first because connect, Encrypt_Send and Receive_Decrypt read
            // the radii and flags from fields, not from these arguments.
            set_parameters(locatorRadius, sensorRadius, counter1, slot_duration, mobanchor, collision_percent, BSSRadius, encrypt_label, decrypt_label, AdvRadius, checkWormhole_Sybil_Defence, checkWormholeAttack,
                checkSybilAttack, checkReplayAttack, checkReplayAttack_Defense, checkSpoofingAttack, checkSpoofingAttack_Defense, WormholeLink);

            // Only one anchor list gets linked, fixed or mobile; Receive_Decrypt later picks the
            // matching list for nonce lookups through the mobanchor field.
            if (!mobanchor)
                connect(asensor, alocator, aBase_Stations, aAdversary);
            else
                connectm(asensor, amlocator, aBase_Stations, aAdversary);

            // Encrypt_Send works only from the links just stored on each sensor, so it must follow
            // connect or connectm.
            Encrypt_Send(asensor, alocator);

            // Only the decrypt stage is timed here; localize adds this span to its own running
            // time.
            start_decrypt = DateTime.Now.Ticks;
           
            Receive_Decrypt(asensor, alocator, amlocator);

            end_decrypt = DateTime.Now.Ticks;
            // localize reads the filtered s.apkts lists, so it must come after Receive_Decrypt.
            localize(sender, e, asensor, locatorRadius, path, delimiter, q, r_x, r_y, r_vx, r_vy, ax_noise, ay_noise);
        }



        /// <summary>
        /// Copies the arguments into fields; sender, e, path and the node lists are not stored, and
        /// the constructor hands them to each step directly.
        /// </summary>
        public void set_parameters(float locatorRadius, float sensorRadius, TimeSpan counter1, int slot_duration, bool mobanchor, int collision_percent, float BSSRadius, Label encrypt_label,
            Label decrypt_label, float AdvRadius, bool checkWormhole_Sybil_Defense, bool checkWormholeAttack, bool checkSybilAttack, bool checkReplayAttack, bool checkReplayAttack_Defense,
            bool checkSpoofingAttack, bool checkSpoofingAttack_Defense, int WormholeLink)
        {
            this.enc_label = encrypt_label;
            this.dec_label = decrypt_label;
            this.locatorRadius = locatorRadius;
            this.sensorRadius = sensorRadius;
            this.BSSRadius = BSSRadius;
            this.counter1 = counter1;
            this.slot_duration = slot_duration;
            this.mobanchor = mobanchor;
            this.collision_percent = collision_percent;

            this.AdvRadius = AdvRadius;
            this.checkWormhole_Sybil_Defense = checkWormhole_Sybil_Defense;
            this.checkWormholeAttack = checkWormholeAttack;
            this.checkSybilAttack = checkSybilAttack;
            this.checkReplayAttack = checkReplayAttack;
            this.checkReplayAttack_Defense = checkReplayAttack_Defense;
            this.checkSpoofingAttack = checkSpoofingAttack;
            this.checkSpoofingAttack_Defense = checkSpoofingAttack_Defense;
            this.WormholeLink = WormholeLink;
        }

        /// <summary>
        /// Rebuilds every link list on each sensor from positions, slot stamps and ranges,
        /// replacing lists from an earlier round rather than adding to them. Base-station coverage
        /// is stamped first because a node with no slot entry can never match the current slot and
        /// is never linked.
        /// </summary>
        public void connect(ArrayList asensor, ArrayList alocator, ArrayList aBase_Stations, ArrayList aAdversary)
        {
            int slot = 0;
            int slot2 = 0;
            // Each locator gets one slot entry per base station within BSSRadius, all stamped with
            // the same counter1.Milliseconds; a locator out of range of every base station ends
            // with an empty list.
            for (int j = alocator.Count - 1; j >= 0; j--)
            {

                Locator l = (Locator)alocator[j];
                l.Slot = new ArrayList();
                for (int bs = 0; bs < aBase_Stations.Count; bs++)
                {
                    Base_Station abs = (Base_Station)aBase_Stations[bs];
                    float distance_l_to_bs = (float)Math.Sqrt(Math.Pow((abs.x - l.x), 2) + Math.Pow((abs.y - l.y), 2));
                    if (distance_l_to_bs <= BSSRadius)
                    {

                        l.Slot.Add(new Slot(counter1.Milliseconds));
                    }

                }
                // Sleep(0) only gives up the rest of the thread's time slice; it changes no
                // result.
                System.Threading.Thread.Sleep(0);
            }
            // Sensors are stamped the same way; a sensor's own slot is checked only when it is the
            // far end of a sensor-to-sensor link.
            for (int j = asensor.Count - 1; j >= 0; j--)
            {


                WirelessSensor s = (WirelessSensor)asensor[j];
                s.Slot = new ArrayList();
                for (int bs = 0; bs < aBase_Stations.Count; bs++)
                {
                    Base_Station abs = (Base_Station)aBase_Stations[bs];
                    float distance_s_to_bs = (float)Math.Sqrt(Math.Pow((abs.x - s.x), 2) + Math.Pow((abs.y - s.y), 2));
                    if (distance_s_to_bs <= BSSRadius)
                    {

                        s.Slot.Add(new Slot(counter1.Milliseconds));
                    }

                }
                System.Threading.Thread.Sleep(0);
            }
            // For each sensor, every link and packet list is emptied before direct, two-hop,
            // neighbour and adversary links are built.
            for (int j = 0; j < asensor.Count; j++)
            {
                WirelessSensor s = (WirelessSensor)asensor[j];
                s.apkts = new ArrayList();
                s.enc_apkts = new ArrayList();
                s.apkts_spoof = new ArrayList();
                s.Connections = new ArrayList();
                s.AdvWormConnection = new ArrayList();
                s.AdvSybilConnection = new ArrayList();
                s.AdvRepConnection = new ArrayList();
                s.AdvSpoofConnection = new ArrayList();
                s.spkts = new ArrayList();
                s.sConnection = new ArrayList();
                s.two_hop_apkts = new ArrayList();
                s.two_hop_Connections = new ArrayList();

                for (int i = 0; i < alocator.Count; i++)
                {
                    Locator l = (Locator)alocator[i];
                    float distance = (float)Math.Sqrt(Math.Pow((l.x - s.x), 2) + Math.Pow((l.y - s.y), 2));
                    // These locator lists are emptied on every sensor pass; Encrypt_Send fills
                    // them only after connect returns, so they simply start that step empty.
                    l.pkt_nonce_LHs = new ArrayList();
                    l.enc_pkt_LHs = new ArrayList();
                    slot = -1;
                    foreach (Slot tslot in l.Slot)
                    {
                        // After this loop, slot holds the last slot stamped on the locator. When
                        // the list is empty, slot stays -1, which no counter1.Milliseconds
                        // matches.
                        slot = tslot.slot;
                    }
                    // Direct link: within locatorRadius and the locator's last slot equals the
                    // current one. Example: locatorRadius 50, locator at (0,0), sensor at (30,40)
                    // gives distance 50, which passes.
                    if (distance <= locatorRadius && counter1.Milliseconds == slot)
                    {
                        s.Connections.Add(new WirelessSensorConnection(l, s));

                        // Two-hop links through this direct locator: another locator within
                        // locatorRadius of it (dist2Loc != 0 drops the locator itself and any at
                        // the same spot) but outside the sensor's own range. A far locator reached
                        // through two direct locators is added twice.
                        for (int z = 0; z < alocator.Count; z++)
                        {
                            Locator l2 = (Locator)alocator[z];

                            float dist2Loc = (float)Math.Sqrt(Math.Pow((l2.x - l.x), 2) + Math.Pow((l2.y - l.y), 2));
                            float dist2S = (float)Math.Sqrt(Math.Pow((l2.x - s.x), 2) + Math.Pow((l2.y - s.y), 2));

                            slot = -1;
                            foreach (Slot tslot in l2.Slot)
                            {
                                slot = tslot.slot;
                            }

                            if (dist2Loc <= locatorRadius && dist2Loc != 0 && dist2S > locatorRadius && counter1.Milliseconds == slot)
                            {
                                s.two_hop_Connections.Add(new WirelessSensorConnection(l2, s));
                            }
                        }

                    }

                }
                // Only sensors after j are scanned, so a pair is recorded once, on the lower-index
                // sensor, and the slot tested is the far sensor's.
                for (int z = j + 1; z < asensor.Count; z++)
                {
                    WirelessSensor s2 = (WirelessSensor)asensor[z];
                    float dist = (float)Math.Sqrt(Math.Pow((s2.x - s.x), 2) + Math.Pow((s2.y - s.y), 2));


                    slot2 = -1;
                    foreach (Slot tslot in s2.Slot)
                    {
                        slot2 = tslot.slot;
                    }



                    if (dist <= sensorRadius && counter1.Milliseconds == slot2)
                    {
                        s.sConnection.Add(new WirelessSensorConnection(s2, s));

                        // Through a neighbour sensor, a locator within locatorRadius of that
                        // neighbour, not at its exact spot, and out of this sensor's range becomes
                        // a two-hop link.
                        for (int p = 0; p < alocator.Count; p++)
                        {
                            Locator l2 = (Locator)alocator[p];
                            float dist2_s_a = (float)Math.Sqrt(Math.Pow((s2.x - l2.x), 2) + Math.Pow((s2.y - l2.y), 2));
                            float dist2_v_a = (float)Math.Sqrt(Math.Pow((l2.x - s.x), 2) + Math.Pow((l2.y - s.y), 2));


                            slot = -1;
                            foreach (Slot tslot in l2.Slot)
                            {
                                slot = tslot.slot;
                            }

                            if (dist2_s_a <= locatorRadius && dist2_s_a != 0 && dist2_v_a > locatorRadius && counter1.Milliseconds == slot)
                            {
                                s.two_hop_Connections.Add(new WirelessSensorConnection(l2, s));
                            }
                        }

                    }
                }

                // Wormhole links: for each locator, every ordered adversary pair is tested. The
                // first adversary must be within locatorRadius of the locator and outside
                // AdvRadius of the sensor. The second must be within AdvRadius of the sensor, and
                // the two must be at most WormholeLink apart and not at the same spot. Each
                // matching pair adds its own entry, so one locator can appear several times.
                for (int i = 0; i < alocator.Count; i++)
                {
                    Locator l = (Locator)alocator[i];
                    l.pkt_nonce = new ArrayList();
                    for (int p = 0; p < aAdversary.Count; p++)
                    {
                        Adversary adv = (Adversary)aAdversary[p];
                        for (int z = 0; z < aAdversary.Count; z++)
                        {
                            Adversary adv2 = (Adversary)aAdversary[z];
                            float distance_a_l = (float)Math.Sqrt(Math.Pow((l.x - adv.x), 2) + Math.Pow((l.y - adv.y), 2));
                            float distance_a_a2 = (float)Math.Sqrt(Math.Pow((adv.x - adv2.x), 2) + Math.Pow((adv.y - adv2.y), 2));
                            float distance_a2_s = (float)Math.Sqrt(Math.Pow((s.x - adv2.x), 2) + Math.Pow((s.y - adv2.y), 2));
                            float distance_a1_s = (float)Math.Sqrt(Math.Pow((s.x - adv.x), 2) + Math.Pow((s.y - adv.y), 2));
                            if (distance_a_l <= locatorRadius && distance_a2_s <= AdvRadius && distance_a_a2 <= WormholeLink && distance_a_a2 != 0 && distance_a1_s > AdvRadius)
                                s.AdvWormConnection.Add(new WirelessSensorConnection(l, s));


                        }
                    }
                }

                    // Sybil links: one entry per locator and adversary pair where the adversary is
                    // within locatorRadius of the locator and within AdvRadius of the sensor;
                    // adversary links have no slot test.
                    for (int i = 0; i < alocator.Count; i++)
                    {
                        Locator l = (Locator)alocator[i];
                        l.pkt_nonce = new ArrayList();
                        for (int p = 0; p < aAdversary.Count; p++)
                        {
                            Adversary adv = (Adversary)aAdversary[p];


                            float distance_a_l = (float)Math.Sqrt(Math.Pow((l.x - adv.x), 2) + Math.Pow((l.y - adv.y), 2));

                            float distance_a2_s = (float)Math.Sqrt(Math.Pow((s.x - adv.x), 2) + Math.Pow((s.y - adv.y), 2));

                            if (distance_a_l <= locatorRadius && distance_a2_s <= AdvRadius)
                                s.AdvSybilConnection.Add(new WirelessSensorConnection(l, s));
                        }

                    }
                    // Replay links: each adversary within locatorRadius of the sensor yields one
                    // entry, for the first locator in list order that is within locatorRadius of
                    // that adversary.
                    for (int p = 0; p < aAdversary.Count; p++)
                    {
                        Adversary adv = (Adversary)aAdversary[p];
                        for (int i = 0; i < alocator.Count; i++)
                        {
                            Locator l = (Locator)alocator[i];

                            float distance_a_l = (float)Math.Sqrt(Math.Pow((l.x - adv.x), 2) + Math.Pow((l.y - adv.y), 2));

                            float distance_a2_s = (float)Math.Sqrt(Math.Pow((s.x - adv.x), 2) + Math.Pow((s.y - adv.y), 2));

                            if (distance_a_l <= locatorRadius && distance_a2_s <= locatorRadius)
                            {
                                s.AdvRepConnection.Add(new WirelessSensorConnection(l, s));
                                break;
                            }
                        }

                    }
                    // Spoof links: for each adversary, the first locator within locatorRadius of
                    // both the adversary and the sensor is taken, so each adversary yields at most
                    // one entry.
                    for (int p = 0; p < aAdversary.Count; p++)
                    {
                        Adversary adv = (Adversary)aAdversary[p];
                        for (int i = 0; i < alocator.Count; i++)
                        {
                            Locator l = (Locator)alocator[i];

                            float distance_a_l = (float)Math.Sqrt(Math.Pow((l.x - adv.x), 2) + Math.Pow((l.y - adv.y), 2));

                            float distance_l_s = (float)Math.Sqrt(Math.Pow((s.x - l.x), 2) + Math.Pow((s.y - l.y), 2));

                            if (distance_a_l <= locatorRadius && distance_l_s <= locatorRadius)
                            {
                                s.AdvSpoofConnection.Add(new WirelessSensorConnection(l, s));
                                break;
                            }
                        }

                    }
                
            }
        }

        /// <summary>
        /// This mirrors connect for mobile anchors.
        /// </summary>
        public void connectm(ArrayList asensor, ArrayList amlocator, ArrayList aBase_Stations, ArrayList aAdversary)
        {

            int slot = 0;
            int slot2 = 0;
            // Slot stamping as in connect, but over the mobile locator list; the fixed list keeps
            // whatever slots it had.
            for (int j = amlocator.Count - 1; j >= 0; j--)
            {

                Locator ml = (Locator)amlocator[j];
                ml.Slot = new ArrayList();
                for (int bs = 0; bs < aBase_Stations.Count; bs++)
                {
                    Base_Station abs = (Base_Station)aBase_Stations[bs];
                    float distance_l_to_bs = (float)Math.Sqrt(Math.Pow((abs.x - ml.x), 2) + Math.Pow((abs.y - ml.y), 2));
                    if (distance_l_to_bs <= BSSRadius)
                    {

                        ml.Slot.Add(new Slot(counter1.Milliseconds));
                    }

                }
                System.Threading.Thread.Sleep(0);
            }

            for (int j = asensor.Count - 1; j >= 0; j--)
            {

                WirelessSensor s = (WirelessSensor)asensor[j];
                s.Slot = new ArrayList();
                for (int bs = 0; bs < aBase_Stations.Count; bs++)
                {
                    Base_Station abs = (Base_Station)aBase_Stations[bs];
                    float distance_s_to_bs = (float)Math.Sqrt(Math.Pow((abs.x - s.x), 2) + Math.Pow((abs.y - s.y), 2));
                    if (distance_s_to_bs <= BSSRadius)
                    {

                        s.Slot.Add(new Slot(counter1.Milliseconds));
                    }

                }
                System.Threading.Thread.Sleep(0);
            }


            // From here each sensor's lists are rebuilt as in connect, with every locator drawn
            // from amlocator.
            for (int j = 0; j < asensor.Count; j++)
            {
                WirelessSensor s = (WirelessSensor)asensor[j];
                s.apkts = new ArrayList();
                s.Connections = new ArrayList();
                s.enc_apkts = new ArrayList();
                s.apkts_spoof = new ArrayList();
                s.AdvWormConnection = new ArrayList();
                s.AdvSybilConnection = new ArrayList();
                s.AdvRepConnection = new ArrayList();
                s.AdvSpoofConnection = new ArrayList();
                s.spkts = new ArrayList();
                s.sConnection = new ArrayList();
                s.two_hop_apkts = new ArrayList();
                s.two_hop_Connections = new ArrayList();

                for (int i = 0; i < amlocator.Count; i++)
                {
                    Locator l = (Locator)amlocator[i];
                    float distance = (float)Math.Sqrt(Math.Pow((l.x - s.x), 2) + Math.Pow((l.y - s.y), 2));

                    // As in connect, these are emptied on each sensor pass and filled only later
                    // by Encrypt_Send.
                    l.pkt_nonce_LHs = new ArrayList();
                    l.enc_pkt_LHs = new ArrayList();


                    slot = -1;
                    foreach (Slot tslot in l.Slot)
                    {
                        slot = tslot.slot;
                    }

                    // Same direct-link rule as connect: range and current slot must both match.
                    if (distance <= locatorRadius && counter1.Milliseconds == slot)
                    {
                        s.Connections.Add(new WirelessSensorConnection(l, s));

                        for (int z = 0; z < amlocator.Count; z++)
                        {
                            Locator l2 = (Locator)amlocator[z];

                            float dist2Loc = (float)Math.Sqrt(Math.Pow((l2.x - l.x), 2) + Math.Pow((l2.y - l.y), 2));
                            float dist2S = (float)Math.Sqrt(Math.Pow((l2.x - s.x), 2) + Math.Pow((l2.y - s.y), 2));

                            slot = -1;
                            foreach (Slot tslot in l2.Slot)
                            {
                                slot = tslot.slot;
                            }

                            if (dist2Loc <= locatorRadius && dist2Loc != 0 && dist2S > locatorRadius && counter1.Milliseconds == slot)
                            {
                                s.two_hop_Connections.Add(new WirelessSensorConnection(l2, s));
                            }
                        }
                    }
                }
                // Sensor pairs are again recorded only on the lower-index sensor, checked against
                // the far sensor's slot.
                for (int z = j + 1; z < asensor.Count; z++)
                {
                    WirelessSensor s2 = (WirelessSensor)asensor[z];
                    float dist = (float)Math.Sqrt(Math.Pow((s2.x - s.x), 2) + Math.Pow((s2.y - s.y), 2));
                    slot2 = -1;
                    foreach (Slot tslot in s2.Slot)
                    {
                        slot2 = tslot.slot;
                    }

                    if (dist <= sensorRadius && counter1.Milliseconds == slot2)
                    {
                        s.sConnection.Add(new WirelessSensorConnection(s2, s));

                        for (int p = 0; p < amlocator.Count; p++)
                        {
                            Locator l2 = (Locator)amlocator[p];
                            float dist2_s_a = (float)Math.Sqrt(Math.Pow((s2.x - l2.x), 2) + Math.Pow((s2.y - l2.y), 2));
                            float dist_v_a = (float)Math.Sqrt(Math.Pow((l2.x - s.x), 2) + Math.Pow((l2.y - s.y), 2));


                            slot = -1;
                            foreach (Slot tslot in l2.Slot)
                            {
                                slot = tslot.slot;
                            }


                            if (dist2_s_a <= locatorRadius && dist2_s_a != 0 && dist_v_a > locatorRadius && counter1.Milliseconds == slot)
                            {
                                s.two_hop_Connections.Add(new WirelessSensorConnection(l2, s));
                            }
                        }

                    }
                }

                // Wormhole pairs follow the same five distance tests as in connect, one entry per
                // matching adversary pair.
                for (int i = 0; i < amlocator.Count; i++)
                {
                    Locator l = (Locator)amlocator[i];
                    l.pkt_nonce = new ArrayList();
                    for (int p = 0; p < aAdversary.Count; p++)
                    {
                        Adversary adv = (Adversary)aAdversary[p];
                        for (int z = 0; z < aAdversary.Count; z++)
                        {
                            Adversary adv2 = (Adversary)aAdversary[z];
                            float distance_a_l = (float)Math.Sqrt(Math.Pow((l.x - adv.x), 2) + Math.Pow((l.y - adv.y), 2));
                            float distance_a_a2 = (float)Math.Sqrt(Math.Pow((adv.x - adv2.x), 2) + Math.Pow((adv.y - adv2.y), 2));
                            float distance_a2_s = (float)Math.Sqrt(Math.Pow((s.x - adv2.x), 2) + Math.Pow((s.y - adv2.y), 2));
                            float distance_a1_s = (float)Math.Sqrt(Math.Pow((s.x - adv.x), 2) + Math.Pow((s.y - adv.y), 2));
                            if (distance_a_l <= locatorRadius && distance_a2_s <= AdvRadius && distance_a_a2 <= WormholeLink && distance_a_a2 != 0 && distance_a1_s > AdvRadius)
                                s.AdvWormConnection.Add(new WirelessSensorConnection(l, s));


                        }
                    }
                }

                // Sybil entries: one per mobile locator and adversary pair meeting both range
                // tests.
                for (int i = 0; i < amlocator.Count; i++)
                {
                    Locator l = (Locator)amlocator[i];
                    l.pkt_nonce = new ArrayList();
                    for (int p = 0; p < aAdversary.Count; p++)
                    {
                        Adversary adv = (Adversary)aAdversary[p];


                        float distance_a_l = (float)Math.Sqrt(Math.Pow((l.x - adv.x), 2) + Math.Pow((l.y - adv.y), 2));

                        float distance_a2_s = (float)Math.Sqrt(Math.Pow((s.x - adv.x), 2) + Math.Pow((s.y - adv.y), 2));

                        if (distance_a_l <= locatorRadius && distance_a2_s <= AdvRadius)
                            s.AdvSybilConnection.Add(new WirelessSensorConnection(l, s));
                    }

                }
                // At most one replay entry per adversary, for the first mobile locator in range.
                for (int p = 0; p < aAdversary.Count; p++)
                {
                    Adversary adv = (Adversary)aAdversary[p];
                    for (int i = 0; i < amlocator.Count; i++)
                    {
                        Locator l = (Locator)amlocator[i];

                        float distance_a_l = (float)Math.Sqrt(Math.Pow((l.x - adv.x), 2) + Math.Pow((l.y - adv.y), 2));

                        float distance_a2_s = (float)Math.Sqrt(Math.Pow((s.x - adv.x), 2) + Math.Pow((s.y - adv.y), 2));

                        if (distance_a_l <= locatorRadius && distance_a2_s <= locatorRadius)
                        {
                            s.AdvRepConnection.Add(new WirelessSensorConnection(l, s));
                            break;
                        }
                    }

                }
                // At most one spoof entry per adversary, for the first mobile locator near both it
                // and the sensor.
                for (int p = 0; p < aAdversary.Count; p++)
                {
                    Adversary adv = (Adversary)aAdversary[p];
                    for (int i = 0; i < amlocator.Count; i++)
                    {
                        Locator l = (Locator)amlocator[i];

                        float distance_a_l = (float)Math.Sqrt(Math.Pow((l.x - adv.x), 2) + Math.Pow((l.y - adv.y), 2));

                        float distance_l_s = (float)Math.Sqrt(Math.Pow((s.x - l.x), 2) + Math.Pow((s.y - l.y), 2));

                        if (distance_a_l <= locatorRadius && distance_l_s <= locatorRadius)
                        {
                            s.AdvSpoofConnection.Add(new WirelessSensorConnection(l, s));
                            break;
                        }
                    }

                }

            }
        }

        /// <summary>
        /// Builds each sensor's outgoing reports: one genuine packet per direct link, then forged
        /// ones for each enabled attack. The order appended to enc_apkts (genuine, replay,
        /// wormhole, Sybil, spoof) is what the replay defence relies on when it skips packets by
        /// position.
        /// </summary>
        public void Encrypt_Send(ArrayList asensor, ArrayList alocator)
        {
            // One key pair serves the anchor side for the whole call and each sensor gets its own
            // pair; each packet stores the anchor public key with the sensor private key, so
            // Decrypt derives the same shared secret that Encrypt used.
            ECDiffieHellmanCng privatekey = new ECDiffieHellmanCng(256); //use 256 or 384 as low as or more

            string data1 = "";
            string encr = "Encrypted\n";
            // Seeded from the clock, so nonces and forged positions differ from run to run.
            Random random = new Random((int)DateTime.Now.Ticks);
            int nonce = 0;


            foreach (WirelessSensor s in asensor)
            {
                ECDiffieHellmanCng privateSendKey = new ECDiffieHellmanCng(256); //use 256,384,521

                // Next(1, 1000) gives 1 to 999, never 0; the wormhole/Sybil defence tells genuine
                // reports from forged ones sent with nonce 0 by this.
                nonce = random.Next(1, 1000);
                // The array holds ten ids, or one per direct locator connection when more arrived.
                int[] ArrLH = new int[Math.Max(10, s.Connections.Count)];
                int x = 0;
                // ArrLH holds the ids of the directly linked locators in link order; unused cells
                // stay 0.
                foreach (WirelessSensorConnection ls in s.Connections)
                {
                    ArrLH[x] = ls.sLocator.id;
                    x++;
                }

                // For each direct locator, store the sensor's id, nonce and locator list on it,
                // and build a reference packet holding the locator's real position. The spoof
                // defence later reads that position from apkts_spoof between the first '(', ','
                // and ')'.
                foreach (WirelessSensorConnection ls in s.Connections)
                {
                    ls.sLocator.pkt_nonce_LHs.Add(new pkt_nonce_LHs(s.ID, nonce, ArrLH));
                    data1 = s.ID + "." + nonce + ";" + ArrLH + "(" + ls.sLocator.x + "," + ls.sLocator.y + ")" + ls.sLocator.id + "'";
                    byte[] decryptePKT2 = System.Text.Encoding.UTF8.GetBytes(data1);
                    byte[] EncPKT2 = Elliptic_Curve_Cryptography.Encrypt(privatekey, privateSendKey.PublicKey, decryptePKT2);
                    ls.sLocator.enc_pkt_LHs.Add(new EncryptedLocatorPacket(EncPKT2, privatekey.PublicKey, privateSendKey));
                
                 
                //this pkt is always encrypted with thier own private key but different public key
                s.apkts_spoof.Add(new enc_spoof_pkts(EncPKT2, privatekey.PublicKey, privateSendKey));
            }

                foreach (WirelessSensorConnection ls in s.Connections)
                {

                    // Registering (sensor id, nonce) on each direct locator is what lets the
                    // wormhole/Sybil defence accept a report; links made only through adversaries
                    // register nothing.
                    ls.sLocator.pkt_nonce.Add(new pkt_nonce(s.ID, nonce));

                }
                // Genuine report text is 'id,x;y:nonce.', and every decrypt branch splits it at
                // the first ',', ';', ':' and '.', so ids and coordinates must print as integers
                // for int.Parse. Example: locator 4 at (120,80) with nonce 37 gives
                // '4,120;80:37.'.
                foreach (WirelessSensorConnection ls in s.Connections)
                {
                    data1 = ls.sLocator.id + "," + ls.sLocator.x + ";" + ls.sLocator.y + ":" + nonce + ".";
                    byte[] decryptePKT = System.Text.Encoding.UTF8.GetBytes(data1);
                    byte[] EncPKT = Elliptic_Curve_Cryptography.Encrypt(privatekey, privateSendKey.PublicKey, decryptePKT);
                    // The ciphertext is decoded as UTF-8 only for the enc_label text; the packet
                    // keeps the original bytes.
                    string Encrypted = System.Text.Encoding.UTF8.GetString(EncPKT);
                    s.enc_apkts.Add(new EncryptedPacket(EncPKT, privatekey.PublicKey, privateSendKey));
                    encr = encr + Encrypted + "\n";
                    
                    
                }

                // Replayed packets repeat the genuine format and the sensor's real nonce, so only
                // their position in enc_apkts marks them.
                if (checkReplayAttack)
                {
                    foreach (WirelessSensorConnection wsc in s.AdvRepConnection)
                    {

                        data1 = wsc.sLocator.id + "," + wsc.sLocator.x + ";" + wsc.sLocator.y + ":" + nonce + ".";
                        byte[] decryptePKT = System.Text.Encoding.UTF8.GetBytes(data1);
                        byte[] EncPKT = Elliptic_Curve_Cryptography.Encrypt(privatekey, privateSendKey.PublicKey, decryptePKT);
                        s.enc_apkts.Add(new EncryptedPacket(EncPKT, privatekey.PublicKey, privateSendKey));

                    }
                }

                // Wormhole packets carry the far locator's true position with nonce 0; the
                // assignment also leaves nonce at 0 for this sensor's later forged packets.
                if (checkWormholeAttack)
                {
                    foreach (WirelessSensorConnection wsc in s.AdvWormConnection)
                    {
                        nonce = 0;
                        data1 = wsc.sLocator.id + "," + wsc.sLocator.x + ";" + wsc.sLocator.y + ":" + nonce + ".";
                        byte[] decryptePKT = System.Text.Encoding.UTF8.GetBytes(data1);
                        byte[] EncPKT = Elliptic_Curve_Cryptography.Encrypt(privatekey, privateSendKey.PublicKey, decryptePKT);
                        s.enc_apkts.Add(new EncryptedPacket(EncPKT, privatekey.PublicKey, privateSendKey));
                    }
                }

                // Sybil packets shift the locator position by 50 to 99 on each axis, and
                // randomlocx (1 to 4) picks the signs. Example: randomx 60, randomy 70, randomlocx
                // 3 gives (x+60, y-70).
                if (checkSybilAttack)
                {
                    foreach (WirelessSensorConnection wsc in s.AdvSybilConnection)
                    {

                        int randomx = random.Next(50, 100);
                        int randomy = random.Next(50, 100);
                        int randomlocx = random.Next(1, 5);

                        if (randomlocx == 2)
                            randomx = -randomx;
                        else if (randomlocx == 3)
                            randomy = -randomy;
                        else if (randomlocx == 4)
                        {
                            randomx = -randomx;
                            randomy = -randomy;
                        }

                        nonce = 0;
                        data1 = wsc.sLocator.id + "," + (wsc.sLocator.x + randomx) + ";" + (wsc.sLocator.y + randomy) + ":" + nonce + ".";
                        byte[] decryptePKT = System.Text.Encoding.UTF8.GetBytes(data1);
                        byte[] EncPKT = Elliptic_Curve_Cryptography.Encrypt(privatekey, privateSendKey.PublicKey, decryptePKT);
                        s.enc_apkts.Add(new EncryptedPacket(EncPKT, privatekey.PublicKey, privateSendKey));
                    }
                }

                // Spoof packets keep a real locator id but claim a position with each coordinate
                // from 20 to 499. Their nonce is whatever nonce holds now: 0 after any wormhole or
                // Sybil packet, otherwise the sensor's own value.
                if (checkSpoofingAttack)
                {
                    foreach (WirelessSensorConnection wsc in s.AdvSpoofConnection)
                    {
                        int randomx = random.Next(20, 500);
                        int randomy = random.Next(20, 500);


                        data1 = wsc.sLocator.id + "," + randomx + ";" + randomy + ":" + nonce + ".";
                        byte[] decryptePKT = System.Text.Encoding.UTF8.GetBytes(data1);
                        byte[] EncPKT = Elliptic_Curve_Cryptography.Encrypt(privatekey, privateSendKey.PublicKey, decryptePKT);
                        s.enc_apkts.Add(new EncryptedPacket(EncPKT, privatekey.PublicKey, privateSendKey));

                    }
                }
            }
            // encr lists only genuine ciphertexts; forged packets are not shown.
            enc_label.Text = encr;
        }


        /// <summary>
        /// Decrypts every packet on each sensor and copies the kept ones into s.apkts as
        /// AnchorPacket(id, x, y), which is all that localize reads. With no defence flag set,
        /// every packet is kept. A ciphertext that fails to decrypt, or text that does not split as
        /// 'id,x;y:nonce.', throws and ends the round.
        /// </summary>
        public void Receive_Decrypt(ArrayList asensor, ArrayList alocator, ArrayList amlocator)
        {
            string decrp = "Decrypted\n";

            //receive at anchors
            if (checkWormhole_Sybil_Defense)
            {
                foreach (WirelessSensor s in asensor)
                {
                    foreach (EncryptedPacket pkt in s.enc_apkts)
                    {
                        byte[] Decrypted_pkt = Elliptic_Curve_Cryptography.Decrypt(pkt.sensor_private_key, pkt.anchor_public_key, pkt.Encrypted);
                        string PKT = System.Text.Encoding.UTF8.GetString(Decrypted_pkt);

                        // The nonce is the text between the first ':' and the first '.'. A packet
                        // is kept when any locator in the active list holds the same sensor id and
                        // nonce, not only the locator it names; the first match stops both loops,
                        // so a packet is added once.
                        int nonc = int.Parse(PKT.Substring(PKT.IndexOf(":") + 1, PKT.IndexOf(".") - PKT.IndexOf(":") - 1));
                        bool found = false;
                        if (!mobanchor)
                        {
                            foreach (Locator l in alocator)
                            {
                                foreach (pkt_nonce pn in l.pkt_nonce)
                                {
                                    int idpn = pn.ID;
                                    int noncpn = pn.Nonce;

                                    if (idpn == s.ID && noncpn == nonc)
                                    {
                                        s.apkts.Add(new AnchorPacket(int.Parse(PKT.Substring(0, PKT.IndexOf(","))), int.Parse(PKT.Substring(PKT.IndexOf(",") + 1, PKT.IndexOf(";") - PKT.IndexOf(",") - 1)),
                                            int.Parse(PKT.Substring(PKT.IndexOf(";") + 1, PKT.IndexOf(":") - PKT.IndexOf(";") - 1))));

                                        decrp = decrp + PKT.Substring(0, PKT.IndexOf(",")) + " (" + PKT.Substring(PKT.IndexOf(",") + 1, PKT.IndexOf(";") - PKT.IndexOf(",") - 1) + ","
                                            + PKT.Substring(PKT.IndexOf(";") + 1, PKT.IndexOf(":") - PKT.IndexOf(";") - 1) + ")" + PKT.Substring(PKT.IndexOf(":") + 1, PKT.IndexOf(".") - PKT.IndexOf(":") - 1) + "\n";
                                        found = true;
                                        break;
                                    }
                                }
                                if (found)
                                    break;
                            }
                        }
                        else
                        {
                            // The same nonce match, run over the mobile locator list.
                            foreach (Locator l in amlocator)
                            {
                                foreach (pkt_nonce pn in l.pkt_nonce)
                                {
                                    int idpn = pn.ID;
                                    int noncpn = pn.Nonce;

                                    if (idpn == s.ID && noncpn == nonc)
                                    {
                                        s.apkts.Add(new AnchorPacket(int.Parse(PKT.Substring(0, PKT.IndexOf(","))), int.Parse(PKT.Substring(PKT.IndexOf(",") + 1, PKT.IndexOf(";") - PKT.IndexOf(",") - 1)),
                                            int.Parse(PKT.Substring(PKT.IndexOf(";") + 1, PKT.IndexOf(":") - PKT.IndexOf(";") - 1))));

                                        decrp = decrp + PKT.Substring(0, PKT.IndexOf(",")) + " (" + PKT.Substring(PKT.IndexOf(",") + 1, PKT.IndexOf(";") - PKT.IndexOf(",") - 1) + ","
                                            + PKT.Substring(PKT.IndexOf(";") + 1, PKT.IndexOf(":") - PKT.IndexOf(";") - 1) + ")" + PKT.Substring(PKT.IndexOf(":") + 1, PKT.IndexOf(".") - PKT.IndexOf(":") - 1) + "\n";
                                        found = true;
                                        break;
                                    }
                                }
                                if (found)
                                    break;
                            }
                        }
                    }

                }
            }

            //simple reception
            else if (checkReplayAttack_Defense)
            {
                foreach (WirelessSensor s in asensor)
                {
                    // z counts every packet, kept or not, so it stays equal to the packet's index
                    // in enc_apkts.
                    int z = 0;
                    foreach (EncryptedPacket pkt in s.enc_apkts)
                    {
                        // When the sensor has a replay connection, every packet except the
                        // replayed ones is kept. With the replay attack on, Encrypt_Send appends
                        // one replayed packet per replay connection right after the genuine ones
                        // (one per direct link). When the sensor has no replay connection, all
                        // packets are kept by the else branch.
                        if ((z < s.Connections.Count || z >= s.Connections.Count + (checkReplayAttack ? s.AdvRepConnection.Count : 0)) && s.AdvRepConnection.Count != 0)
                        {
                            byte[] Decrypted_pkt = Elliptic_Curve_Cryptography.Decrypt(pkt.sensor_private_key, pkt.anchor_public_key, pkt.Encrypted);
                            string PKT = System.Text.Encoding.UTF8.GetString(Decrypted_pkt);

                            s.apkts.Add(new AnchorPacket(int.Parse(PKT.Substring(0, PKT.IndexOf(","))), int.Parse(PKT.Substring(PKT.IndexOf(",") + 1, PKT.IndexOf(";") - PKT.IndexOf(",") - 1)),
                                            int.Parse(PKT.Substring(PKT.IndexOf(";") + 1, PKT.IndexOf(":") - PKT.IndexOf(";") - 1))));

                            decrp = decrp + PKT.Substring(0, PKT.IndexOf(",")) + " (" + PKT.Substring(PKT.IndexOf(",") + 1, PKT.IndexOf(";") - PKT.IndexOf(",") - 1) + ","
                                                    + PKT.Substring(PKT.IndexOf(";") + 1, PKT.IndexOf(":") - PKT.IndexOf(";") - 1) + ")" + PKT.Substring(PKT.IndexOf(":") + 1, PKT.IndexOf(".") - PKT.IndexOf(":") - 1) + "\n";
                        }
                        else
                        {

                            // Reached for replayed packets or when the sensor has no replay link;
                            // only the second case is decoded and kept.
                            if (s.AdvRepConnection.Count == 0)
                            {
                                byte[] Decrypted_pkt = Elliptic_Curve_Cryptography.Decrypt(pkt.sensor_private_key, pkt.anchor_public_key, pkt.Encrypted);
                                string PKT = System.Text.Encoding.UTF8.GetString(Decrypted_pkt);


                                s.apkts.Add(new AnchorPacket(int.Parse(PKT.Substring(0, PKT.IndexOf(","))), int.Parse(PKT.Substring(PKT.IndexOf(",") + 1, PKT.IndexOf(";") - PKT.IndexOf(",") - 1)),
                                    int.Parse(PKT.Substring(PKT.IndexOf(";") + 1, PKT.IndexOf(":") - PKT.IndexOf(";") - 1))));

                                decrp = decrp + PKT.Substring(0, PKT.IndexOf(",")) + " (" + PKT.Substring(PKT.IndexOf(",") + 1, PKT.IndexOf(";") - PKT.IndexOf(",") - 1) + ","
                                    + PKT.Substring(PKT.IndexOf(";") + 1, PKT.IndexOf(":") - PKT.IndexOf(";") - 1) + ")" + PKT.Substring(PKT.IndexOf(":") + 1, PKT.IndexOf(".") - PKT.IndexOf(":") - 1) + "\n";
                            }

                        }
                        z++;
                    }
                }
            }

            else if (checkSpoofingAttack_Defense)
            {
                foreach (WirelessSensor s in asensor)
                {

                    foreach (EncryptedPacket pkt in s.enc_apkts)
                    {


                        byte[] Decrypted_pkt = Elliptic_Curve_Cryptography.Decrypt(pkt.sensor_private_key, pkt.anchor_public_key, pkt.Encrypted);
                        string PKT = System.Text.Encoding.UTF8.GetString(Decrypted_pkt);

                        // Every packet is added to the display text before the check, so dec_label
                        // also lists rejected ones under this defence.
                        decrp = decrp + PKT.Substring(0, PKT.IndexOf(",")) + " (" + PKT.Substring(PKT.IndexOf(",") + 1, PKT.IndexOf(";") - PKT.IndexOf(",") - 1) + ","
                                                    + PKT.Substring(PKT.IndexOf(";") + 1, PKT.IndexOf(":") - PKT.IndexOf(";") - 1) + ")" + PKT.Substring(PKT.IndexOf(":") + 1, PKT.IndexOf(".") - PKT.IndexOf(":") - 1) + "\n";

                        // A sensor with no spoof link keeps all its packets unfiltered.
                        if (s.AdvSpoofConnection.Count == 0)
                        {
                            s.apkts.Add(new AnchorPacket(int.Parse(PKT.Substring(0, PKT.IndexOf(","))), int.Parse(PKT.Substring(PKT.IndexOf(",") + 1, PKT.IndexOf(";") - PKT.IndexOf(",") - 1)),
                                int.Parse(PKT.Substring(PKT.IndexOf(";") + 1, PKT.IndexOf(":") - PKT.IndexOf(";") - 1))));

                        }
                        else
                        {

                            // tx and ty are the claimed position; each apkts_spoof entry holds the
                            // true position of one directly linked locator.
                            int tx = int.Parse(PKT.Substring(PKT.IndexOf(",") + 1, PKT.IndexOf(";") - PKT.IndexOf(",") - 1));
                            int ty = int.Parse(PKT.Substring(PKT.IndexOf(";") + 1, PKT.IndexOf(":") - PKT.IndexOf(";") - 1));

                            int plausible = 0;
                            bool neighbor = false;
                            foreach (enc_spoof_pkts pkt_spoof in s.apkts_spoof)
                            {

                                 byte[] Decrypted_pkt_spoof = Elliptic_Curve_Cryptography.Decrypt(pkt_spoof.sensor_private_key, pkt_spoof.anchor_public_key, pkt_spoof.Encrypted);
                                string PKT_spoof = System.Text.Encoding.UTF8.GetString(Decrypted_pkt_spoof);

                                int tx_spoof = int.Parse(PKT_spoof.Substring(PKT_spoof.IndexOf("(") + 1, PKT_spoof.IndexOf(",") - PKT_spoof.IndexOf("(") - 1));
                                int ty_spoof = int.Parse(PKT_spoof.Substring(PKT_spoof.IndexOf(",") + 1, PKT_spoof.IndexOf(")") - PKT_spoof.IndexOf(",") - 1));

                                float dist2locator = (float)Math.Sqrt(Math.Pow((tx - tx_spoof), 2) + Math.Pow((ty - ty_spoof), 2));


                                // A claim is plausible against a reference locator when it lies
                                // within 2*locatorRadius of it. Example: locatorRadius 50,
                                // reference (100,100), claim (180,160) gives distance 100, which
                                // counts.
                                if (dist2locator <= 2 * locatorRadius)
                                {
                                    plausible++;
                                }
                                // The neighbour test gives the same answer on every pass of the
                                // outer loop; it needs the packet's locator id among the direct
                                // links.
                                foreach (WirelessSensorConnection con in s.Connections)
                                {
                                    if (int.Parse(PKT.Substring(0, PKT.IndexOf(","))) == con.sLocator.id)
                                        neighbor = true;
                                }
                            }

                            // A packet is kept only when every spoof-check position passed and its
                            // locator id belongs to one of the sensor's direct connections. When
                            // apkts_spoof is empty, plausible is 0 and equals the count, so only the
                            // neighbour test applies, and that test also needs at least one
                            // connection.
                            if (plausible == s.apkts_spoof.Count && neighbor == true)
                            {
                                s.apkts.Add(new AnchorPacket(int.Parse(PKT.Substring(0, PKT.IndexOf(","))), int.Parse(PKT.Substring(PKT.IndexOf(",") + 1, PKT.IndexOf(";") - PKT.IndexOf(",") - 1)),
                                    int.Parse(PKT.Substring(PKT.IndexOf(";") + 1, PKT.IndexOf(":") - PKT.IndexOf(";") - 1))));
                            }
                        }
                    }

                }
            }

            else
            {
                // No defence: every decoded packet, forged or not, reaches s.apkts.
                foreach (WirelessSensor s in asensor)
                {
                    foreach (EncryptedPacket pkt in s.enc_apkts)
                    {
                        byte[] Decrypted_pkt = Elliptic_Curve_Cryptography.Decrypt(pkt.sensor_private_key, pkt.anchor_public_key, pkt.Encrypted);
                        string PKT = System.Text.Encoding.UTF8.GetString(Decrypted_pkt);


                        s.apkts.Add(new AnchorPacket(int.Parse(PKT.Substring(0, PKT.IndexOf(","))), int.Parse(PKT.Substring(PKT.IndexOf(",") + 1, PKT.IndexOf(";") - PKT.IndexOf(",") - 1)),
                            int.Parse(PKT.Substring(PKT.IndexOf(";") + 1, PKT.IndexOf(":") - PKT.IndexOf(";") - 1))));

                        decrp = decrp + PKT.Substring(0, PKT.IndexOf(",")) + " (" + PKT.Substring(PKT.IndexOf(",") + 1, PKT.IndexOf(";") - PKT.IndexOf(",") - 1) + ","
                            + PKT.Substring(PKT.IndexOf(";") + 1, PKT.IndexOf(":") - PKT.IndexOf(";") - 1) + ")" + PKT.Substring(PKT.IndexOf(":") + 1, PKT.IndexOf(".") - PKT.IndexOf(":") - 1) + "\n";
                    }

                }
            }

            // The label is set once, after all sensors are handled.
            dec_label.Text = decrp;
            }

        /// <summary>
        /// Does work only on slot boundaries. For each sensor it averages the kept anchor
        /// positions, adds noise, and feeds that value and a velocity estimate to a new Kalman
        /// object. It then draws the result and logs error and cost. Per-sensor files are keyed by
        /// the sensor's position in asensor, so that order must stay the same across slots.
        /// </summary>
        public void localize(object sender, PaintEventArgs e, ArrayList asensor, float locatorRadius, string path, int delimiter, double q, double r_x, double r_y, double r_vx, double r_vy, double ax_noise, double ay_noise)
        {
            Font FontType = new Font("Times New Roman", 7);//font for printing id of sensor


            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            Brush b = Brushes.PowderBlue;
            Brush b2 = Brushes.Purple;
            string separator = "";
            string comp_time = "";
            // start covers localize's own work; the decrypt ticks are added at the end.
            long start = DateTime.Now.Ticks;//time start for computation cost of CPU
            long end, duration;
            int localized = 0;//take the no. of localized sensor
            int total = 0;//hold the total error of localization in this adjustment
            int comm_cost = 0;
            int average_error = 0;
            float localized_percent = 0;//percentage of localized sensors
            string extension = "";
            string lineofnodelocation = "";
            string lineofslot = "";



            // delimiter 0 gives comma-separated text with extension xls, and 1 gives tab-separated
            // text with a ruled header and extension doc; any other value leaves separator, header
            // and extension empty.
            if (delimiter == 0)
            {
                separator = ",";
                lineofnodelocation = "Node" + "," + "EstX" + "," + "EstY" + "," + "ActualX" + "," + "ActualY" + "," + "Error" + "," + "1hAnchor" + "\n";
                extension = "xls";
            }
            else if (delimiter == 1)
            {
                separator = "\t";
                lineofnodelocation = "Node" + "\t" + "EstX" + "\t" + "EstY" + "\t" + "ActualX" + "\t" + "ActualY" + "\t" + "Error" + "\t" + "1hAnchor" + "\n";
                lineofnodelocation = lineofnodelocation + "========================================================================\n";
                extension = "doc";

            }

            float estimated_x = 0;
            float estimated_y = 0;

            // counter is the elapsed time in whole seconds. For example, 2 min 5 s gives 125,
            // and 1 h gives 3600.
            if (counter1.TotalMinutes < 1)
                counter = counter1.Seconds;
            else counter = (int)counter1.TotalSeconds;


            // Nothing is computed unless counter is a whole number of slots. Example:
            // slot_duration 5 runs at counter 0, 5 and 10, giving slot numbers 0, 1 and 2.
            if (counter % slot_duration == 0)
            {
                //collected pkts

                total = 0;
                comm_cost = 0;
                localized = 0;

                // The sensor's index in asensor, which names its state and output files.
                int num_of_sensor = 0;
                // One generator for the slot, so sensors handled within one clock tick still
                // draw independent noise.
                Random rnd = new Random();

                foreach (WirelessSensor s in asensor)
                {
                    int xSum = 0;//take the sum of X-Coordinate for receiving packet
                    int ySum = 0;//take the sum of Y-Coordinate for receiving packet

                    string old_state_file, new_state_file;

                    // A new Kalman object is made for each sensor on each slot; Reset and Update
                    // receive the sensor index and path.
                    Kalman_Filter.Kalman K = new Kalman_Filter.Kalman();
                    double velocity, vx, vy, velocity_theta;
                    velocity = 0;
                    vx = 0;
                    vy = 0;
                    velocity_theta = 0;
                    // From slot 2 on, velocity is estimated from the stored states of the two
                    // previous slots. The first comma field of each of the first four lines fills
                    // a 4-by-1 matrix, and rows 0 and 1 are taken as x and y.
                    if (counter / slot_duration >= 2)
                    {
                        old_state_file = path + "\\state(" + (counter / slot_duration - 2) + ")_Sensor(" + num_of_sensor + ").xls";
                        new_state_file = path + "\\state(" + (counter / slot_duration - 1) + ")_Sensor(" + num_of_sensor + ").xls";

                        Mapack.Matrix op = new Mapack.Matrix(4, 1);
                        Mapack.Matrix np = new Mapack.Matrix(4, 1);

                        try
                        {

                            using (System.IO.StreamReader reader = new System.IO.StreamReader(old_state_file))
                            {
                                for (int ai = 0; ai < 4; ai++)
                                {
                                    string next = reader.ReadLine();
                                    string[] lineparts = next.Split(',');
                                    for (int aj = 0; aj < 4 - 3; aj++)
                                    {
                                        op[ai, aj] = double.Parse(lineparts[aj]);
                                    }
                                }

                            }
                            using (System.IO.StreamReader reader = new System.IO.StreamReader(new_state_file))
                            {
                                for (int ai = 0; ai < 4; ai++)
                                {
                                    string next = reader.ReadLine();
                                    string[] lineparts = next.Split(',');
                                    for (int aj = 0; aj < 4 - 3; aj++)
                                    {
                                        np[ai, aj] = double.Parse(lineparts[aj]);
                                    }
                                }

                            }

                            double oldx = op[0, 0];
                            double oldy = op[1, 0];
                            double newx = np[0, 0];
                            double newy = np[1, 0];
                            // Moves along an axis get fixed headings, with y negated so a move to
                            // larger y reads as 270. Other moves use Atan2 scaled by 57, and
                            // negative results are raised into 0 to 360. Identical points fall
                            // through to Atan2(0,0) and get heading 0.
                            if (oldx == newx && newy > oldy) velocity_theta = 270;
                            else if (oldx == newx && newy < oldy) velocity_theta = 90;
                            else if (oldy == newy && newx < oldx) velocity_theta = 180;
                            else if (oldy == newy && newx > oldx) velocity_theta = 0;
                            else velocity_theta = Math.Atan2(oldy - newy, newx - oldx) * 57;

                            if (velocity_theta < 0) velocity_theta = 360 + velocity_theta;
                            // Speed is the distance moved divided by slot_duration. Example:
                            // (10,10) to (10,30) with slot_duration 5 gives heading 270 and speed
                            // 4.
                            velocity = Math.Sqrt((newy - oldy) * (newy - oldy) + (oldx - newx) * (oldx - newx)) / slot_duration;



                        }
                        catch (Exception ex)
                        {
                            // A missing file, a short file or a bad number zeroes the speed, so vx
                            // and vy below come out 0.
                            velocity = 0;
                        }
                    }

                    // The components use angle 360 minus the heading. Heading 270 with speed 4
                    // gives vx near 0 and vy = 4, so a move to larger y keeps a positive vy.
                    vx = velocity * Math.Cos((360 - velocity_theta) * Math.PI / 180);
                    vy = velocity * Math.Sin((360 - velocity_theta) * Math.PI / 180);


                    // The sums are int, so the averages passed to Update use integer division: a
                    // sum of 250 over 3 packets gives 83.
                    foreach (AnchorPacket ppkt in s.apkts)
                    {
                        xSum = xSum + ppkt.x;
                        ySum = ySum + ppkt.y;
                    }

                    // Slot 0 resets the filter for this sensor with zero starting values.
                    if (counter / slot_duration == 0)
                    {
                        K.Reset(num_of_sensor, path, q, slot_duration, r_x, r_y, r_vx, r_vy, 0, 0, 0, 0);

                    }


                    // A sensor with no kept packet is not updated, drawn or counted as localized,
                    // but its actual position is still logged below.
                    if (s.apkts.Count >= 1)
                    {
                        // The measurement is the integer-averaged anchor position plus a noise
                        // term drawn from rnd with ax_noise or ay_noise; elements (0,0) and (1,0)
                        // of the result are read as the estimated x and y.
                        Mapack.Matrix kk = K.Update(num_of_sensor, path, counter / slot_duration, xSum / s.apkts.Count + rnd.NextGuass_Double(0, ax_noise), ySum / s.apkts.Count + rnd.NextGuass_Double(0, ay_noise), vx, vy, slot_duration);


                        estimated_x = (float)kk[0, 0];
                        estimated_y = (float)kk[1, 0];

                        float hor_error = Math.Abs(estimated_x - s.x);
                        float ver_error = Math.Abs(estimated_y - s.y);

                        // The error is the straight-line distance from the true position, cut to
                        // int for both the row and the total; comm_cost counts kept packets.
                        lineofnodelocation = lineofnodelocation + num_of_sensor + separator + estimated_x + separator + estimated_y + separator + s.x + separator + s.y + separator + (int)(Math.Sqrt(hor_error * hor_error + ver_error * ver_error)) + separator + s.apkts.Count + "\n";
                        total = total + (int)(Math.Sqrt(hor_error * hor_error + ver_error * ver_error));
                        comm_cost = comm_cost + s.apkts.Count;
                        localized = localized + 1;

                        // The light circle marks the averaged measurement using float division and
                        // the purple one marks the estimate; the label shows the error divided by
                        // sensorRadius.
                        g.FillEllipse(b, (float)xSum / s.apkts.Count - 5, (float)ySum / s.apkts.Count - 5, 10, 10);
                        g.FillEllipse(b2, estimated_x - 5, estimated_y - 5, 10, 10);
                        g.DrawString("(" + ((int)(Math.Sqrt(hor_error * hor_error + ver_error * ver_error)) / sensorRadius) + ")", FontType, System.Drawing.Brushes.Black, estimated_x + 6, estimated_y + 6);


                        // Slot 0 creates the measurement file with a header; later slots append.
                        if (counter / slot_duration == 0)
                        {
                            //Create a StreamWriter and specify the encoding  
                            using (System.IO.StreamWriter output = new System.IO.StreamWriter
                                (new System.IO.FileStream(path + "\\Actual_Measurement_Sensor(" + num_of_sensor + ").xls", System.IO.FileMode.Create), System.Text.Encoding.UTF8))
                            {
                                output.WriteLine("slot_No,AM_X,AM_Y");

                                output.WriteLine(counter / slot_duration + "," + xSum / s.apkts.Count + "," + ySum / s.apkts.Count);
                            }
                        }
                        else
                        {
                            using (System.IO.StreamWriter output = new System.IO.StreamWriter
                              (new System.IO.FileStream(path + "\\Actual_Measurement_Sensor(" + num_of_sensor + ").xls", System.IO.FileMode.Append), System.Text.Encoding.UTF8))
                            {
                                output.WriteLine(counter / slot_duration + "," + xSum / s.apkts.Count + "," + ySum / s.apkts.Count);
                            }
                        }

                    }

                    // True velocity from the sensor's speed and direction, using the same 360
                    // minus angle rule as vx and vy.
                    double actual_velocity_x = s.speed * Math.Cos((360 - s.direction) * Math.PI / 180);
                    double actual_velocity_y = s.speed * Math.Sin((360 - s.direction) * Math.PI / 180);



                    if (counter / slot_duration == 0)
                    {
                        using (System.IO.StreamWriter output = new System.IO.StreamWriter
                            (new System.IO.FileStream(path + "\\Actual_Sensor(" + num_of_sensor + ").xls", System.IO.FileMode.Create), System.Text.Encoding.UTF8))
                        {
                            output.WriteLine("slot_No,Actual_X,Actual_Y,Actual_X',Actual_Y'");
                            output.WriteLine(counter / slot_duration + "," + s.x + "," + s.y + "," + actual_velocity_x + "," + actual_velocity_y);
                        }
                    }
                    else
                    {
                        using (System.IO.StreamWriter output = new System.IO.StreamWriter
                            (new System.IO.FileStream(path + "\\Actual_Sensor(" + num_of_sensor + ").xls", System.IO.FileMode.Append), System.Text.Encoding.UTF8))
                        {
                            output.WriteLine(counter / slot_duration + "," + s.x + "," + s.y + "," + actual_velocity_x + "," + actual_velocity_y);
                        }
                    }

                    // Counts every sensor, localized or not, so it is the denominator of the
                    // percentage.
                    num_of_sensor++;
                }

                end = DateTime.Now.Ticks;
                // A tick is 100 ns, so dividing by 10000 gives milliseconds; the long division
                // truncates before the cast. Example: 2,345,678 ticks give 234 ms.
                decrypttime = end_decrypt - start_decrypt;
                duration = (end - start + decrypttime);
                comp_time = " " + (double)(duration / 10000);
                double Time_in_MilliSec = (duration / 10000);
                // Example: 200 ms gives 200 * 1.4 * 50 / 1000 = 14.
                double computation_energy = Time_in_MilliSec * 1.4 * 50 / 1000;

               
                
                //change for supporting defences
                double packetsize=0;
                // Packet size depends on which defence is on; with none set it stays 0 and so does
                // the transmission energy.
                if (checkWormhole_Sybil_Defense || checkReplayAttack_Defense)
                    packetsize = 800;
                else if (checkSpoofingAttack_Defense)
                    packetsize = 1024;//bits
                // Example: 30 kept packets at size 800 give 30 * 800 * 8 * 1.4 / 1000000 = 0.2688.
                double transmission_energy = comm_cost * packetsize * 8 * 1.4 / 1000000;
                if (localized != 0)
                {
                    // Integer average: a total of 250 over 3 localized sensors gives 83; with none
                    // localized it stays 0.
                    average_error = total / localized;
                }


                //percentage of localized sensor
                if (num_of_sensor != 0 && localized != 0)
                    localized_percent = (float)localized / num_of_sensor * 100;

                // One report per slot, named by slot number; an existing file for that slot is
                // overwritten.
                using (System.IO.StreamWriter output = new System.IO.StreamWriter
                            (new System.IO.FileStream(path + "\\Kalman_of_slot" + counter / slot_duration + "." + extension, System.IO.FileMode.Create), System.Text.Encoding.UTF8))
                {
                    output.WriteLine(lineofnodelocation + "\n\n\nAverage" + separator + "error = " + separator + ""
                        + average_error + separator + "m\nPercent" + separator + " error = " + separator + (average_error / sensorRadius) + separator + "R\nCommunication" + separator + "cost = "
                        + separator + "" + comm_cost + separator + "packet\nComputation" + separator + "cost =" + separator + "" + comp_time + separator + "ms\nComputation" + separator + "Energy =" + separator + computation_energy + separator + "nJ\nTransmission" + separator + "Energy =" + separator + transmission_energy + separator + "mJ\nLocalized" + separator + "sensors =" + separator + localized_percent + separator + "%");
                }




                // lineofslot starts empty on each call, so it holds only this slot's row; the tab
                // layout adds empty columns to line up under its two-line header.
                if (delimiter == 1)
                    lineofslot = lineofslot + "" + counter / slot_duration + separator + average_error / sensorRadius + separator + separator + separator + comm_cost + separator + separator + comp_time + separator + computation_energy + separator + transmission_energy + separator + localized_percent;
                else lineofslot = lineofslot + "" + counter / slot_duration + separator + average_error / sensorRadius + separator + comm_cost + separator + comp_time + separator + computation_energy + separator + transmission_energy + separator + localized_percent;

                // Only counter 0 creates the totals file with its header. Every later slot appends
                // one row, and FileMode.Append creates the file without a header when it is
                // missing.
                if (counter == 0)
                {
                    //Create a StreamWriter and specify the encoding
                    using (System.IO.StreamWriter output = new System.IO.StreamWriter
                        (new System.IO.FileStream(path + "\\Kalman_total_results." + extension, System.IO.FileMode.Create), System.Text.Encoding.UTF8))
                    {
                        if (delimiter == 1)
                        {
                            output.WriteLine("Slot" + separator + "Localization" + separator + "Communication" + separator + "Computation" + separator + "Computation" + separator + "Transmission" + separator + "Localized\nNo." + separator + "Error \"R\"" + separator + "" + separator + "Cost \"packet\"" + separator + "Cost \"ms\"" + separator + "Energy \"nJ\"" + separator + "Energy \"mJ\"" + separator + "Sensors \"%\"\n===================================================================\n" + lineofslot);
                        }
                        else
                        {
                            output.WriteLine("Slot" + separator + "Localization" + separator + "Communication" + separator + "Computation" + separator + "Computation" + separator + "Transmission" + separator + "Localized\nNo." + separator + "Error \"R\"" + separator + "Cost \"packet\"" + separator + "Cost \"ms\"" + separator + "Energy \"nJ\"" + separator + "Energy \"mJ\"" + separator + "Sensors \"%\"\n" + lineofslot);
                        }
                    }
                }
                else
                {
                    using (System.IO.StreamWriter output = new System.IO.StreamWriter
                        (new System.IO.FileStream(path + "\\Kalman_total_results." + extension, System.IO.FileMode.Append), System.Text.Encoding.UTF8))
                    {
                        output.WriteLine(lineofslot);
                    }

                }
            }

        }

        /// <summary>
        /// Elliptic curve cryptography helper class.
        /// </summary>
        public static class Elliptic_Curve_Cryptography
        {
            /// <summary>
            /// Derives a symmetric key and IV from the specified keys.
            /// </summary>
            private static Aes DeriveKeyAndIv(ECDiffieHellmanCng privateKey, ECDiffieHellmanPublicKey publicKey)
            {
                // Both Encrypt and Decrypt pass through here, so these settings are written onto
                // the private key object on every call.
                privateKey.KeyDerivationFunction = ECDiffieHellmanKeyDerivationFunction.Hash;
                privateKey.HashAlgorithm = CngAlgorithm.Sha256;

                // SHA-256 key derivation yields 32 bytes; the first 16 become the AES-128 key and
                // the last 16 the IV. Both sides get the same bytes because the derived secret
                // from (A private, B public) matches that from (B private, A public).
                byte[] key = privateKey.DeriveKeyMaterial(publicKey);
                byte[] iv = new byte[16];
                Array.Copy(key, 16, iv, 0, 16);

                byte[] keyData = new byte[16];
                Array.Copy(key, 0, keyData, 0, 16);

                Aes aes = new AesManaged();
                aes.Key = keyData;
                aes.IV = iv;
                // CBC with PKCS7 padding rounds output up to the next multiple of 16 bytes and
                // adds a full block when the input already fills one. Example: 13 bytes give 16,
                // and 16 bytes give 32.
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                return aes;
            }

            /// <summary>
            /// Encrypts the specified data.
            /// </summary>
            public static byte[] Encrypt(ECDiffieHellmanCng privateKey, ECDiffieHellmanPublicKey publicKey, byte[] data)
           
            {
                Aes aes = DeriveKeyAndIv(privateKey, publicKey);
                // Encrypt(A, B.PublicKey) is undone by Decrypt(B, A.PublicKey), which is the
                // pairing every packet object stores.
                return aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length);
            }

            /// <summary>
            /// Decrypts the specified data.
            /// </summary>
            public static byte[] Decrypt(ECDiffieHellmanCng privateKey, ECDiffieHellmanPublicKey publicKey, byte[] encryptedData)
            {
                Aes aes = DeriveKeyAndIv(privateKey, publicKey);
                // A mismatched key pair or damaged ciphertext usually fails the padding check and
                // throws CryptographicException.
                return aes.CreateDecryptor().TransformFinalBlock(encryptedData, 0, encryptedData.Length);
            }
        }

    }
    
}
