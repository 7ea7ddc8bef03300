/*
 * Estimates where each sensor is by averaging the positions of the locators within range, draws a
 * marker at each estimate, and writes the per-sensor errors and group averages to a CSV file. The
 * constructor does all the work: set_parameters, then connect, then send, then localize. State
 * passes between these steps only through each WirelessSensor's Connections and apkts lists.
 * connect builds the connections from the locator radius, send turns each connection into a
 * packet, and localize reads only those packets and each sensor's true x and y. Sensors are
 * grouped by how many packets they received, two through eight, and each group has its own flag.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

using System.Collections;
using networkdll;

namespace centroid
{
    /// <summary>
    /// Each instance does its work once, in its constructor, so creating one draws onto the given
    /// Graphics and overwrites the CSV file straight away.
    /// </summary>
    public class centroid
    {

        public object sender = null;
        public PaintEventArgs e = null;

        public ArrayList asensor = new ArrayList();
        public ArrayList alocator = new ArrayList();

        /// <summary>
        /// Written by set_parameters and read by connect: a sensor and a locator link when their
        /// distance is at most this value.
        /// </summary>
        public float locatorRadius = 0;
        public String textbox;

        public bool checkBox2;
        public bool checkBox3;
        public bool checkBox4;
        public bool checkBox5;
        public bool checkBox6;
        public bool checkBox7;
        public bool checkBox8;

        /// <summary>
        /// The order of calls matters. connect reads locatorRadius, send reads the Connections that
        /// connect rebuilds, and localize reads the apkts that send fills. e must be non-null
        /// because localize reads e.Graphics.
        /// </summary>
        public centroid(object sender,PaintEventArgs e,ArrayList asensor,ArrayList alocator,bool checkBox2, bool checkBox3, bool checkBox4, bool checkBox5, bool checkBox6, bool checkBox7, bool checkBox8,float locatorRadius, string textbox)
        {
            set_parameters(locatorRadius);
            // connect replaces each sensor's apkts and Connections with new lists, so running this
            // again on the same sensors starts from empty rather than adding to earlier packets.
            connect(asensor, alocator);
            send(asensor);
            localize(sender,e,asensor,checkBox2, checkBox3, checkBox4, checkBox5, checkBox6, checkBox7, checkBox8,textbox);
        }

        public void set_parameters(float locatorRadius)
        {
            this.locatorRadius = locatorRadius;
            return;
        }

        /// <summary>
        /// Checks every pair of sensor and locator by Euclidean distance. For example, a sensor at
        /// (0,0) and a locator at (3,4) are 5 apart, so they link when the radius is 5 but not when
        /// it is 4.9. With a radius of 0, only a locator at exactly the sensor's position links.
        /// </summary>
        public void connect(ArrayList asensor, ArrayList alocator)
        {

             //connect sensors and locators
            for (int j = 0; j < asensor.Count; j++)
            {
                // The cast throws InvalidCastException if the list holds anything other than a
                // WirelessSensor; the same applies to the Locator cast below.
                networkdll.AnchorMobility.WirelessSensor s = (networkdll.AnchorMobility.WirelessSensor)asensor[j];
                s.apkts = new ArrayList();
                s.Connections = new ArrayList();

                for (int i = 0; i < alocator.Count; i++)
                {
                    networkdll.AnchorMobility.Locator l = (networkdll.AnchorMobility.Locator)alocator[i];
                    //distance between sensor and locator
                    float distance = (float)Math.Sqrt(Math.Pow(l.x - s.x, 2) + Math.Pow(l.y - s.y, 2));
                        //if not greater than the locatorRadius, connect them
                    if (!(distance > locatorRadius))
                    {
                        // send later reads the locator's id and coordinates from this connection
                        // through sLocator.
                        s.Connections.Add(new networkdll.AnchorMobility.WirelessSensorConnection(l, s));
                    }
                }//endof for locators
            }//endof for sensors

        }

        /// <summary>
        /// Appends one AnchorPacket per connection, in locator-list order. A sensor's packet count
        /// therefore equals the number of locators within range, and that count alone decides which
        /// group it falls into in localize.
        /// </summary>
        public void send(ArrayList asensor)
        {
            //send packets
            foreach (AnchorMobility.WirelessSensor s in asensor)
            {
                foreach (AnchorMobility.WirelessSensorConnection w in s.Connections)
                {
                    s.apkts.Add(new AnchorMobility.AnchorPacket(w.sLocator.id, w.sLocator.x, w.sLocator.y));  
                }
            }
        }

        /// <summary>
        /// textbox is used as the output file path, and the file is overwritten. Each estimate is
        /// the integer average of the received locator coordinates.
        /// </summary>
        public void localize(object sender, PaintEventArgs e, ArrayList asensor,  bool checkBox2, bool checkBox3, bool checkBox4, bool checkBox5, bool checkBox6, bool checkBox7, bool checkBox8, string textbox)
        {

            //to draw the computed localization
            Graphics g = e.Graphics;

            Brush brush = Brushes.Pink;

            // csvN holds the one summary line for group N, and csvN_acc builds up one row for each
            // sensor localized in that group.
            string csv2="",csv3="",csv4="",csv5="",csv6="",csv7="",csv8="";
            string csv2_acc="",csv3_acc="",csv4_acc="",csv5_acc="",csv6_acc="",csv7_acc="",csv8_acc="";
            string exec_time;

            // Counts every sensor, including those with no estimate, so the Node column matches
            // the sensor's position in asensor.
            int sensorID = 0;


            //for execution time
            long begin = DateTime.Now.Ticks;

            //values for the accurracy
            int tsum2 = 0;
            // tsumN sums the truncated errors of group N, and countN counts the sensors estimated
            // in it; together they give the group's average.
            int tsum3 = 0;
            int tsum4 = 0;
            int tsum5 = 0;
            int tsum6 = 0;
            int tsum7 = 0;
            int tsum8 = 0;
            int count2 = 0;
            int count3 = 0;
            int count4 = 0;
            int count5 = 0;
            int count6 = 0;
            int count7 = 0;
            int count8 = 0;
            
            //localize each sensor with only the packets received
            foreach (AnchorMobility.WirelessSensor s in asensor)
            {
                // Nine slots per sensor, or one per packet when more arrived; a sensor with more
                // than eight packets gets no estimate.
                int[] id = new int[Math.Max(9, s.apkts.Count)];
                int[] x = new int[Math.Max(9, s.apkts.Count)];
                int[] y = new int[Math.Max(9, s.apkts.Count)];

                // Number of packets copied into id, x and y so far.
                int count = 0;

                //get the informations from the received packets
                foreach (AnchorMobility.AnchorPacket pkt in s.apkts)
                {
                    id[count]=pkt.ID;
                    x[count]=pkt.x;
                    y[count]=pkt.y;
                    count++;


                 //LH2
                  if(checkBox2)
                  {
                    
                     // The group checks run inside the packet loop, once after each packet.
                     // Requiring count to equal apkts.Count means the estimate runs only once,
                     // after the last packet is copied; without that, it would read slots still
                     // set to zero.
                     if ((s.apkts.Count == 2)&& count==2)
                     {
                         // Integer division truncates, so locators at x 10 and 15 give an estimate
                         // of 12.
                         int xm = (x[0] + x[1]) / 2;
                         int ym = (y[0] + y[1]) / 2;

                         // Ex and Ey are the absolute errors on each axis between the estimate and
                         // the sensor's true position.
                         int Ex = Math.Abs(xm - s.x);

                         int Ey = Math.Abs(ym - s.y); 

                         count2++;

                         // Each error is truncated before it is summed. Ex 3 and Ey 4 add 5, while
                         // Ex 1 and Ey 1 add 1, because the square root of 2 is 1.41.
                         tsum2 = tsum2 + (int)Math.Sqrt(Ex * Ex + Ey * Ey);

                         // The leading comma leaves the LHs column empty. The later fields follow
                         // the header order: node, estimated x and y, actual x and y, Ex, Ey and
                         // error.
                         csv2_acc = csv2_acc + "," + sensorID+","+xm+ "," + ym + "," + s.x + "," + s.y + "," + Ex + "," + Ey + "," + (int)Math.Sqrt(Ex * Ex + Ey * Ey) + "\n";

                            //Draw
                            g.FillEllipse(brush, (x[0] + x[1]) / 2 - 5, (y[0] + y[1]) / 2 - 5, 10, 10); 

                     }//endof count == 2

                     // The guard stops a division by zero. The summary is rebuilt after each
                     // packet from the running totals, so it ends up holding the final values. For
                     // example, tsum2 7 and count2 2 give an average of 3.
                     if (count2 != 0)
                     {
                         csv2 = "," + count2 +
                             ",,,," +
                             " Average Localization Error =" + tsum2 / count2 + "\n";
                     }
                 //LH3   
                 }//endof LH2
                 
                    if(checkBox3)
                    {

                     // The groups for three to eight packets repeat the same steps. Only the
                     // number of averaged slots changes, and the equality test on both counts
                     // still makes each one fire only after the sensor's final packet.
                     if ((s.apkts.Count == 3) && count == 3)
                     { 
                         //Compute the localization by doing the average of the received packets
                         int xm = (x[0] + x[1] + x[2]) / 3;
                         int ym = (y[0] + y[1] + y[2]) / 3;


                         int Ex = Math.Abs(xm - s.x);
                         int Ey = Math.Abs(ym - s.y);

                         count3++;

                         tsum3 = tsum3 + (int)Math.Sqrt(Ex * Ex + Ey * Ey);
                         
                         csv3_acc = csv3_acc + "," + sensorID + "," + xm + "," + ym + "," + s.x + "," + s.y + "," + Ex + "," + Ey + "," + (int)Math.Sqrt(Ex * Ex + Ey * Ey) + "\n";

                            //Draw
                            g.FillEllipse(brush, (x[0] + x[1] + x[2]) / 3 - 5, (y[0] + y[1] + y[2]) / 3 - 5, 10, 10); 

                     }

                     if (count3 != 0)
                     {
                         csv3 = "," + count3 +
                             ",,,," +
                             " Average Localization Error =" + tsum3 / count3 + "\n";
                     }

                    }//endof LH3

                //LH4
                  if(checkBox4)
                  {

                     if ((s.apkts.Count == 4) && count == 4)
                     {
                         // For example, locators at x 0, 10, 20 and 31 sum to 61, and 61 / 4 gives
                         // an estimate of 15.
                         int xm = (x[0] + x[1] + x[2] + x[3]) / 4;
                         int ym = (y[0] + y[1] + y[2] + y[3]) / 4;

                         int Ex = Math.Abs(xm - s.x);
                         int Ey = Math.Abs(ym - s.y);

                         count4++;

                         tsum4 = tsum4 + (int)Math.Sqrt(Ex * Ex + Ey * Ey);

                         csv4_acc = csv4_acc + "," + sensorID+","+xm + "," + ym + "," + s.x + "," + s.y + "," + Ex + "," + Ey + "," + (int)Math.Sqrt(Ex * Ex + Ey * Ey) + "\n";

                            //Draw
                            g.FillEllipse(brush, (x[0] + x[1] + x[2] + x[3]) / 4 - 5, (y[0] + y[1] + y[2] + y[3]) / 4 - 5, 10, 10);
                     }

                     if (count4 != 0)
                     {
                         csv4 = "," + count4 +
                             ",,,," +
                             " Average Localization Error =" + tsum4 / count4 + "\n";
                     }
                  }//endof LH4
                    
                 //LH5
                    
                  if(checkBox5)
                  {
                     if ((s.apkts.Count == 5) && count == 5)
                     {
                         int xm = (x[0] + x[1] + x[2] + x[3] + x[4]) / 5;
                         int ym = (y[0] + y[1] + y[2] + y[3] + y[4]) / 5;

                         int Ex = Math.Abs(xm - s.x);
                         int Ey = Math.Abs(ym - s.y);

                         count5++;

                         // As in every group, the truncated error is added to the total that the
                         // csv5 summary averages.
                         tsum5 = tsum5 + (int)Math.Sqrt(Ex * Ex + Ey * Ey);
                         csv5_acc = csv5_acc + "," + sensorID+","+xm + "," + ym + "," + s.x + "," + s.y + "," + Ex + "," + Ey + "," + (int)Math.Sqrt(Ex * Ex + Ey * Ey) + "\n";

                            //Draw
                            g.FillEllipse(brush, (x[0] + x[1] + x[2] + x[3] + x[4]) / 5 - 5, (y[0] + y[1] + y[2] + y[3] + y[4]) / 5 - 5, 10, 10);
                     }

                     if (count5 != 0)
                     {
                         csv5 = "," + count5 +
                             ",,,," +
                             " Average Localization Error =" + tsum5 / count5 + "\n";
                     }
                  }//endof LH5

                 //LH6
                    
                  if(checkBox6)
                  {

                     if ((s.apkts.Count == 6) && count == 6)
                     {
                         int xm = (x[0] + x[1] + x[2] + x[3] + x[4] + x[5]) / 6;
                         int ym = (y[0] + y[1] + y[2] + y[3] + y[4] + y[5]) / 6;

                         int Ex = Math.Abs(xm - s.x);
                         int Ey = Math.Abs(ym - s.y);

                         count6++;

                         tsum6 = tsum6 + (int)Math.Sqrt(Ex * Ex + Ey * Ey);
                         csv6_acc = csv6_acc + "," + sensorID+","+xm + "," + ym + "," + s.x + "," + s.y + "," + Ex + "," + Ey + "," + (int)Math.Sqrt(Ex * Ex + Ey * Ey) + "\n";

                            //Draw
                           g.FillEllipse(brush, (x[0] + x[1] + x[2] + x[3] + x[4]+ x[5]) / 6 - 5, (y[0] + y[1] + y[2] + y[3] + y[4]+ y[5]) / 6 - 5, 10, 10);
                     }

                     if (count6 != 0)
                     {
                         // The average is integer-divided, so it can sit up to one below the true
                         // mean of the truncated errors.
                         csv6 = "," + count6 +
                             ",,,," +
                             " Average Localization Error =" + tsum6 / count6 + "\n";
                     }
                  }//endof LH6

                //LH7
                  if(checkBox7)
                  {
                     if ((s.apkts.Count == 7) && count == 7)
                     {
                         int xm = (x[0] + x[1] + x[2] + x[3] + x[4] + x[5] + x[6]) / 7;
                         int ym = (y[0] + y[1] + y[2] + y[3] + y[4] + y[5] + y[6]) / 7;

                         int Ex = Math.Abs(xm - s.x);
                         int Ey = Math.Abs(ym - s.y);

                         count7++;

                         tsum7 = tsum7 + (int)Math.Sqrt(Ex * Ex + Ey * Ey);
                         csv7_acc = csv7_acc + "," + sensorID+","+xm + "," + ym + "," + s.x + "," + s.y + "," + Ex + "," + Ey + "," + (int)Math.Sqrt(Ex * Ex + Ey * Ey) + "\n";

                            //Draw
                            g.FillEllipse(brush, (x[0] + x[1] + x[2] + x[3] + x[4] + x[5] + x[6]) / 7 - 5, (y[0] + y[1] + y[2] + y[3] + y[4] + y[5] + y[6]) / 7 - 5, 10, 10);
                     }

                     if (count7 != 0)
                     {
                         csv7 = "," + count7 +
                             ",,,," +
                             " Average Localization Error =" + tsum7 / count7 + "\n";
                     }
                  }//endof LH7

                 //LH8
                    
                  if(checkBox8)
                  {

                     // A sensor with more than eight packets fails every group check, so it gets
                     // no row and no marker.
                     if ((s.apkts.Count == 8) && count == 8)
                     {
                         int xm = (x[0] + x[1] + x[2] + x[3] + x[4] + x[5] + x[6] + x[7]) / 8;
                         int ym = (y[0] + y[1] + y[2] + y[3] + y[4] + y[5] + y[6] + y[7]) / 8;

                         int Ex = Math.Abs(xm - s.x);
                         int Ey = Math.Abs(ym - s.y);

                         count8++;

                         tsum8 = tsum8 + (int)Math.Sqrt(Ex * Ex + Ey * Ey);
                         csv8_acc = csv8_acc + "," + sensorID+","+xm + "," + ym + "," + s.x + "," + s.y + "," + Ex + "," + Ey + "," + (int)Math.Sqrt(Ex * Ex + Ey * Ey) + "\n";

                            //Draw
                            g.FillEllipse(brush, (x[0] + x[1] + x[2] + x[3] + x[4] + x[5] + x[6] + x[7]) / 8 - 5, (y[0] + y[1] + y[2] + y[3] + y[4] + y[5] + y[6] + y[7]) / 8 - 5, 10, 10);
                     }
                     if (count8 != 0)
                     {
                         csv8 = "," + count8 +
                             ",,,," +
                             " Average Localization Error =" + tsum8 / count8 + "\n";
                     }
                  }//endof LH8

                }//endof for apkts


                // Incremented after all of the sensor's packets are handled, whether or not an
                // estimate was made.
                sensorID++;
            }//endof for asensor


            //end time (for execution time)
            long endt = DateTime.Now.Ticks;
            // DateTime ticks are 100-nanosecond units. The time covers only the localization loop,
            // drawing included, and not connect, send or the file write.
            long time = endt - begin;

            //execution time
            exec_time = " " + (double)(time / 10000);



            // Write CSV file.
            using (System.IO.StreamWriter write = new StreamWriter(textbox, false, System.Text.Encoding.UTF8))
            {

                // Column order here must match the fields added to each _acc row: an empty LHs
                // cell, id, estimated x and y, actual x and y, Ex, Ey, error.
                write.WriteLine("LHs," + "Node" + ",X Estimated" + ",Y Estimated" + ",X Actual" + ",Y Actual" + ",Ex" + ",Ey" + ",Error");
                // Each group block starts with its label and then its rows. Because each row
                // begins with a comma, the label fills the LHs cell of the first row. When a
                // group's flag is off or none of its sensors were localized, its rows and summary
                // are empty, so its line ends right after "No. of Sensors =,". Execution time is
                // integer-divided into milliseconds before the cast to double, so 25,678 ticks
                // show as 2 ms.
                write.WriteLine("Two"+csv2_acc + "No. of Sensors =," + csv2 +"\n"+
                    "Three"+ csv3_acc + "No. of Sensors =," + csv3 + "\n" +
                    "Four" + csv4_acc + "No. of Sensors =," + csv4 + "\n" +
                    "Five" + csv5_acc + "No. of Sensors =," + csv5 + "\n" +
                    "Six" + csv6_acc + "No. of Sensors =," + csv6 + "\n" +
                    "Seven" + csv7_acc + "No. of Sensors =," + csv7 + "\n" +
                    "Eight" + csv8_acc + "No. of Sensors =," + csv8 + "\n" +
                    " Execution Time = " + exec_time + " ms");
            }



        }//endof void localize 

    }//endof class centroid

}
