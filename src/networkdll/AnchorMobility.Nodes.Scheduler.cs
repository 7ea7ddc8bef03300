using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Security.Cryptography;

namespace networkdll {
    /// <summary>
    /// The main class to support network components and methods.
    /// </summary>
    public partial class AnchorMobility {

        /// <summary>
        /// The main network structure: mobile nodes, which consists of normal nodes(wireless sensor nodes), anchors(or beacons), adversarys. 
        /// </summary>
        public partial class Mobile_Node : Node {

            /// <summary>
            /// Update the position of a mobile node.
            /// </summary>
            public void update_position() {
                double now = Scheduler.clock;
                double t = now - position_update_time;
                // A zero elapsed time means the node has not moved, so no update is needed.
                if (t == 0) return;                                             // not moved

                //calculate the current position using:timedelay, ratio, speed, moving direction
                x += (int)(dx * (speed * t));
                // The cast truncates each step. Small moves are lost: dx = 0.5, speed = 1, t = 1
                // adds 0.5, which truncates to 0.
                y += (int)(dy * (speed * t));

                //non-"random way point" node won't exceed the destination
                if (dx > 0 && x > dest_x || dx < 0 && x < dest_x) x = dest_x;
                // Overshoot is clamped along each axis only in the direction of travel, so a node
                // never passes its destination coordinate.
                if (dy > 0 && y > dest_y || dy < 0 && y < dest_y) y = dest_y;

                // The timestamp is updated after the move, so the next call measures elapsed time
                // from now.
                position_update_time = now;
            }

        }

        /// <summary>
        /// The locator or anchor or beacon structure of the mobile nodes.
        /// </summary>
        public class Locator : Mobile_Node {
            //Declare variables

            /// <summary>
            /// The index of the locator.
            /// </summary>
            public int id;

            /// <summary>
            /// The angle of that can be sensed by locator.
            /// </summary>
            public int sangle;
            public int distance;

            /// <summary>
            /// The locator's communication radius.
            /// </summary>
            public int LocatorRadius;
            public short prlevel;
            public double direction;

            /// <summary>
            /// A list of wireless sensor objects that can "hear" this anchor.
            /// </summary>
            public ArrayList Anchor_Connections;
            public ArrayList RTS;
            public ArrayList CTS;
            public ArrayList Slot;

            /// <summary>
            /// The locator's residual energy.
            /// </summary>
            public double ResidualEnergy;

            public double txtime;

            public double rcvtime;

            /// <summary>
            /// The packet sequences and encrypted packets for three security situations: anchors send normal packets, anchors send malicious packets, anchors are compromised.
            /// </summary>
            public ArrayList pkt_nonce = null;
            public ArrayList enc_pkt_LHs = null;
            public ArrayList pkt_nonce_LHs = null;

            /// <summary>
            /// Normal packet sequence.
            /// </summary>
            public int Seq_No = -1;

            /// <summary>
            /// Only this constructor and the one taking id, position and direction set id. The
            /// others leave it at 0.
            /// </summary>
            public Locator(int id, int x, int y, int LocatorRadius, int sangle, double initialenergy) {
                this.x = x;
                this.y = y;
                this.id = id;
                this.LocatorRadius = LocatorRadius;
                this.sangle = sangle;
                this.RTS = new ArrayList();
                this.CTS = new ArrayList();
                this.Slot = new ArrayList();
                Anchor_Connections = new ArrayList();
                ResidualEnergy = initialenergy;
            }

            /// <summary>
            /// This constructor sets no energy, so ResidualEnergy starts at 0.
            /// </summary>
            public Locator(int x, int y, int dx, int dy) {
                this.x = x;
                this.y = y;
                this.dx = dx;
                this.dy = dy;
                this.RTS = new ArrayList();
                this.CTS = new ArrayList();
                this.Slot = new ArrayList();
                Anchor_Connections = new ArrayList();
            }

            public Locator(int id, int x, int y, double dx, double dy, double direction, double initialenergy) {
                this.x = x;
                this.y = y;
                this.dx = dx;
                this.dy = dy;
                this.id = id;
                this.direction = direction;
                this.RTS = new ArrayList();
                this.CTS = new ArrayList();
                this.Slot = new ArrayList();
                Anchor_Connections = new ArrayList();
                ResidualEnergy = initialenergy;
            }

            public Locator(int x, int y, double dx, double dy, double direction, int distance, double speed, double initialenergy) {
                this.x = x;
                this.y = y;
                this.dx = dx;
                this.dy = dy;
                this.direction = direction;
                this.distance = distance;
                this.speed = speed;
                this.RTS = new ArrayList();
                this.CTS = new ArrayList();
                this.Slot = new ArrayList();
                Anchor_Connections = new ArrayList();
                ResidualEnergy = initialenergy;
            }
        } 

        /// <summary>
        /// The packet structure, which defines the packet in this network.
        /// </summary>
        public class Packet {
            public int sangle;
            public static int hdrlen; /* number of additional packet structs */      
            public ArrayList PktList;  /* array of packet pointers */
            public ArrayList data;     /* variable-length data, not counted in datalen */
            public int datalen;        /* amount of data bits in packet */
            public Packet next; 
            public int bits;
            
            public ArrayList accessdata() { return data; }
            public int get_bits() { return bits; }

            /// <summary>
            /// Allocate n amount data to a packet.
            /// </summary>
            /// <param name="n">The amount of data that is going to be allocated.</param>
            /// <returns>A allocated Packet type.</returns> 
            public Packet alloc(int n) {
                // A size of zero or less returns a packet with no data length set.
                Packet p = new Packet();

                if (n > 0)
                    p.allocdata(n);
                return (p);
            }

            /// <summary>
            /// Allocate n amount data to a packet.
            /// </summary>
            /// <param name="n">The amount of data that is going to be allocated.</param>
            public void allocdata(int n) {
                datalen = n;

                if (data == null) {
                    data = new ArrayList(n);
                }
            }

