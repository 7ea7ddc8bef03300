/*
 * Simulates anchor-based localization of wireless sensors on a plane, drawing results during a
 * paint event. The connect method checks every sensor against every locator within locatorRadius.
 * Where the sensor's quadrant angle falls inside that locator's sweep window, it records a
 * connection with an angle. The send method turns those connections into packets in each sensor's
 * apkts list. The localize method intersects two bearing lines to estimate where a sensor is,
 * draws the estimate, and writes per-sensor errors and timing as CSV. The constructor runs all
 * four steps in order on the shared lists.
 */
using System;
using System.Net.Sockets;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using networkdll;

//Range Base Estimator

namespace RAL
{	
	/// <summary>
	/// All work happens in the constructor; the public fields keep the parameters and the timing of
	/// the last run.
	/// </summary>
	public class RAL
	{
		public string textbox;
		public bool checkBox;
		/// <summary>
		/// Start angles given to the locators at list positions 0 through 7; any locator past the
		/// eighth keeps its own sangle.
		/// </summary>
		public int sangle1;
		public int sangle2;
		public int sangle3;
		public int sangle4;
		public int sangle5;
		public int sangle6;
		public int sangle7;
		public int sangle8;
		public float locatorRadius=0;
		public float sweepangle=0;
		public Label label=null;
		public object sender=null;
		public System.Windows.Forms.PaintEventArgs e =null;
		public ArrayList asensor = new ArrayList();
		public ArrayList alocator = new ArrayList();
		/// <summary>
		/// Tick counts from DateTime.Now around the loop in localize; executiontime is their
		/// difference, in 100-nanosecond ticks.
		/// </summary>
		public long start;
		public long end;
		public long executiontime;		
		/// <summary>
		/// The order matters: connect creates each sensor's apkts and Connections lists, send fills
		/// apkts, and localize reads it.
		/// </summary>
		public RAL(object sender, System.Windows.Forms.PaintEventArgs e,ArrayList asensor,ArrayList alocator,bool checkBox,float locatorRadius,float sweepangle,int sangle1,int sangle2,int sangle3,int sangle4, int sangle5,int sangle6,int sangle7,int sangle8, string textbox)
		{	
			set_parameters(locatorRadius,sweepangle,sangle1,sangle2,sangle3,sangle4,sangle5,sangle6,sangle7,sangle8);
			connect(asensor,alocator);
			send(asensor);
			localize(sender,e,asensor,checkBox,locatorRadius,sweepangle,textbox);
		}
		public void set_parameters(float locatorRadius,float sweepangle,int sangle1,int sangle2,int sangle3,int sangle4, int sangle5,int sangle6,int sangle7,int sangle8)
		{
			this.locatorRadius=locatorRadius;
			this.sweepangle=sweepangle;
			this.sangle1=sangle1;
			this.sangle2=sangle2;
			this.sangle3=sangle3;
			this.sangle4=sangle4;
			this.sangle5=sangle5;
			this.sangle6=sangle6;
			this.sangle7=sangle7;
			this.sangle8=sangle8;
		}
		/// <summary>
		/// Gives every sensor new, empty apkts and Connections lists, then tests each locator; each
		/// quadrant branch adds at most one connection per sensor-locator pair.
		/// </summary>
		public void connect(ArrayList asensor,ArrayList alocator)
		{
			AnchorMobility.WirelessSensor s;
			AnchorMobility.Locator l;
			float distance;
			int angle1;
			int angle2;
			int angle3;
			int angle4;
			int calibration;
			int i=0;
			while(i<asensor.Count)
			{
				 s=(AnchorMobility.WirelessSensor) asensor[i];
				 s.apkts= new ArrayList();
				 s.Connections= new ArrayList();
		
				int j=0;
				while(j<alocator.Count)
				{			
					
				 l=(AnchorMobility.Locator)alocator[j];
				 // For the first eight locators, this resets the start angle on every pass,
				 // undoing any stepping that the sweep loop below did for an earlier sensor.
				 if (j==0) 
					   l.sangle=sangle1;
				 if (j==1) 
					   l.sangle=sangle2;
				 if (j==2) 
					   l.sangle=sangle3;
				 if (j==3) 
					   l.sangle=sangle4;
				if (j==4) 
					   l.sangle=sangle5;
				if (j==5) 
					   l.sangle=sangle6;
				if (j==6) 
					   l.sangle=sangle7;
				if (j==7) 
					   l.sangle=sangle8;
				distance=(float) Math.Sqrt(Math.Pow(l.x - s.x,2)+Math.Pow(l.y - s.y,2)); 
				// Each angle is Acos of a coordinate gap over the distance, scaled by 57, floored,
				// plus that quadrant's 0, 90, 180 or 270 offset; with equal x and y gaps Acos
				// gives about 0.785, so angle1 is 44 and angle3 is 224.
				angle1=(int) Math.Floor(Math.Acos(Math.Abs(s.x - l.x)/distance) * 57);//quad 1 wrt sensor
				angle2=(int) Math.Floor(Math.Acos(Math.Abs(s.y-l.y) / distance) * 57)+90; //quad 2 wrt sensor 
				angle3=(int) Math.Floor(Math.Acos(Math.Abs(s.x - l.x) / distance) * 57) + 180; //quad 3 wrt sensor 
				angle4=(int) Math.Floor(Math.Acos(Math.Abs(l.y - s.y)/ distance) * 57)+ 270; //quad 4 wrt sensor 
				
				// Locators beyond locatorRadius add nothing; the four quadrant tests cover every
				// placement of the locator relative to the sensor, including shared coordinates.
				if (distance <= locatorRadius)
				{	
					// Reported angle is the matched start angle minus calibration, so each packet carries
					// l.sangle-2.
					calibration=2;//2 is used for node calibration, that is angle - sweepangle and angle+sweepangle
					if (l.x <= s.x && l.y <= s.y) //Q1
					{	
						// A connection needs the quadrant angle to lie within l.sangle to l.sangle
						// plus sweepangle, inclusive.
						if (angle1 >= l.sangle &&  angle1<= l.sangle + sweepangle)
						{
							if (angle1 == l.sangle &&  angle1 <= l.sangle + sweepangle){
								s.Connections.Add(new AnchorMobility.WirelessSensorConnection(l,s,l.sangle-calibration));	
							}
							else{
								// Steps l.sangle up until it equals angle1, and the range check
								// above ensures it gets there within the loop; e.g. sangle 30,
								// sweep 10, angle1 34 gives four steps, then a reported angle of
								// 32. The stepped value stays on the locator.
								for (int k=0; k<=sweepangle;k++)
								{
									if (angle1 != l.sangle)
									{
										l.sangle=l.sangle+1;
									}
									else
									{
										s.Connections.Add(new AnchorMobility.WirelessSensorConnection(l,s,l.sangle-calibration));
										break;
									}//if-then-else sweepangle
								}//for 
							
							}
					
						}
					}//angle 1
					 else if (l.x > s.x && l.y <= s.y)//Q2
					 {
						// The same window match and stepping as Q1, using angle2.
						if (angle2 >= l.sangle &&  angle2<= l.sangle + sweepangle)
						{
							if (angle2 == l.sangle &&  angle2 <= l.sangle + sweepangle){
								s.Connections.Add(new AnchorMobility.WirelessSensorConnection(l,s,l.sangle-calibration));	
							}
							else
							{
								for (int k=0; k<=sweepangle;k++)
								{
									if (angle2 !=l.sangle)
									{
										l.sangle=l.sangle+1;
									}
									else
									{
										s.Connections.Add(new AnchorMobility.WirelessSensorConnection(l,s,l.sangle-calibration));
									    break;
									}//if-then-else sweepangle
								}//for 
							
							}
					
						}//if angle check
					 }//else if angle2
					 else if (l.x >= s.x && l.y > s.y)//Q3
					 {
						if (angle3 >= l.sangle &&  angle3 <= l.sangle + sweepangle)
						{
							if (angle3 == l.sangle &&  angle3 <= l.sangle + sweepangle){
								s.Connections.Add(new AnchorMobility.WirelessSensorConnection(l,s,l.sangle-calibration));	
							}
							else
							{
								for (int k=0; k<=sweepangle;k++)
								{
									if (angle3 != l.sangle)
									{
										l.sangle=l.sangle+1;
									}
									else
									{                                      
										s.Connections.Add(new AnchorMobility.WirelessSensorConnection(l,s,l.sangle-calibration));
										break;
									}//if-then-else sweepangle
								}//for 
							
							}
					
						}
					 }
					else if (l.x < s.x && l.y > s.y) //Q4
					{
						if (angle4 >= l.sangle &&  angle4 <=l.sangle+sweepangle)
						{
							if (angle4 == l.sangle &&  angle4 <= l.sangle + sweepangle){
								s.Connections.Add(new AnchorMobility.WirelessSensorConnection(l,s,l.sangle-calibration));	
							}
							else
							{
								for (int k=0; k<=sweepangle;k++)
								{
									if (angle4 != l.sangle)
									{
										l.sangle=l.sangle+1;
									}
									else
									{                        
										s.Connections.Add(new AnchorMobility.WirelessSensorConnection(l,s,l.sangle-calibration));
										break;
									}//if-then-else sweepangle
								}//for 
							}	  	
						}////Q4 S,locator condition
					}//for  else-if      
				}//for distance
				j++;

				}//j while
			i++;
			}//i while
	

		}//private void

