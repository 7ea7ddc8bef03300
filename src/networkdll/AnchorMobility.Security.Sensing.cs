/*
 * Simulates anchor-based localization in a sensor network, along with bookkeeping for sensor
 * energy, temperature and movement. Routing.Encrypt has each locator in a sensor's event list
 * exchange encrypted messages with that sensor, charges energy, writes MAC trace lines and can
 * append injected beacons. It fills the lists that Routing.Defense later decrypts, so Encrypt must
 * run first. Defense uses one selected check to decide which beacons enter each sensor's
 * apkts_sec. Both methods share Elliptic_Curve_Cryptography, and the remaining classes charge
 * sensing energy, produce or replay per-slot temperatures, build alarm packets and steer mobile
 * nodes.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing;
using System.IO;
using System.Collections;

using System.Windows.Forms;
using System.Security.Cryptography;
using System.Linq.Expressions;
using System.Runtime.Remoting.Messaging;

namespace networkdll
{
    public partial class AnchorMobility
    {
        public partial class Routing
        {
            /// <summary>
            /// For each sensor, runs a two-way exchange with every locator in its FELs. Each
            /// locator first gets a record holding the sensor ID, nonce, locator IDs and the
            /// locator's own position, and the sensor keeps a copy in apkts_spoof. The locator then
            /// sends the sensor a beacon, which lands in enc_apkts. The flags append injected
            /// beacons after the genuine ones. alice is created once per call and shared by all
            /// sensors, while bob is new for each sensor.
            /// </summary>
            public void Encrypt(ArrayList asensor, ArrayList alocator, bool checkWormholeAttack, bool checkSybilAttack, bool checkReplayAttack, bool checkSpoofingAttack, double now)
            {
                ECDiffieHellmanCng alice = new ECDiffieHellmanCng(256);
                string canonicalMessage = "";
                string ew = "Encrypted\n";
                // Seeded with 1, so every call draws the same nonce sequence. Next(1, 1000) yields
                // 1 to 999, so a genuine nonce is never 0; the wormhole and sybil beacons carry 0
                // and therefore never match a recorded nonce in Defense.
                Random rd2 = new Random(1);
                int nonce = 0;
                Energy_Model energymodel = new Energy_Model();
                Packet pkt = new Packet();
                Trace trac = new Trace();
                Delay del = new Delay();

                foreach (WirelessSensor sensor in asensor)
                {
                    // Every packet for this sensor stores bob whole, so Defense can redo the key
                    // agreement from bob's private key and alice's public key. That agreement
                    // yields the same AES key as alice's private key with bob's public key.
                    ECDiffieHellmanCng bob = new ECDiffieHellmanCng(256);
                    nonce = rd2.Next(1, 1000);
                    // txtime and rcvtime depend only on Pkt_size and Data_Rate, so they are
                    // computed once per sensor and reused for every energy charge below.
                    double txtime = del.txtime(Pkt_size, Data_Rate);
                    double rcvtime = del.rcvtime(Pkt_size, Data_Rate);

                    // Ten locator IDs, or one per FEL event when more arrived.
                    int[] C1_ID = new int[Math.Max(10, sensor.FELs.Count)];
                    int j = 0;

                    // Fills C1_ID in FEL order; with fewer than ten events the tail stays 0, so
                    // locators 4, 7 and 9 appear in the record as 4 7 9 0 0 0 0 0 0 0.
                    foreach (Event e in sensor.FELs)
                    {
                        C1_ID[j] = e.sLocator.id;
                        j++;
                    }

                    foreach (Event e in sensor.FELs)
                    {

                        // Every locator in this sensor's list receives a reference to the same
                        // C1_ID array, together with this sensor's ID and nonce.
                        e.sLocator.pkt_nonce_LHs.Add(new pkt_nonce_LHs(sensor.ID, nonce, C1_ID));
                        float dist = (float)(Math.Sqrt(Math.Pow(sensor.x - e.sLocator.x, 2) + Math.Pow(sensor.y - e.sLocator.y, 2)));
                        // The locator's rcvtime is set here from the distance and reused by the
                        // beacon loop below for its trace times, so this loop must run first.
                        e.sLocator.rcvtime = del.total_txtime(Pkt_size, Data_Rate, dist);

                        pkt.Sequence_Sensor(sensor);
                        energymodel.Decrease_Tx_Energy(sensor, txtime, TransmitPower);

                        // Trace lines are written only if both nodes still have energy after the
                        // charge just made. The four timestamps of one exchange add up: with now
                        // 10, sensor.rcvtime 0.002, locator rcvtime 0.003 and txtime 0.001, they
                        // are 10.002 (send), 10.005 (receive), 10.006 (reply send) and 10.009
                        // (reply receive).
                        if ((e.sLocator.ResidualEnergy > 0) && (sensor.ResidualEnergy > 0)) trac.MAC_Trace(path, "s", now + sensor.rcvtime, "S" + sensor.ID, "A" + e.sLocator.id, "-----", sensor.Seq_No, "AGT", Pkt_size, sensor.ResidualEnergy);

                        energymodel.Decrease_Rcv_Energy(e.sLocator, rcvtime, ReceivePower);

                        if ((e.sLocator.ResidualEnergy > 0) && (sensor.ResidualEnergy > 0)) trac.MAC_Trace(path, "r", now + sensor.rcvtime + e.sLocator.rcvtime, "S" + sensor.ID, "A" + e.sLocator.id, "-----", sensor.Seq_No, "AGT", Pkt_size, e.sLocator.ResidualEnergy);


                        // This record uses a different layout from the beacon form; Defense reads
                        // its position from "(x,y)" when checking for spoofing, so the locator IDs
                        // before it are kept apart by spaces, not commas.
                        canonicalMessage = sensor.ID + "." + nonce + ";" + string.Join(" ", C1_ID) + "(" + e.sLocator.x + "," + e.sLocator.y + ")" + e.sLocator.id + "'";


                        // Example: sensor 3 with nonce 311, locators 4 and 7, and locator 7 at
                        // (120,45) gives the record 3.311;4 7 0 0 0 0 0 0 0 0(120,45)7'.
                        byte[] CanonicalMessageData = Encoding.UTF8.GetBytes(canonicalMessage);
                        byte[] EncryptedData = Routing.Elliptic_Curve_Cryptography.Encrypt(alice, bob.PublicKey, CanonicalMessageData);


                        e.sLocator.enc_pkt_LHs.Add(new EncryptedLocatorPacket(EncryptedData, alice.PublicKey, bob));

                        energymodel.Decrease_Tx_Energy(e.sLocator, txtime, TransmitPower);  //REP to LHs
                        
                        pkt.Sequence_Anchor(e.sLocator);
                        
                        if ((e.sLocator.ResidualEnergy > 0) && (sensor.ResidualEnergy > 0)) trac.MAC_Trace(path, "s", now + sensor.rcvtime + (e.sLocator.rcvtime) + txtime, "A" + e.sLocator.id, "S" + sensor.ID, "-----", e.sLocator.Seq_No, "AGT", Pkt_size, e.sLocator.ResidualEnergy);
                        
                        // The same ciphertext is stored on both sides; the sensor's copy is what
                        // the spoofing check in Defense decrypts to learn where the real locators
                        // stand.
                        sensor.apkts_spoof.Add(new enc_spoof_pkts(EncryptedData, alice.PublicKey, bob)); //replay_wormhole_sybil_spoof attack
                        energymodel.Decrease_Rcv_Energy(sensor, rcvtime, ReceivePower);

                        if ((e.sLocator.ResidualEnergy > 0) && (sensor.ResidualEnergy > 0)) trac.MAC_Trace(path, "r", now + sensor.rcvtime + (2 * e.sLocator.rcvtime) + txtime, "A" + e.sLocator.id, "S" + sensor.ID, "-----", e.sLocator.Seq_No, "AGT", Pkt_size, sensor.ResidualEnergy);
                    }


                    foreach (Event e in sensor.FELs)         //for all event in the FEL					
                    {

                        // Each FEL locator records the (sensor ID, nonce) pair that the
                        // wormhole/sybil check in Defense searches for.
                        e.sLocator.pkt_nonce.Add(new pkt_nonce(sensor.ID, nonce));
                    }

                    foreach (Event e in sensor.FELs)         //for all event in the FEL					
                    {

                        // Beacon layout is id,x;y:nonce. so locator 7 at (120,45) with nonce 311
                        // gives 7,120;45:311. Defense cuts the fields at the first ',', ';', ':'
                        // and '.', so no value may contain those characters, and x and y must
                        // parse as integers.
                        canonicalMessage = e.sLocator.id + "," + e.sLocator.x + ";" + e.sLocator.y + ":" + nonce + ".";
                        byte[] CanonicalMessageData = Encoding.UTF8.GetBytes(canonicalMessage);
                        byte[] EncryptedData = Routing.Elliptic_Curve_Cryptography.Encrypt(alice, bob.PublicKey, CanonicalMessageData);
                        String enc = Encoding.UTF8.GetString(EncryptedData);

                        energymodel.Decrease_Tx_Energy(e.sLocator, txtime, TransmitPower);
                        pkt.Sequence_Anchor(e.sLocator);

                        if ((e.sLocator.ResidualEnergy > 0) && (sensor.ResidualEnergy > 0)) trac.MAC_Trace(path, "s", now + sensor.rcvtime + (e.sLocator.rcvtime) + txtime, "A" + e.sLocator.id, "S" + sensor.ID, "-----", e.sLocator.Seq_No, "AGT", Pkt_size, e.sLocator.ResidualEnergy);

                        // Genuine beacons are appended first, in FEL order; the replay check in
                        // Defense relies on this position.
                        sensor.enc_apkts.Add(new EncryptedPacket(EncryptedData, alice.PublicKey, bob));
                        ew = ew + enc + "\n";

                        energymodel.Decrease_Rcv_Energy(sensor, rcvtime, ReceivePower);

                        if ((e.sLocator.ResidualEnergy > 0) && (sensor.ResidualEnergy > 0)) trac.MAC_Trace(path, "r", now + sensor.rcvtime + (2 * e.sLocator.rcvtime) + txtime, "A" + e.sLocator.id, "S" + sensor.ID, "-----", e.sLocator.Seq_No, "AGT", Pkt_size, sensor.ResidualEnergy);

                    }

                    // Replayed beacons repeat real locator positions and carry the sensor's
                    // current genuine nonce, so a nonce check alone would accept them.
                    if (checkReplayAttack)
                    {
                        foreach (Event e in sensor.AdvRepFEL)         //for all event in the FEL					
                        {

                            canonicalMessage = e.sLocator.id + "," + e.sLocator.x + ";" + e.sLocator.y + ":" + nonce + ".";

                            byte[] CanonicalMessageData = Encoding.UTF8.GetBytes(canonicalMessage);
                            byte[] EncryptedData = Routing.Elliptic_Curve_Cryptography.Encrypt(alice, bob.PublicKey, CanonicalMessageData);

                            sensor.enc_apkts.Add(new EncryptedPacket(EncryptedData, alice.PublicKey, bob));
                        }
                    }


                    if (checkWormholeAttack)
                    {
                        foreach (Event e in sensor.AdvWormFEL)         //for all event in the FEL					
                        {
                            // The reset to 0 also carries over to the sybil and spoofed beacons
                            // built after this loop for the same sensor; the next sensor draws a
                            // fresh nonce at the top of the loop.
                            nonce = 0;
                            canonicalMessage = e.sLocator.id + "," + e.sLocator.x + ";" + e.sLocator.y + ":" + nonce + ".";

                            byte[] CanonicalMessageData = Encoding.UTF8.GetBytes(canonicalMessage);
                            byte[] EncryptedData = Routing.Elliptic_Curve_Cryptography.Encrypt(alice, bob.PublicKey, CanonicalMessageData);

                            sensor.enc_apkts.Add(new EncryptedPacket(EncryptedData, alice.PublicKey, bob));
                        }
                    }
                    if (checkSybilAttack)
                    {
                        foreach (Event e in sensor.AdvSybilFEL)         //for all event in the FEL					
                        {

                            // Seeding with the sensor ID makes the offset depend only on the
                            // sensor, so every event in one sensor's AdvSybilFEL gets the same
                            // shift.
                            Random rd = new Random(sensor.ID);

                            int x = rd.Next(50, 100);
                            int y = rd.Next(50, 100);
                            // Next(1, 5) yields 1 to 4: 1 keeps both offsets positive, 2 negates
                            // x, 3 negates y and 4 negates both. Example: a locator at (200,300)
                            // with x 60, y 70 and a 3 gives the claimed position (260,230).
                            int a = rd.Next(1, 5);

                            if (a == 2)
                            {
                                x = -x;
                            }
                            else if (a == 3)
                            {
                                y = -y;
                            }
                            else if (a == 4)
                            {
                                x = -x;
                                y = -y;
                            }

                            nonce = 0;
                            canonicalMessage = e.sLocator.id + "," + (e.sLocator.x + x) + ";" + (e.sLocator.y + y) + ":" + nonce + ".";

                            byte[] CanonicalMessageData = Encoding.UTF8.GetBytes(canonicalMessage);
                            byte[] EncryptedData = Routing.Elliptic_Curve_Cryptography.Encrypt(alice, bob.PublicKey, CanonicalMessageData);

                            sensor.enc_apkts.Add(new EncryptedPacket(EncryptedData, alice.PublicKey, bob));
                        }
                    }

                    if (checkSpoofingAttack)
                    {
                        foreach (Event e in sensor.AdvSpoofFEL)         //for all event in the FEL					
                        {

                            Random rd = new Random(sensor.ID);

                            // The claimed position ignores the locator's real one and is drawn
                            // from 20 to 499 on each axis. The nonce is the sensor's genuine one
                            // unless a wormhole or sybil loop above reset it to 0.
                            int x = rd.Next(20, 500);
                            int y = rd.Next(20, 500);

                            canonicalMessage = e.sLocator.id + "," + x + ";" + y + ":" + nonce + ".";

                            

                            byte[] CanonicalMessageData = Encoding.UTF8.GetBytes(canonicalMessage);
                            byte[] EncryptedData = Routing.Elliptic_Curve_Cryptography.Encrypt(alice, bob.PublicKey, CanonicalMessageData);

                            sensor.enc_apkts.Add(new EncryptedPacket(EncryptedData, alice.PublicKey, bob));
                        }
                    }
                }
            }

            /// <summary>
            /// Decrypts every sensor's enc_apkts and appends accepted beacons to apkts_sec as
            /// AnchorPacket(id, x, y). Only the first true flag takes effect, in the order
            /// wormhole/sybil, replay, spoofing; with no flag set, every beacon is accepted. It
            /// reads what Encrypt left behind: enc_apkts, each locator's pkt_nonce and the sensor's
            /// apkts_spoof.
            /// </summary>
            public void Defense(ArrayList asensor, ArrayList alocator, bool checkWormhole_Sybil_Defense, bool checkReplayAttack_Defense, bool checkSpoofingAttack_Defense, float locatorRadius)
            {



                
                string ew = "Decrypted\n";

                if (checkWormhole_Sybil_Defense)
                {
                    foreach (WirelessSensor sensor in asensor)
                    {
                        foreach (EncryptedPacket pkt_ in sensor.enc_apkts)
                        {
                            byte[] DecryptedData = Routing.Elliptic_Curve_Cryptography.Decrypt(pkt_.sensor_private_key, pkt_.anchor_public_key, pkt_.Encrypted);

                            string s = Encoding.UTF8.GetString(DecryptedData);

                            // The nonce lies between the first ':' and the first '.'; for
                            // 7,120;45:311. that is 311.
                            int nonce = Int32.Parse(s.Substring((s.IndexOf(':') + 1), (s.IndexOf('.')) - (s.IndexOf(':') + 1)));

                            bool matched = false;
                            // A beacon is kept only if some locator recorded this sensor's ID with
                            // the same nonce. The first hit ends both loops, so a beacon is added
                            // once even though every FEL locator holds the same pair.
                            foreach (Locator l in alocator)
                            {
                                foreach (pkt_nonce pn in l.pkt_nonce)
                                {
                                    int Id = pn.ID;
                                    int n = pn.Nonce;
                                    if ((Id == sensor.ID) && (n == nonce))
                                    {
                                        // The three fields come from the text before the first
                                        // ',', between ',' and ';', and between ';' and ':'; for
                                        // 7,120;45:311. that is id 7, x 120 and y 45.
                                        sensor.apkts_sec.Add(new AnchorPacket(Int32.Parse(s.Substring(0, s.IndexOf(','))), Int32.Parse(s.Substring((s.IndexOf(',') + 1), (s.IndexOf(';')) - (s.IndexOf(',') + 1))), Int32.Parse(s.Substring((s.IndexOf(';') + 1), (s.IndexOf(':')) - (s.IndexOf(';') + 1)))));

                                        ew = ew + s.Substring(0, s.IndexOf(',')) + " (" + s.Substring((s.IndexOf(',') + 1), (s.IndexOf(';')) - (s.IndexOf(',') + 1)) + "," + s.Substring((s.IndexOf(';') + 1), (s.IndexOf(':')) - (s.IndexOf(';') + 1)) + ")" + s.Substring((s.IndexOf(':') + 1), (s.IndexOf('.')) - (s.IndexOf(':') + 1)) + "\n";
                                        matched = true;
                                        break;
                                    }
                                }
                                if (matched) break;
                            }
                        }
                    }
                }

                else if (checkReplayAttack_Defense)
                {
                    foreach (WirelessSensor sensor in asensor)
                    {
                        int q = 0;
                        foreach (EncryptedPacket pkt_ in sensor.enc_apkts)
                        {
                            // enc_apkts holds one genuine beacon per FEL event, then one replayed
                            // beacon per AdvRepFEL event, then any wormhole, sybil and spoofed
                            // ones. q is the packet's position, so when replay beacons were
                            // injected every packet but the replayed ones is accepted. With no
                            // replay events, the else branch accepts every packet.
                            if ((q < sensor.FELs.Count || q >= sensor.FELs.Count + sensor.AdvRepFEL.Count) && (sensor.AdvRepFEL.Count != 0))
                            {
                                // Example with 3 FEL events and 2 replay events: positions 0 to 2
                                // are accepted, positions 3 and 4 are skipped, and any position
                                // from 5 on is accepted.
                                byte[] DecryptedData = Routing.Elliptic_Curve_Cryptography.Decrypt(pkt_.sensor_private_key, pkt_.anchor_public_key, pkt_.Encrypted);

                                string s = Encoding.UTF8.GetString(DecryptedData);

                                sensor.apkts_sec.Add(new AnchorPacket(Int32.Parse(s.Substring(0, s.IndexOf(','))), Int32.Parse(s.Substring((s.IndexOf(',') + 1), (s.IndexOf(';')) - (s.IndexOf(',') + 1))), Int32.Parse(s.Substring((s.IndexOf(';') + 1), (s.IndexOf(':')) - (s.IndexOf(';') + 1)))));

                                ew = ew + s.Substring(0, s.IndexOf(',')) + " (" + s.Substring((s.IndexOf(',') + 1), (s.IndexOf(';')) - (s.IndexOf(',') + 1)) + "," + s.Substring((s.IndexOf(';') + 1), (s.IndexOf(':')) - (s.IndexOf(';') + 1)) + ")" + s.Substring((s.IndexOf(':') + 1), (s.IndexOf('.')) - (s.IndexOf(':') + 1)) + "\n";
                            }
                            else if (sensor.AdvRepFEL.Count == 0)
                            {
                                byte[] DecryptedData = Routing.Elliptic_Curve_Cryptography.Decrypt(pkt_.sensor_private_key, pkt_.anchor_public_key, pkt_.Encrypted);

                                string s = Encoding.UTF8.GetString(DecryptedData);

                                sensor.apkts_sec.Add(new AnchorPacket(Int32.Parse(s.Substring(0, s.IndexOf(','))), Int32.Parse(s.Substring((s.IndexOf(',') + 1), (s.IndexOf(';')) - (s.IndexOf(',') + 1))), Int32.Parse(s.Substring((s.IndexOf(';') + 1), (s.IndexOf(':')) - (s.IndexOf(';') + 1)))));

                                ew = ew + s.Substring(0, s.IndexOf(',')) + " (" + s.Substring((s.IndexOf(',') + 1), (s.IndexOf(';')) - (s.IndexOf(',') + 1)) + "," + s.Substring((s.IndexOf(';') + 1), (s.IndexOf(':')) - (s.IndexOf(';') + 1)) + ")" + s.Substring((s.IndexOf(':') + 1), (s.IndexOf('.')) - (s.IndexOf(':') + 1)) + "\n";
                            }

                            q++;
                        }
                    }
                }

                else if (checkSpoofingAttack_Defense)
                {
                    foreach (WirelessSensor sensor in asensor)
                    {
                        foreach (EncryptedPacket pkt_ in sensor.enc_apkts)
                        {
                            byte[] DecryptedData = Routing.Elliptic_Curve_Cryptography.Decrypt(pkt_.sensor_private_key, pkt_.anchor_public_key, pkt_.Encrypted);

                            string s = Encoding.UTF8.GetString(DecryptedData);

                            ew = ew + s.Substring(0, s.IndexOf(',')) + " (" + s.Substring((s.IndexOf(',') + 1), (s.IndexOf(';')) - (s.IndexOf(',') + 1)) + "," + s.Substring((s.IndexOf(';') + 1), (s.IndexOf(':')) - (s.IndexOf(';') + 1)) + ")" + s.Substring((s.IndexOf(':') + 1), (s.IndexOf('.')) - (s.IndexOf(':') + 1)) + "\n";


                            // With no spoofing events the sensor accepts every beacon in
                            // enc_apkts, including any injected under the other flags.
                            if (sensor.AdvSpoofFEL.Count == 0)
                            {
                                sensor.apkts_sec.Add(new AnchorPacket(Int32.Parse(s.Substring(0, s.IndexOf(','))), Int32.Parse(s.Substring((s.IndexOf(',') + 1), (s.IndexOf(';')) - (s.IndexOf(',') + 1))), Int32.Parse(s.Substring((s.IndexOf(';') + 1), (s.IndexOf(':')) - (s.IndexOf(';') + 1)))));
                            }
                            else
                            {
                                int x = Int32.Parse(s.Substring((s.IndexOf(',') + 1), (s.IndexOf(';')) - (s.IndexOf(',') + 1)));
                                int y = Int32.Parse(s.Substring((s.IndexOf(';') + 1), (s.IndexOf(':')) - (s.IndexOf(';') + 1)));

                                // A beacon is accepted only if two conditions hold. Its claimed
                                // position must lie within 2 × locatorRadius of the position in
                                // every record of apkts_spoof, and its locator ID must match a
                                // locator in FELs. Example: with radius 50, a beacon at (120,45)
                                // and a record at (150,85) are 50 apart, which is within 100, so
                                // that record counts.
                                int count_false_pkt = 0;
                                bool forg = false;
                                foreach (enc_spoof_pkts pkt_f in sensor.apkts_spoof)
                                {
                                    byte[] DecryptedData_f = Routing.Elliptic_Curve_Cryptography.Decrypt(pkt_f.sensor_private_key, pkt_f.anchor_public_key, pkt_f.Encrypted);

                                    string s_f = Encoding.UTF8.GetString(DecryptedData_f);

                                    int f_x = Int32.Parse(s_f.Substring((s_f.IndexOf('(') + 1), (s_f.IndexOf(',')) - (s_f.IndexOf('(') + 1)));
                                    int f_y = Int32.Parse(s_f.Substring((s_f.IndexOf(',') + 1), (s_f.IndexOf(')')) - (s_f.IndexOf(',') + 1)));

                                    float dist = (float)(Math.Sqrt(Math.Pow(x - f_x, 2) + Math.Pow(y - f_y, 2)));

                                    if (dist <= 2 * locatorRadius)
                                    {
                                        count_false_pkt++;
                                    }

                                    // The ID check runs inside the record loop, so when
                                    // apkts_spoof is empty, forg stays false and the beacon is
                                    // rejected even though both counts are 0.
                                    foreach (Event ev in sensor.FELs)
                                    {
                                        if (Int32.Parse(s.Substring(0, s.IndexOf(','))) == ev.sLocator.id)
                                            forg = true;
                                    }
                                }

                                if ((count_false_pkt == sensor.apkts_spoof.Count) && (forg == true))
                                {
                                    sensor.apkts_sec.Add(new AnchorPacket(Int32.Parse(s.Substring(0, s.IndexOf(','))), Int32.Parse(s.Substring((s.IndexOf(',') + 1), (s.IndexOf(';')) - (s.IndexOf(',') + 1))), Int32.Parse(s.Substring((s.IndexOf(';') + 1), (s.IndexOf(':')) - (s.IndexOf(';') + 1)))));
                                }
                            }
                        }
                    }
                }
                else
                {
                    // With no defense flag set, each beacon is parsed and accepted as it stands,
                    // injected ones included.
                    foreach (WirelessSensor sensor in asensor)
                    {
                        foreach (EncryptedPacket pkt_ in sensor.enc_apkts)
                        {
                            byte[] DecryptedData = Routing.Elliptic_Curve_Cryptography.Decrypt(pkt_.sensor_private_key, pkt_.anchor_public_key, pkt_.Encrypted);

                            string s = Encoding.UTF8.GetString(DecryptedData);

                            sensor.apkts_sec.Add(new AnchorPacket(Int32.Parse(s.Substring(0, s.IndexOf(','))), Int32.Parse(s.Substring((s.IndexOf(',') + 1), (s.IndexOf(';')) - (s.IndexOf(',') + 1))), Int32.Parse(s.Substring((s.IndexOf(';') + 1), (s.IndexOf(':')) - (s.IndexOf(';') + 1)))));


                            ew = ew + s.Substring(0, s.IndexOf(',')) + " (" + s.Substring((s.IndexOf(',') + 1), (s.IndexOf(';')) - (s.IndexOf(',') + 1)) + "," + s.Substring((s.IndexOf(';') + 1), (s.IndexOf(':')) - (s.IndexOf(';') + 1)) + ")" + s.Substring((s.IndexOf(':') + 1), (s.IndexOf('.')) - (s.IndexOf(':') + 1)) + "\n";

                        }
                    }
                }
            }

            /// <summary>
            /// Both directions derive AES-128 in CBC mode with PKCS7 padding from one ECDH
            /// agreement. A message encrypted with one party's private key and the other's public
            /// key therefore decrypts with the opposite pair.
            /// </summary>
            public static class Elliptic_Curve_Cryptography
            {
                /// <summary>
                /// Hashing the shared secret with SHA-256 yields 32 bytes: bytes 0 to 15 become the
                /// key and bytes 16 to 31 the IV. A given key pair and public key therefore always
                /// give the same key and IV, so equal plaintexts produce equal ciphertexts. The
                /// derivation settings are written onto privateKey itself.
                /// </summary>
                private static Aes DeriveKeyAndIv(ECDiffieHellmanCng privateKey, ECDiffieHellmanPublicKey publicKey)
                {
                    //the way to turn this shared secret into a common 128-bit key, which the 2 parties can then use to encrypt and decrypt with.
                    //key derivation function
                    //The way it is derived from the shared secret using Hash

                    privateKey.KeyDerivationFunction = ECDiffieHellmanKeyDerivationFunction.Hash;
                    privateKey.HashAlgorithm = CngAlgorithm.Sha256;

                    byte[] derivedMaterial = privateKey.DeriveKeyMaterial(publicKey);
                    byte[] Key = new byte[16];
                    Array.Copy(derivedMaterial, 0, Key, 0, 16);

                    byte[] IV = new byte[16];
                    Array.Copy(derivedMaterial, 16, IV, 0, 16);

                    Aes Aes = new AesManaged();
                    Aes.Key = Key;
                    Aes.IV = IV;
                    Aes.Mode = CipherMode.CBC;
                    Aes.Padding = PaddingMode.PKCS7;

                    return Aes;
                }

                /// <summary>
                /// Returns the padded ciphertext; with 16-byte blocks and PKCS7 padding, a 13-byte
                /// beacon becomes 16 bytes and a 16-byte one becomes 32.
                /// </summary>
                public static byte[] Encrypt(ECDiffieHellmanCng privateKey, ECDiffieHellmanPublicKey publicKey, byte[] data)
                {
                    Aes Aes = DeriveKeyAndIv(privateKey, publicKey);

                    return Aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length);
                }

                /// <summary>
                /// Derives the same key and IV from the counterpart pair and removes the padding.
                /// Data encrypted under a different pair may throw CryptographicException on the
                /// padding check or return other bytes.
                /// </summary>
                public static byte[] Decrypt(ECDiffieHellmanCng privateKey, ECDiffieHellmanPublicKey publicKey, byte[] encryptedData)
                {
                    Aes Aes = DeriveKeyAndIv(privateKey, publicKey);

                    return Aes.CreateDecryptor().TransformFinalBlock(encryptedData, 0, encryptedData.Length);
                }

            }
        }

        /// <summary>
        /// Charges energy as power times time and never lets ResidualEnergy drop below 0; node_on_
        /// changes only through wakeUp and sleep.
        /// </summary>
        public class Battery : Energy_Model
        {
            public Battery()
            {
            }

            public double sensing_time, sensing_power;
            public bool node_on_ = true;
            public double energy_;

            /// <summary>
            /// The cost is processing_power × processing_time, taken from ResidualEnergy and
            /// floored at 0.
            /// </summary>
            public void DecrProcessingEnergy(WirelessSensor sensor, double processing_time, double processing_power)
            {
                double energy = processing_power * processing_time;
                if (sensor.ResidualEnergy <= energy) sensor.ResidualEnergy = 0;
                else sensor.ResidualEnergy -= energy;
            }

            public void DecrSensingEnergy(WirelessSensor sensor, double sensing_time, double sensing_power)
            {
                double energy = sensing_power * sensing_time;
                // With the generator's defaults, 1 time unit at 0.015 costs 0.015, so a residual
                // of 0.01 becomes 0 rather than -0.005.
                if (sensor.ResidualEnergy <= energy) sensor.ResidualEnergy = 0;
                else sensor.ResidualEnergy -= energy;
            }

            public void wakeUp()
            {
                node_on_ = true;
            }

            public void sleep()
            {
                node_on_ = false;
            }
        }

        /// <summary>
        /// Holds temperature settings that generate_temp and sense_temperature read after
        /// construction.
        /// </summary>
        public class TemperatureDataGenerator
        {
            public double temp;
            public double now;
            public double avg_temp, max_temp, std_dev;
            public string location, trace_location;
            public bool generate_scenario, read_scenario;
            public int simulation_duration, slot, slot_dur;
            public double sensing_time, sensing_power;
            public double initialenergy;


            /// <summary>
            /// Copies the settings, fixes sensing at 1 time unit and 0.015 power, then sets every
            /// sensor's temperature and charges one sensing step straight away. Each construction
            /// therefore handles only the slot passed in slot.
            /// </summary>
            public TemperatureDataGenerator(ArrayList asensor, double avg_temp, double max_temp, double std_dev, string location, string trace_location, bool generate_scenario, bool read_scenario, int simulation_duration, int slot, int slot_dur,
double now, double initialenergy)
            {
                this.avg_temp = avg_temp;
                this.max_temp = max_temp;
                this.std_dev = std_dev;
                this.location = location;
                this.trace_location = trace_location;
                this.generate_scenario = generate_scenario;
                this.read_scenario = read_scenario;
                this.simulation_duration = simulation_duration;
                this.slot = slot;
                this.slot_dur = slot_dur;
                this.now = now;
                this.initialenergy = initialenergy;

                sensing_time = 1;
                sensing_power = 0.015;

                generate_temp(asensor, now);
                sense_temperature(asensor); 
            }

            /// <summary>
            /// Draws a value with NextGuass_Double from avg_temp and std_dev and stores its
            /// absolute value. In generate mode the value is also written to the sensor's file; in
            /// read mode it is replaced by the value stored for the current slot.
            /// </summary>
            public void generate_temp(ArrayList asensor, double now)
            {
                foreach (WirelessSensor sensor in asensor)
                {
                    // The seed adds the truncated clock ticks to the sensor ID, so draws differ
                    // between sensors and between runs.
                    Rand crng = new Rand(sensor.ID + (int)DateTime.Now.Ticks, true);
                    double temp = crng.NextGuass_Double(avg_temp, std_dev);
                    sensor.temperature = Math.Abs(temp);
                    string S = sensor.temperature.ToString();

                    if (generate_scenario)
                    {
                        // Slot 0 starts the file afresh and each later slot appends its value, so
                        // the file holds one line for each slot generated.
                        using (FileStream fs = new FileStream(location + "\\Temp_sen_" + sensor.ID + "_.txt", slot == 0 ? FileMode.Create : FileMode.Append))
                        using (StreamWriter writer = new StreamWriter(fs, Encoding.UTF8))
                            writer.WriteLine(S);
                    }
                    else if (read_scenario)
                    {
                        // One entry per slot: a duration of 100 with slot_dur 10 gives 11 entries,
                        // for slots 0 to 10. The file must hold no more lines than that, and a
                        // slot beyond the last line read yields 0.
                        double[] temparray = new double[1 + simulation_duration / slot_dur];
                        int i = 0;
                        using (StreamReader sr = new StreamReader(location + "\\Temp_sen_" + sensor.ID + "_.txt"))
                            while (!sr.EndOfStream)
                            {
                                string s = sr.ReadLine();
                                temparray[i] = Double.Parse(s);
                                i++;
                            }

                        temp = temparray[slot];
                        sensor.temperature = temp;

                    }

                }
            }

            /// <summary>
            /// Each sensor pays sensing_time × sensing_power and gets an st trace line with its
            /// temperature and remaining energy at time now.
            /// </summary>
            public void sense_temperature(ArrayList asensors)
            {
                Battery bat = new Battery();
                Trace trac = new Trace();

                foreach (WirelessSensor sensor in asensors)
                {
                    bat.DecrSensingEnergy(sensor, sensing_time, sensing_power);
                    trac.Temperature_Trace(trace_location, "st", now, "S" + sensor.ID, sensor.temperature, sensor.ResidualEnergy);
                }

            }


            public void set_avg_temp(double temp)
            {
                avg_temp = temp;
            }

            public double get_avg_temp()
            {
                return avg_temp;
            }

            public void set_max_temp(double temp)
            {
                max_temp = temp;
            }

            public double get_max_temp()
            {
                return max_temp;
            }
        }


        /// <summary>
        /// The scalar fields are plain holders reached through the accessors below; the constructor
        /// also turns pending BSS_FEL events into packets.
        /// </summary>
        public class Sensed_Data
        {
            public int node_id, msgType, priority, eventType;
            public double timestamp;
            public ArrayList AppDataList = new ArrayList();
            public Sensed_Data(ArrayList aSensors)
            {
                send_alarm(aSensors);
            }


            /// <summary>
            /// Each BSS_FEL event becomes one BSS_Pkt in the sensor's aBSS_Pkts, carrying the
            /// sender's temperature, the event's receive time and the sender's estx and esty.
            /// </summary>
            public void send_alarm(ArrayList aSensors)
            {
                foreach (WirelessSensor sensor in aSensors)
                {
                    foreach (Event e in sensor.BSS_FEL)         //for all event in the FEL					
                    {
                        sensor.aBSS_Pkts.Add(new BSS_Pkt(e.sSender.temperature, e.rcvtime, e.sSender.estx, e.sSender.esty));
                    }
                }
            }

            // return the event type
            public int get_eventType()
            {
                return eventType;
            }

            // check if there is any data in the received message
            public bool existsData()
            {
                return (AppDataList.Count != 0);
            }

            // return the app protocol data in the message
            public ArrayList get_data()
            {
                return AppDataList;
            }

            // return the message type
            public int get_msgType()
            {
                return msgType;
            }

            // return the id of the node that sent the message
            public int get_node_id()
            {
                return node_id;
            }

            // return the time stamp about generation of the app message
            public double get_timeStamp()
            {
                return timestamp;
            }

            // return the priority of the message
            public int get_priority()
            {
                return priority;
            }

            // set the message priority
            public void set_priority(int p)
            {
                priority = p;
            }

            /// <summary>
            /// Keeps at most 100 entries in first-in, first-out order: at 100, the oldest entry at
            /// index 0 is dropped before the append, so the count stays at 100.
            /// </summary>
            public void insert_new_data(ArrayList data)
            {
                int capacity = 100;
                if (AppDataList.Count == capacity)
                {
                    AppDataList.RemoveAt(0);
                }
                AppDataList.Add(data);
            }
        }

        /// <summary>
        /// address starts at 1 and no member here changes it; location() and energy_model() return
        /// the stored values as they are.
        /// </summary>
        public class Node
        {
            private Point position;
            private int address = 1;
            public double time_arrival;
            public Node()
            {
            }
            public int get_address()
            {
                return address;
            }
            public Energy_Model energymodel;
            public Energy_Model energy_model()
            {
                return energymodel;
            }
            public double time_update;
            public int route_changes;
            public Point location()
            {
                return position;
            }

        }

        public partial class Mobile_Node : Node
        {
            public int x;                         //the position of the locator, sensor or adversary
            public int y;
            public double speed;                  //moving speed
            public double dx, dy;                 //the x and y dimensions of the moving direction
            private int dest_x, dest_y;
            private double position_update_time;
            public int position_update_interval;
            public double radius;

            public Mobile_Node()
            {
            }

            /// <summary>
            /// Picks a unit direction, then adjusts it near the 20 to 520 band: past 520 on an
            /// axis, a positive component is negated so the node heads back inward.
            /// </summary>
            public void random_direction()
            {
                double dist = 0;
                RandomSource rg = new RandomSource();
                dx = rg.uniform(dist);
                dy = rg.uniform(dist);
                // Dividing by the length makes (dx, dy) a unit vector; for example, (3, 4) has
                // length 5 and becomes (0.6, 0.8).
                dist = Math.Sqrt(dx * dx + dy * dy);
                dx /= dist;
                dy /= dist;
                if (x > 520)
                {
                    if (dx > 0)
                        dx = -dx;
                }
                else if (x < 20)
                {
                    if (dx < 0)
                        dx = -dx;
                    else if (rg.uniform(dist) <= 0.5)
                        dx = -dx;
                }
                if (y > 520)
                {
                    if (dy > 0)
                        dy = -dy;
                }
                else if (y < 20)
                {
                    if (dy < 0)
                        dy = -dy;
                    else if (rg.uniform(dist) <= 0.5)
                        dy = -dy;
                }
            }

            public void random_speed()
            {
                RandomSource rg = new RandomSource();
                double m_maxspeed = 5;
                speed = rg.uniform(m_maxspeed) * m_maxspeed;
            }

            /// <summary>
            /// random_speed runs first, so set_destination receives the new speed. If the point
            /// falls outside the accepted band, set_destination returns -1 before changing
            /// anything, while speed already holds the new value.
            /// </summary>
            public void random_destination()
            {
                RandomSource rg = new RandomSource();
                random_speed();
                set_destination(rg.uniform(0) * 520, rg.uniform(0) * 520, speed);
            }

            /// <summary>
            /// Accepts only targets strictly between 20 and 520 on both axes and returns -1 with no
            /// state changed otherwise. On success it brings the position up to date, stores the
            /// target truncated to int, sets (dx, dy) to the unit vector toward it and returns 0.
            /// </summary>
            public int set_destination(double x, double y, double s)
            {
                // dist stays 1 when the target equals the current position, so dx and dy end as 0
                // instead of being divided by zero.
                double dist = 1;
                if (x >= 520 || x <= 20) return -1;
                else if (y >= 520 || y <= 20) return -1;

                update_position();

                dest_x = (int)x;
                dest_y = (int)y;
                speed = s;
                // Example: moving from (100,100) to (400,500) gives (300,400), length 500 and
                // direction (0.6,0.8).
                dx = dest_x - this.x;
                dy = dest_y - this.y;
                if (dest_x != this.x || dest_y != this.y)
                    dist = Math.Sqrt(dx * dx + dy * dy);
                dx /= dist;
                dy /= dist;
                return (0);
            }

            /// <summary>
            /// Brings the position up to date, then overwrites it with the given coordinates
            /// truncated to int and returns them as a Point.
            /// </summary>
            public Point getLoc(double x_, double y_)
            {
                update_position();
                x = (int)x_;
                y = (int)y_;
                Point point1 = new Point(x, y);

                return point1;

            }

            /// <summary>
            /// Turns the given direction into velocity components by scaling with speed; (0.6, 0.8)
            /// at speed 5 gives (3, 4).
            /// </summary>
            public double getVel(double dx_, double dy_)
            {
                dx = dx_ * speed;
                dy = dy_ * speed;

                return speed;
            }

            public double getRadius()
            {
                return radius;
            }

        }


    }
}