            /// <summary>
            /// Free the packet
            /// </summary>
            /// <param name="p">The packet to be freed.</param>
            /// <returns>The given packet.</returns> 
            public Packet free(Packet p) {
                PktList.Add(p);
                if (PktList.Capacity == datalen) {
                    PktList.Remove(p);
                    PktList.Capacity = 0;
                }

                return (p);
            }

            public void Sequence_BSS(Base_Station BSS) {
                // Sequence numbers start at -1, so the first increment gives 0.
                BSS.Seq_No++;
            }

            public void Sequence_Sensor(WirelessSensor Sensor) {
                Sensor.Seq_No++;
            }

            public void Sequence_Anchor(Locator Anchor) {
                Anchor.Seq_No++;
            }

            public void Sequence_Adversary(Adversary Adversary) {
                Adversary.Seq_No++;
            }

        }

        /// <summary>
        /// Wireless sensor structure. extends Mobile_Node class
        /// </summary>
        public class WirelessSensor : Mobile_Node {
            public ArrayList FELs;
            public System.Collections.ArrayList sFEL;             //for beacon (2-hop wireless sensor nodes)
            public System.Collections.ArrayList two_hop_FEL;
            public System.Collections.ArrayList AdvSpoofFEL;
            public System.Collections.ArrayList AdvRepFEL;
            public System.Collections.ArrayList AdvWormFEL;
            public System.Collections.ArrayList AdvSybilFEL;
            public System.Collections.ArrayList RTS;
            public System.Collections.ArrayList CTS;
            public System.Collections.ArrayList Slot;
            public int sensorRadius;
            public int distance;
            public int ID;  //Identification of the sensor node
            public int estx;
            public int esty;
            public double direction;              //moving direction
            public System.Collections.ArrayList AppList;

            public int instructionsPersecond;
            public double processingpower;
            public double sensingpower;
            public int sensorUseState;     //Wireless sensor can be in these states: Transmit, Receive, Sleep, Idle
            public int processorUseState;  //Processor can be in these states: Active and Idle/sleep
            public int transceptorUseState; //Transceptor can be in these states: Transmit, Receive, Sleep, Idle; 
            public double ResidualEnergy;

            public double txtime;

            public double rcvtime;

            public double temperature;

            #region Structure to keep list of pkts received
            public System.Collections.ArrayList spkts = null;
            public System.Collections.ArrayList apkts = null;
            public System.Collections.ArrayList apkts_sec = null;
            public System.Collections.ArrayList apkts_spoof = null;
            public ArrayList enc_apkts = null;
            public ArrayList two_hop_apkts = null;
            public ArrayList radii_pkt = null;
            public ArrayList bpkts = null;
            #endregion

            #region Connections to the anchors, sensors and adversaries heard
            public ArrayList Connections;
            public ArrayList sConnection;
            public ArrayList two_hop_Connections;
            public ArrayList AdvWormConnection;
            public ArrayList AdvSybilConnection;
            public ArrayList AdvRepConnection;
            public ArrayList AdvSpoofConnection;
            #endregion

            #region Structures to handle MCL_KALMAN Filter algorithm
            public ArrayList BSS_FEL;
            #endregion
            public Battery Battery = new Battery();

            /// <summary>
            /// Check whether the sensor is in off mode.
            /// </summary>
            /// <returns>On is true; Off is false.</returns>
            public Boolean get_sensor_status() {
               // The on/off status comes only from the battery, not from the use states.
               if (this.Battery.node_on_ == true) return true;
               else return false;
            }


            /// <summary>
            /// Set the sensor to off mode.
            /// </summary>
            public void sleep() {
                this.Battery.sleep();
                // State 0 is the off value for all three components, and wakeUp restores them to
                // 1.
                this.sensorUseState = 0;  //clear the sensor in "Culm" mode
                this.processorUseState = 0; //clear the processor in "Computing" mode
                this.transceptorUseState = 0; //clear the transceptor in "Receive" mode
            }



            /// <summary>
            /// Set the sensor to on mode. 
            /// </summary>
             public void wakeUp() {
                 this.Battery.wakeUp();
                 this.sensorUseState = 1;  //Resume the sensor in "Culm" mode
                 this.processorUseState = 1; //Resume the processor in "Computing" mode
                 this.transceptorUseState = 1; //Resume the transceptor in "Receive" mode
            }

            /// <summary>
            /// Get the sensing power.
            /// </summary>
            /// <returns>Sensing power.</returns>
            public double sensingPower() {
                return this.sensingpower;
            }

            /// <summary>
            /// get the CPU power of the sensor.
            /// </summary>
            /// <returns>Processing power.</returns>
            public double processingPower() {
                return this.processingpower;
            }  

            /// <summary>
            /// Get the number of instructions per second of this sensor.
            /// </summary>
            /// <returns>Instructions per second</returns>
            public double instructionsPerSecond() {
                return this.instructionsPersecond;
            }  

            /// <summary>
            /// The anchor packet data structure
            /// </summary>
            public System.Collections.ArrayList aBSS_Pkts = null;
            public int Seq_No = -1;

            /// <summary>
            /// Wireless sensor node initializer.
            /// </summary>
            public WirelessSensor() {
                // The parameterless constructor sets only the use states and creates none of the
                // lists.
                this.sensorUseState = 1;
                this.processorUseState = 1;
                this.transceptorUseState = 1;
            }

            /// <summary>
            /// Wireless sensor node initializer.
            /// </summary>
            public WirelessSensor(int ID, int x, int y) {
                this.x = x;
                this.y = y;
                this.ID = ID;
                // Lists are created here, but the packet lists such as apkts and spkts stay null.
                this.RTS = new ArrayList();
                this.CTS = new ArrayList();
                FELs = new ArrayList();
                sFEL = new ArrayList();
                two_hop_FEL = new ArrayList();
                AdvWormFEL = new ArrayList();
                AdvSybilFEL = new ArrayList();
                AdvRepFEL = new ArrayList();
                AdvSpoofFEL = new ArrayList();
                this.Slot = new ArrayList();
                BSS_FEL = new ArrayList();
            }

