/*
 * Runs one step of a slot-based Kalman tracking simulation over a list of wireless sensors and
 * writes the results to text report files. The constructor stores the radii and timing values in
 * fields through set_parameters and then calls localize. localize reads sensorRadius, counter and
 * slot_duration from those fields, so set_parameters must run first. On ticks where counter is a
 * multiple of slot_duration, each sensor with energy left averages its anchor packet positions,
 * adds noise, runs a Kalman update and stores the truncated estimate back on the sensor.
 * Per-sensor trace files, a per-slot report and a running totals file are written under path, and
 * residual energy is reported under path1.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Mapack;
using networkdll;
using localizationAlgorithms;


namespace Kalman_Filter
{
    public class Kalman_Filter
    {
        /// <summary>
        /// counter is the current simulation tick and slot_duration the number of ticks per slot,
        /// so counter / slot_duration is the slot index; for example counter 20 with slot_duration
        /// 10 is slot 2, and slot_duration 0 makes the divisions throw DivideByZeroException.
        /// </summary>
        public int counter, slot_duration;
        public DateTime timeStart;
        public string path, path1;
        public int delimiter = 0;
        public float locatorRadius = 0,sensorRadius=0;

        /// <summary>
        /// The work happens inside the constructor. path, path1 and delimiter go to localize as
        /// arguments and are not stored in the fields of the same names.
        /// </summary>
        public Kalman_Filter(ArrayList asensor, int counter, int slot_duration, string path, string path1, float locatorRadius,
                              float sensorRadius, int delimiter, double q, double r_x, double r_y, double r_vx, double r_vy,
                              double ax_noise, double ay_noise, int SensorModel, double initialenergy)
        {
            set_parameters(locatorRadius, sensorRadius, counter, slot_duration);
            localize(asensor, locatorRadius, path, path1, delimiter, q, r_x, r_y, r_vx, r_vy, ax_noise, ay_noise, SensorModel, initialenergy);

        }
        public void set_parameters(float locatorRadius, float sensorRadius, int counter, int slot_duration)
        {

            this.locatorRadius = locatorRadius;
            this.sensorRadius = sensorRadius;
            this.counter = counter;
            this.slot_duration = slot_duration;
            

        }
        /// <summary>
        /// Within this method the parameters path, path1, delimiter and locatorRadius hide the
        /// fields of the same names, while sensorRadius, counter and slot_duration come from the
        /// fields.
        /// </summary>
        public void localize(ArrayList asensor, float locatorRadius, string path, string path1, int delimiter, 
            double q, double r_x, double r_y, double r_vx, double r_vy,
            double ax_noise, double ay_noise,int SensorModel, double initialenergy)
        {
            networkdll.AnchorMobility.Trace PRE = new networkdll.AnchorMobility.Trace();
            networkdll.AnchorMobility.Battery energy = new networkdll.AnchorMobility.Battery();

            // id counts every sensor in list order, including ones with no energy left, so it
            // matches the sensor's position in asensor and names its trace files.
            int id = 0;
            int moving_nodes = 0;
            int sum = 0, avg = 0, comm_cost = 0;
            string delimiter_name = "";
            string delimiter_char = "";
            string header = "", Line = "";
            // delimiter 0 gives comma-separated output with extension "xls" and 1 gives
            // tab-separated output with extension "doc"; any other value leaves the separator,
            // extension and header empty.
            if (delimiter == 0)
            {
                delimiter_char = ",";
                delimiter_name = "xls";
                header = "Node" + delimiter_char + "EstX" + delimiter_char + "EstY" + delimiter_char + "ActualX" + delimiter_char + "ActualY" + delimiter_char + "Error" + delimiter_char + "Comm. Cost\n";
            }
            else if (delimiter == 1)
            {
                delimiter_char = "\t";
                delimiter_name = "doc";
                header = "Node" + delimiter_char + "EstX" + delimiter_char + "EstY" + delimiter_char + "ActualX" + delimiter_char + "ActualY" + delimiter_char + "Error" + delimiter_char + "Comm. Cost\n";
                header += "========================================================\n";
            }
            float etest_x, etest_y;
            float mean_virtual_x, mean_virtual_y;
            // SensorModel 0 and any unrecognised model keep the rate 0.029; only model 1 switches
            // to 0.038.
            double energy_rate = 0.029;
            if (SensorModel == 0)
                energy_rate = 0.029;
            else if (SensorModel == 1)
                energy_rate = 0.038;

            // Work is done only on the first tick of each slot; all other ticks return without
            // writing anything.
            if (counter % slot_duration == 0)
            {
                // One generator for the slot, so sensors handled within one clock tick still
                // draw independent noise.
                Random r = new Random();
                foreach (AnchorMobility.WirelessSensor sensor in asensor)
                {
                    // Estimates restart at zero for each sensor, so a live sensor that received no
                    // anchor packets ends up with estx and esty of 0.
                    etest_x = 0; etest_y = 0; mean_virtual_x = 0; mean_virtual_y = 0;
                    if (sensor.ResidualEnergy > 0)
                    {
                        // A new Kalman object is made for every sensor on every call, so no filter
                        // object is kept here between slots; Reset and Update are given the sensor
                        // id and path each time.
                        Kalman kalman = new Kalman();
                        // The heading is turned into (360 - direction) degrees before taking cos
                        // and sin; for example direction 90 gives 270 degrees, so speed_x is 0 and
                        // speed_y is -speed.
                        double speed_x = sensor.speed * Math.Cos((360 - sensor.direction) * Math.PI / 180);
                        double speed_y = sensor.speed * Math.Sin((360 - sensor.direction) * Math.PI / 180);

                        // Summing the packet coordinates gives the numerator of the measured
                        // position; for example packets at (10,20) and (30,40) sum to (40,60) and
                        // average to (20,30).
                        foreach (AnchorMobility.AnchorPacket pkt in sensor.apkts)
                        {
                            mean_virtual_x += pkt.x;
                            mean_virtual_y += pkt.y;
                        }
                        // With a positive slot_duration and the gate above, this holds only when
                        // counter is 0, so the filter is reset only in slot 0.
                        if (counter / slot_duration == 0)
                        {
                            kalman.Reset(id, path, q, slot_duration, r_x, r_y, r_vx, r_vy, 0, 0, 0, 0);
                        }
                        if (sensor.apkts.Count >= 1)
                        {

                            // The measurement is the mean anchor position plus an independent draw
                            // from NextGuass_Double(0, noise) on each axis; the velocity passed in
                            // is the unnoised value derived from speed and direction.
                            Mapack.Matrix xnew = kalman.Update(id, path, counter / slot_duration, mean_virtual_x / sensor.apkts.Count + r.NextGuass_Double(0, ax_noise), mean_virtual_y / sensor.apkts.Count + r.NextGuass_Double(0, ay_noise), speed_x, speed_y, slot_duration);
                            // Rows 0 and 1 of the returned column matrix are read as the estimated
                            // x and y.
                            etest_x = (float)xnew[0, 0];
                            etest_y = (float)xnew[1, 0];
                            float error_x = Math.Abs(etest_x - sensor.x);
                            float error_y = Math.Abs(etest_y - sensor.y);
                            // Each row of the slot report records the estimate, the true position,
                            // the Euclidean error truncated to an int and the packet count used as
                            // communication cost.
                            header += id + delimiter_char + etest_x + delimiter_char + etest_y + delimiter_char + sensor.x + delimiter_char + sensor.y + delimiter_char + ((int)Math.Sqrt(error_x * error_x + error_y * error_y)) + delimiter_char + sensor.apkts.Count + "\n";
                            sum += (int)Math.Sqrt(error_x * error_x + error_y * error_y);
                            comm_cost += sensor.apkts.Count;
                            moving_nodes++;
                            //actual measurment
                            if (counter / slot_duration == 0)
                            {
                                // In slot 0 the measurement trace file is created or overwritten
                                // with a column header; later slots append one row each, and only
                                // for sensors that received packets.
                                FileStream file = new FileStream(path + "\\Actual_Measurement_Sensor(" + id + ")." + delimiter_name, System.IO.FileMode.Create);
                                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(file, Encoding.UTF8))
                                {
                                    sw.WriteLine("slot_No" + delimiter_char + "AM_X" + delimiter_char + "AM_Y");
                                    sw.WriteLine(counter / slot_duration + delimiter_char + mean_virtual_x / sensor.apkts.Count + delimiter_char + mean_virtual_y / sensor.apkts.Count);
                                }
                            }
                            else
                            {
                                FileStream file = new FileStream(path + "\\Actual_Measurement_Sensor(" + id + ")." + delimiter_name, System.IO.FileMode.Append);
                                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(file, Encoding.UTF8))
                                {
                                    sw.WriteLine(counter / slot_duration + delimiter_char + mean_virtual_x / sensor.apkts.Count + delimiter_char + mean_virtual_y / sensor.apkts.Count);
                                }
                            }
                        }
                        //Actual 
                        double speed_x1 = sensor.speed * Math.Cos((360 - sensor.direction) * Math.PI / 180);
                        double speed_y1 = sensor.speed * Math.Sin((360 - sensor.direction) * Math.PI / 180);
                        // Every live sensor gets a true-position and velocity row each slot,
                        // whether or not it received packets.
                        if (counter / slot_duration == 0)
                        {
                            FileStream file = new FileStream(path + "\\Actual_Sensor(" + id + ")." + delimiter_name, System.IO.FileMode.Create);
                            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(file, Encoding.UTF8))
                            {
                                sw.WriteLine("slot_No" + delimiter_char + "Actual_X" + delimiter_char + "Actual_Y" + delimiter_char + "Actual_X'" + delimiter_char + "Actual_Y'");
                                sw.WriteLine(counter / slot_duration + delimiter_char + sensor.x + delimiter_char + sensor.y + delimiter_char + speed_x1 + delimiter_char + speed_y1);
                            }
                        }
                        else
                        {
                            FileStream file = new FileStream(path + "\\Actual_Sensor(" + id + ")." + delimiter_name, System.IO.FileMode.Append);
                            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(file, Encoding.UTF8))
                            {
                                sw.WriteLine(counter / slot_duration + delimiter_char + sensor.x + delimiter_char + sensor.y + delimiter_char + speed_x1 + delimiter_char + speed_y1);
                            }
                        }

                        // Processing time is charged as 0.3 only when packets were received;
                        // otherwise 0 is passed to the energy update.
                        double t_pro;
                        if (sensor.apkts.Count > 0)
                            t_pro = 0.3;
                        else
                            t_pro = 0;
                        energy.DecrProcessingEnergy(sensor, t_pro, energy_rate);
                        // The estimate is truncated toward zero when stored, for example 12.9
                        // becomes 12.
                        sensor.estx = (int)etest_x;
                        sensor.esty = (int)etest_y;
                    }
                    ++id;
                }
                // Residual energy for the slot is reported once after all sensors are processed,
                // using path1 rather than path.
                PRE.Percent_Residual_Energy(path1, asensor, (counter / slot_duration), initialenergy);
                // avg is an integer mean, so fractions are dropped, for example 7 total error over
                // 2 nodes gives 3; with no updated nodes it stays 0.
                if (moving_nodes != 0)
                    avg = sum / moving_nodes;

                // The per-slot report is overwritten each time this slot index is written, and
                // holds the accumulated rows followed by the summary.
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(path + "\\Kalman_Filter_slot" + counter / slot_duration + "." + delimiter_name, false, Encoding.UTF8))
                {
                    //write the scenario characteristics and results in report at the beginning
                    sw.WriteLine(header + "\n\n\nAverage" + delimiter_char + "error = " + delimiter_char + avg + delimiter_char + "m\nPercent" + delimiter_char + " error = " + delimiter_char + avg / sensorRadius + delimiter_char + "R\nCommunication" + delimiter_char + "cost = " + delimiter_char + comm_cost + delimiter_char + "packet");
                    sw.Dispose();
                }
                
          
                    // Line holds only this slot's summary row; the doc layout pads extra tabs so
                    // the values line up under the two-line tab header.
                    if (delimiter == 1)//if .doc
                        Line = Line + counter / slot_duration + delimiter_char + avg / sensorRadius + delimiter_char + delimiter_char + delimiter_char + comm_cost + delimiter_char + delimiter_char;

                    else
                        Line = Line + counter / slot_duration + delimiter_char + avg / sensorRadius + delimiter_char + comm_cost ;
                
                // On the first tick the totals file is recreated with its header; every later slot
                // appends its single row to it.
                if (counter == 0)
                {
                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(path + "\\Kalman_Filter_total_results." + delimiter_name, false, Encoding.UTF8))
                    {
                        if (delimiter == 1)
                            sw.WriteLine("Slot" + delimiter_char + "Localization" + delimiter_char + "Communication" + "\nNo." + delimiter_char + "Error \"R\"" + delimiter_char + delimiter_char + "Cost \"packet\"" + "\n=====================================\n" + Line);
                        else
                            sw.WriteLine("Slot" + delimiter_char + "Localization" + delimiter_char + "Communication" + "\nNo." + delimiter_char + "Error \"R\"" + delimiter_char + "Cost \"packet\"" + "\n" + Line);
                        sw.Dispose();
                    }
                }
                else
                {
                    using (StreamWriter sw = new StreamWriter(path + "\\Kalman_Filter_total_results." + delimiter_name, true, Encoding.UTF8))
                    {
                        sw.WriteLine(Line);

                        sw.Dispose();

                    }
                }
    
           }
        
          
          
        }
    }
    
}
