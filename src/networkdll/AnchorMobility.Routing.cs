/*
 * Holds one simulation step's link settings and runs delivery for every sensor. The constructor
 * copies the packet, corruption and localisation options, then chooses a radio profile from
 * sensormodel. It calls receive first. Encrypt and then Defense run only when checkSecureKalman is
 * set. receive builds a Scheduler, derives a corruption label from Unit, and for each sensor sorts
 * and dispatches its one-hop, two-hop and s event lists. The adversary lists are dispatched only
 * for the attack flags that are on.
 */
using System.Collections;
using System.Windows.Forms;

namespace networkdll
{
    public partial class AnchorMobility
    {
        #region routing
        //routing class

        public partial class Routing
        {
            public double InitialEnergy;
            public double ReceivePower;
            public double TransmitPower;
            public double Frequency;
            public double Data_Rate;
            /// <summary>
            /// 512 is only a starting value; the constructor always replaces it with pkt_size.
            /// </summary>
            public double Pkt_size = 512;
            /// <summary>
            /// receive maps this to the trace label: 0 gives CRP, 1 gives CRB and 2 gives CRb.
            /// </summary>
            public int Unit = 0;
            public ArrayList aSensor = new ArrayList();
            public string path;
            public string location;
            public double Corruption_Rate;
            public bool MCL;
            public bool IMCL;
            public bool MP;
            public bool Unsec_kalman;
            public bool Sec_kalman;
            public bool generate_scenario;
            public bool read_scenario;
            /// <summary>
            /// now is the time base passed to Encrypt, so it must be set before the security step
            /// runs.
            /// </summary>
            private double now;

            public Routing(double now, string path, string location, ArrayList asensor, ArrayList alocator,
                 bool checkWormholeAttack, bool checkSybilAttack, bool checkReplayAttack, bool checkSpoofingAttack,
                 bool checkWormhole_Sybil_Defense, bool checkReplayAttack_Defense, bool checkSpoofingAttack_Defense, float locatorRadius, bool checkSecureKalman,
                 int sensormodel, double pkt_size, int corruption_unit, double corruption_rate, bool MCL, bool IMCL,bool MP,
                bool Unsec_kalman,bool Sec_kalman, bool generate_scenario, bool read_scenario)
            {
                this.path = path;
                this.location = location;
                this.Sec_kalman = Sec_kalman;
                Pkt_size = pkt_size;
                Unit = corruption_unit;
                Corruption_Rate = corruption_rate;
                this.MCL = MCL;
                this.IMCL = IMCL;
                this.MP = MP;
                this.Unsec_kalman = Unsec_kalman;
                this.Sec_kalman = Sec_kalman;
                this.generate_scenario = generate_scenario;
                this.read_scenario = read_scenario;
                this.now = now;
                // Only 0 and 1 are handled; any other sensormodel leaves InitialEnergy, both
                // powers, Frequency and Data_Rate at 0.
                if (sensormodel == 0)
                {

                    // Profile 0 runs at 914 MHz and 38000 per second, while profile 1 runs at
                    // 2.483 GHz and 250000 per second, with a lower transmit power than receive
                    // power.
                    InitialEnergy = 1000;
                    TransmitPower = 0.042;
                    ReceivePower = 0.029;
                    Frequency = 914000000;
                    Data_Rate = 38000;
                }
                else if (sensormodel == 1)
                {
                    InitialEnergy = 1000;
                    TransmitPower = 0.035;
                    ReceivePower = 0.038;
                    Frequency = 2483000000;
                    Data_Rate = 250000;
                }

                // Delivery runs before the security step, so Encrypt and Defense see the sensors
                // after their event lists were dispatched.
                receive(asensor, checkWormholeAttack, checkSybilAttack, checkReplayAttack, checkSpoofingAttack);
                if (checkSecureKalman)
                {
                    // Encrypt runs before Defense, and both get the same sensor and locator lists.
                    Encrypt(asensor, alocator, checkWormholeAttack, checkSybilAttack, checkReplayAttack, checkSpoofingAttack, now);
                    Defense(asensor, alocator, checkWormhole_Sybil_Defense, checkReplayAttack_Defense, checkSpoofingAttack_Defense, locatorRadius);
                }

            }
            public void receive(ArrayList asensor, bool checkWormholeAttack, bool checkSybilAttack, bool checkReplayAttack, bool checkSpoofingAttack)
            {
                //class object creation
                Delay delay = new Delay();
                Scheduler sch = new Scheduler();

                // Any Unit other than 0, 1 or 2 keeps the "-" label.
                string corruptLabel = "-";
                if (Unit == 0)
                    corruptLabel = "CRP";
                if (Unit == 1)
                    corruptLabel = "CRB";
                if (Unit == 2)
                    corruptLabel = "CRb";
                // This depends only on Pkt_size and Data_Rate, so it is computed once rather than
                // per sensor.
                double rcvtime = delay.rcvtime(Pkt_size, Data_Rate);
                //sensing the packets from each sensor node
                foreach (WirelessSensor s in asensor)
                {
                    
                    // Each sensor is handled fully before the next, and within a sensor the order
                    // is one-hop, then two-hop, then s list; all three get the same path, label
                    // and corruption settings.
                    ArrayList FELs = sch.sort_FEL(s.FELs);//sort the event list in increasing order
                    sch.dispatch_FELs(this.path, corruptLabel, s, FELs, Pkt_size, Unit, Corruption_Rate, MCL, IMCL, MP, Unsec_kalman, Sec_kalman);
                    ArrayList twohopfel = sch.sort_FEL(s.two_hop_FEL);//sort the event list in increasing order
                    sch.dispatch_two_hop_FEL(this.path, corruptLabel, s, twohopfel, Pkt_size, Unit, Corruption_Rate, MCL, IMCL, MP, Unsec_kalman, Sec_kalman);
                    ArrayList sfel = sch.sort_FEL(s.sFEL);//sort the event list in increasing order
                    sch.dispatch_sFEL(this.path, corruptLabel, s, sfel, Pkt_size, Unit, Corruption_Rate, MCL, IMCL, MP, Unsec_kalman, Sec_kalman);
                    // The adversary lists are dispatched without the path, label or corruption
                    // settings, and each only when its attack flag is true.
                    if (checkWormholeAttack == true)
                    {
                        ArrayList wormfel = sch.sort_FEL(s.AdvWormFEL);
                        sch.dispatch_AdvWormFEL(s, wormfel);

                    }
                    if (checkSybilAttack == true)
                    {
                        ArrayList sybilfel = sch.sort_FEL(s.AdvSybilFEL);
                        sch.dispatch_AdvSybilFEL(s, sybilfel);
                    }
                    if (checkReplayAttack == true)
                    {
                        ArrayList replyfel = sch.sort_FEL(s.AdvRepFEL);
                        sch.dispatch_AdvRepFEL(s, replyfel);
                    }
                    if (checkSpoofingAttack == true)
                    {
                        ArrayList spoffel = sch.sort_FEL(s.AdvSpoofFEL);
                        sch.dispatch_AdvSpoofFEL(s, spoffel);
                    }
                }
            }                
        
            #endregion
        }
    }    
}