            /// <summary>
            /// Wireless sensor node initializer.
            /// </summary>
            public WirelessSensor(int x, int y, int dx, int dy) {
                this.x = x;
                this.y = y;
                this.dx = dx;
                this.dy = dy;
                this.RTS = new ArrayList();
                this.CTS = new ArrayList();
                FELs = new ArrayList();
                sFEL = new ArrayList();
                two_hop_FEL = new ArrayList();
                AdvWormFEL = new ArrayList();
                AdvSybilFEL = new ArrayList();
                AdvRepFEL = new ArrayList();
                AdvSpoofFEL = new ArrayList();
                this.Slot = new ArrayList();
                BSS_FEL = new ArrayList();
            }

            /// <summary>
            /// Wireless sensor node initializer.
            /// </summary>
            public WirelessSensor(int ID, int x, int y, double dx, double dy, double direction, double initialenergy) {
                this.x = x;
                this.y = y;
                this.dx = dx;
                this.dy = dy;
                this.ID = ID;
                this.direction = direction;
                this.RTS = new ArrayList();
                this.CTS = new ArrayList();
                FELs = new ArrayList();
                sFEL = new ArrayList();
                two_hop_FEL = new ArrayList();
                AdvWormFEL = new ArrayList();
                AdvSybilFEL = new ArrayList();
                AdvRepFEL = new ArrayList();
                AdvSpoofFEL = new ArrayList();
                this.Slot = new ArrayList();
                BSS_FEL = new ArrayList();
                ResidualEnergy = initialenergy;
            }

            /// <summary>
            /// Wireless sensor node initializer.
            /// </summary>
            public WirelessSensor(int x, int y, double dx, double dy, double direction, int distance, double speed, double initialenergy) {
                this.x = x;
                this.y = y;
                this.dx = dx;
                this.dy = dy;
                this.direction = direction;
                this.distance = distance;
                this.speed = speed;
                this.RTS = new ArrayList();
                this.CTS = new ArrayList();
                FELs = new ArrayList();
                sFEL = new ArrayList();
                two_hop_FEL = new ArrayList();
                AdvWormFEL = new ArrayList();
                AdvSybilFEL = new ArrayList();
                AdvRepFEL = new ArrayList();
                AdvSpoofFEL = new ArrayList();
                this.Slot = new ArrayList();
                BSS_FEL = new ArrayList();
                ResidualEnergy = initialenergy;
            }
            
        }

        /// <summary>
        /// This is to generate log file
        /// </summary>
        public class Trace {
            public System.String Event_Type;
            public System.String Trace_Layer;
            public int Seq_No;
            public double Packet_Size;
            public double Residual_Energy;
            //The following works for both mac and phy 
            public double Event_Time;
            public System.String From_Node_Id;
            public System.String To_Node_Id;
            public System.String Packet_Type;
            public double Residual;

            public void MAC_Trace(System.String path, System.String Event_Type, double Event_Time, System.String From_Node_Id, System.String To_Node_Id, System.String Flags, int Seq_No, System.String Packet_Type, double Packet_Size, double Residual_Energy) {
                // Append creates Trace.txt if it is missing. All trace methods share this file,
                // one line per event.
                using (FileStream stream = new FileStream((path + @"\Trace.txt"), FileMode.Append)) {
                    using (StreamWriter File = new StreamWriter(stream, System.Text.Encoding.UTF8)) {
                        File.WriteLine(Event_Type + "  " + Event_Time + "  " + From_Node_Id + "  " + To_Node_Id + "  " + Flags + "  " + Seq_No + "  " + Packet_Type + "  " + Packet_Size + "  " + Residual_Energy);
                        File.Dispose();
                    }
                }
            }

            public void Percent_Residual_Energy(System.String path, System.Collections.ArrayList aSensors, int slot, double initialenergy) {
                // Residual is a field, so it is cleared first and each call sums this slot alone.
                Residual = 0;
                foreach (WirelessSensor sensor in aSensors) {
                    Residual = Residual + sensor.ResidualEnergy;
                }
                
                using (FileStream stream = new FileStream((path + @"\Trace.txt"), FileMode.Append)) {
                    using (StreamWriter File = new StreamWriter(stream, System.Text.Encoding.UTF8)) {
                        File.WriteLine("===================================================================");
                        // This is a percentage of the combined initial energy. For example, 10
                        // sensors with 5 units each and a total of 40 gives 80 %. An empty list
                        // gives a double division by zero instead of an exception.
                        File.WriteLine("Slot(" + slot + "): Percentage of Residual Energy = " + ((Residual / (aSensors.Count * initialenergy)) * 100) + " %");
                        File.WriteLine("===================================================================");
                        File.Dispose();
                    }
                }

                // The file has an .xls name but is written as comma-separated text.
                using (FileStream stream = new FileStream((path + @"\Residual_Energy.xls"), FileMode.Append)) {
                    using (StreamWriter File = new StreamWriter(stream, System.Text.Encoding.UTF8)) {
                        // The header row is written only for slot 0, so runs must start at slot 0
                        // to get it.
                        if (slot == 0) File.WriteLine("Slot,Residual Energy %");
                        File.WriteLine(slot + "," + ((Residual / (aSensors.Count * initialenergy)) * 100));
                        File.Dispose();
                    }
                }
            }

            public void Localize_Trace(System.String path, System.String Event_Type, double Event_Time, System.String Node_Id, double ax, double ay, double estx, double esty, double Residual_Energy) {
                using (System.IO.FileStream stream = new System.IO.FileStream((path + @"\Trace.txt"), System.IO.FileMode.Append)) {
                    using (System.IO.StreamWriter File = new System.IO.StreamWriter(stream, System.Text.Encoding.UTF8)) {
                        File.WriteLine(Event_Type + "  " + Event_Time + "  " + Node_Id + "  (" + ax + "," + ay + ")  (" + estx + "," + esty + ")  " + Residual_Energy);
                        File.Dispose();
                    }
                }
            }

