using System;
using System.Text;
using System.Windows.Forms;
using System.IO;


namespace networkdll
{
    public partial class AnchorMobility
    {
      
        public partial class Locatorlist
        {
            //This function deploys the nodes or anchors. If the FreeWay mobility model is used, the nodes are deployed
            //along the horizontal lanes
            public void FW_deploy(int maxspeed, int minspeed, int ID, int No_roads, string location, bool gen_scenario, double initialenergy, bool generate_scenario, bool read_scenario)
            {
                //This is the distance between lanes based on the total number of lanes which is equal to No_roads
                int space_between_roads = 500/No_roads;
                //To decide on the lane that this node have to move along, 1 represents the case of going up and 0 represents the case of going down
                int dd= random.Next(2);
                // Lane positions are 20 plus a whole number of lane spacings. A zero No_roads
                // throws DivideByZeroException on the line above. With No_roads = 5 the spacing is
                // 100, so lanes sit at x = 20, 120, 220, 320, 420 and 520.
                int startx = 20;
                //This is setting the node initial location along the starting coordinate for the y axis
                int starty = random.Next(20, 500);
                // xdirection stays 0 on both branches, so freeway anchors only ever get a
                // horizontal speed of 0.
                int xdirection=0;
                int ydirection = 0;
                /*This time if dd=0, this implies that the nodd will go down, therefore, the speed along the
                  Y axis will be positive, while the speed along the x axis will be 0*/
                if (dd == 0)
                {
                    //This for the sake of changing the speed of the anchors along the x axis. Becuase in this mobility model
                    //Anchors move along lanes, thus, there is no movement in the x axis
                    xdirection = 0;
                    //This is for representing that the node will be going down
                    ydirection = 1;
                    // This for the sake of setting the node initial location along the x axis because the anchor move along lanes
                    startx = 20 + (random.Next(0, (No_roads + 1) / 2)) * space_between_roads;
                    //This is setting the node initial location along the starting coordinate for the y axis
                    starty = random.Next(20, 500);
                                      
                }
                /*This time if dd=1, this implies that the nodd will go up, therefore, the speed along the
                  Y axis will be negative, while the speed along the x axis will be 0*/
                else if (dd==1)
                {
                    // Up-going anchors take lanes (No_roads + 1) / 2 through No_roads, because the
                    // upper bound of Random.Next is exclusive. With No_roads = 5 that is lanes 3
                    // to 5, at x = 320, 420 and 520. Down-going anchors take lanes 0 to 2, so the
                    // two directions never share a lane.
                    xdirection = 0;
                    ydirection =-1;
                    startx = 20 + (random.Next((No_roads + 1) / 2, No_roads + 1)) * space_between_roads;
                    //This is setting the node initial location along the starting coordinate for the y axis
                    starty = random.Next(40, 520);
                }
                // If neither generate_scenario nor read_scenario is set, no Locator is added for
                // this ID.
                string topo;
                string disp;
                if (generate_scenario)
                {
                    //This is where the scenario of this mobility model is generated and recorded by a text file for further reuse
                     topo = "";
                     disp = "";
                     // Random.Next(minspeed, maxspeed) never returns maxspeed. It throws
                     // ArgumentOutOfRangeException if minspeed > maxspeed, and returns minspeed
                     // when the two are equal. The sign comes from the direction, so a down anchor
                     // with speed 7 is stored as "0 7".
                     int spx = xdirection * random.Next(minspeed, maxspeed);
                     int spy = ydirection * random.Next(minspeed,maxspeed);
                     // These strings use the "x y" and "dx dy" form that the read branch splits on
                     // a single space, so both sides must keep the same format.
                     topo = startx + " " + starty;
                     disp = spx + " " + spy;
                    aLocators.Add(new Locator(ID, startx, starty, spx, spy, 0, initialenergy));
                    // FileMode.Create overwrites the previous run's file for this ID, so each file
                    // holds one line.
                    using (FileStream fs = new FileStream(location + "\\topo_anch_" + ID + "_.txt", FileMode.Create))
                    using (StreamWriter ts = new StreamWriter(fs, Encoding.UTF8))

                        ts.WriteLine(topo);

                    // The speed file is kept apart from the position file so replay can restore
                    // both without drawing new random values.
                    using (FileStream fs = new FileStream(location + "\\disp_anch_" + ID + "_.txt", FileMode.Create))
                    using (StreamWriter ts = new StreamWriter(fs, Encoding.UTF8))
                        ts.WriteLine(disp);

                    //The file generated in this step records the initial locations and speeds for each anchor/node
                    if (gen_scenario)
                    {
                        // FileMode.Append keeps adding to the summary across runs. The embedded
                        // "\n" splits each entry into an X line and a Y line.
                        using (FileStream fs = new FileStream(location + "\\Freeway_anchors.txt", FileMode.Append))
                        using (StreamWriter ts = new StreamWriter(fs, Encoding.UTF8))
                            //This is the text file that records the generated mobility scenario that has been created, and
                            //this to reuse the created scenario later on the various implemented localization design methods
                            ts.WriteLine("Anchor_(" + ID + ") set X_ " + startx + "\nAnchor_(" + ID + ") set Y_ " + starty);
                    }

                }

                //This is where the scenario of this mobility model is read from a text file that records the mobility scenario for further reuse
                else if (read_scenario)
                {
                    // Replay uses only the saved files. The random position and direction drawn
                    // above are discarded here.
                    int spx1 = 0, spy1 = 0, spx = 0, spy = 0;
                    topo = "";
                    disp = "";
                    string[] ds;

                    using (var srd = new StreamReader(location + "\\topo_anch_" + ID + "_.txt"))
                    {
                        // ReadLine returns null on an empty file, and then Split throws. A line
                        // with fewer than two fields makes the index throw instead.
                        topo = srd.ReadLine();
                         ds = topo.Split(' ');
                        //Then each location takes the corresponding retrieved X and Y coordinates
                         spx1 = int.Parse(ds[0]);
                         spy1 = int.Parse(ds[1]);
                    }
                    using (var srd = new StreamReader(location + "\\disp_anch_" + ID + "_.txt"))
                    {
                        disp = srd.ReadLine();
                        ds = disp.Split(' ');
                        //Then each speeds takes the corresponding retrieved X and Y coordinates
                        spx = int.Parse(ds[0]);
                        spy = int.Parse(ds[1]);
                    }
                    // The values read back are passed in the same argument order as in the
                    // generate branch: position, then speed.
                    aLocators.Add(new Locator(ID, spx1, spy1, spx, spy, 0, initialenergy));
                    //The file generated in this step records the initial locations and speeds for each anchor/node
                    if (gen_scenario)
                    {
                        using (FileStream fs = new FileStream(location + "\\Freeway_anchors.txt", FileMode.Append))
                        using (StreamWriter ts = new StreamWriter(fs, Encoding.UTF8))
                            //This is the text file that records the generated mobility scenario that has been created, and
                            //this to reuse the created scenario later on the various implemented localization design methods
                            ts.WriteLine("Anchor_(" + ID + ") set X_ " + spx1 + "\nAnchor_(" + ID + ") set Y_ " + spy1);
                    }
                }
             }