		/// <summary>
		/// Each connection becomes an AnchorPacket carrying the locator's id, its position and the
		/// reported angle, appended to that sensor's apkts.
		/// </summary>
		public void send(ArrayList asensor)
		{
			foreach (AnchorMobility.WirelessSensor s in asensor)
			{
				foreach (AnchorMobility.WirelessSensorConnection c in s.Connections)
				{
					s.apkts.Add(new AnchorMobility.AnchorPacket(c.sLocator.id,c.sLocator.x,c.sLocator.y,c.Sangle));	
				}//for connections received
			}//for counter
		}
		/// <summary>
		/// Positions are estimated only when checkBox is true and a sensor holds exactly two
		/// packets; other sensors add no row. Estimates are drawn on e.Graphics and written to the
		/// file path passed as textbox.
		/// </summary>
		public void localize(object sender, System.Windows.Forms.PaintEventArgs e,ArrayList asensor,bool checkBox,float locatorRadius,float sweepangle,string textbox)
		{
			Font fntTimesNewRoman = new Font ("Times New Roman", 7f);
			Graphics g = e.Graphics;
			int i=0;
			string rows="";
			string summary="";
			string executiontimes="";
			int count=0;
			int sum=0;
			// The timing covers only this estimation loop, not connect or send.
			start = System.DateTime.Now.Ticks;   
		    foreach (AnchorMobility.WirelessSensor s in asensor)
			{
				// Room for nine packets, or one per packet when more arrived.
				int[] id=new int[Math.Max(9, s.apkts.Count)];
				int[] x = new int[Math.Max(9, s.apkts.Count)];
				int[] y = new int[Math.Max(9, s.apkts.Count)];
				int[] angle =new int [Math.Max(9, s.apkts.Count)];
				int j=0;
				foreach (AnchorMobility.AnchorPacket p in s.apkts)
				{
					id[j]=p.ID;
					x[j]=p.x;
					y[j]=p.y;
					angle[j]=p.sangle;
					j=j+1;
					if (checkBox == true ) //all sweep angle special case
					{
						// This fires once per qualifying sensor, right after the second packet is
						// copied, so both array slots are filled.
						if (s.apkts.Count == 2 && j==2)
						{
							//angle=360 - angle - 2 to avoid division with tan of zero at 0 or 360 deg
							angle[0]=360 - angle[0] -2;
							angle[1]=360 - angle[1] -2;		
							float angle1 =0;
							float angle2 =0;
							int estimatedx =0;
							int estimatedy =0;
							angle1 = (float) (angle[0]*Math.PI/180);
							angle2 = (float) (angle[1]*Math.PI/180);
							// Works with y pointing up: locator i gives the line Y =
							// tan(angle_i)(X - x_i) - y_i, and estimatedx is where the two lines
							// meet; estimatedy is Y there, so -estimatedy is back in screen
							// coordinates.
							estimatedx = (int) ((x[0]*Math.Tan(angle1)-x[1]*Math.Tan(angle2)+y[0]-y[1])/(Math.Tan(angle1)-Math.Tan(angle2)));
                            estimatedy = (int)((estimatedx - x[0]) * Math.Tan(angle1) - y[0]);
							// The error is the Euclidean distance to the sensor's true position,
							// truncated to int; gaps of 3 and 4 give 5, which is added to sum.
							int errorx = Math.Abs(estimatedx - s.x);
							int errory = Math.Abs(-estimatedy - s.y);
							count=count+1;
							sum=sum+(int)Math.Sqrt(errorx*errorx+errory*errory);
							rows=rows+i + ","+estimatedx + ","+ -estimatedy +","+ s.x +","+ s.y +","+ errorx +"," + errory + "," + (int)Math.Sqrt(errorx*errorx+errory*errory) + "\n";
							// Draws a 10-pixel circle centred on the estimate.
							g.FillEllipse(Brushes.Salmon,estimatedx-5,-estimatedy-5,10,10);
					
						}
						// Rebuilt after every packet, so the last version holds the final count
						// and integer average; it stays empty if no estimate was made.
						if (count!=0)
							{
							summary=count + "\n Average Localization Error =" + sum/count + "\n";}
					}

				}

				i=i+1;

			}
			end = System.DateTime.Now.Ticks;
			executiontime= end-start;
			// Dividing ticks by 10000 turns them into milliseconds, since one tick is 100 ns.
			executiontimes=" "+(double)(executiontime/10000);
			using (StreamWriter outfile = new StreamWriter(textbox, false, Encoding.UTF8))  //second parameter says if the file will be created or appended
			{
				outfile.WriteLine("Node,X Estimated,Y Estimated,X Actual,Y Actual,Ex,Ey,Error");
				// The count of estimated sensors lands right after "No. of Sensors =", because
				// summary begins with it.
				outfile.WriteLine(rows + "\nNo. of Sensors =" + summary + "Execution Time = " + executiontimes + " ms");			
			}
			fntTimesNewRoman.Dispose();
		}	
	}
}