            public void Temperature_Trace(System.String path, System.String Event_Type, double Event_Time, System.String Node_Id, double temperature, double Residual_Energy)
            {
                using (System.IO.FileStream stream = new System.IO.FileStream((path + @"\Trace.txt"), System.IO.FileMode.Append))
                {
                    using (System.IO.StreamWriter File = new System.IO.StreamWriter(stream, System.Text.Encoding.UTF8))
                    {
                        File.WriteLine(Event_Type + "  " + Event_Time + "  " + Node_Id + "  " + temperature + "  " + Residual_Energy);
                        File.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// This is to generate random number
        /// </summary>
        public class RandomSource {
            public long seed_val = 1;
            public double rand;

            /// <summary>
            /// set the initial seed for random number generator
            /// </summary>
            /// <param name="seed">initial seed</param>
            public void set_seed(long seed) // sets initial seed for random number generator
            {
                if (seed == 0) //should not use 0 as initial seed, so the default seed 1 is used
                    set_seed(1);
                else
                {
                    long[] A;
                    int i;
                    long[] temp_A = { 0, 0, 0, 0, 0, 0 };
                    A = temp_A;

                    for (i = 0; i < 6; ++i)
                    {
                        A[i] = seed;
                    }
                    seed_val = seed;
                }
            }

            public long seed()
            {
                return seed_val;
            }

            /// <summary>
            /// random number generator, to transfor seed to long
            /// </summary>
            /// <returns>val, a long value</returns>
            public long next()
            {
                long A, B, C;

                C = 16807;
                A = C * (seed_val & 0xffff);
                B = C * (seed_val >> 16);
                // Together with the lines below this keeps the state inside 1 to 2147483647 (2^31
                // - 1). Subtracting the modulus and then adding it back when the value is not
                // above zero means a state of zero is never returned.
                seed_val = ((B & 0x7fff) << 16) + A;
                seed_val -= 2147483647;
                seed_val += (B >> 15);

                if (!(seed_val > 0))
                {
                    seed_val += 2147483647;
                }

                return seed_val;
            }

            /// <summary>
            /// random number generator, to transfor seed to real number
            /// </summary>
            /// <returns>val, a real number from 0 to 1</returns>
            public double next_double()
            {
                // This factor is about 1 / 2147483647, so a state of 2147483647 maps to 1.0 and a
                // state of 1073741823 maps to about 0.5. The result lies in (0, 1], and the caller
                // never sees 0.
                double tmp = 4.656612875E-10;
                long val = next();

                return (val * tmp);
            }

            /// <summary>
            /// Pick a uniformly distributed random interger between 0 and k
            /// </summary>
            /// <param name="k">a given integer</param>
            /// <returns>a integer from 0 to k</returns>
            public int uniform(int k)
            {
                // k must not be zero, because the modulo would throw. The % k keeps the result
                // below k even when next_double returns exactly 1, which would otherwise give k.
                // For example, k = 6 with a double of 5.99 gives 5.
                return ((int)uniform((double)k) % k);
            }

            /// <summary>
            ///  Pick a uniformly distributed random value between 0 and r
            /// </summary>
            /// <param name="r">a given number</param>
            /// <returns>a number from 0 to r</returns>
            public double uniform(double r)
            {
                return r * next_double();
            }

            /// <summary>
            /// Pick a uniformly distributed random value between a and b
            /// </summary>
            /// <param name="a">lower bound</param>
            /// <param name="b">upper bound</param>
            /// <returns>a number from a to b</returns>
            public double uniform(double a, double b)
            {
                // With a = 2 and b = 5 this returns 2 + 3 * u, a value between 2 and 5.
                return a + uniform(b - a);
            }

            /// <summary>
            /// Pick an exponentially distributed random value with unit mean
            /// </summary>
            public double exponential()
            {
                // next_double never returns 0, so the logarithm stays finite. A draw of exactly 1
                // gives 0, and smaller draws give larger positive values.
                return -Math.Log(next_double());
            }

            /// <summary>
            /// Pick an exponentially distributed time value with mean k
            /// </summary>
            public double exponential(double k)
            {
                return k * exponential();
            }

            /// <summary>
            /// Pick random values from normal distribution with average and standard deviation as specified
            /// </summary>
            /// <param name="avg">average</param>
            /// <param name="std">standard deviation</param>
            /// <returns>a normally distributed value</returns>
            public double normal(double avg, double std)
            {
                int set = 0;
                double fac, rsq, v1 = 0.0, v2 = 0.0, range = 1;      // initialize set and range for the compiler

                // A zero deviation returns the mean exactly and draws no random numbers, so the
                // generator state is left unchanged.
                if (std == 0.0) return avg;
                else
                {

                    if (set == 0)
                    {
                        // This rejection loop keeps only points strictly inside the unit circle,
                        // because the polar transform below needs rsq below 1.
                        do
                        {
                            v1 = 2.0 * uniform(range) - 1.0;
                            v2 = 2.0 * uniform(range) - 1.0;
                            rsq = v1 * v1 + v2 * v2;

                        } while (rsq >= 1.0);

                        // The factor turns the accepted point into a normal deviate. For example,
                        // v1 = 0.3, v2 = 0.4 gives rsq = 0.25 and fac ≈ 3.33, so the result is avg
                        // + 1.0 * std.
                        fac = Math.Sqrt(-2.0 * Math.Log(rsq) / rsq);
                        range = v2 * fac;
                        set = 1;
                        double val = v1 * fac * std + avg;
                        return val;
                    }
                    else
                    {
                        set = 0;
                        return range * std + avg;
                    }
                }
            }

            /// <summary>
            /// random number generator, to transfor real number to log normal
            /// </summary>
            /// <returns>a log normal real number</returns>
            public double lognormal(double avg, double std)
            {
                // The result is always positive. avg and std describe the underlying normal value,
                // not the returned value.
                return Math.Exp(normal(avg, std));
            }
        }

        /// <summary>
        ///  Class for encrypted packets, which extends the normal packets. The packets include the content and information of three security situations: anchors send normal packets, anchors send malicious packets, anchors are compromised.
        /// </summary>
        public class Encrypted_Packet : Packet
        { //contains encrypted packet with anchor sensors public key added
            public byte[] Encrypted;
            /// <summary>
            /// The anchor public key and the sensor private key are kept together with the bytes so
            /// the receiver can derive the shared ECDH key.
            /// </summary>
            public ECDiffieHellmanPublicKey anchor_public_key;
            public ECDiffieHellmanCng sensor_private_key;

            public Encrypted_Packet(byte[] enc, ECDiffieHellmanPublicKey anchor_public_key, ECDiffieHellmanCng sensor_private_key)
            {
                this.Encrypted = enc;
                this.anchor_public_key = anchor_public_key;
                this.sensor_private_key = sensor_private_key;
            }
        }

        /// <summary>
        /// This is to represent Base station
        /// </summary>
        public class Base_Station
        {
            //Declare variables
            public int id;             //Identification of the sensor node
            public int x;
            public int y;
            public int BSSRadius;

            //Project Related
            public double ResidualEnergy;

            //optional 
            public double txtime;
            public double rcvtime;

            //New attributes
            public double TransmitPower = 0.5;
            public double ReceivePower = 0.5;
            /// <summary>
            /// 1000 * 1e6 Hz is 1000 MHz.
            /// </summary>
            public double Frequency = 1000 * 1e6;      //ranges from 300 MHZ to 300000 MHZ
            public int Seq_No = -1;

            public Base_Station(int id, int x, int y, int BSSRadius, double initialenergy)
            {
                this.id = id;
                this.x = x;
                this.y = y;
                this.BSSRadius = BSSRadius;
                // The base station's energy is set to 10000.
                ResidualEnergy = 10000;
             }
        }

        /// <summary>
        /// An event of the simulation, kept in the future event lists.
        /// </summary>
        public class Event {
            public ArrayList next;           /* event list link */
            public ArrayList prev;           /* event list link */
            public double time;              /* time event is scheduled for */
            public int scheduler_id;            /* event identifier */
            public Locator sLocator;
            public Locator rLocator;
            public WirelessSensor sSender;
            public WirelessSensor sReceiver;
            public Base_Station R_BSS;
            public int Seq_No;
            /// <summary>
            /// The FEL sorting and delivery order use rcvtime, not time.
            /// </summary>
            public double rcvtime;
            public AnchorPacket pkt = null;
            /// <summary>
            /// -1 marks an event that has not been dispatched yet. Dispatch methods flip its sign.
            /// </summary>
            public int UID = -1;
            public Event() { }

            public Event(double event_time, int id) {
                time = event_time;
                scheduler_id = id;
            }

            public Event(WirelessSensor sSender, WirelessSensor sReceiver, int Seq_No, double rcvtime)
            {
                this.sSender = sSender;
                this.sReceiver = sReceiver;
                this.Seq_No = Seq_No;
                this.rcvtime = rcvtime;
            }

            public Event(WirelessSensor sSender, Base_Station R_BSS, int Seq_No, double rcvtime)
            {
                this.sSender = sSender;
                this.R_BSS = R_BSS;
                this.Seq_No = Seq_No;
                this.rcvtime = rcvtime;
            }

            public Event(Locator sLocator, WirelessSensor sReceiver, int Seq_No, double rcvtime) {
                this.sLocator = sLocator;
                this.sReceiver = sReceiver;
                this.Seq_No = Seq_No;
                this.rcvtime = rcvtime;
            }
          
            public Event(Locator sLocator, Locator rLocator) {
                this.sLocator = sLocator;
                this.rLocator = rLocator;
            }
        }

        /// <summary>
        /// Class for Scheduler, which manages all events.
        /// </summary>
        public class Scheduler {
            public double Sched_Start;          /* time to start running scheduler */

            public void insert_1h_anchor(AnchorMobility.WirelessSensor sensor, Event e, double now) {              
                sensor.FELs.Add(e);
            }

            public void insert_1h_sensor(AnchorMobility.WirelessSensor sensor, Event e, double now) {
                sensor.sFEL.Add(e);
            }

            public void insert_BSS(AnchorMobility.WirelessSensor sensor, Event e, double now) {
                sensor.BSS_FEL.Add(e);
            }

            public void insert_2h(AnchorMobility.WirelessSensor sensor, Event e, double now) {
                sensor.two_hop_FEL.Add(e);
            }

            public void insert_WormFEL(WirelessSensor sensor, Event e, double now)
            {
                sensor.AdvWormFEL.Add(e);
            }

            public void insert_SybilFEL(WirelessSensor sensor, Event e, double now)
            {
                sensor.AdvSybilFEL.Add(e);
            }

            public void insert_SpoofFEL(WirelessSensor sensor, Event e, double now)
            {
                sensor.AdvSpoofFEL.Add(e);
            }

            public void insert_ReplyFEL(WirelessSensor sensor, Event e, double now)
            {
                sensor.AdvRepFEL.Add(e);
            }
            
            /// <summary>
            /// Arrange FELs in ascending order.
            /// </summary>
            /// <param name="FEL">Future event list.</param>
            /// <returns>Sorted FEL.</returns>
            public System.Collections.ArrayList sort_FEL(ArrayList FEL)
            {
                ArrayList FEL_clone = new ArrayList();
                ArrayList new_FELs = new ArrayList();

                FEL_clone = (ArrayList)FEL.Clone();

               
                // This is a selection sort on rcvtime that runs in O(n^2). It works on a clone, so
                // the caller's list is left untouched and its events are moved one at a time into
                // new_FELs.
                while (FEL_clone.Count > 0)               
                {
                    int Countdown = 0;
                    // This starting value is the upper bound for times. Every rcvtime must be
                    // below 1e10 and must not be NaN. Otherwise no event matches the minimum, and
                    // the outer loop never shrinks the clone.
                    double min_rcv = 10000000000;

                    foreach (Event sEvent in FEL_clone)
                    {
                        min_rcv = Math.Min(sEvent.rcvtime, min_rcv);
                    }

                    // Only the first event with the minimum time is taken in each pass, so events
                    // with equal rcvtime keep their original relative order.
                    foreach (Event sEvent in FEL_clone)
                    {
                        if (sEvent.rcvtime == min_rcv)
                        {
                            new_FELs.Add(sEvent);
                            FEL_clone.RemoveAt(Countdown);
                            // The break is required. Removing from the list while the foreach
                            // continues would make the next enumeration step throw.
                            break;
                        }
                        Countdown++;
                    }
                }

                return new_FELs;
            }


            /// <summary>
            /// Dispatch FEL to connection table.
            /// </summary>
            /// <param name="path">File path of the generated log file.</param>
            /// <param name="flag">Flag for whether it is a pass or not.</param>
            /// <param name="sensor">Receiver sensor node.</param>
            /// <param name="sorted_FELs">Sorted FEL.</param>
            /// <param name="Pkt_size">Packet size.</param>
            /// <param name="Unit">Transmit unit.</param>
            /// <param name="Corruption_Rate">Corruption rate.</param>
            /// <param name="MCL">Security situation: MCL.</param>
            /// <param name="IMCL">Security situation: IMCL.</param>
            /// <param name="MP">Security situation: MP.</param>
            /// <param name="Unsec_kalman">Security situation: unsecured Kalman Filter.</param>
            /// <param name="Sec_kalman">Security situation: secured Kalman Filter.</param>
            public void dispatch_FELs(System.String path, System.String flag, WirelessSensor sensor, System.Collections.ArrayList sorted_FELs,double Pkt_size, int Unit, double Corruption_Rate,bool MCL, bool IMCL, bool MP, bool Unsec_kalman, bool Sec_kalman)
            {
                foreach (Event e in sorted_FELs)
                {
                    // Flipping the sign marks the event as handled, the same way dispatch flips
                    // scheduler_id. Running this again on the same list flips the sign back.
                    e.UID = -e.UID;
                    // A return of 1 means the packet is lost. It is logged as a drop ("d") and is
                    // not added to the sensor's received anchor packets.
                    if(error_model.corrupt(Pkt_size, Unit, Corruption_Rate, e.sLocator.id) == 1){
                        trace.MAC_Trace(path, "d", e.rcvtime, "A" + e.sLocator.id, "S" + sensor.ID, "-" + flag + "---", e.Seq_No, "RTR", Pkt_size, sensor.ResidualEnergy);
                        continue;
                    }
                    // apkts starts out null, so it must be created before delivery reaches this
                    // point.
                    sensor.apkts.Add(new AnchorPacket(e.sLocator.id, e.sLocator.x, e.sLocator.y));             
                }
            }

            /// <summary>
            /// Dispatch FEL to connection table.
            /// </summary>
            /// <param name="path">File path of the generated log file.</param>
            /// <param name="flag">Flag for whether it is a pass or not.</param>
            /// <param name="sensor">Receiver sensor node.</param>
            /// <param name="sorted_two_hop_FEL">Sorted FEL.</param>
            /// <param name="Pkt_size">Packet size.</param>
            /// <param name="Unit">Transmit unit.</param>
            /// <param name="Corruption_Rate">Corruption rate.</param>
            /// <param name="MCL">Security situation: MCL.</param>
            /// <param name="IMCL">Security situation: IMCL.</param>
            /// <param name="MP">Security situation: MP.</param>
            /// <param name="Unsec_kalman">Security situation: unsecured Kalman Filter.</param>
            /// <param name="Sec_kalman">Security situation: secured Kalman Filter.</param>

            public void dispatch_two_hop_FEL(System.String path, System.String flag, WirelessSensor sensor, System.Collections.ArrayList sorted_two_hop_FEL,double Pkt_size, int Unit, double Corruption_Rate, bool MCL, bool IMCL, bool MP, bool Unsec_kalman, bool Sec_kalman)
            {
                foreach (Event e in sorted_two_hop_FEL)
                {
                    e.UID = -e.UID;
                    // Corrupted two-hop beacons are logged and skipped in the same way as one-hop
                    // beacons.
                    if (error_model.corrupt(Pkt_size, Unit, Corruption_Rate, e.sLocator.id) == 1)
                    {
                        trace.MAC_Trace(path, "d", e.rcvtime, "A" + e.sLocator.id, "S" + sensor.ID, "-" + flag + "---", e.Seq_No, "RTR", Pkt_size, sensor.ResidualEnergy);
                        continue;
                    }
                    // two_hop_apkts starts out null, so it must be created before this call.
                    sensor.two_hop_apkts.Add(new two_hop_apkts(e.sLocator.id, e.sLocator.x, e.sLocator.y));
                }
            }

            /// <summary>
            /// Dispatch FEL to connection table.
            /// </summary>
            /// <param name="path">File path of the generated log file are stored.</param>
            /// <param name="flag">Flag for whether it is a pass or not.</param>
            /// <param name="sensor">Receiver sensor node.</param>
            /// <param name="sorted_sFEL">Sorted FEL.</param>
            /// <param name="Pkt_size">Packet size.</param>
            /// <param name="Unit">Transmit unit.</param>
            /// <param name="Corruption_Rate">Corruption rate.</param>
            /// <param name="MCL">Security situation: MCL.</param>
            /// <param name="IMCL">Security situation: IMCL.</param>
            /// <param name="MP">Security situation: MP.</param>
            /// <param name="Unsec_kalman">Security situation: unsecured Kalman Filter.</param>
            /// <param name="Sec_kalman">Security situation: secured Kalman Filter.</param>

            public void dispatch_sFEL(System.String path, System.String flag, WirelessSensor sensor, System.Collections.ArrayList sorted_sFEL, double Pkt_size, int Unit, double Corruption_Rate, bool MCL, bool IMCL, bool MP, bool Unsec_kalman, bool Sec_kalman)
            {
                foreach (Event e in sorted_sFEL)
                {
                    e.UID = -e.UID;

                    // For sensor-to-sensor packets, the corruption draw is keyed on the sending
                    // sensor's ID instead of an anchor id.
                    if (error_model.corrupt(Pkt_size, Unit, Corruption_Rate, e.sSender.ID) == 1)
                    {
                        trace.MAC_Trace(path, "d", e.rcvtime, "S" + e.sSender.ID, "S" + sensor.ID, "-" + flag + "---", e.Seq_No, "RTR", Pkt_size, sensor.ResidualEnergy);
                        continue;
                    }
                    // spkts starts out null. Each packet copies the sender's position and
                    // temperature as they are at dispatch time.
                    sensor.spkts.Add(new SensorPacket(e.sSender.ID, e.sSender.x, e.sSender.y, e.sSender.temperature));

                }
            }

            
            /// <summary>
            /// Dispatch FEL to connection table.
            /// </summary>
            /// <param name="sensor">Receiver sensor node.</param>
            /// <param name="sorted_AdvWormFEL">Sorted FEL.</param>
            public void dispatch_AdvWormFEL(WirelessSensor sensor, System.Collections.ArrayList sorted_AdvWormFEL)
            {
                foreach (Event e in sorted_AdvWormFEL)
                {
                    e.UID = -e.UID;                  
                    sensor.apkts.Add(new AnchorPacket(e.sLocator.id, e.sLocator.x, e.sLocator.y));
                    // Only the first event in the sorted list is delivered. Any later events stay
                    // unmarked.
                    break;   
                }
            }

            /// <summary>
            /// Dispatch FEL to connection table.
            /// </summary>
            /// <param name="sensor">Receiver sensor node.</param>
            /// <param name="sorted_AdvSybilFEL">Sorted FEL.</param>
            public void dispatch_AdvSybilFEL(WirelessSensor sensor, System.Collections.ArrayList sorted_AdvSybilFEL)
            {
                foreach (Event e in sorted_AdvSybilFEL)
                {
                    e.UID = -e.UID;

                    // Seeding with the sensor ID makes the offset the same for every event of this
                    // sensor and the same on every run.
                    Random rnd = new Random(sensor.ID);
                    // Offsets are drawn from 50 to 99. type is drawn from 1 to 4, and type 1 keeps
                    // both offsets positive.
                    int x = rnd.Next(50, 100);
                    int y = rnd.Next(50, 100);
                    int type = rnd.Next(1, 5);

                    if (type == 2) {
                        x = -x;
                    }
                    else if (type == 3) {
                        y = -y;
                    }
                    else if (type == 4) {
                        x = -x;
                        y = -y;
                    }

                    // The true anchor id is kept but its position is shifted. For example, an
                    // anchor at (200, 300) with x = 60, y = 70 and type 3 is reported at (260,
                    // 230).
                    sensor.apkts.Add(new AnchorPacket(e.sLocator.id, e.sLocator.x + x, e.sLocator.y + y));
                }
            }

            /// <summary>
            /// Dispatch FEL to connection table.
            /// </summary>
            /// <param name="sensor">Receiver sensor node.</param>
            /// <param name="sorted_AdvRepFEL">Sorted FEL.</param>
            public void dispatch_AdvRepFEL(WirelessSensor sensor, System.Collections.ArrayList sorted_AdvRepFEL)
            {
                foreach (Event e in sensor.AdvRepFEL)
                {
                    e.UID = -e.UID;
                    sensor.apkts.Add(new AnchorPacket(e.sLocator.id, e.sLocator.x, e.sLocator.y));
                }
            }

            /// <summary>
            /// Dispatch FEL to connection table.
            /// </summary>
            /// <param name="sensor">Receiver sensor node.</param>
            /// <param name="sorted_AdvSpoofFEL">Sorted FEL.</param>

            public void dispatch_AdvSpoofFEL(WirelessSensor sensor, System.Collections.ArrayList sorted_AdvSpoofFEL)
            {
                foreach (Event e in sorted_AdvSpoofFEL)
                {
                    e.UID = -e.UID;

                    // A fixed seed per sensor means every spoofed beacon to this sensor carries
                    // the same fake position.
                    Random rnd = new Random(sensor.ID);
                    int y = rnd.Next(20, 500);
                    int x = rnd.Next(20, 500);

                    // The anchor id is kept, but the position is replaced by the random point in
                    // the range 20 to 499, which has no relation to the anchor's real position.
                    sensor.apkts.Add(new AnchorPacket(e.sLocator.id, x, y));
                }
            }


            AnchorMobility.Event queue;                //Future event queue
            public static double clock;                //Current time, shared by every scheduler

            /// <summary>
            /// Get the head of the event queue
            /// </summary>
            public AnchorMobility.Event head() {
                return queue;
            }

            /// <summary>
            /// Look up the element with given schedule id
            /// </summary>
            /// <param name="sched_id"></param>
            /// <returns>the element</returns>
            public AnchorMobility.Event lookup(int sched_id)
            {
                AnchorMobility.Event e = new Event();
                if (e.scheduler_id == sched_id)
                {
                    return null;
                }
                else
                    return e;
            }

            /// <summary>
            /// Remove head element and return it
            /// </summary>
            /// <returns>element</returns>
            public AnchorMobility.Event dequeue()
            {
                AnchorMobility.Event e;

                e = queue;
                if (e != null)
                {
                    // The queue holds a single event, so taking the head leaves it empty.
                    queue = null;
                }

                return e;
            }

            /// <summary>
            /// Run the scheduler, which will exhaust queue
            /// </summary>
            /// <returns>current time</returns>
            public double run()
            {
                AnchorMobility.Event e = new Event();
               
                while ((e = dequeue()) != null)
                {
                    dispatch(e, e.time);
                }

                return clock;
            }

            /// <summary>
            /// Schedule event
            /// </summary>
            /// <param name="e"></param>
            /// <param name="delay"></param>            
            public void schedule(AnchorMobility.Event e, double delay)
            {
                double fire_time;

                // The checks above and below only show a message box. Scheduling continues
                // afterwards.
                if (e.scheduler_id > 0)
                {
                    MessageBox.Show("Scheduler: Event UID not valid!");
                }

                if (delay < 0)
                {
                    MessageBox.Show("warning: scheduling event\n\t with negative delay " + delay + " at time " + clock);
                }

                if (e.scheduler_id < 0)
                {
                    MessageBox.Show("Scheduler: UID space exhausted!\n");
                }
                // The event takes the next scheduler id.
                e.scheduler_id++;
                // The fire time is relative to the current clock. For example, clock 2.5 plus
                // delay 0.4 gives 2.9.
                fire_time = clock + delay;
                e.time = fire_time;
            }

            /// <summary>
            /// Dispatch an Event
            /// </summary>
            /// <param name="e"></param>
            public void dispatch(AnchorMobility.Event e)
            {
                dispatch(e, e.time);
            }

            /// <summary>
            /// Dispatch an Event
            /// </summary>
            /// <param name="e"></param>
            /// <param name="t">dispatch at time t</param>
            public void dispatch(AnchorMobility.Event e, double t)
            {
                // A time in the past only triggers a warning. The clock is still set to t below.
                if (t < clock)
                {
                    MessageBox.Show("scheduler going backwards in time from " + clock + " to " + t);
                }
                // The simulation clock always follows the time of the event being dispatched.
                clock = t;
                // Negating the id marks the event as dispatched.
                e.scheduler_id = -e.scheduler_id;
            }

            public AnchorMobility.Trace trace = new AnchorMobility.Trace();
            public AnchorMobility.Error_Model error_model = new AnchorMobility.Error_Model();

        }

        
        /// <summary>
        /// This is to implement Adversary Mode
        /// </summary>
        public class Adversary : Mobile_Node
        {
            public int id;              //adversarys' Identification.
            public int AdvRadius;

            public ArrayList AdvWormConnection;
            public ArrayList AdvSybilConnection;
            public ArrayList AdvRepConnection;
            public ArrayList AdvSpoofConnection;

            /// <summary>
            /// Adversaries start with 1000 units of energy.
            /// </summary>
            public double ResidualEnergy = 1000;

            public double txtime;

            public double rcvtime;

            public int Seq_No = -1;

            public Adversary(int id, int x, int y, int AdvRadius)
            {
                this.id = id;
                this.x = x;
                this.y = y;
                this.AdvRadius = AdvRadius;
                AdvWormConnection = new ArrayList();
                AdvSybilConnection = new ArrayList();
                AdvRepConnection = new ArrayList();
                AdvSpoofConnection = new ArrayList();
            }
        }

        public class WirelessSensorConnection
        {
            public Locator sLocator;
            public Locator rLocator;
            public Beacon sBeacon;
            public WirelessSensor sSender;
            public WirelessSensor sReceiver;
            public Base_Station R_BSS;
            public int Sangle;
            public short Prlevel;
            public int Seq_No;
            //variables
            public double rcvtime;
            public AnchorPacket pkt = null;

            public WirelessSensorConnection(WirelessSensor sSender, WirelessSensor sReceiver, int Seq_No, double rcvtime)
            {
                this.sSender = sSender;
                this.sReceiver = sReceiver;
                this.Seq_No = Seq_No;
                this.rcvtime = rcvtime;
            }

            public WirelessSensorConnection(WirelessSensor sSender, Base_Station R_BSS, int Seq_No, double rcvtime)
            {
                this.sSender = sSender;
                this.R_BSS = R_BSS;
                this.Seq_No = Seq_No;
                this.rcvtime = rcvtime;
            }

            /// <summary>
            /// This overload stores a sensing angle, while the one taking a short stores a power
            /// level. Calls must pass the matching numeric type to select the intended overload.
            /// </summary>
            public WirelessSensorConnection(Locator sLocator, WirelessSensor sReceiver, int Sangle) {
                this.sLocator = sLocator;
                this.sReceiver = sReceiver;
                this.Sangle = Sangle;
            }

            public WirelessSensorConnection(Locator sLocator, WirelessSensor sReceiver, int Seq_No, double rcvtime)
            {
                this.sLocator = sLocator;
                this.sReceiver = sReceiver;
                this.Seq_No = Seq_No;
                this.rcvtime = rcvtime;
            }

            public WirelessSensorConnection(Locator sLocator, WirelessSensor sReceiver) {
                this.sLocator = sLocator;
                this.sReceiver = sReceiver;
            }

            public WirelessSensorConnection(WirelessSensor sSender, WirelessSensor sReceiver) {
                this.sSender = sSender;
                this.sReceiver = sReceiver;
            }

            public WirelessSensorConnection(Locator sLocator, WirelessSensor sReceiver, short Prlevel) {
                this.sLocator = sLocator;
                this.sReceiver = sReceiver;
                this.Prlevel = Prlevel;
            }

            
            public WirelessSensorConnection(Beacon sBeacon, Locator sLocator, WirelessSensor sReceiver, int Sangle) {
                this.sBeacon = sBeacon;
                this.sLocator = sLocator;
                this.sReceiver = sReceiver;
                this.Sangle = Sangle;
            }  

            public WirelessSensorConnection(Locator sLocator, Locator rLocator) {
                this.sLocator = sLocator;
                this.rLocator = rLocator;
            }             
        }
    }
}