             //This function deploys the nodes or anchors. If the RPGM mobility model is used, the nodes are deployed
             //within the boundaries of a 30 to 500 meters square
            public void RPGM_deploy(int maxspeed, int minspeed, int ID, int RPGM_combo, string location, bool gen_scenario,
                int Noanchors, double initialenergy,bool generate_scenario, bool read_scenario)
             {
                 //This is based on the fact that the node can move in all four directions
                 int dd = random.Next(4);
                 //This is setting the node initial location along the starting coordinate for the x axis
                 int startx =  random.Next(30, 500);
                 //This is setting the node initial location along the starting coordinate for the y axis
                 int starty = random.Next(30, 500);
                 
                     //In this scenario various combinations of RPGM are considered based on the total number of anchors or groups used                  
                     if (RPGM_combo == 0)
                     {
                         //This time the initial location of the leader for the group is consider in an up left location
                         startx = random.Next(30, 250);
                         // Any RPGM_combo outside 0 to 3 keeps the full-terrain start drawn above,
                         // anywhere from 30 to 499 on each axis.
                         starty = random.Next(30, 250);
                     }
                     else if (RPGM_combo == 1)
                     {
                         //This time the initial location of 1 leader for the first group is consider in the upper left location
                         //and the leader of the second group in the upper right
                         if (ID < Noanchors / 2)
                         {
                             // IDs are split into groups by integer division of Noanchors. With
                             // Noanchors = 9, IDs 0 to 3 start upper left and IDs 4 to 8 start
                             // upper right.
                             startx = random.Next(30, 250);
                             starty = random.Next(30, 250);
                         }
                         else if (ID >= Noanchors / 2)
                         {
                             // The upper bound 510 is exclusive, so x runs from 290 to 509. This
                             // keeps a 40-unit gap from the left group's range of 30 to 249.
                             startx = random.Next(290, 510);
                             starty = random.Next(30, 250);
                         }
                     }
                     else if (RPGM_combo == 2)
                     {
                         //This time the initial location of 1 leader for the first group is consider in the upper left location,
                         //the leader of the second group in the upper right, and the leader of the third grooup
                         //in the bottom left
                         if (ID < Noanchors / 3)
                         {
                             // With Noanchors = 10, the cuts are 10 / 3 = 3 and 20 / 3 = 6. That
                             // gives groups 0 to 2, 3 to 5 and 6 to 9, so the last group takes the
                             // remainder.
                             startx = random.Next(30, 250);
                             starty = random.Next(30, 250);
                         }
                         else if (ID >= Noanchors / 3 && ID < Noanchors * 2 / 3)
                         {
                             startx = random.Next(290, 510);
                             starty = random.Next(30, 250);
                         }
                         else if (ID >= Noanchors * 2 / 3)
                         {
                             startx = random.Next(30, 250);
                             starty = random.Next(290, 510);
                         }
                     }
                     else if (RPGM_combo == 3)
                     {
                         //This time the initial location of 1 leader for the first group is consider in the upper left location,
                         //the leader of the second group in the upper right, the leader of the third group
                         //in the bottom left, and the leader of the fourth group in the bottom right

                         if (ID < Noanchors / 4)
                         {
                             // With Noanchors = 8, the cuts fall at 2, 4 and 6, one quadrant per
                             // group of two IDs.
                             startx = random.Next(30, 250);
                             starty = random.Next(30, 250);                          
                         }
                         else if (ID >= Noanchors / 4 && ID < Noanchors / 2)
                         {
                             startx = random.Next(290, 510);
                             starty = random.Next(30, 250);
                         }
                         else if (ID >= Noanchors / 2 && ID < Noanchors*3/4)
                         {
                             startx = random.Next(30, 250);
                             starty = random.Next(290, 510);
                         }
                         else if (ID >= Noanchors *3 / 4)
                         {
                             startx = random.Next(290, 510);
                             starty = random.Next(290, 510);
                         }

                     }
                 //Initilization of the speed of the node
                 int spdx = 0, spdy=0;
                 /*If dd=0, this implies that the it will be going down and right, therefore, the speeds along the
                   X axis and the y axis will both be positive*/
                 if (dd == 0)
                 {
                     spdx = 1;
                     spdy = 1;
                 }
                 /*If dd=1, this implies that the it will be going up and right, therefore, the speed along the X
                 axis will be positive while the speed along the y axis will be negative*/
                 else if (dd==1) 
                 {
                     spdx = 1;
                     spdy = -1;
                 }
                 /*If dd=2, this implies that the it will be going down and left, therefore, the speed along the X
                   axis will be negative while the speed along the y axis will be positive*/
                 else if (dd == 2)
                 {
                     spdx = -1;
                     spdy = 1;
                 }
                 /*This time if dd=3, this implies that the nodd will go up and left, therefore, the speed along the
                   X axis and Y axis both will be negative*/
                 else if (dd == 3)
                 {
                     spdx = -1;
                     spdy = -1;
                 }
               
                // The file handling from here down matches FW_deploy, except that the summary goes
                // to RPGM_anchors.txt.
                string topo;
                string disp;
                if (generate_scenario)
                {
                    //This is where the scenario of this mobility model is generated and recorded by a text file for further reuse
                     topo = "";
                     disp = "";
                     // The x and y magnitudes are drawn separately, so a diagonal mover rarely
                     // travels at exactly 45 degrees.
                     int spx = spdx * random.Next(minspeed, maxspeed);
                     int spy = spdy * random.Next(minspeed, maxspeed);
                     topo = startx + " " + starty;
                     disp = spx + " " + spy;
                    aLocators.Add(new Locator(ID, startx, starty, spx, spy, 0, initialenergy));
                    using (FileStream fs = new FileStream(location + "\\topo_anch_" + ID + "_.txt", FileMode.Create))
                    using (StreamWriter ts = new StreamWriter(fs, Encoding.UTF8))
                        ts.WriteLine(topo);

                    using (FileStream fs = new FileStream(location + "\\disp_anch_" + ID + "_.txt", FileMode.Create))
                    using (StreamWriter ts = new StreamWriter(fs, Encoding.UTF8))
                        ts.WriteLine(disp);

                    //The file generated in this step records the initial locations and speeds for each anchor/node
                    if (gen_scenario)
                    {
                        using (FileStream fs = new FileStream(location + "\\RPGM_anchors.txt", FileMode.Append))
                        using (StreamWriter ts = new StreamWriter(fs, Encoding.UTF8))
                            //This is the text file that records the generated mobility scenario that has been created, and
                            //this to reuse the created scenario later on the various implemented localization design methods
                            ts.WriteLine("Anchor_(" + ID + ") set X_ " + startx + "\nAnchor_(" + ID + ") set Y_ " + starty);
                    }

                }

                //This is where the scenario of this mobility model is read from a text file that records the mobility scenario for further reuse
                else if (read_scenario)
                {
                    // Replay ignores the quadrant and direction drawn above and uses only the
                    // saved files.
                    int spx1=0,spy1=0,spx=0,spy=0;
                    topo = "";
                    disp = "";
                    string[] ds;

                    using (var srd = new StreamReader(location + "\\topo_anch_" + ID + "_.txt"))
                    {
                        topo = srd.ReadLine();
                        ds = topo.Split(' ');
                        //Then each location takes the corresponding retrieved X and Y coordinates
                        spx1 = int.Parse(ds[0]);
                        spy1 = int.Parse(ds[1]);
                    }
                    using (var srd = new StreamReader(location + "\\disp_anch_" + ID + "_.txt"))
                    {
                        disp = srd.ReadLine();
                        ds = disp.Split(' ');
                        //Then each speeds takes the corresponding retrieved X and Y coordinates
                        spx = int.Parse(ds[0]);
                        spy = int.Parse(ds[1]);
                    }
                    // The values read back are passed in the same argument order as in the
                    // generate branch: position, then speed.
                    aLocators.Add(new Locator(ID, spx1, spy1, spx, spy, 0, initialenergy));
                    //The file generated in this step records the initial locations and speeds for each anchor/node
                    if (gen_scenario)
                    {
                        using (FileStream fs = new FileStream(location + "\\RPGM_anchors.txt", FileMode.Append))
                        using (StreamWriter ts = new StreamWriter(fs, Encoding.UTF8))
                            //This is the text file that records the generated mobility scenario that has been created, and
                            //this to reuse the created scenario later on the various implemented localization design methods
                            ts.WriteLine("Anchor_(" + ID + ") set X_ " + spx1 + "\nAnchor_(" + ID + ") set Y_ " + spy1);
                    }
                }
             }

