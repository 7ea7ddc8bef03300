/*
 * Simulates one round of a wireless network exchange among base stations, stationary locator
 * anchors and sensors, using distance-based received power from a chosen propagation model. A
 * downlink negotiation phase comes first. Each live locator and then each live sensor negotiates
 * with the first base station, in list order, whose signal clears two power thresholds; energy is
 * charged, trace lines are written, and the current time is stored as the node's slot. An uplink
 * phase then walks every sensor. It tests links from each locator and from each other sensor, and
 * when a packet is received in the sampled slot it charges energy, traces the hops and queues an
 * Event with the Scheduler as a one-hop or two-hop delivery. The slots written during negotiation
 * are read during the uplink phase, so the two negotiation loops must finish before the uplink
 * loop starts.
 */
namespace networkdll
{
    using System;
    using System.Collections;
    using System.Windows.Forms;

    /// <summary>
    /// Class library for network
    /// </summary>
    public partial class AnchorMobility
    {
        /// <summary>
        /// Class WirelessCahnnel
        /// </summary>
        public partial class WirelessChannel
        {
            /// <summary>
            /// send function, simulation model
            /// </summary>
            /// <param name="asensor">smart object array</param>
            /// <param name="alocator">stationaru locator node array</param>
            /// <param name="aBase_Stations">BSS array</param>
            public void send(ArrayList asensor, ArrayList alocator, ArrayList aBase_Stations)
            {
                // e starts as a default Event and is replaced each time an event is scheduled.
                // Each call creates its own helper instances for delay, propagation, energy,
                // sequence numbering, tracing and scheduling.
                Event e = new Event();
                Trace trace = new Trace();
                Delay de = new Delay();
                Propagation_Model pm = new Propagation_Model();
                Energy_Model energy = new Energy_Model();
                Packet packet = new Packet();
                Scheduler sch = new Scheduler();

                //sampled sensor slot
                int m = 0;
                //sampled locator anchor slot
                int n = 0;

                //loop all locator anchors for downlink negotiation phase
                for (int j = alocator.Count - 1; j >= 0; j--)
                {
                    // Locators are visited from the end of the list to the start, which sets the
                    // order of their sequence numbers and trace lines in this phase.
                    Locator locator = (Locator)alocator[j];
                    // Every locator gets a fresh slot list, live or not, so a locator with no
                    // residual energy ends negotiation with no slot. A successful negotiation adds
                    // one entry and then breaks, so the list never holds more than one slot.
                    locator.Slot = new ArrayList();

                    // The receive delay depends only on packet size and data rate, so it is
                    // computed once per locator and reused for every base station it tries.
                    if (locator.ResidualEnergy > 0)
                    {
                        //receiving packet at locator anchor
                        double rcv_delay = de.rcvtime(negotiation_pkt, Data_Rate);
                        //loop all BSS base station for negotiation with anchor
                        for (int s = 0; s < aBase_Stations.Count; s++)
                        {
                            Base_Station bss = (Base_Station)aBase_Stations[s];

                            // Straight-line distance between the base station and the locator in
                            // the plane, narrowed to float for the delay and power calls.
                            float d = (float)Math.Sqrt(Math.Pow((bss.x - locator.x), 2) + Math.Pow((bss.y - locator.y), 2));
                            // locator.rcvtime is the total time for a negotiation packet to reach
                            // the locator over d, and bss.rcvtime is the same for the shorter ack.
                            // Both are overwritten for each base station tried, so after a break
                            // they hold the values for the base station that negotiated.
                            locator.rcvtime = de.total_txtime(negotiation_pkt, Data_Rate, d);
                            bss.rcvtime = de.total_txtime(Ack_pkt, Data_Rate, d);

                            double RXSSRecPwr = 0.0;
                            double BSSRecPwr = 0.0;
                            double BSS_Limit_Pwr = 0.0;

                            // The link power and both thresholds always come from the same model,
                            // so the comparisons below never mix models. Shadowing takes its
                            // thresholds from RXThresh_Shadowing with the correct reception rate
                            // at half the radius and half of radius plus ten. Otherwise the
                            // crossover distance chooses two-ray ground beyond it and Friis at or
                            // below it.
                            if (propagationmodel == 1)
                            {
                                RXSSRecPwr = pm.Shadowing(bss.TransmitPower, bss.Frequency, d, Path_Loss, StandardDeviation);
                                BSSRecPwr = pm.RXThresh_Shadowing(Correct_Reception_Rate, Path_Loss, StandardDeviation, bss.TransmitPower, bss.Frequency, BSSRadius / 2);
                                BSS_Limit_Pwr = pm.RXThresh_Shadowing(Correct_Reception_Rate, Path_Loss, StandardDeviation, bss.TransmitPower, bss.Frequency, ((BSSRadius + 10) / 2));
                            }
                            else
                            {
                                //crossover distance
                                double crossover_dist = pm.Crossover_Distance(Frequency);
                                if (d > crossover_dist)
                                {
                                    // Both thresholds are the power a node would receive at the
                                    // cell edge (BSSRadius) and ten units past it (BSSRadius +
                                    // 10). They use the same formula as the measured power, so
                                    // comparing powers amounts to comparing the node's distance
                                    // with those two distances.
                                    RXSSRecPwr = pm.Two_Ray_Ground(bss.TransmitPower, bss.Frequency, d);
                                    BSSRecPwr = pm.Two_Ray_Ground(bss.TransmitPower, bss.Frequency, BSSRadius);
                                    BSS_Limit_Pwr = pm.Two_Ray_Ground(bss.TransmitPower, bss.Frequency, BSSRadius + 10);
                                }
                                else
                                {
                                    RXSSRecPwr = pm.Friis(bss.TransmitPower, bss.Frequency, d);
                                    BSSRecPwr = pm.Friis(bss.TransmitPower, bss.Frequency, BSSRadius);
                                    BSS_Limit_Pwr = pm.Friis(bss.TransmitPower, bss.Frequency, BSSRadius + 10);
                                }
                            }

                            // The outer test accepts nodes out to BSSRadius + 10, and the inner
                            // test accepts only those out to BSSRadius. With Friis and a radius of
                            // 100, a locator at 90 negotiates, one at 105 gets a drop trace, and
                            // one at 120 is skipped silently. In each rejected case the loop moves
                            // on to the next base station.
                            if (RXSSRecPwr >= BSS_Limit_Pwr)
                            {
                                // Negotiation happens only when the locator is inside the
                                // reception radius. A locator between the two thresholds falls to
                                // the else branch below.
                                if (RXSSRecPwr >= BSSRecPwr)
                                {
                                    //record the current time within locator's cache
                                    locator.Slot.Add(new Slot((int)now));
                                    //BSS broadcasts negotiation packeg to anchor
                                    double BSS_tx_delay = de.txtime(negotiation_pkt, Data_Rate);
                                    // Sequence_BSS advances the base station's counter before
                                    // tracing, so the negotiation lines carry the new bss.Seq_No.
                                    packet.Sequence_BSS(bss);
                                    // The base station pays transmit energy for the negotiation
                                    // packet. The locator then pays receive energy for the same
                                    // packet.
                                    energy.Decrease_Tx_Energy_BSS(bss, BSS_tx_delay, bss.TransmitPower);
                                    // All four trace lines in this exchange are written only while
                                    // the locator still has energy, including those that report
                                    // the base station's energy. If the receive charge drains the
                                    // locator, the remaining lines are left out.
                                    if (locator.ResidualEnergy > 0)
                                        trace.MAC_Trace(path, "s", now, "BSS" + bss.id, "A" + locator.id, "-----", bss.Seq_No, "NEG", negotiation_pkt, bss.ResidualEnergy);
                                    // The receive line is stamped at now + locator.rcvtime +
                                    // rcv_delay. With now 10, rcvtime 0.002 and rcv_delay 0.001 it
                                    // reads 10.003.
                                    energy.Decrease_Rcv_Energy(locator, rcv_delay, ReceivePower);
                                    if (locator.ResidualEnergy > 0)
                                        trace.MAC_Trace(path, "r", now + locator.rcvtime + rcv_delay, "BSS" + bss.id, "A" + locator.id, "-----", bss.Seq_No, "NEG", negotiation_pkt, locator.ResidualEnergy);

                                    //locator anchor unicasts negotiation_ack packet to BSS
                                    packet.Sequence_Anchor(locator);
                                    // The ack send is stamped one negotiation transmit time after
                                    // that receive. The base station's ack receive follows
                                    // bss.rcvtime later. Continuing the example with BSS_tx_delay
                                    // 0.001 and bss.rcvtime 0.0015 gives 10.004 and 10.0055.
                                    energy.Decrease_Tx_Energy(locator, BSS_tx_delay, TransmitPower);
                                    if (locator.ResidualEnergy > 0)
                                        trace.MAC_Trace(path, "s", now + locator.rcvtime + rcv_delay + BSS_tx_delay, "A" + locator.id, "BSS" + bss.id, "-----", locator.Seq_No, "ACK", Ack_pkt, locator.ResidualEnergy);
                                    // The base station's receive energy for the ack uses the base
                                    // station's own transmit power as the power figure.
                                    energy.Decrease_Rcv_Energy_BSS(bss, rcv_delay, bss.TransmitPower);
                                    if (locator.ResidualEnergy > 0)
                                        trace.MAC_Trace(path, "r", now + locator.rcvtime + rcv_delay + BSS_tx_delay + bss.rcvtime, "A" + locator.id, "BSS" + bss.id, "-----", locator.Seq_No, "ACK", Ack_pkt, bss.ResidualEnergy);
                                    // Negotiation stops at the first base station that passes both
                                    // thresholds, so the locator is bound to at most one base
                                    // station and one slot per call.
                                    break;
                                }
                                else
                                {
                                    // Here the locator is heard only in the band between the two
                                    // thresholds. It keeps no slot, the base station's sequence
                                    // number still advances, and a drop line marked LQI is traced
                                    // at the time the packet would have arrived.
                                    locator.Slot.Clear();
                                    packet.Sequence_BSS(bss);
                                    if (locator.ResidualEnergy > 0)
                                        trace.MAC_Trace(path, "d", now + locator.rcvtime + rcv_delay, "BSS" + bss.id, "A" + locator.id, "LQI----", bss.Seq_No, "NEG", negotiation_pkt, locator.ResidualEnergy);
                                }
                            }
                        }
                    }
                }

                //loop all wireless sensors for downlink negotiation phase
                for (int j = asensor.Count - 1; j >= 0; j--)
                {
                    // Sensors are also visited from the end of the list. Each one gets fresh slot,
                    // BSS_FEL and aBSS_Pkts lists whether or not it has energy left, so a drained
                    // sensor carries no slot into the uplink phase.
                    WirelessSensor ws = (WirelessSensor)asensor[j];
                    ws.Slot = new ArrayList();
                    ws.BSS_FEL = new ArrayList();
                    ws.aBSS_Pkts = new ArrayList();

                    // Only sensors with energy take part, and the receive delay is computed once
                    // per sensor, as it is for locators.
                    if (ws.ResidualEnergy > 0)
                    {
                        //receiving packet at sensor
                        double rcv_delay = de.rcvtime(negotiation_pkt, Data_Rate);
                        //loop all BSS base station for negotiation with sensors
                        for (int s = 0; s < aBase_Stations.Count; s++)
                        {
                            Base_Station bss = (Base_Station)aBase_Stations[s];

                            // Same distance and per-hop timing as the locator negotiation.
                            // ws.rcvtime and bss.rcvtime end up holding the values for the last
                            // base station tried.
                            float d = (float)Math.Sqrt(Math.Pow((bss.x - ws.x), 2) + Math.Pow((bss.y - ws.y), 2));
                            ws.rcvtime = de.total_txtime(negotiation_pkt, Data_Rate, d);
                            bss.rcvtime = de.total_txtime(Ack_pkt, Data_Rate, d);

                            double RXSSRecPwr = 0.0;
                            double BSSRecPwr = 0.0;
                            double BSS_Limit_Pwr = 0.0;

                            // Same threshold scheme as for locators: reception within BSSRadius
                            // and a limit at BSSRadius + 10, computed with the same model as the
                            // sensor's link power.
                            if (propagationmodel == 1)
                            {
                                RXSSRecPwr = pm.Shadowing(bss.TransmitPower, bss.Frequency, d, Path_Loss, StandardDeviation);
                                BSSRecPwr = pm.RXThresh_Shadowing(Correct_Reception_Rate, Path_Loss, StandardDeviation, bss.TransmitPower, bss.Frequency, BSSRadius / 2);
                                BSS_Limit_Pwr = pm.RXThresh_Shadowing(Correct_Reception_Rate, Path_Loss, StandardDeviation, bss.TransmitPower, bss.Frequency, ((BSSRadius + 10) / 2));
                            }
                            else
                            {
                                //crossover distance
                                double crossover_dist = pm.Crossover_Distance(Frequency);
                                if (d > crossover_dist)
                                {
                                    RXSSRecPwr = pm.Two_Ray_Ground(bss.TransmitPower, bss.Frequency, d);
                                    BSSRecPwr = pm.Two_Ray_Ground(bss.TransmitPower, bss.Frequency, BSSRadius);
                                    BSS_Limit_Pwr = pm.Two_Ray_Ground(bss.TransmitPower, bss.Frequency, BSSRadius + 10);
                                }
                                else
                                {
                                    RXSSRecPwr = pm.Friis(bss.TransmitPower, bss.Frequency, d);
                                    BSSRecPwr = pm.Friis(bss.TransmitPower, bss.Frequency, BSSRadius);
                                    BSS_Limit_Pwr = pm.Friis(bss.TransmitPower, bss.Frequency, BSSRadius + 10);
                                }
                            }

                            // A sensor inside BSSRadius negotiates and stops searching. A sensor
                            // in the ten-unit band past it gets a drop trace and tries the next
                            // base station. A sensor beyond that band is passed over without a
                            // trace.
                            if (RXSSRecPwr >= BSS_Limit_Pwr)
                            {
                                if (RXSSRecPwr >= BSSRecPwr)
                                {
                                    //record the current time within sensor's cache
                                    if (ws.ResidualEnergy > 0)
                                        ws.Slot.Add(new Slot((int)now));
                                    //BSS broadcasts negotiation packeg to sensors
                                    double BSS_tx_delay = de.txtime(negotiation_pkt, Data_Rate);
                                    // The negotiation and ack exchange mirrors the locator case,
                                    // with the energy charges and trace timestamps built the same
                                    // way. The trace lines are gated on the sensor's energy rather
                                    // than the base station's.
                                    packet.Sequence_BSS(bss);
                                    energy.Decrease_Tx_Energy_BSS(bss, BSS_tx_delay, bss.TransmitPower);
                                    if (ws.ResidualEnergy > 0)
                                        trace.MAC_Trace(path, "s", now, "BSS" + bss.id, "S" + ws.ID, "-----", bss.Seq_No, "NEG", negotiation_pkt, bss.ResidualEnergy);
                                    energy.Decrease_Rcv_Energy(ws, rcv_delay, ReceivePower);
                                    if (ws.ResidualEnergy > 0)
                                        trace.MAC_Trace(path, "r", now + ws.rcvtime + rcv_delay, "BSS" + bss.id, "S" + ws.ID, "-----", bss.Seq_No, "NEG", negotiation_pkt, ws.ResidualEnergy);

                                    //smart sensor unicasts negotiation_ack packet to BSS
                                    packet.Sequence_Sensor(ws);
                                    // The sensor's ack transmission is charged for BSS_tx_delay,
                                    // the same duration used for the negotiation packet.
                                    energy.Decrease_Tx_Energy(ws, BSS_tx_delay, TransmitPower);
                                    if (ws.ResidualEnergy > 0)
                                        trace.MAC_Trace(path, "s", now + ws.rcvtime + rcv_delay + BSS_tx_delay, "S" + ws.ID, "BSS" + bss.id, "-----", ws.Seq_No, "ACK", Ack_pkt, ws.ResidualEnergy);
                                    energy.Decrease_Rcv_Energy_BSS(bss, rcv_delay, bss.TransmitPower);
                                    if (ws.ResidualEnergy > 0)
                                        trace.MAC_Trace(path, "r", now + ws.rcvtime + rcv_delay + BSS_tx_delay + bss.rcvtime, "S" + ws.ID, "BSS" + bss.id, "-----", ws.Seq_No, "ACK", Ack_pkt, bss.ResidualEnergy);

                                    //temperature
                                    if (ws.temperature >= max_temperature)
                                    {
                                        // The alarm gets its own sensor sequence number, and both
                                        // ends are charged energy exactly as for the ack.
                                        packet.Sequence_Sensor(ws);
                                        energy.Decrease_Tx_Energy(ws, BSS_tx_delay, TransmitPower);
                                        if (ws.ResidualEnergy > 0)
                                            trace.MAC_Trace(path, "s", now + ws.rcvtime + rcv_delay + 2 * BSS_tx_delay, "S" + ws.ID, "BSS" + bss.id, "-----", ws.Seq_No, "Alarm", negotiation_pkt, ws.ResidualEnergy);
                                        energy.Decrease_Rcv_Energy_BSS(bss, rcv_delay, bss.TransmitPower);
                                        if (ws.ResidualEnergy > 0)
                                            trace.MAC_Trace(path, "r", now + ws.rcvtime + rcv_delay + 2 * BSS_tx_delay + bss.rcvtime, "S" + ws.ID, "BSS" + bss.id, "-----", ws.Seq_No, "Alarm", negotiation_pkt, bss.ResidualEnergy);

                                        //send alert to FEL by using tunnel communications
                                        e = new Event(ws, bss, ws.Seq_No, now);
                                        // The alarm event carries the sensor, the base station,
                                        // the alarm's sequence number and the current time. It is
                                        // queued through insert_BSS rather than one of the
                                        // hop-based inserts used in the uplink phase.
                                        sch.insert_BSS(ws, e, now);
                                    }
                                    // Whether or not an alarm was sent, the sensor stops at this
                                    // base station, so it raises at most one alarm per call.
                                    break;
                                }
                                else
                                {
                                    // A sensor heard only in the band past BSSRadius keeps no slot
                                    // and gets a drop trace marked LQI, and the loop continues
                                    // with the next base station.
                                    ws.Slot.Clear();
                                    packet.Sequence_BSS(bss);
                                    if (ws.ResidualEnergy > 0)
                                        trace.MAC_Trace(path, "d", now + ws.rcvtime + rcv_delay, "BSS" + bss.id, "S" + ws.ID, "LQI----", bss.Seq_No, "NEG", negotiation_pkt, ws.ResidualEnergy);
                                }
                            }
                        }
                    }
                }

                //end of backscatter negotiation

                // uplink transmission phase
                for (int j = 0; j < asensor.Count; j++)
                {
                    // Sensors are visited in forward order here, unlike the negotiation loops
                    // above. Every sensor's inbound record lists are replaced at the start of its
                    // turn, so queued data from a previous call is discarded.
                    WirelessSensor sensor = (WirelessSensor)asensor[j];

                    //forwarding clear after a full cycle
                    sensor.apkts = new ArrayList();
                    sensor.apkts_sec = new ArrayList();
                    sensor.enc_apkts = new ArrayList();
                    sensor.apkts_spoof = new ArrayList();

                    // FELs and the adversary-specific FEL lists are emptied alongside the packet
                    // lists so the two stay in step.
                    sensor.FELs = new ArrayList();
                    sensor.AdvWormFEL = new ArrayList();
                    sensor.AdvSybilFEL = new ArrayList();
                    sensor.AdvRepFEL = new ArrayList();
                    sensor.AdvSpoofFEL = new ArrayList();


                    //forwarding clear after a full cycle
                    sensor.spkts = new ArrayList();
                    // The spkts/sFEL pair and the two-hop pair are reset here as well, before any
                    // forwarding into them in this turn.
                    sensor.sFEL = new ArrayList();

                    sensor.two_hop_apkts = new ArrayList();
                    sensor.two_hop_FEL = new ArrayList();

                    //1 hop forwarding phase from sensor to locator

                    //loop all locators
                    for (int v = 0; v < alocator.Count; v++)
                    {
                        Locator locator = (Locator)alocator[v];

                        // A locator-to-sensor link is tried only when both ends have energy. The
                        // locator's nonce and encrypted packet lists are then replaced with empty
                        // lists, once for each live sensor that reaches this point.
                        if (sensor.ResidualEnergy > 0 && locator.ResidualEnergy > 0)
                        {
                            //sample all anchor slot
                            locator.pkt_nonce = new ArrayList();
                            locator.pkt_nonce_LHs = new ArrayList();
                            locator.enc_pkt_LHs = new ArrayList();

                            // n takes the slot of the last entry in the locator's slot list.
                            // Negotiation leaves at most one entry, so this is the time the
                            // locator negotiated at.
                            foreach (Slot ss in locator.Slot)
                            {
                                n = ss.slot;
                            }

                            // sensor.rcvtime becomes the delivery time of a data packet of
                            // Pkt_size over the locator-to-sensor distance. Later timestamps in
                            // this branch depend on it.
                            float d = (float)Math.Sqrt(Math.Pow((locator.x - sensor.x), 2) + Math.Pow((locator.y - sensor.y), 2));
                            sensor.rcvtime = de.total_txtime(Pkt_size, Data_Rate, d);

                            double RXRecPwr = 0.0;
                            double RXThresh = 0.0;
                            double RXLimitPwr = 0.0;
                            // Thresholds are now drawn around locatorRadius using the class-wide
                            // transmit power and frequency, not a base station's values. The model
                            // choice works as in negotiation.
                            if (propagationmodel == 1)
                            {
                                RXRecPwr = pm.Shadowing(TransmitPower, Frequency, d, Path_Loss, StandardDeviation);
                                RXThresh = pm.RXThresh_Shadowing(Correct_Reception_Rate, Path_Loss, StandardDeviation, TransmitPower, Frequency, locatorRadius / 2);
                                RXLimitPwr = pm.RXThresh_Shadowing(Correct_Reception_Rate, Path_Loss, StandardDeviation, TransmitPower, Frequency, ((locatorRadius + 10) / 2));
                            }
                            else
                            {
                                //crossover distance
                                double crossover_dist = pm.Crossover_Distance(Frequency);
                                if (d > crossover_dist)
                                {
                                    RXRecPwr = pm.Two_Ray_Ground(TransmitPower, Frequency, d);
                                    RXThresh = pm.Two_Ray_Ground(TransmitPower, Frequency, locatorRadius);
                                    RXLimitPwr = pm.Two_Ray_Ground(TransmitPower, Frequency, locatorRadius + 10);
                                }
                                else
                                {
                                    RXRecPwr = pm.Friis(TransmitPower, Frequency, d);
                                    RXThresh = pm.Friis(TransmitPower, Frequency, locatorRadius);
                                    RXLimitPwr = pm.Friis(TransmitPower, Frequency, locatorRadius + 10);
                                }
                            }

                            // Inside the limit band, a packet is delivered only if the sensor is
                            // also within locatorRadius and the simulation time equals the
                            // locator's slot. Otherwise the else branch traces a drop, so an
                            // off-slot link and a weak link produce the same drop line. If now is
                            // unchanged since negotiation, the slot holds now truncated to an int:
                            // now 12.0 stores 12 and matches, while 12.5 stores 12 and does not.
                            if (RXRecPwr >= RXLimitPwr)
                            {
                                //record sender signature in data packet
                                //data or ack packt depends on the sampling time
                                if (RXRecPwr >= RXThresh && now == n)
                                {
                                    // tx_delay and rcv_delay depend only on Pkt_size and
                                    // Data_Rate. They are reused by every two-hop charge made
                                    // inside this branch.
                                    double tx_delay = de.txtime(Pkt_size, Data_Rate);
                                    double rcv_delay = de.rcvtime(Pkt_size, Data_Rate);
                                    // The locator transmits to the sensor here, so the locator
                                    // pays transmit energy and the sensor pays receive energy. The
                                    // send line is stamped at now + locator.rcvtime, so it carries
                                    // the value last set on the locator.
                                    packet.Sequence_Anchor(locator);
                                    energy.Decrease_Tx_Energy(locator, tx_delay, TransmitPower);
                                    if (locator.ResidualEnergy > 0 && sensor.ResidualEnergy > 0)
                                        trace.MAC_Trace(path, "s", now + locator.rcvtime, "A" + locator.id, "S" + sensor.ID, "-----", locator.Seq_No, "MAC", Pkt_size, locator.ResidualEnergy);
                                    energy.Decrease_Rcv_Energy(sensor, rcv_delay, ReceivePower);
                                    if (locator.ResidualEnergy > 0 && sensor.ResidualEnergy > 0)
                                        trace.MAC_Trace(path, "r", now + locator.rcvtime + sensor.rcvtime, "A" + locator.id, "S" + sensor.ID, "-----", locator.Seq_No, "MAC", Pkt_size, sensor.ResidualEnergy);

                                    //sensor forwards the data packet and ack packet to FEL
                                    e = new Event(locator, sensor, locator.Seq_No, now + locator.rcvtime + sensor.rcvtime);
                                    // The event's time equals the receive trace time, now +
                                    // locator.rcvtime + sensor.rcvtime. It is queued on the sensor
                                    // as a one-hop anchor delivery.
                                    sch.insert_1h_anchor(sensor, e, now);

                                    //two hop forwarding phase

                                    //loop all locators
                                    for (int l = 0; l < alocator.Count; l++)
                                    {
                                        // Every locator in the list is tried as a relay toward the
                                        // current locator, and the current locator itself is not
                                        // excluded. A relay is used only when it and the current
                                        // locator both have energy.
                                        Locator next_locator = (Locator)alocator[l];
                                        if (next_locator.ResidualEnergy > 0 && locator.ResidualEnergy > 0)
                                        {
                                            //sample next all locator anchor slot
                                            foreach (Slot ss in next_locator.Slot)
                                            {
                                                // n is overwritten with the relay's slot. From here
                                                // on, the slot test refers to the relay and not to
                                                // the first locator.
                                                n = ss.slot;
                                            }

                                            // d1 is the relay-to-locator distance and d2 is the
                                            // relay-to-sensor distance. locator.rcvtime is
                                            // reassigned to the delivery time over d1, so every
                                            // later use in this call sees that value.
                                            float d1 = (float)Math.Sqrt(Math.Pow((locator.x - next_locator.x), 2) + Math.Pow((locator.y - next_locator.y), 2));
                                            float d2 = (float)Math.Sqrt(Math.Pow((next_locator.x - sensor.x), 2) + Math.Pow((next_locator.y - sensor.y), 2));
                                            locator.rcvtime = de.total_txtime(Pkt_size, Data_Rate, d1);

                                            double RXRecPwr1 = 0.0;
                                            double RXRecPwr2 = 0.0;
                                            // RXRecPwr1 is the power the current locator gets from
                                            // the relay. RXRecPwr2 is the power the sensor would
                                            // get from the relay directly.
                                            if (propagationmodel == 1)
                                            {
                                                RXRecPwr1 = pm.Shadowing(TransmitPower, Frequency, d1, Path_Loss, StandardDeviation);
                                                RXRecPwr2 = pm.Shadowing(TransmitPower, Frequency, d2, Path_Loss, StandardDeviation);
                                            }
                                            else
                                            {
                                                //crossover distance
                                                double crossover_dist = pm.Crossover_Distance(Frequency);
                                                if (d > crossover_dist)
                                                {
                                                    RXRecPwr1 = pm.Two_Ray_Ground(TransmitPower, Frequency, d1);
                                                    RXRecPwr2 = pm.Two_Ray_Ground(TransmitPower, Frequency, d2);
                                                }
                                                else
                                                {
                                                    RXRecPwr1 = pm.Friis(TransmitPower, Frequency, d1);
                                                    RXRecPwr2 = pm.Friis(TransmitPower, Frequency, d2);
                                                }
                                            }

                                            if (RXRecPwr >= RXLimitPwr)
                                            {
                                                // The relay path is taken only when the locator
                                                // hears the relay within locatorRadius and the
                                                // sensor does not, and only in the relay's slot. A
                                                // sensor the relay can reach on its own is never
                                                // routed through another locator.
                                                if (RXRecPwr1 >= RXThresh && RXRecPwr2 < RXThresh && now == n)
                                                {
                                                    //anchor rebroadcast the packet to next anchor
                                                    packet.Sequence_Anchor(next_locator);
                                                    // The relay pays to send to the locator and the
                                                    // locator pays to receive. The locator then pays
                                                    // again to forward the packet to the sensor, and the
                                                    // sensor pays to receive it.
                                                    energy.Decrease_Tx_Energy(next_locator, tx_delay, TransmitPower);
                                                    if (next_locator.ResidualEnergy > 0 && locator.ResidualEnergy > 0)
                                                        trace.MAC_Trace(path, "s", now + next_locator.rcvtime, "A" + next_locator.id, "A" + locator.id, "-----", next_locator.Seq_No, "MAC", Pkt_size, next_locator.ResidualEnergy);
                                                    energy.Decrease_Rcv_Energy(locator, rcv_delay, ReceivePower);
                                                    if (next_locator.ResidualEnergy > 0 && locator.ResidualEnergy > 0)
                                                        trace.MAC_Trace(path, "r", now + next_locator.rcvtime + locator.rcvtime, "A" + next_locator.id, "A" + locator.id, "-----", next_locator.Seq_No, "MAC", Pkt_size, locator.ResidualEnergy);

                                                    //send packet to FEL
                                                    energy.Decrease_Tx_Energy(locator, tx_delay, TransmitPower);
                                                    // The forward line is stamped one transmit time
                                                    // after the relay-to-locator receive. The final
                                                    // receive adds next_locator.rcvtime again.
                                                    if (sensor.ResidualEnergy > 0 && locator.ResidualEnergy > 0)
                                                        trace.MAC_Trace(path, "f", now + next_locator.rcvtime + locator.rcvtime + tx_delay, "A" + locator.id, "S" + sensor.ID, "-----", next_locator.Seq_No, "RTR", Pkt_size, locator.ResidualEnergy);
                                                    energy.Decrease_Rcv_Energy(sensor, rcv_delay, ReceivePower);
                                                    if (sensor.ResidualEnergy > 0 && locator.ResidualEnergy > 0)
                                                        trace.MAC_Trace(path, "r", now + 2 * next_locator.rcvtime + locator.rcvtime + tx_delay, "A" + locator.id, "S" + sensor.ID, "-----", next_locator.Seq_No, "RTR", Pkt_size, sensor.ResidualEnergy);

                                                    //sensor forwards the data packet and ack packet to FEL
                                                    e = new Event(next_locator, sensor, next_locator.Seq_No, now + 2 * next_locator.rcvtime + locator.rcvtime + tx_delay);
                                                    sch.insert_2h(sensor, e, now);

                                                }
                                            }
                                        }
                                    }

                                }
                                else
                                {
                                    // This drop covers both a sensor outside locatorRadius and a
                                    // packet outside the locator's slot. It still advances the
                                    // locator's sequence number and is stamped at now +
                                    // sensor.rcvtime.
                                    packet.Sequence_Anchor(locator);
                                    if (locator.ResidualEnergy > 0 && sensor.ResidualEnergy > 0)
                                        trace.MAC_Trace(path, "d", now + sensor.rcvtime, "A" + locator.id, "S" + sensor.ID, "LQI----", locator.Seq_No, "MAC", Pkt_size, sensor.ResidualEnergy);
                                }
                            }
                        }
                    }//end of loop locator

                    //multi-hop sensor forwarding phase

                    //loop all other sensors in current transmission range of current sensors
                    for (int v = 0; v < asensor.Count; v++)
                    {
                        // A sensor never links to itself. All other sensors are tried as senders
                        // toward the current sensor.
                        if (v == j) continue;
                        WirelessSensor other = (WirelessSensor)asensor[v];
                        // Both sensors must have energy. m takes the last slot in the other
                        // sensor's list, which is its negotiation time.
                        if (sensor.ResidualEnergy > 0 && other.ResidualEnergy > 0)
                        {
                            //sample one sensor sensor slot
                            foreach (Slot ss in other.Slot)
                            {
                                m = ss.slot;
                            }

                            // sensor.rcvtime is overwritten with the delivery time from the other
                            // sensor, replacing the value set by the locator loop.
                            float d = (float)Math.Sqrt(Math.Pow((other.x - sensor.x), 2) + Math.Pow((other.y - sensor.y), 2));
                            sensor.rcvtime = de.total_txtime(Pkt_size, Data_Rate, d);

                            double RXRecPwr = 0.0;
                            double RXThresh = 0.0;
                            double RXLimitPwr = 0.0;
                            // Sensor-to-sensor thresholds are built around sensorRadius and
                            // sensorRadius + 10, with the same model selection as above.
                            if (propagationmodel == 1)
                            {
                                RXRecPwr = pm.Shadowing(TransmitPower, Frequency, d, Path_Loss, StandardDeviation);
                                RXThresh = pm.RXThresh_Shadowing(Correct_Reception_Rate, Path_Loss, StandardDeviation, TransmitPower, Frequency, sensorRadius / 2);
                                RXLimitPwr = pm.RXThresh_Shadowing(Correct_Reception_Rate, Path_Loss, StandardDeviation, TransmitPower, Frequency, ((sensorRadius + 10) / 2));
                            }
                            else
                            {
                                //crossover distance
                                double crossover_dist = pm.Crossover_Distance(Frequency);
                                if (d > crossover_dist)
                                {
                                    RXRecPwr = pm.Two_Ray_Ground(TransmitPower, Frequency, d);
                                    RXThresh = pm.Two_Ray_Ground(TransmitPower, Frequency, sensorRadius);
                                    RXLimitPwr = pm.Two_Ray_Ground(TransmitPower, Frequency, sensorRadius + 10);
                                }
                                else
                                {
                                    RXRecPwr = pm.Friis(TransmitPower, Frequency, d);
                                    RXThresh = pm.Friis(TransmitPower, Frequency, sensorRadius);
                                    RXLimitPwr = pm.Friis(TransmitPower, Frequency, sensorRadius + 10);
                                }
                            }

                            // Delivery needs the current sensor within sensorRadius and the
                            // simulation time equal to the other sensor's slot. Any other case in
                            // the limit band gets the drop trace in the else branch.
                            if (RXRecPwr >= RXLimitPwr)
                            {
                                //record sender signature in data packet
                                //data or ack packt depends on the sampling time
                                if (RXRecPwr >= RXThresh && now == m)
                                {
                                    // The other sensor transmits and the current sensor receives.
                                    // The trace times start from other.rcvtime as last set on that
                                    // sensor.
                                    double tx_delay = de.txtime(Pkt_size, Data_Rate);
                                    double rcv_delay = de.rcvtime(Pkt_size, Data_Rate);
                                    packet.Sequence_Sensor(other);
                                    energy.Decrease_Tx_Energy(other, tx_delay, TransmitPower);
                                    if (other.ResidualEnergy > 0 && sensor.ResidualEnergy > 0)
                                        trace.MAC_Trace(path, "s", now + other.rcvtime, "S" + other.ID, "S" + sensor.ID, "-----", other.Seq_No, "MAC", Pkt_size, other.ResidualEnergy);
                                    energy.Decrease_Rcv_Energy(sensor, rcv_delay, ReceivePower);
                                    if (other.ResidualEnergy > 0 && sensor.ResidualEnergy > 0)
                                        trace.MAC_Trace(path, "r", now + other.rcvtime + sensor.rcvtime, "S" + other.ID, "S" + sensor.ID, "-----", other.Seq_No, "MAC", Pkt_size, sensor.ResidualEnergy);

                                    //sensor forwards the data packet and ack packet to FEL
                                    e = new Event(other, sensor, other.Seq_No, now + other.rcvtime + sensor.rcvtime);
                                    // The event records the other sensor as sender. Its time
                                    // matches the receive trace, and it is queued as a one-hop
                                    // sensor delivery.
                                    sch.insert_1h_sensor(sensor, e, now);

                                    //two hop sensor forwarding phase

                                    for (int l = 0; l < alocator.Count; l++)
                                    {
                                        // Each locator is tried as a relay for the other sensor.
                                        // The relay's energy is not checked before the link test;
                                        // only its trace output is gated on it.
                                        Locator next_locator = (Locator)alocator[l];

                                        //sample next all locator anchor slot
                                        foreach (Slot ss in next_locator.Slot)
                                        {
                                            n = ss.slot;
                                        }

                                        // d1 is the other-sensor-to-relay distance and d2 is the
                                        // relay-to-current-sensor distance. other.rcvtime is
                                        // reassigned to the delivery time over d1.
                                        float d1 = (float)Math.Sqrt(Math.Pow((other.x - next_locator.x), 2) + Math.Pow((other.y - next_locator.y), 2));
                                        float d2 = (float)Math.Sqrt(Math.Pow((next_locator.x - sensor.x), 2) + Math.Pow((next_locator.y - sensor.y), 2));
                                        other.rcvtime = de.total_txtime(Pkt_size, Data_Rate, d1);

                                        double RXRecPwr1 = 0.0;
                                        double RXRecPwr2 = 0.0;
                                        double RXLimitPwr1 = 0.0;
                                        
                                        // The relay threshold RXLimitPwr1 uses locatorRadius: half
                                        // of it under shadowing and the full radius otherwise.
                                        if (propagationmodel == 1)
                                        {
                                            RXRecPwr1 = pm.Shadowing(TransmitPower, Frequency, d1, Path_Loss, StandardDeviation);
                                            RXRecPwr2 = pm.Shadowing(TransmitPower, Frequency, d2, Path_Loss, StandardDeviation);
                                            RXLimitPwr1 = pm.RXThresh_Shadowing(Correct_Reception_Rate, Path_Loss, StandardDeviation, TransmitPower, Frequency, (locatorRadius / 2));
                                        }
                                        else
                                        {
                                            //crossover distance
                                            double crossover_dist = pm.Crossover_Distance(Frequency);
                                            if (d > crossover_dist)
                                            {
                                                RXRecPwr1 = pm.Two_Ray_Ground(TransmitPower, Frequency, d1);
                                                RXRecPwr2 = pm.Two_Ray_Ground(TransmitPower, Frequency, d2);
                                                RXLimitPwr1 = pm.Two_Ray_Ground(TransmitPower, Frequency, locatorRadius);
                                            }
                                            else
                                            {
                                                RXRecPwr1 = pm.Friis(TransmitPower, Frequency, d1);
                                                RXRecPwr2 = pm.Friis(TransmitPower, Frequency, d2);
                                                RXLimitPwr1 = pm.Friis(TransmitPower, Frequency, locatorRadius);
                                            }
                                        }

                                        if (RXRecPwr >= RXLimitPwr)
                                        {
                                            // The relay is used only when the other sensor hears
                                            // it within locatorRadius, the current sensor does
                                            // not, and the time equals the relay's slot. This
                                            // mirrors the anchor two-hop rule.
                                            if (RXRecPwr1 >= RXLimitPwr1 && RXRecPwr2 < RXLimitPwr1 && now == n)
                                            {
                                                //anchor rebroadcast the packet to next anchor
                                                packet.Sequence_Anchor(next_locator);
                                                // Only the two sensors are charged energy: the other
                                                // sensor for receiving from the relay and for
                                                // forwarding, and the current sensor for receiving.
                                                // The relay only has its sequence number advanced.
                                                energy.Decrease_Rcv_Energy(other, rcv_delay, ReceivePower);
                                                if (other.ResidualEnergy > 0 && next_locator.ResidualEnergy > 0)
                                                    trace.MAC_Trace(path, "r", now + next_locator.rcvtime + other.rcvtime, "A" + next_locator.id, "S" + other.ID, "-----", next_locator.Seq_No, "MAC", Pkt_size, other.ResidualEnergy);

                                                //send packet to FEL
                                                energy.Decrease_Tx_Energy(other, tx_delay, TransmitPower);
                                                // The forward line is stamped one transmit time
                                                // after the relay-to-sensor receive. The final
                                                // receive adds sensor.rcvtime.
                                                if (other.ResidualEnergy > 0 && sensor.ResidualEnergy > 0)
                                                    trace.MAC_Trace(path, "f", now + next_locator.rcvtime + other.rcvtime + tx_delay, "S" + other.ID, "S" + sensor.ID, "-----", next_locator.Seq_No, "RTR", Pkt_size, other.ResidualEnergy);
                                                energy.Decrease_Rcv_Energy(sensor, rcv_delay, ReceivePower);
                                                if (other.ResidualEnergy > 0 && sensor.ResidualEnergy > 0)
                                                    trace.MAC_Trace(path, "r", now + next_locator.rcvtime + other.rcvtime + tx_delay + sensor.rcvtime, "S" + other.ID, "S" + sensor.ID, "-----", next_locator.Seq_No, "RTR", Pkt_size, sensor.ResidualEnergy);

                                                //sensor forwards the data packet and ack packet to FEL
                                                e = new Event(next_locator, sensor, next_locator.Seq_No, now + next_locator.rcvtime + other.rcvtime + tx_delay + sensor.rcvtime);
                                                // The event is credited to the relay and queued
                                                // through the same insert_2h path as the anchor
                                                // two-hop case, with a time that matches the final
                                                // receive trace.
                                                sch.insert_2h(sensor, e, now);

                                            }
                                        }                                    
                                    }
                                }
                                else
                                {
                                    // A weak or off-slot sensor link still advances the other
                                    // sensor's sequence number and traces a drop marked LQI at the
                                    // would-be arrival time.
                                    packet.Sequence_Sensor(other);
                                    if (other.ResidualEnergy > 0 && sensor.ResidualEnergy > 0)
                                        trace.MAC_Trace(path, "d", now + other.rcvtime + sensor.rcvtime, "S" + other.ID, "S" + sensor.ID, "LQI----", other.Seq_No, "MAC", Pkt_size, sensor.ResidualEnergy);
                                }
                            }
                        }
                    }//end of loop for sensor
                }//end of loop for all sensors
            }
        }
    }
}
