using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;


namespace networkdll
{
    public partial class AnchorMobility
    {       
        #region Wireless_Channel
        //Wireless Channel class
        public partial class WirelessChannel
        {
            public double pdelay = 0;
            /// <summary>
            /// Simulates attack traffic reaching each sensor that still has energy. Wormhole is
            /// checked first and excludes the others; if it is off, only one of Sybil, replay or
            /// spoofing runs, in that order of precedence. Each sensor's four attack event lists
            /// are replaced with new empty lists on every call, so events from an earlier call are
            /// dropped.
            /// </summary>
            public void attack(ArrayList asensor, ArrayList alocator, ArrayList aAdversary,float AdvRadius, int WormholeLink,
                 bool checkWormholeAttack, bool checkSybilAttack , bool checkSpoofingAttack, bool checkReplayAttack)
            {
                for (int j = 0; j < asensor.Count; j++)
                {
              
                    WirelessSensor s = (WirelessSensor)asensor[j];
                    //check whether node energy is depleted or not 
                    if (s.ResidualEnergy > 0)
                    {
                        // These helpers are created once per sensor and reused for every locator
                        // and adversary pair below.
                        Propagation_Model pm = new Propagation_Model();
                        Energy_Model em = new Energy_Model();
                        Packet pkt = new Packet();
                        Delay delay = new Delay();

                        Trace tr = new Trace();
                        Scheduler sch = new Scheduler();
                        // The lists are reset even when no attack flag is set, so a sensor with
                        // energy always ends up with empty attack lists unless an event is
                        // inserted below.
                        s.AdvWormFEL = new ArrayList();
                        s.AdvSybilFEL = new ArrayList();
                        s.AdvRepFEL = new ArrayList();
                        s.AdvSpoofFEL = new ArrayList();
                        // A wormhole needs two different adversaries: adv1 hears the locator, the
                        // packet crosses the link to adv2, and adv2 replays it near the sensor.
                        if (checkWormholeAttack)
                        {
                            for (int i = 0; i < alocator.Count; i++)
                            {
                            
                                Locator l = (Locator)alocator[i];
                                //check whether node's energy is depleted or not 
                                if (l.ResidualEnergy > 0)
                                {
                                    // The locator's nonce list is cleared before any packet is
                                    // relayed for it.
                                    l.pkt_nonce = new ArrayList();
                                    for (int k = 0; k < aAdversary.Count; k++)
                                    {
                                        Adversary adv1 = (Adversary)aAdversary[k];
                                        for (int m = 0; m < aAdversary.Count; m++)
                                        {
                                            // An adversary cannot pair with itself, so with fewer
                                            // than two adversaries no wormhole event is ever
                                            // produced.
                                            if (m == k)
                                            {
                                            }
                                            else
                                            {
                                                Adversary adv2 = (Adversary)aAdversary[m];
                                                // d1 is locator to adv1, d2 is adv1 to adv2, d3 is
                                                // adv2 to sensor and d4 is adv1 to sensor.
                                                float d1 = (float)(Math.Sqrt(Math.Pow((l.x - adv1.x), 2) + Math.Pow((l.y - adv1.y), 2)));
                                                float d2 = (float)(Math.Sqrt(Math.Pow((adv1.x - adv2.x), 2) + Math.Pow((adv1.y - adv2.y), 2)));
                                                float d3 = (float)(Math.Sqrt(Math.Pow((s.x - adv2.x), 2) + Math.Pow((s.y - adv2.y), 2)));
                                                float d4 = (float)(Math.Sqrt(Math.Pow((s.x - adv1.x), 2) + Math.Pow((s.y - adv1.y), 2)));

                                                //calculate transmission time of the packet    
                                                s.rcvtime = delay.total_txtime(Pkt_size, Data_Rate, d3);

                                                // Each rtn is received power over one hop and each
                                                // ri is the threshold power for that hop's range.
                                                double rtn1, rtn2, rtn3, rtn4;
                                                double ri1, ri2, ri3;
                                                double  t_txtime, t_rcvtime;
                                                    //set the power threshold according to the chekced propagation model
                                                if (propagationmodel == 1)
                                                    {
                                                        //calculate the power of the received packet locator to adv1 
                                                        rtn1 = pm.Shadowing(TransmitPower, Frequency, d1, Path_Loss, StandardDeviation);

                                                        // Under shadowing, the threshold is taken at half of
                                                        // each range: locatorRadius/2 here, WormholeLink/2d
                                                        // and AdvRadius/2 below.
                                                        ri1=pm.RXThresh_Shadowing(Correct_Reception_Rate, Path_Loss, StandardDeviation, TransmitPower, Frequency, (locatorRadius/2));

                                                        //calculate the power of the received packet from adv1 to adv2           
                                                        rtn2 = pm.Shadowing(TransmitPower, Frequency, d2, Path_Loss, StandardDeviation);
                                                        // The 2d suffix forces a double division, because
                                                        // WormholeLink is an int and an integer division
                                                        // would truncate an odd length.
                                                        ri2=pm.RXThresh_Shadowing(Correct_Reception_Rate, Path_Loss, StandardDeviation, TransmitPower, Frequency, (WormholeLink/2d));
                                                        //calculate the power of the received packet from adv2 to sensor 
                                                        rtn3 = pm.Shadowing(TransmitPower, Frequency, d3, Path_Loss, StandardDeviation);

                                                        // ri3 is used for both adversary-to-sensor checks:
                                                        // adv2 must reach the sensor and adv1 must not.
                                                        ri3=pm.RXThresh_Shadowing(Correct_Reception_Rate, Path_Loss, StandardDeviation, TransmitPower, Frequency, (AdvRadius/2));

                                                        //calculate the power of the received packet from adv1 to sensor
                                                        rtn4 = pm.Shadowing(TransmitPower, Frequency, d4, Path_Loss, StandardDeviation);
                                                    }
                                                    //else other propagation model is set to  check
                                                    else
                                                    {
                                                        // Only d3 is compared with the crossover distance,
                                                        // and that one choice of model then covers all four
                                                        // hops and their thresholds.
                                                        double crossover_dist = pm.Crossover_Distance(Frequency);

                                                        if (d3 > crossover_dist)
                                                        {
                                                            //calculate the power of the received packet locator to adv1 
                                                            rtn1 = pm.Two_Ray_Ground(TransmitPower, Frequency, d1);
                                                            //calculate the power of the received packet from adv1 to adv2 
                                                            rtn2 = pm.Two_Ray_Ground(TransmitPower, Frequency, d2);
                                                            //calculate the power of the received packet from adv2 to sensor 
                                                            rtn3 = pm.Two_Ray_Ground(TransmitPower, Frequency, d3);

                                                            rtn4 = pm.Two_Ray_Ground(TransmitPower, Frequency, d4);

                                                            // Outside shadowing, each threshold is the power the
                                                            // same model gives at the full range, not at half of
                                                            // it.
                                                            ri1 = pm.Two_Ray_Ground(TransmitPower, Frequency, locatorRadius);
                                                            ri2 = pm.Two_Ray_Ground(TransmitPower, Frequency, WormholeLink);
                                                            ri3 = pm.Two_Ray_Ground(TransmitPower, Frequency, AdvRadius);
                                                        }
                                                        else
                                                        {
                                                            //calculate the power of the received packet locator to adv1 
                                                            rtn1 = pm.Friis(TransmitPower, Frequency, d1);

                                                            //calculate the power of the received packet from adv1 to adv2 
                                                            rtn2 = pm.Friis(TransmitPower, Frequency, d2);
                                                            //calculate the power of the received packet from adv2 to sensor 
                                                            rtn3 = pm.Friis(TransmitPower, Frequency, d3);

                                                            rtn4 = pm.Friis(TransmitPower, Frequency, d4);

                                                            ri1 = pm.Friis(TransmitPower, Frequency, locatorRadius);
                                                            ri2 = pm.Friis(TransmitPower, Frequency, WormholeLink);
                                                            ri3 = pm.Friis(TransmitPower, Frequency, AdvRadius);
                                                        }
                                                    }
                                                    //check whether the received power is greater then the threshold power
                                                    if (rtn1 >= ri1 && rtn2 >= ri2 && rtn3 >= ri3 && rtn4<ri3)
                                                    {
                                                        //calculate the transmission time of the packet 
                                                        t_txtime = delay.txtime(Pkt_size, Data_Rate);
                                                        //calculate the receiving time of the packet 
                                                        t_rcvtime = delay.rcvtime(Pkt_size, Data_Rate);

                                                        //increment sequence number in the locator packet
                                                        pkt.Sequence_Adversary(adv2);

                                                        //decrease transmitter energy 
                                                        em.Decrease_Tx_Energy(adv2, t_txtime, TransmitPower);

                                                        if (s.ResidualEnergy > 0 && l.ResidualEnergy > 0)
                                                            tr.MAC_Trace(this.path, "s", this.now + l.rcvtime, "A" + l.id, "S" + s.ID, "-----", adv2.Seq_No, "WORMHOLE", this.Pkt_size, adv2.ResidualEnergy);
                                                        //decrease receiver energy 
                                                        em.Decrease_Rcv_Energy(s, t_rcvtime, ReceivePower);
                                                        //display sensor residual energy in the trace file 
                                                        if (s.ResidualEnergy > 0 && l.ResidualEnergy > 0 )
                                                            tr.MAC_Trace(this.path, "r", this.now + l.rcvtime + s.rcvtime, "A" + l.id, "S" + s.ID, "-----", adv2.Seq_No, "WORMHOLE", this.Pkt_size, s.ResidualEnergy);

                                                        // The event time is the locator's receive time plus
                                                        // the sensor's, matching the time written on the "r"
                                                        // trace line.
                                                        Event ptk1 = new Event(l, s, adv2.Seq_No, now + l.rcvtime + s.rcvtime);

                                                        //send the packet to the WormFEL list of the sensor
                                                        sch.insert_WormFEL(s, ptk1, now);
                                                    }
                                                }
                                            }
                                        }
                                    }                            
                                }
                            }
                        else
                        {
                            if (checkSybilAttack)
                            {
                                //for sybil attack
                                for (int i = 0; i < alocator.Count; i++)
                                {                           
                                    // Sybil: one adversary repeats the locator's packet directly
                                    // to the sensor, and every adversary in range adds its own
                                    // event, so one locator can yield several.
                                    Locator l  = (Locator)alocator[i];
                                    //check if locator's energy is depleted or not 
                                    if (l.ResidualEnergy > 0)
                                    {
                                        l.pkt_nonce = new ArrayList();
                                        for (int k = 0; k < aAdversary.Count; k++)
                                        {
                                            Adversary adv = (Adversary)aAdversary[k];
                                            // d1 is locator to adversary and d2 is adversary to
                                            // sensor. The sensor's rcvtime is reset for each
                                            // adversary.
                                            float d1 = (float)(Math.Sqrt(Math.Pow((l.x - adv.x), 2) + Math.Pow((l.y - adv.y), 2)));
                                            float d2 = (float)(Math.Sqrt(Math.Pow((s.x - adv.x), 2) + Math.Pow((s.y - adv.y), 2)));
                                        
                                            //calculate the transmission time of the packet 
                                            s.rcvtime = delay.total_txtime(Pkt_size, Data_Rate, d2);
                                            
                                            double rtn1, rtn2;
                                            double ri1,ri2;
                                            double t_txtime, t_rcvtime;

                                            //set the power threshold according to the chekced propagation model
                                            if (propagationmodel == 1)
                                            {
                                                //calculate the power of the received packet from locator to adversary
                                                rtn1 = pm.Shadowing(TransmitPower, Frequency, d1, Path_Loss, StandardDeviation);

                                                // The locator hop is tested at half the locator
                                                // radius, and the adversary hop at half the
                                                // adversary radius.
                                                ri1=pm.RXThresh_Shadowing(Correct_Reception_Rate, Path_Loss, StandardDeviation, TransmitPower, Frequency, (locatorRadius/2));
                                                //calculate the power of the received packet from adversary to sensor 
                                                rtn2 = pm.Shadowing(TransmitPower, Frequency, d2, Path_Loss, StandardDeviation);

                                                ri2=pm.RXThresh_Shadowing(Correct_Reception_Rate, Path_Loss, StandardDeviation, TransmitPower, Frequency, (AdvRadius/2));
                                            }
                                            //else other propagation model is set to  check
                                            else
                                            {
                                                // Only d2 chooses between two-ray ground and Friis,
                                                // for both hops.
                                                double crossover_dist = pm.Crossover_Distance(Frequency);

                                                if (d2 > crossover_dist)
                                                {
                                                    rtn1 = pm.Two_Ray_Ground(TransmitPower, Frequency, d1);
                                                    rtn2 = pm.Two_Ray_Ground(TransmitPower, Frequency, d2);

                                                    ri1 = pm.Two_Ray_Ground(TransmitPower, Frequency, locatorRadius);
                                                    ri2 = pm.Two_Ray_Ground(TransmitPower, Frequency, AdvRadius);
                                                }
                                                else
                                                {
                                                    rtn1 = pm.Friis(TransmitPower, Frequency, d1);
                                                    rtn2 = pm.Friis(TransmitPower, Frequency, d2);

                                                    ri1 = pm.Friis(TransmitPower, Frequency, locatorRadius);
                                                    ri2 = pm.Friis(TransmitPower, Frequency, AdvRadius);
                                                }
                                            }
                                            // Both hops must reach their thresholds. There is no
                                            // d4 check here, unlike the wormhole case.
                                            if (rtn1 >= ri1 && rtn2 >=ri2)
                                            {
                                                //calculate the transmission time of the packet 
                                                t_txtime = delay.txtime(Pkt_size, Data_Rate);
                                                t_rcvtime = delay.rcvtime(Pkt_size, Data_Rate);
                                                
                                                //increment sequence number in the locator packet
                                                pkt.Sequence_Adversary(adv);
                                                //decrease transmitter energy 
                                                em.Decrease_Tx_Energy(adv, t_txtime, TransmitPower);

                                                //display adversary residual energy in the trace file 
                                                if (s.ResidualEnergy > 0 && l.ResidualEnergy > 0)
                                                    tr.MAC_Trace(this.path, "s", this.now + l.rcvtime, "A" + l.id, "S" + s.ID, "-----", adv.Seq_No, "SYBIL", this.Pkt_size, adv.ResidualEnergy);
                                                //decrease receiver energy 
                                                em.Decrease_Rcv_Energy(s, t_rcvtime, ReceivePower);

                                                //display sensor residual energy in the trace file 
                                                if (s.ResidualEnergy > 0 && l.ResidualEnergy > 0)                                               
                                                    tr.MAC_Trace(this.path, "r", this.now + l.rcvtime + s.rcvtime, "A" + l.id, "S" + s.ID, "-----", adv.Seq_No, "SYBIL", this.Pkt_size, s.ResidualEnergy);                                                

                                                // Events are timestamped the same way as in the
                                                // wormhole case: now plus the locator's and the
                                                // sensor's receive times.
                                                Event ptk1 = new Event(l, s, adv.Seq_No, now + l.rcvtime + s.rcvtime);
                                                   
                                                //send the packet to the SybilFEL list of the sensor
                                                sch.insert_SybilFEL(s, ptk1, now);
                                            }
                                        }
                                    }
                                    
                                }
                            }
                            else if (checkReplayAttack)
                            {
                                //for replay attack
                                for (int k = 0; k < aAdversary.Count; k++)
                                {
                                    // Replay and spoofing loop over adversaries first, then
                                    // locators. Each adversary injects at most one event per
                                    // sensor.
                                    Adversary adv = (Adversary)aAdversary[k];
                                    for (int i = 0; i < alocator.Count; i++)
                                    {
                                        Locator l = (Locator)alocator[i];
                                        if (l.ResidualEnergy > 0)
                                        {
                                            
                                            // d1 is locator to adversary, d2 is locator to sensor
                                            // and d3 is adversary to sensor.
                                            float d1 = (float)(Math.Sqrt(Math.Pow((l.x - adv.x), 2) + Math.Pow((l.y - adv.y), 2)));
                                            float d2 = (float)(Math.Sqrt(Math.Pow((s.x - l.x), 2) + Math.Pow((s.y - l.y), 2)));
                                            float d3 = (float)(Math.Sqrt(Math.Pow((s.x - adv.x), 2) + Math.Pow((s.y - adv.y), 2)));
                                            //calculate the transmission time of the packet 
                                            s.rcvtime = delay.total_txtime(Pkt_size, Data_Rate, d3);
                                            // A single threshold, based on the locator radius,
                                            // applies to both hops.
                                            double rtn1, rtn2, ri;
                                            double t_txtime, t_rcvtime;

                                            //check propagation model
                                            if (propagationmodel == 1)//Shadowing
                                            {
                                                //calculate the power of the received packet from locator to adversary
                                                rtn1 = pm.Shadowing(TransmitPower, Frequency, d1, Path_Loss, StandardDeviation);

                                                // The sensor's reception power is measured on the
                                                // locator-to-sensor hop (d2), not from the
                                                // adversary.
                                                ri =pm.RXThresh_Shadowing(Correct_Reception_Rate, Path_Loss, StandardDeviation, TransmitPower, Frequency, (locatorRadius/2));
                                                //calculate the power of the received packet from locator to sensor 
                                                rtn2 = pm.Shadowing(TransmitPower, Frequency, d2, Path_Loss, StandardDeviation);
                                            }
                                            else  //other propagation models used to check 
                                            {
                                                double crossover_dist = pm.Crossover_Distance(Frequency);

                                                // d3 chooses the model, but the powers compared are
                                                // taken over d1 and d2.
                                                if (d3 > crossover_dist)
                                                {
                                                    //calculate the power of the received packet from locator to adversary
                                                    rtn1 = pm.Two_Ray_Ground(TransmitPower, Frequency, d1);
                                                    //calculate the power of the received packet from locator to sensor 
                                                    rtn2 = pm.Two_Ray_Ground(TransmitPower, Frequency, d2);
                                                    ri = pm.Two_Ray_Ground(TransmitPower, Frequency, locatorRadius);
                                                }
                                                else
                                                {
                                                    rtn1 = pm.Friis(TransmitPower, Frequency, d1);
                                                    rtn2 = pm.Friis(TransmitPower, Frequency, d2);
                                                    ri = pm.Friis(TransmitPower, Frequency, locatorRadius);
                                                }
                                            }

                                            //check whether the received power is greater then the threshold power
                                            if (rtn1 >= ri && rtn2 >= ri)
                                            {
                                                //calculate the transmission time of the packet 
                                                t_txtime = delay.txtime(Pkt_size, Data_Rate);
                                                t_rcvtime = delay.rcvtime(Pkt_size, Data_Rate);

                                                //increment sequence number in the locator packet
                                                pkt.Sequence_Adversary(adv);
                                                //decrease transmitter energy 
                                                em.Decrease_Tx_Energy(adv, t_txtime, TransmitPower);

                                                //display adversary residual energy in the trace file 
                                                if (s.ResidualEnergy > 0 && l.ResidualEnergy > 0)
                                                    tr.MAC_Trace(this.path, "s", this.now + l.rcvtime, "A" + l.id, "S" + s.ID, "-----", adv.Seq_No, "REPLY", this.Pkt_size, adv.ResidualEnergy);
                                                //decrease receiver energy 
                                                em.Decrease_Rcv_Energy(s, t_rcvtime, ReceivePower);
                                                    
                                                //display sensor residual energy in the trace file 
                                                if (s.ResidualEnergy > 0 && l.ResidualEnergy > 0)                                               
                                                    tr.MAC_Trace(this.path, "r", this.now + l.rcvtime + s.rcvtime, "A" + l.id, "S" + s.ID, "-----", adv.Seq_No, "REPLY", this.Pkt_size, s.ResidualEnergy);
                                                
                                                    // Events are timestamped with the same delay sum
                                                    // used in the other attack branches.
                                                    Event ptk1 = new Event(l, s, adv.Seq_No, now + l.rcvtime + s.rcvtime);
                                                    //send the packet to the ReplyFEL list of the sensor
                                                    sch.insert_ReplyFEL(s, ptk1, now);
                                                    // Leaves the locator loop after the first accepted
                                                    // locator, which limits each adversary to one
                                                    // replayed event per sensor.
                                                    break;
                                                
                                            }
                                        }
                                    }
                                }
                            }
                            else if (checkSpoofingAttack)
                            {
                                //for spoofing attack
                                for (int k = 0; k < aAdversary.Count; k++)
                                {
                                    // Spoofing follows the same loop structure and power tests as
                                    // replay; only the trace label and the target event list
                                    // differ.
                                    Adversary adv = (Adversary)aAdversary[k];
                                    for (int i = 0; i < alocator.Count; i++)
                                    {
                                        Locator l = (Locator)alocator[i];
                                        if (l.ResidualEnergy > 0)
                                        {
                                            
                                            // d1 is locator to adversary, d2 is locator to sensor
                                            // and d3 is adversary to sensor.
                                            float d1 = (float)(Math.Sqrt(Math.Pow((l.x - adv.x), 2) + Math.Pow((l.y - adv.y), 2)));
                                            float d2 = (float)(Math.Sqrt(Math.Pow((s.x - l.x), 2) + Math.Pow((s.y - l.y), 2)));
                                            float d3 = (float)(Math.Sqrt(Math.Pow((s.x - adv.x), 2) + Math.Pow((s.y - adv.y), 2)));
                                            //calculate the transmission time of the packet 
                                            s.rcvtime = delay.total_txtime(Pkt_size, Data_Rate, d3);
                                            double rtn1, rtn2,ri;
                                            double t_txtime, t_rcvtime;

                                            //check propagation model
                                            if (propagationmodel == 1)//Shadowing
                                            {
                                                //calculate the power of the received packet from locator to adversary
                                                rtn1 = pm.Shadowing(TransmitPower, Frequency, d1, Path_Loss, StandardDeviation);

                                                // One threshold, taken at half the locator radius,
                                                // covers both hops.
                                                ri=pm.RXThresh_Shadowing(Correct_Reception_Rate, Path_Loss, StandardDeviation, TransmitPower, Frequency, (locatorRadius/2));
                                                //calculate the power of the received packet from locator to sensor 
                                                rtn2 = pm.Shadowing(TransmitPower, Frequency, d2, Path_Loss, StandardDeviation);
                                            }
                                            else//Two-Ray Ground
                                            {
                                                double crossover_dist = pm.Crossover_Distance(Frequency);

                                                // d3 chooses the propagation model, while the powers
                                                // are computed over d1 and d2.
                                                if (d3 > crossover_dist)
                                                {
                                                    //calculate the power of the received packet from locator to adversary
                                                    rtn1 = pm.Two_Ray_Ground(TransmitPower, Frequency, d1);
                                                    //calculate the power of the received packet from locator to sensor 
                                                    rtn2 = pm.Two_Ray_Ground(TransmitPower, Frequency, d2);
                                                    ri = pm.Two_Ray_Ground(TransmitPower, Frequency, locatorRadius);
                                                }
                                                else
                                                {
                                                    rtn1 = pm.Friis(TransmitPower, Frequency, d1);
                                                    rtn2 = pm.Friis(TransmitPower, Frequency, d2);
                                                    ri = pm.Friis(TransmitPower, Frequency, locatorRadius);
                                                }
                                            }

                                            //check whether the received power is greater then the threshold power
                                            if (rtn1 >= ri && rtn2 >= ri)
                                            {
                                                 //calculate the transmission time of the packet 
                                                t_txtime = delay.txtime(Pkt_size, Data_Rate);
                                                t_rcvtime = delay.rcvtime(Pkt_size, Data_Rate);
                                       

                                                //increment sequence number in the locator packet
                                                pkt.Sequence_Adversary(adv);
                                                //decrease transmitter energy 
                                                em.Decrease_Tx_Energy(adv, t_txtime, TransmitPower);

                                                //display adversary residual energy in the trace file 
                                                if (s.ResidualEnergy > 0 && l.ResidualEnergy > 0)
                                                    tr.MAC_Trace(this.path, "s", this.now + l.rcvtime, "A" + l.id, "S" + s.ID, "-----", adv.Seq_No, "SPOOF", this.Pkt_size, adv.ResidualEnergy);
                                                //decrease receiver energy 
                                                em.Decrease_Rcv_Energy(s, t_rcvtime, ReceivePower);

                                                //display sensor residual energy in the trace file 
                                                if (s.ResidualEnergy > 0 && l.ResidualEnergy > 0)
                                                    tr.MAC_Trace(this.path, "r", this.now + l.rcvtime + s.rcvtime, "A" + l.id, "S" + s.ID, "-----", adv.Seq_No, "SPOOF", this.Pkt_size, s.ResidualEnergy);      

                                                    // Events are timestamped the same way as the replay
                                                    // events above.
                                                    Event ptk1 = new Event(l, s, adv.Seq_No, now + l.rcvtime + s.rcvtime);
                                                    //send the packet to the SpoofFEL list of the sensor
                                                    sch.insert_SpoofFEL(s, ptk1, now);
                                                    // Only the first accepted locator for each adversary
                                                    // produces a spoofed event.
                                                    break;
                                                
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
          
            /// <summary>
            /// The endpoints and the event are freshly built objects, not taken from the packet.
            /// The delay returned is always the pdelay field.
            /// </summary>
            public void sendUp(Packet pkt)
            {
                //initialized scheduler class for schedule the event
                Scheduler sch = new Scheduler();
                //initialized mobile class for sending node
                Mobile_Node msrc = new Mobile_Node();
                //initialized mobile class for receiving node
                Mobile_Node mdest = new Mobile_Node();
                //initialized event for schdule the packet
                Event evt = new Event();

                double propdelay = 0;

                //calculate the propagation delay
                propdelay = get_pdelay(msrc, mdest);

                //schedule the packet sensor to sensor
                sch.schedule(evt, propdelay);

                pkt.free(pkt);
            }

            //receiving packets in the sensor event list
            public void recv(Packet pkt)
            {
                sendUp(pkt);
            }
            /// <summary>
            /// Both nodes are ignored, so every link gets the same pdelay.
            /// </summary>
            public double get_pdelay(Mobile_Node tnode, Mobile_Node rnode)
            {

                return pdelay;
            }
            //addto node list function
            public void addNodeToList(Mobile_Node mn)
            {
                // M_node_list is never assigned in this class, so it must be set before nodes are
                // added or removed.
                M_node_list.Add(mn);

            }
            //remove the node from the list
            public void removeNodeFromList(Mobile_Node mn)
            {
                // ArrayList.Remove removes only the first match and does nothing if the node is
                // absent.
                M_node_list.Remove(mn);
            }
        }
        #endregion
    }
}