            //This function is the main function the runs the RPGM mobility model, that keep track of changeing anchors' location, speed and directions
            public void RPGM_Update(int maxspeed, int minspeed, int counter, string location,bool gen_scenario,int RPGM_combo,
                bool generate_scenario, bool read_scenario,int simulation_duration)
            {
                //This is the buffer that collects the anchors' updated locations and speeds, which is written to the scenario file
                string network_anchor = "";
                // The leader's step of this call, which its followers take too.
                double step_dx = 0, step_dy = 0;
                // Leader IDs are computed from aLocators.Count, not from the Noanchors used at
                // deploy time. Grouping therefore matches deploy only if the list holds exactly
                // those anchors with IDs 0 to Count - 1.
                foreach (Locator l in aLocators)
                {
                    //Here for each RPGM combination, the location and speed of the leader is updated first, based
                    //on the total number of groups
                    if (RPGM_combo == 0 && l.id==0 || (RPGM_combo == 1 && (l.id == 0 || l.id == aLocators.Count/2)) ||
                       (RPGM_combo == 2 && (l.id == 0 || l.id == aLocators.Count / 3 || l.id == aLocators.Count*2/3)) ||
                       (RPGM_combo == 3 && (l.id == 0 || l.id == aLocators.Count / 4 || l.id == aLocators.Count / 2||
                       l.id == aLocators.Count * 3 / 4)))
                    {
                        //Only when energy status is over 0, the node can update its location and speed
                        if (l.ResidualEnergy > 0)
                        {
                            //This line add the dx and dy of the anchor to its current location, which results in an updated location
                            step_dx = l.dx;
                            step_dy = l.dy;
                            l.x += (int)(l.dx);
                            // The move is applied before the boundary check below. An anchor can
                            // therefore step past 20 or 520 and is only turned back on the next
                            // step.
                            l.y += (int)(l.dy);

                            // l.distance is an int, so each step's length is truncated. A step of
                            // (3, 4) adds 5, but a step of (1, 1) adds only 1.
                            string anchor_inc = "";
                            //This calculates the total distance traveled by the leader of this group
                            l.distance+=(int)(Math.Sqrt(l.dx * l.dx +l.dy * l.dy));
                            //The group leader's speed is updated accordingly
                            l.speed = l.distance/ counter;
                            // l.speed is distance / counter in integer arithmetic. counter must be
                            // at least 1: zero throws, and it is also used as counter - 1 on
                            // replay.
                            network_anchor = network_anchor +
                                "WSN at " + counter +" " + (char)34 + "anchor_(" + l.id + ") setdest " +
                                        l.x + " " + l.y + " " + l.speed + (char)34 + "\n";

                            //Here a node will change directions, and new directions would be recorded
                            //within the mobility scenario
                            if (generate_scenario)
                            {
                                //Based on the terrain conditions (500*500) square, if the node reaches the boundaries of the terrain
                                //then the node has to change directions
                                if (l.x< 20) l.dx = random.Next(minspeed, maxspeed);
                                else if (l.x > 520) l.dx = -1*random.Next(minspeed, maxspeed);
                                // A new speed is drawn only while the anchor is outside the 20 to
                                // 520 band. Inside the band dx and dy stay the same.
                                if (l.y < 20) l.dy = random.Next(minspeed, maxspeed);
                                else if (l.y > 520) l.dy = -1*random.Next(minspeed, maxspeed);

                                //This is the buffer string where all the change in directions and speeds
                                //need to be saved
                                anchor_inc = l.dx + " "+l.dy;
                                //The node/anchor speed and direction file is created afresh on the first step
                                using (FileStream fs = new FileStream(location + "\\inc_anch_" + l.id + "_.txt", counter == 1 ? FileMode.Create : FileMode.Append))
                                using (StreamWriter ts = new StreamWriter(fs, Encoding.UTF8))
                                
                                ts.WriteLine(anchor_inc);
                            }
                            //This is where the anchors speeds and direction would be used from a text file
                            else if (read_scenario)
                            {
                                // One "dx dy" line is written per step with energy. Replay reads
                                // line counter - 1, so it only lines up if a line was written on
                                // every earlier step.
                                int spx1 =0, spy1 = 0;
                                // The whole file is re-read on every step. A file with more lines
                                // than simulation_duration throws IndexOutOfRangeException.
                                int[,] inc = new int[simulation_duration, 2];
                                using (var srd = new StreamReader(location + "\\inc_anch_" + l.id + "_.txt"))
                                {
                                    int row = 0;
                                    while (!srd.EndOfStream)
                                    {
                                        string line = srd.ReadLine();
                                        string[] words = line.Split(' ');
                                        for (int index = 0; index < 2; index++)
                                        {
                                            inc[row, index] = int.Parse(words[index]);
                                        }
                                        row++;
                                    }
                                }

                                // counter = 1 reads the first recorded line. A file shorter than
                                // counter lines returns the zeros left in the array.
                                spx1 = inc[counter-1, 0];
                                spy1 = inc[counter-1,1];
                                //if the node reaches the borders of the terrain, it changes its directions, and its
                                //speed matches the values that has been retrieved from the text file
                                if (l.x < 20) l.dx = spx1;
                                else if (l.x > 520) l.dx = spx1;
                                // The recorded value is applied only when the anchor is out of
                                // bounds. Otherwise the line is read and ignored, matching
                                // generate mode, which changes speed only there.
                                if (l.y < 20) l.dy = spy1;
                                else if (l.y > 520) l.dy = spy1;
                            }
                            //Here the direction of the node is updated accordingly
                            if (l.dx == 0)
                            {
                                //if dx = 0, then, either the node is currently moving up (90 degree angle) or down (270 degree angle)
                                if (l.dy > 0) l.direction = 270;
                                else if (l.dy < 0) l.direction = 90;
                            }
                            else if (l.dx > 0 && l.dy > 0)
                            {
                                //If both dx and dy are greater than 0 then the direction is pointing down, right
                                l.direction = 360-(Math.Atan(l.dy / l.dx) * 180 / Math.PI);
                            }
                            else if (l.dx < 0 && l.dy < 0)
                            {
                                //If both dx and dy are less than 0 then the direction is pointing up, left
                                l.direction = 180 - (Math.Atan(l.dy / l.dx) * 180 / Math.PI);
                            }
                            else if (l.dx < 0 && l.dy > 0)
                            {
                                //If dx is less than 0 while dy is greater than 0 the the direction is pointing 
                                //down, left
                                l.direction = 180 + (Math.Atan(l.dy / -(l.dx)) * 180 / Math.PI);
                            }
                            else if (l.dx > 0 && l.dy < 0)
                            {
                                //If dx is greater than 0 while dy is less than 0 the the direction is pointing 
                                //up, right
                                l.direction =-( Math.Atan(l.dy / l.dx) * 180 / Math.PI);
                                
                            }

                        }
                    }
                    // Followers are moved inside the leader loop. Each follower is matched to
                    // exactly one leader, so it moves once per step, when its own leader comes up.
                    foreach (Locator lm in aLocators)
                    {                      
                        //Updating the location and speed for the other anchors if they are part of the group of
                        //the pilot node that he has just updated in the previous step             
                        if ((RPGM_combo == 0 && l.id == 0 && lm.id!=0) || (RPGM_combo == 1 && (l.id == 0 && lm.id>0 && lm.id<aLocators.Count/2)) ||
                                (RPGM_combo == 1 && (l.id == aLocators.Count / 2 && lm.id > aLocators.Count/2)) ||
                                (RPGM_combo == 2 && (l.id == 0 && lm.id > 0 && lm.id < aLocators.Count / 3)) ||
                                (RPGM_combo == 2 && (l.id == aLocators.Count / 3 && (lm.id > aLocators.Count / 3 && 
                                lm.id<aLocators.Count*2/3))) ||
                                (RPGM_combo == 2 && (l.id == aLocators.Count * 2 / 3 && lm.id > aLocators.Count*2 / 3)) ||
                                (RPGM_combo == 3 && (l.id == 0 && lm.id > 0 && lm.id < aLocators.Count /4)) ||
                                (RPGM_combo == 3 && (l.id == aLocators.Count /4 && (lm.id > aLocators.Count / 4 &&
                                lm.id < aLocators.Count/2))) ||
                                (RPGM_combo == 3 && (l.id == aLocators.Count / 2 && (lm.id > aLocators.Count / 2 &&
                                lm.id < aLocators.Count*3/4))) ||
                                (RPGM_combo == 3 && (l.id == aLocators.Count *3/ 4 && lm.id > aLocators.Count*3/ 4)))
                             {
                                 //Just as how the previous steps, the location and speed updating is achieved using the same

                                 if (l.ResidualEnergy > 0 && lm.ResidualEnergy > 0)
                                 {
                                     // Followers take the leader's step of this call, so a group
                                     // moves rigidly. Their own dx and dy are left as set at deploy.
                                     lm.x += (int)(step_dx);
                                     lm.y += (int)(step_dy);
                                     // Distance, speed and direction here use that step.
                                     lm.distance += (int)(Math.Sqrt(step_dx * step_dx + step_dy * step_dy));
                                     lm.speed = lm.distance / counter;
                                     network_anchor = network_anchor +

                                         "WSN at " + counter + " " + (char)34 + "anchor_(" + lm.id + ") setdest " +
                                         lm.x + " " + lm.y + " " + lm.speed + (char)34 + "\n";

                                     //Updating the directions
                                     if (step_dx == 0)
                                     {
                                         // Angles are measured counterclockwise with y growing
                                         // downward: dy > 0 gives 270 and dy < 0 gives 90. When
                                         // both dx and dy are 0, the previous direction is kept.
                                         if (step_dy > 0) lm.direction = 270;
                                         else if (step_dy < 0) lm.direction = 90;
                                     }
                                     else if (step_dx > 0 && step_dy > 0)
                                     {
                                         // For dx = 3, dy = 3, Atan(1) is 45 degrees, so the
                                         // direction is 315.
                                         lm.direction = 360 - (Math.Atan((double)step_dy / step_dx) * 180 / Math.PI);
                                     }
                                     else if (step_dx < 0 && step_dy < 0)
                                     {
                                         // For dx = -3, dy = -3, Atan(1) is 45 degrees, so the
                                         // direction is 135.
                                         lm.direction = 180 - (Math.Atan((double)step_dy / step_dx) * 180 / Math.PI);
                                     }
                                     else if (step_dx < 0 && step_dy > 0)
                                     {
                                         // For dx = -3, dy = 3, the result is 180 + 45 = 225.
                                         lm.direction = 180 + (Math.Atan((double)step_dy / -(step_dx)) * 180 / Math.PI);
                                     }
                                     else if (step_dx > 0 && step_dy < 0)
                                     {
                                         // For dx = 3, dy = -3, Atan(-1) is -45 degrees, so the
                                         // direction is 45. A nonzero dx with dy = 0 matches no
                                         // branch in this method and keeps the old direction.
                                         lm.direction = -(Math.Atan((double)step_dy / step_dx) * 180 / Math.PI);
                                     }

                                 }
                             }
                    }

                }
                // network_anchor holds one quoted setdest line per moved anchor. It is written once per
                // step, and WriteLine adds a blank line after its trailing "\n".
                if (aLocators.Count != 0 && gen_scenario)
                {
                    //It's this step that creates the scenario, by writing all the updated locations, speeds and directions for all
                    //the anchor nodes in an simulation counter step
                    using (FileStream fs = new FileStream(location + "\\RPGM_anchors.txt", FileMode.Append))
                    using (StreamWriter ts = new StreamWriter(fs, Encoding.UTF8))
                        ts.WriteLine(network_anchor);
                }
            }

            //This function updates the anchors' locations, speeds and directions for the FreeWay mobility model,
            //moving each anchor to a new lane when it leaves the terrain
            public void FW_Update(int maxspeed, int minspeed, int counter, int No_roads, string location, bool gen_scenario,
                bool generate_scenario, bool read_scenario,int simulation_duration)
            {
                // The same lane spacing as FW_deploy, so relocated anchors land on the deployed
                // lanes.
                int space_between_roads = 500/No_roads;
                string network_anchor = "";
                foreach (Locator l in aLocators)
                {
                    if (l.ResidualEnergy > 0)
                    {
                        // Anchors with no residual energy freeze. They also stop writing inc
                        // lines, so replay indices drift only if energy differs between runs.
                        l.x += (int)(l.dx);
                        l.y += (int)(l.dy);
                        string anchor_inc = "";
                        l.distance+=(int)(Math.Sqrt(l.dx * l.dx +l.dy * l.dy));
                        // Integer division: distance 50 at counter 4 gives speed 12. counter must
                        // not be 0.
                        l.speed = l.distance/ counter;
                        network_anchor = network_anchor +

                            "WSN at " + counter +" " + (char)34 + "anchor_(" + l.id + ") setdest " +
                                    l.x + " " + l.y + " " + l.speed + (char)34 + "\n";

                        if (generate_scenario)
                        {
                            // An anchor moving up (dy < 0) that passes y = 20 re-enters at the
                            // bottom, y = 520, on a random up lane with a new negative speed.
                            if (l.y < 20)
                            {
                                l.x = 20 + (random.Next((No_roads + 1) / 2, No_roads + 1)) * space_between_roads;
                                l.y = 520;
                                l.dy = -1*random.Next(minspeed, maxspeed);
                            }
                            else if (l.y > 520)
                            {
                                // An anchor moving down that passes y = 520 re-enters at the top,
                                // y = 20, on a down lane with a new positive speed. dx is not
                                // changed, so it stays 0.
                                l.x = 20 + (random.Next(0, (No_roads + 1) / 2)) * space_between_roads;
                                l.y = 20;
                                l.dy = random.Next(minspeed, maxspeed);
                            }
                            
                            // Unlike RPGM, the freeway record is "x dy": the lane x and the
                            // vertical speed, which replay restores together. The first step
                            // starts the file afresh.
                            anchor_inc = l.x + " " + l.dy;
                            using (FileStream fs = new FileStream(location + "\\inc_anch_" + l.id + "_.txt", counter == 1 ? FileMode.Create : FileMode.Append))
                            using (StreamWriter ts = new StreamWriter(fs, Encoding.UTF8))
                            
                            ts.WriteLine(anchor_inc);
                        }
                        else if (read_scenario)
                        {
                            int spx1 = 0, spy1 = 0;
                            // The file is re-read every step and indexed by counter - 1. It must
                            // have a line for each step and no more than simulation_duration
                            // lines.
                            int[,] inc = new int[simulation_duration, 2];
                            using (var srd = new StreamReader(location + "\\inc_anch_" + l.id + "_.txt"))
                            {
                                int row = 0;
                                while (!srd.EndOfStream)
                                {
                                    string line = srd.ReadLine();
                                    string[] words = line.Split(' ');
                                    for (int index = 0; index < 2; index++)
                                    {
                                        inc[row, index] = int.Parse(words[index]);
                                    }
                                    row++;
                                }
                            }

                            spx1 = inc[counter-1, 0];
                            spy1 = inc[counter-1, 1];
                            // On replay the recorded lane and speed are applied only on
                            // wrap-around, the same points where generate mode redrew them.
                            if (l.y < 20)
                            {
                                l.x = spx1;
                                l.y = 520;
                                l.dy = spy1;
                            }
                            else if (l.y > 520)
                            {
                                l.x = spx1;
                                l.y = 20;
                                l.dy = spy1;
                            }
                        }
                        // Freeway anchors normally have dx = 0, so this gives 270 going down and
                        // 90 going up.
                        if (l.dx == 0)
                        {
                            if (l.dy > 0) l.direction = 270;
                            else if (l.dy < 0) l.direction = 90;
                        }
                        else if (l.dy == 0)
                        {
                            // This branch, not present in RPGM_Update, covers purely horizontal
                            // motion: 0 to the right, 180 to the left.
                            if (l.dx > 0) l.direction = 0;
                            else if (l.dx < 0) l.direction = 180;
                        }
                        else if (l.dx > 0 && l.dy > 0)
                        {
                            l.direction = 360-(Math.Atan(l.dy / l.dx) * 180 / Math.PI);
                        }
                        else if (l.dx < 0 && l.dy < 0)
                        {
                            l.direction = 180 - (Math.Atan(l.dy / l.dx) * 180 / Math.PI);
                        }
                        else if (l.dx < 0 && l.dy > 0)
                        {
                            l.direction = 180 + (Math.Atan(l.dy / -(l.dx)) * 180 / Math.PI);
                        }
                        else if (l.dx > 0 && l.dy < 0)
                        {
                            l.direction =-( Math.Atan(l.dy / l.dx) * 180 / Math.PI);

                        }
                       
                    }

                }
                // The step's trace is appended only when there are anchors and gen_scenario is
                // set. It is written as one block after all anchors have moved.
                if (aLocators.Count != 0 && gen_scenario)
                {
                    using (FileStream fs = new FileStream(location + "\\Freeway_anchors.txt", FileMode.Append))
                    using (StreamWriter ts = new StreamWriter(fs, Encoding.UTF8))
                        ts.WriteLine(network_anchor);
                }
            }
        }

    }
}
