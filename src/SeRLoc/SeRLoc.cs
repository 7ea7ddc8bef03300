/*
 * Simulates sector-based localization of wireless sensors on a drawing surface. A sensor is linked
 * to every locator within locatorRadius whose angular sector contains the sensor's bearing; the
 * sector starts at that locator's sangle and spans sweepangle degrees. Each link becomes a beacon
 * carrying the locator's position and sector start, and each sensor's position is then estimated
 * from its beacons by a grid search. The constructor runs the steps in the only order that works:
 * set_parameters fills the fields connect reads, connect rebuilds each sensor's Connections, send
 * turns those into the sensor's apkts, and localize reads apkts. localize draws each estimate as a
 * blue dot and writes per-sensor errors, per-group averages by beacon count from two to eight, and
 * the elapsed time to a comma-separated text file.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using networkdll;
using System.IO;
using System.Text;

namespace SeRLoc
{
	/// <summary>
	/// All work happens inside the constructor, so creating an instance is what links sensors,
	/// builds beacons, draws dots and writes the file. The sensor and locator objects in the lists
	/// passed in are the shared state, and their Connections, apkts and sangle members are
	/// overwritten along the way.
	/// </summary>
	public class SeRLoc
	{	
		public string textbox;
		public bool checkBox2; 
		public bool checkBox3; 
		public bool checkBox4; 
		public bool checkBox5; 
		public bool checkBox6; 
		public bool checkBox7; 
		public bool checkBox8;
		/// <summary>
		/// Sector start angles in degrees, handed out by list position: connect gives sangle1 to
		/// the locator at index 0, and so on up to sangle8 for the one at index 7. Locators from
		/// index 8 on keep the sangle they already had.
		/// </summary>
		public int sangle1;
		public int sangle2;
		public int sangle3;
		public int sangle4;
		public int sangle5;
		public int sangle6;
		public int sangle7;
		public int sangle8;
		/// <summary>
		/// connect reads these two fields rather than parameters, so set_parameters must fill them
		/// before connect runs; localize receives its own copies as parameters. A sensor is in
		/// range when its distance to the locator is at most locatorRadius, and sweepangle is each
		/// sector's width on the same degree scale as the bearings.
		/// </summary>
		public float locatorRadius = 0;
		public float sweepangle = 0;
		public Label label = null;
		public object sender = null;
		public PaintEventArgs e = null;
		public System.Collections.ArrayList asensor = new ArrayList();
		public System.Collections.ArrayList alocator = new ArrayList();
		/// <summary>
		/// The four calls depend on each other's side effects and must stay in this order. Each
		/// call walks the lists passed here.
		/// </summary>
		public SeRLoc(object sender, PaintEventArgs e, ArrayList asensor,ArrayList alocator ,bool checkBox2, bool checkBox3, bool checkBox4, bool checkBox5, bool checkBox6, bool checkBox7, bool checkBox8,float locatorRadius, float sweepangle,int sangle1,int sangle2,int sangle3 ,int sangle4 ,int sangle5 ,int sangle6 ,int sangle7 ,int sangle8,string textbox)
		{
			// Runs first because connect compares against the fields it fills; without it connect
			// would see radius 0, sweep 0 and sector starts of 0.
			set_parameters(locatorRadius,sweepangle ,sangle1, sangle2, sangle3, sangle4, sangle5, sangle6, sangle7, sangle8);
			connect (asensor,alocator);
			// send only copies the links connect has just rebuilt, so it must follow connect.
			// Running it a second time without connect would append a duplicate beacon for every
			// link.
			send (asensor);
			// localize reads each sensor's apkts, so it comes last; it is given the same radius
			// and sweep values that set_parameters stored.
			localize(sender, e, asensor, checkBox2, checkBox3, checkBox4, checkBox5, checkBox6, checkBox7, checkBox8, locatorRadius, sweepangle,textbox);
		}
		/// <summary>
		/// Only copies values and validates nothing. A negative radius leaves every sensor
		/// unlinked, and with sector starts of 0 or more, a sweep of 360 or more makes every sector
		/// cover every bearing.
		/// </summary>
		public void set_parameters(float locatorRadius, float sweepangle,  int sangle1, int sangle2, int sangle3, int sangle4, int sangle5, int sangle6, int sangle7, int sangle8)
		{
			this.locatorRadius = locatorRadius;
			this.sweepangle = sweepangle;
			this.sangle1 = sangle1;
			this.sangle2 = sangle2;
			this.sangle3 = sangle3;
			this.sangle4 = sangle4;
			this.sangle5 = sangle5;
			this.sangle6 = sangle6;
			this.sangle7 = sangle7;
			this.sangle8 = sangle8;
		}
		/// <summary>
		/// Rebuilds the link list of every sensor from scratch. For each sensor and locator pair it
		/// measures the distance and works out the sensor's bearing as seen from the locator, on a
		/// 0 to 359 scale chosen by quadrant. It adds a WirelessSensorConnection when the distance
		/// is within locatorRadius and the bearing lies in the locator's sector. Links are appended
		/// in locator list order, which later fixes the order of the sensor's beacons.
		/// </summary>
		public void connect( ArrayList asensor, ArrayList alocator)
		{
			for(int i=0; i<asensor.Count; i++)
			{
				// localization of sensor

				networkdll.AnchorMobility.WirelessSensor ws = (networkdll.AnchorMobility.WirelessSensor) asensor[i];


				// clearing variables
				ws.apkts = new System.Collections.ArrayList();
				// Both lists are replaced, not appended to, so a repeated run starts each sensor
				// with no links and no beacons. send appends to apkts without clearing it, so it
				// relies on this reset.
				ws.Connections = new System.Collections.ArrayList();


				for (int loc_id=0; loc_id < alocator.Count; loc_id++)
				{
					// The cast throws InvalidCastException if an element of alocator is not a
					// Locator, and the same holds for asensor above. Sector starts are assigned
					// inside the sensor loop, so they are rewritten with the same values once per
					// sensor, and are never assigned when asensor is empty.
					networkdll.AnchorMobility.Locator locator = (networkdll.AnchorMobility.Locator) alocator[loc_id];
					// allocate sangle

					if(loc_id == 0)
						locator.sangle = sangle1 ;

					if(loc_id == 1)
						locator.sangle = sangle2 ;

					if(loc_id == 2)
						locator.sangle = sangle3 ;

					if(loc_id == 3)
						locator.sangle = sangle4 ;

					if(loc_id == 4)
						locator.sangle = sangle5 ;

					if(loc_id == 5)
						locator.sangle = sangle6 ;

					if(loc_id == 6)
						locator.sangle = sangle7 ;
					
					// Indices 8 and up match none of these tests and keep their earlier sangle.
					if(loc_id == 7)
						locator.sangle = sangle8 ;

					// Calculate angle
					float hyptnz = (float)Math.Sqrt(Math.Pow(locator.x - ws.x , 2 ) + Math.Pow (locator.y - ws.y,2) );
					// Angle between the locator-to-sensor line and the x axis. acos of |dx| over
					// the distance gives 0 to π/2 radians, and multiplying by 57 and flooring maps
					// that onto 0 to 89. Example: locator at (0,0) and sensor at (10,10) give
					// distance 14.14, and acos(0.7071) = 0.785, times 57 = 44.77, floored to 44.
					int sanglex = (int)Math.Floor(Math.Acos(Math.Abs(ws.x - locator.x) / hyptnz) * 57 );
					// The same measure against the y axis, so sanglex and sangley add up to 88 or
					// 89 for any pair; the sensor at (10,10) gives 44 here too.
					int sangley = (int)Math.Floor(Math.Acos(Math.Abs(ws.y - locator.y) / hyptnz) * 57 );
				
					// Bearing for a sensor with x smaller than the locator's and y not smaller: 90
					// plus the angle from the y axis, so it runs 90 to 179. A sensor at (-10,10)
					// seen from (0,0) gives 44 + 90 = 134.
					int sangley1 = sangley + 90;
					// Bearing for x not greater and y smaller: 180 plus the angle from the x axis,
					// running 180 to 269. A sensor at (-10,-10) seen from (0,0) gives 224.
					int sanglex1 = sanglex + 180;
					// Bearing for x greater and y smaller: 270 plus the angle from the y axis,
					// running 270 to 359. A sensor at (10,-10) seen from (0,0) gives 314.
					int sangley2 = 270 + sangley;

					// All three bearings are computed for every pair but used only once the
					// distance is in range. The test is inclusive, so a sensor exactly
					// locatorRadius away still counts.
					if(hyptnz<= locatorRadius )
					{
						// The four branches cover every position. y at least the locator's splits
						// into the first two by x, and y smaller splits into the last two. Ties
						// fall into a fixed branch: equal x with y at least the locator's goes to
						// the first, and equal x with smaller y goes to the third.
						if(ws.x >= locator.x && ws.y >= locator.y) //Quadrant 1
						{
							// The sector wraps at 360. With sangle 330 and sweepangle 60 the
							// covered band is 330 to 390, so bearings 0 to 30 match as 360 to 390.
							if(sanglex>= locator.sangle && sanglex <= (locator.sangle + sweepangle) || sanglex + 360 <= (locator.sangle + sweepangle) )
							{
								// Example with sangle 30 and sweepangle 60: bearing 44 lies in 30
								// to 90 and links. Bearing 20 fails both tests, since it is below
								// 30 and 20 + 360 = 380 is above 90. Each link records the
								// locator, the sensor and the locator's sector start.
								ws.Connections.Add(new networkdll.AnchorMobility.WirelessSensorConnection(locator,ws,locator.sangle)); //if conitons are true, they are connected.
							}
						}
						else if (ws.x < locator.x && ws.y >= locator.y) //Quadrant 2
						{
							// The same test on the second-quadrant bearing. With sangle 120 and
							// sweepangle 60, a sensor at bearing 134 links; one at bearing 179
							// does not link to a locator with sangle 0 and sweepangle 90.
							if(sangley1>= locator.sangle && sangley1 <= (locator.sangle + sweepangle) || sangley1 + 360 <= (locator.sangle + sweepangle))
							{
								ws.Connections.Add(new networkdll.AnchorMobility.WirelessSensorConnection(locator,ws,locator.sangle)); //if conitons are true, they are connected.
							}
						}
						else if (ws.x <= locator.x && ws.y < locator.y) //Quadrant 3
						{
							// Example: bearing 224 links to a locator with sangle 200 and
							// sweepangle 45, since 224 lies in 200 to 245.
							if(sanglex1>= locator.sangle && sanglex1 <= (locator.sangle + sweepangle) || sanglex1 + 360 <= (locator.sangle + sweepangle))
							{
								ws.Connections.Add(new networkdll.AnchorMobility.WirelessSensorConnection(locator,ws,locator.sangle)); //if conitons are true, they are connected.
							}
						}
						else if (ws.x > locator.x && ws.y < locator.y) //Quadrant 4
						{
							// Fourth-quadrant bearings sit just below the wrap. Bearing 314 links
							// for sangle 300 and sweepangle 30, and also for sangle 310 and
							// sweepangle 60, whose band of 310 to 370 spans 360.
							if(sangley2>= locator.sangle && sangley2 <= (locator.sangle + sweepangle) || sangley2 + 360 <= (locator.sangle + sweepangle))
							{
								ws.Connections.Add(new networkdll.AnchorMobility.WirelessSensorConnection(locator,ws,locator.sangle));//if conitons are true, they are connected.
							}
						}
					}

				}
			}//one

		}//end of function
		
		/// <summary>
		/// Turns every link into a beacon stored on the sensor itself. For each connection it
		/// appends an AnchorPacket carrying the linked locator's id, x, y and sangle. After a fresh
		/// connect, a sensor ends with one packet per link, in link order.
		/// </summary>
		public void send ( ArrayList asensor)
		{
			foreach(networkdll.AnchorMobility.WirelessSensor ws in asensor) // sending beacons from locators to sensor
			{
				foreach(networkdll.AnchorMobility.WirelessSensorConnection wsc in ws.Connections )
				{
					// The packet reads the locator's sangle at send time, which is the value
					// connect just assigned; localize rebuilds each sector from the packet's
					// position and sangle.
					ws.apkts.Add(new networkdll.AnchorMobility.AnchorPacket(wsc.sLocator.id,wsc.sLocator.x,wsc.sLocator.y,wsc.sLocator.sangle));
				}
			}
		}// end of function
		/// <summary>
		/// Estimates each sensor's position from its beacons alone. For a sensor with N beacons,
		/// where N is 2 to 8 and that N's checkbox flag is true, it tests each point of a 50 by 50
		/// grid, x and y running from 20 to 510 in steps of 10. It keeps the points that lie inside
		/// all N beacon sectors and takes their integer mean as the estimate. The estimate is
		/// compared with the sensor's true x and y, drawn, and recorded as a row in that N's group,
		/// and all rows and group averages go to the file named by textbox.
		/// </summary>
		public void localize (object sender, PaintEventArgs e,ArrayList asensor, bool checkBox2 ,bool checkBox3,bool checkBox4,bool checkBox5,bool checkBox6,bool checkBox7,bool checkBox8,float locatorRadius,float sweepangle,string textbox)
		{
			// e must be non-null; every dot is drawn onto its Graphics.
			System.Drawing.Graphics g = e.Graphics;
			System.Drawing.Brush brush  = System.Drawing.Brushes.Blue;
			// Each resultN collects one row per localized sensor that heard N locators, and each
			// resultN_1 holds that group's summary line. Both stay empty when no sensor of the
			// group was localized, which leaves an empty section in the file.
			string result8 ="";
			string result7 ="";
			string result6 ="";
			string result5 ="";
			string result4 ="";
			string result3 ="";
			string result2 ="";
			string result8_1 = "";
			string result7_1 ="";
			string result6_1 ="";
			string result5_1 ="";
			string result4_1 ="";
			string result3_1 ="";
			string result2_1 ="";
			

			// p is the sensor's position in asensor. It advances for every sensor, localized or
			// not, so the Node column matches list order.
			int p= 0;
			// Timing starts here, so it covers the grid searches and drawing but not connect or
			// send; one tick is 100 nanoseconds.
			long StartTime = System.DateTime.Now.Ticks;
			// Each counter pair is numbered by its beacon count: i8/tot8 belong to eight
			// beacons, i7/tot7 to seven, and so on down to i2/tot2 for two. Each i counts the
			// sensors localized in that group, and each tot sums their truncated errors.
			int tot2 = 0;
			int i2 = 0;
			int tot3 = 0;
			int i3 = 0;
			int tot4 = 0;
			int i4 = 0;
			int tot5 = 0;
			int i5 = 0;
			int tot6 = 0;
			int i6 = 0;
			int tot7 = 0;
			int i7 = 0;
			int tot8 = 0;
			int i8 = 0;
			// The foreach casts every element to WirelessSensor and throws on any other type.
			foreach(networkdll.AnchorMobility.WirelessSensor ws in asensor)
			{
				// Nine slots, or one per beacon when more arrived, hold the beacons in arrival
				// order.
				int[] pktID = new int[Math.Max(9, ws.apkts.Count)];
				int[] pktx = new int[Math.Max(9, ws.apkts.Count)];
				int[] pkty= new int[Math.Max(9, ws.apkts.Count)];
				int[] pktsangle = new int[Math.Max(9, ws.apkts.Count)];
				// ap counts the beacons copied so far. Slots past the last beacon stay 0, and no
				// search reads them, because each search reads only its group's first N slots.
				int ap = 0;

				// Every group test below sits inside this packet loop, but each one requires ap to
				// equal its beacon count. So a search fires only on the iteration that copies the
				// last beacon, once all N slots hold data. A sensor with 0, 1 or more than 8
				// beacons matches no group and never appears in the file.
				foreach(networkdll.AnchorMobility.AnchorPacket pkt in ws.apkts)
				{
					pktID[ap]= pkt.ID;
					pktx[ap]= pkt.x;
					pkty[ap]= pkt.y;
					pktsangle[ap] = pkt.sangle;
					ap++;

					// Eight-beacon group, run only when checkBox8 is true.
					if(checkBox8 == true)
					{
						// Both tests are needed: Count picks the group, and ap == 8 delays the
						// search until all eight beacons are copied. With eight beacons, the first
						// seven iterations skip this block and the eighth runs it.
						if(ws.apkts.Count == 8 && ap == 8 )
						{
							// getx and gety walk the grid, h counts grid points lying in every
							// sector, and x_est and y_est sum those points' coordinates for the
							// mean.
							int gety = 20, h = 0,x_est = 0, y_est = 0, fy = 1;
							// fy runs from 1 to 50, so gety takes 20, 30 and so on up to 510; getx
							// does the same within each row, giving 2500 candidate points per
							// sensor.
							while(fy < 51)
							{
								int getx = 20, fx=1;
								while(fx<51)
								{
									// count is reset for each point and ends as the number of
									// beacons whose sector contains it.
									int count = 0;
									// Distance from each beacon's locator to the grid point, the
									// same measure connect used between locator and sensor.
									float hypt0 = (float) Math.Sqrt(Math.Pow(pktx[0] - getx, 2) + Math.Pow(pkty[0] - gety,2));
									float hypt1 = (float) Math.Sqrt(Math.Pow(pktx[1] - getx, 2) + Math.Pow(pkty[1] - gety,2));
									float hypt2 = (float) Math.Sqrt(Math.Pow(pktx[2] - getx, 2) + Math.Pow(pkty[2] - gety,2));
									float hypt3 = (float) Math.Sqrt(Math.Pow(pktx[3] - getx, 2) + Math.Pow(pkty[3] - gety,2));
									float hypt4 = (float) Math.Sqrt(Math.Pow(pktx[4] - getx, 2) + Math.Pow(pkty[4] - gety,2));
									float hypt5 = (float) Math.Sqrt(Math.Pow(pktx[5] - getx, 2) + Math.Pow(pkty[5] - gety,2));
									float hypt6 = (float) Math.Sqrt(Math.Pow(pktx[6] - getx, 2) + Math.Pow(pkty[6] - gety,2));
									float hypt7 = (float) Math.Sqrt(Math.Pow(pktx[7] - getx, 2) + Math.Pow(pkty[7] - gety,2));

									// Each beacon block repeats connect's range and sector test
									// with the grid point in place of the sensor. A point exactly
									// on the beacon gives 0/0, which is NaN. Every comparison with
									// NaN is false, so that point is not counted for that beacon.
									if(hypt0 <= locatorRadius)
									{
										// Unlike in connect, these bearings are not floored. So a
										// grid point and a sensor at the same spot can land on
										// opposite sides of a sector edge: at (10,10) from (0,0)
										// this gives 44.77 where connect gave 44, and only
										// connect's value fits a sector from 0 with sweep 44.5.
										float tx= (float)(Math.Acos(Math.Abs(pktx[0] - getx) / hypt0) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[0] - gety) / hypt0) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										// The quadrant split and the wrap test match connect, so
										// the four branches again cover every position.
										if(getx >= pktx[0] && gety >= pkty[0])
										{
											if( (tx >= pktsangle[0]) && tx <= (pktsangle[0] + sweepangle) || tx + 360 <= (pktsangle[0] + sweepangle) )
												count++;
										}
										else if(getx < pktx[0] && gety >= pkty[0])
										{
											if( (sy >= pktsangle[0]) && sy <= (pktsangle[0] + sweepangle) || sy + 360 <= (pktsangle[0] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[0] && gety < pkty[0])
										{
											if( (sx >= pktsangle[0]) && sx <= (pktsangle[0] + sweepangle) || sx + 360 <= (pktsangle[0] + sweepangle) )
												count++;
										}
										else if(getx > pktx[0] && gety < pkty[0])
										{
											if( (syy >= pktsangle[0]) && syy <= (pktsangle[0] + sweepangle) || syy + 360 <= (pktsangle[0] + sweepangle) )
												count++;
										}
									}
									// Beacons 1 through 7 repeat the same test on their own slot,
									// and each adds at most one to count.
									if(hypt1 <= locatorRadius)
									{
										float tx= (float)(Math.Acos(Math.Abs(pktx[1] - getx) / hypt1) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[1] - gety) / hypt1) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										if(getx >= pktx[1] && gety >= pkty[1])
										{
											if( (tx >= pktsangle[1]) && tx <= (pktsangle[1] + sweepangle) || tx + 360 <= (pktsangle[1] + sweepangle) )
												count++;
										}
										else if(getx < pktx[1] && gety >= pkty[1])
										{
											if( (sy >= pktsangle[1]) && sy <= (pktsangle[1] + sweepangle) || sy + 360 <= (pktsangle[1] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[1] && gety < pkty[1])
										{
											if( (sx >= pktsangle[1]) && sx <= (pktsangle[1] + sweepangle) || sx + 360 <= (pktsangle[1] + sweepangle) )
												count++;
										}
										else if(getx > pktx[1] && gety < pkty[1])
										{
											if( (syy >= pktsangle[1]) && syy <= (pktsangle[1] + sweepangle) || syy + 360 <= (pktsangle[1] + sweepangle) )
												count++;
										}
									}
									// Third beacon of the eight, tested against slot 2.
									if(hypt2 <= locatorRadius)
									{
										float tx= (float)(Math.Acos(Math.Abs(pktx[2] - getx) / hypt2) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[2] - gety) / hypt2) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										if(getx >= pktx[2] && gety >= pkty[2])
										{
											if( (tx >= pktsangle[2]) && tx <= (pktsangle[2] + sweepangle) || tx + 360 <= (pktsangle[2] + sweepangle) )
												count++;
										}
										else if(getx < pktx[2] && gety >= pkty[2])
										{
											if( (sy >= pktsangle[2]) && sy <= (pktsangle[2] + sweepangle) || sy + 360 <= (pktsangle[2] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[2] && gety < pkty[2])
										{
											if( (sx >= pktsangle[2]) && sx <= (pktsangle[2] + sweepangle) || sx + 360 <= (pktsangle[2] + sweepangle) )
												count++;
										}
										else if(getx > pktx[2] && gety < pkty[2])
										{
											if( (syy >= pktsangle[2]) && syy <= (pktsangle[2] + sweepangle) || syy + 360 <= (pktsangle[2] + sweepangle) )
												count++;
										}
									}
									// Fourth beacon, slot 3; like the others, it is tested even if
									// count can no longer reach eight.
									if(hypt3 <= locatorRadius)
									{
										float tx= (float)(Math.Acos(Math.Abs(pktx[3] - getx) / hypt3) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[3] - gety) / hypt3) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										if(getx >= pktx[3] && gety >= pkty[3])
										{
											if( (tx >= pktsangle[3]) && tx <= (pktsangle[3] + sweepangle) || tx + 360 <= (pktsangle[3] + sweepangle) )
												count++;
										}
										else if(getx < pktx[3] && gety >= pkty[3])
										{
											if( (sy >= pktsangle[3]) && sy <= (pktsangle[3] + sweepangle) || sy + 360 <= (pktsangle[3] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[3] && gety < pkty[3])
										{
											if( (sx >= pktsangle[3]) && sx <= (pktsangle[3] + sweepangle) || sx + 360 <= (pktsangle[3] + sweepangle) )
												count++;
										}
										else if(getx > pktx[3] && gety < pkty[3])
										{
											if( (syy >= pktsangle[3]) && syy <= (pktsangle[3] + sweepangle) || syy + 360 <= (pktsangle[3] + sweepangle) )
												count++;
										}
									}
									// Fifth beacon, slot 4.
									if(hypt4 <= locatorRadius)
									{
										float tx= (float)(Math.Acos(Math.Abs(pktx[4] - getx) / hypt4) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[4] - gety) / hypt4) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										if(getx >= pktx[4] && gety >= pkty[4])
										{
											if( (tx >= pktsangle[4]) && tx <= (pktsangle[4] + sweepangle) || tx + 360 <= (pktsangle[4] + sweepangle) )
												count++;
										}
										else if(getx < pktx[4] && gety >= pkty[4])
										{
											if( (sy >= pktsangle[4]) && sy <= (pktsangle[4] + sweepangle) || sy + 360 <= (pktsangle[4] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[4] && gety < pkty[4])
										{
											if( (sx >= pktsangle[4]) && sx <= (pktsangle[4] + sweepangle) || sx + 360 <= (pktsangle[4] + sweepangle) )
												count++;
										}
										else if(getx > pktx[4] && gety < pkty[4])
										{
											if( (syy >= pktsangle[4]) && syy <= (pktsangle[4] + sweepangle) || syy + 360 <= (pktsangle[4] + sweepangle) )
												count++;
										}
									}
									// Sixth beacon, slot 5.
									if(hypt5 <= locatorRadius)
									{
										float tx= (float)(Math.Acos(Math.Abs(pktx[5] - getx) / hypt5) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[5] - gety) / hypt5) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										if(getx >= pktx[5] && gety >= pkty[5])
										{
											if( (tx >= pktsangle[5]) && tx <= (pktsangle[5] + sweepangle) || tx + 360 <= (pktsangle[5] + sweepangle) )
												count++;
										}
										else if(getx < pktx[5] && gety >= pkty[5])
										{
											if( (sy >= pktsangle[5]) && sy <= (pktsangle[5] + sweepangle) || sy + 360 <= (pktsangle[5] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[5] && gety < pkty[5])
										{
											if( (sx >= pktsangle[5]) && sx <= (pktsangle[5] + sweepangle) || sx + 360 <= (pktsangle[5] + sweepangle) )
												count++;
										}
										else if(getx > pktx[5] && gety < pkty[5])
										{
											if( (syy >= pktsangle[5]) && syy <= (pktsangle[5] + sweepangle) || syy + 360 <= (pktsangle[5] + sweepangle) )
												count++;
										}
									}
									// Seventh beacon, slot 6.
									if(hypt6 <= locatorRadius)
									{
										float tx= (float)(Math.Acos(Math.Abs(pktx[6] - getx) / hypt6) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[6] - gety) / hypt6) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										if(getx >= pktx[6] && gety >= pkty[6])
										{
											if( (tx >= pktsangle[6]) && tx <= (pktsangle[6] + sweepangle) || tx + 360 <= (pktsangle[6] + sweepangle) )
												count++;
										}
										else if(getx < pktx[6] && gety >= pkty[6])
										{
											if( (sy >= pktsangle[6]) && sy <= (pktsangle[6] + sweepangle) || sy + 360 <= (pktsangle[6] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[6] && gety < pkty[6])
										{
											if( (sx >= pktsangle[6]) && sx <= (pktsangle[6] + sweepangle) || sx + 360 <= (pktsangle[6] + sweepangle) )
												count++;
										}
										else if(getx > pktx[6] && gety < pkty[6])
										{
											if( (syy >= pktsangle[6]) && syy <= (pktsangle[6] + sweepangle) || syy + 360 <= (pktsangle[6] + sweepangle) )
												count++;
										}
									}
									// Eighth and last beacon, slot 7; this is the highest slot any
									// search reads.
									if(hypt7 <= locatorRadius)
									{
										float tx= (float)(Math.Acos(Math.Abs(pktx[7] - getx) / hypt7) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[7] - gety) / hypt7) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										if(getx >= pktx[7] && gety >= pkty[7])
										{
											if( (tx >= pktsangle[7]) && tx <= (pktsangle[7] + sweepangle) || tx + 360 <= (pktsangle[7] + sweepangle) )
												count++;
										}
										else if(getx < pktx[7] && gety >= pkty[7])
										{
											if( (sy >= pktsangle[7]) && sy <= (pktsangle[7] + sweepangle) || sy + 360 <= (pktsangle[7] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[7] && gety < pkty[7])
										{
											if( (sx >= pktsangle[7]) && sx <= (pktsangle[7] + sweepangle) || sx + 360 <= (pktsangle[7] + sweepangle) )
												count++;
										}
										else if(getx > pktx[7] && gety < pkty[7])
										{
											if( (syy >= pktsangle[7]) && syy <= (pktsangle[7] + sweepangle) || syy + 360 <= (pktsangle[7] + sweepangle) )
												count++;
										}
									}
									// A point counts only when it lies in all eight sectors. A
									// point inside seven of them is dropped entirely, not
									// weighted.
									if(count == 8)
									{
										h++;
										x_est = x_est + getx;
										y_est = y_est + gety;
									}
									// The grid step is 10 in both axes, so points outside 20 to
									// 510 are never candidates, and a sensor outside that box can
									// only be estimated to a point inside it.
									getx=getx + 10;
									fx++;			
								} //end of for loop 51
								gety= gety + 10;
								fy++;
							}//end of for loop 51

							// h is 0 when no grid point lies in every sector. The sensor then gets
							// no row and no dot, leaves i8 and tot8 unchanged, and never reaches
							// the division below.
							if(h !=0)
							{
								// Integer division truncates the mean. Example: matches at
								// (100,200), (110,200) and (100,210) give h = 3, x_est/h = 310/3 =
								// 103 and y_est/h = 610/3 = 203. With the sensor at (105,206),
								// that gives Ex = 2 and Ey = 3.
								int Ex = Math.Abs(x_est/h - ws.x);
								int Ey = Math.Abs(y_est/h - ws.y);
								i8++;
								// The error is truncated too: in that example, sqrt(4 + 9) = 3.6,
								// which adds 3 to tot8.
								tot8 = tot8 + ( (int)Math.Sqrt(Ex * Ex + Ey * Ey) );
								// Row layout: an empty first cell under the LHs header, then p,
								// estimated x and y, actual x and y, Ex, Ey and the truncated
								// error.
								result8 = result8 + "," + p + ","+ (x_est/h)+"," + (y_est/h) + "," + ws.x + "," + ws.y + "," + Ex +"," + Ey+"," + ((int)Math.Sqrt(Ex * Ex + Ey * Ey)) + "\n";
								// A 10 by 10 dot centred on the estimate; only a sensor that got a
								// row is drawn.
								g.FillEllipse(brush, x_est/h - 5  , y_est/h - 5 , 10, 10);
							}
						}
						// This summary is rebuilt on each later packet iteration once any
						// eight-beacon sensor is localized, so its final value covers all of them.
						// The average uses integer division: tot8 = 25 over i8 = 4 prints 6.
						if(i8 != 0)
							result8_1 = ","+i8+",,,, Average Localization Error ="+tot8/i8+"\n";
					}
                    // The same search for sensors that heard exactly seven locators; results go to
                    // i7, tot7 and result7.
                    if(checkBox7 == true)
					{
						// Waits for all seven beacons to be copied, as the eight-beacon test does.
						if(ws.apkts.Count == 7 && ap == 7 )
						{
							int gety = 20, h = 0,x_est = 0, y_est = 0, fy = 1;
							while(fy < 51)
							{
								int getx = 20, fx=1;
								while(fx<51)
								{
									int count = 0;
									// Only slots 0 to 6 are read in this group.
									float hypt0 = (float) Math.Sqrt(Math.Pow(pktx[0] - getx, 2) + Math.Pow(pkty[0] - gety,2));
									float hypt1 = (float) Math.Sqrt(Math.Pow(pktx[1] - getx, 2) + Math.Pow(pkty[1] - gety,2));
									float hypt2 = (float) Math.Sqrt(Math.Pow(pktx[2] - getx, 2) + Math.Pow(pkty[2] - gety,2));
									float hypt3 = (float) Math.Sqrt(Math.Pow(pktx[3] - getx, 2) + Math.Pow(pkty[3] - gety,2));
									float hypt4 = (float) Math.Sqrt(Math.Pow(pktx[4] - getx, 2) + Math.Pow(pkty[4] - gety,2));
									float hypt5 = (float) Math.Sqrt(Math.Pow(pktx[5] - getx, 2) + Math.Pow(pkty[5] - gety,2));
									float hypt6 = (float) Math.Sqrt(Math.Pow(pktx[6] - getx, 2) + Math.Pow(pkty[6] - gety,2));

									if(hypt0 <= locatorRadius)
									{
										float tx= (float)(Math.Acos(Math.Abs(pktx[0] - getx) / hypt0) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[0] - gety) / hypt0) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										if(getx >= pktx[0] && gety >= pkty[0])
										{
											if( (tx >= pktsangle[0]) && tx <= (pktsangle[0] + sweepangle) || tx + 360 <= (pktsangle[0] + sweepangle) )
												count++;
										}
										else if(getx < pktx[0] && gety >= pkty[0])
										{
											if( (sy >= pktsangle[0]) && sy <= (pktsangle[0] + sweepangle) || sy + 360 <= (pktsangle[0] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[0] && gety < pkty[0])
										{
											if( (sx >= pktsangle[0]) && sx <= (pktsangle[0] + sweepangle) || sx + 360 <= (pktsangle[0] + sweepangle) )
												count++;
										}
										else if(getx > pktx[0] && gety < pkty[0])
										{
											if( (syy >= pktsangle[0]) && syy <= (pktsangle[0] + sweepangle) || syy + 360 <= (pktsangle[0] + sweepangle) )
												count++;
										}
									}
									if(hypt1 <= locatorRadius)
									{
										float tx= (float)(Math.Acos(Math.Abs(pktx[1] - getx) / hypt1) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[1] - gety) / hypt1) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										if(getx >= pktx[1] && gety >= pkty[1])
										{
											if( (tx >= pktsangle[1]) && tx <= (pktsangle[1] + sweepangle) || tx + 360 <= (pktsangle[1] + sweepangle) )
												count++;
										}
										else if(getx < pktx[1] && gety >= pkty[1])
										{
											if( (sy >= pktsangle[1]) && sy <= (pktsangle[1] + sweepangle) || sy + 360 <= (pktsangle[1] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[1] && gety < pkty[1])
										{
											if( (sx >= pktsangle[1]) && sx <= (pktsangle[1] + sweepangle) || sx + 360 <= (pktsangle[1] + sweepangle) )
												count++;
										}
										else if(getx > pktx[1] && gety < pkty[1])
										{
											if( (syy >= pktsangle[1]) && syy <= (pktsangle[1] + sweepangle) || syy + 360 <= (pktsangle[1] + sweepangle) )
												count++;
										}
									}
									if(hypt2 <= locatorRadius)
									{
										float tx= (float)(Math.Acos(Math.Abs(pktx[2] - getx) / hypt2) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[2] - gety) / hypt2) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										if(getx >= pktx[2] && gety >= pkty[2])
										{
											if( (tx >= pktsangle[2]) && tx <= (pktsangle[2] + sweepangle) || tx + 360 <= (pktsangle[2] + sweepangle) )
												count++;
										}
										else if(getx < pktx[2] && gety >= pkty[2])
										{
											if( (sy >= pktsangle[2]) && sy <= (pktsangle[2] + sweepangle) || sy + 360 <= (pktsangle[2] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[2] && gety < pkty[2])
										{
											if( (sx >= pktsangle[2]) && sx <= (pktsangle[2] + sweepangle) || sx + 360 <= (pktsangle[2] + sweepangle) )
												count++;
										}
										else if(getx > pktx[2] && gety < pkty[2])
										{
											if( (syy >= pktsangle[2]) && syy <= (pktsangle[2] + sweepangle) || syy + 360 <= (pktsangle[2] + sweepangle) )
												count++;
										}
									}
									if(hypt3 <= locatorRadius)
									{
										float tx= (float)(Math.Acos(Math.Abs(pktx[3] - getx) / hypt3) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[3] - gety) / hypt3) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										if(getx >= pktx[3] && gety >= pkty[3])
										{
											if( (tx >= pktsangle[3]) && tx <= (pktsangle[3] + sweepangle) || tx + 360 <= (pktsangle[3] + sweepangle) )
												count++;
										}
										else if(getx < pktx[3] && gety >= pkty[3])
										{
											if( (sy >= pktsangle[3]) && sy <= (pktsangle[3] + sweepangle) || sy + 360 <= (pktsangle[3] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[3] && gety < pkty[3])
										{
											if( (sx >= pktsangle[3]) && sx <= (pktsangle[3] + sweepangle) || sx + 360 <= (pktsangle[3] + sweepangle) )
												count++;
										}
										else if(getx > pktx[3] && gety < pkty[3])
										{
											if( (syy >= pktsangle[3]) && syy <= (pktsangle[3] + sweepangle) || syy + 360 <= (pktsangle[3] + sweepangle) )
												count++;
										}
									}
									if(hypt4 <= locatorRadius)
									{
										float tx= (float)(Math.Acos(Math.Abs(pktx[4] - getx) / hypt4) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[4] - gety) / hypt4) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										if(getx >= pktx[4] && gety >= pkty[4])
										{
											if( (tx >= pktsangle[4]) && tx <= (pktsangle[4] + sweepangle) || tx + 360 <= (pktsangle[4] + sweepangle) )
												count++;
										}
										else if(getx < pktx[4] && gety >= pkty[4])
										{
											if( (sy >= pktsangle[4]) && sy <= (pktsangle[4] + sweepangle) || sy + 360 <= (pktsangle[4] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[4] && gety < pkty[4])
										{
											if( (sx >= pktsangle[4]) && sx <= (pktsangle[4] + sweepangle) || sx + 360 <= (pktsangle[4] + sweepangle) )
												count++;
										}
										else if(getx > pktx[4] && gety < pkty[4])
										{
											if( (syy >= pktsangle[4]) && syy <= (pktsangle[4] + sweepangle) || syy + 360 <= (pktsangle[4] + sweepangle) )
												count++;
										}
									}
									if(hypt5 <= locatorRadius)
									{
										float tx= (float)(Math.Acos(Math.Abs(pktx[5] - getx) / hypt5) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[5] - gety) / hypt5) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										if(getx >= pktx[5] && gety >= pkty[5])
										{
											if( (tx >= pktsangle[5]) && tx <= (pktsangle[5] + sweepangle) || tx + 360 <= (pktsangle[5] + sweepangle) )
												count++;
										}
										else if(getx < pktx[5] && gety >= pkty[5])
										{
											if( (sy >= pktsangle[5]) && sy <= (pktsangle[5] + sweepangle) || sy + 360 <= (pktsangle[5] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[5] && gety < pkty[5])
										{
											if( (sx >= pktsangle[5]) && sx <= (pktsangle[5] + sweepangle) || sx + 360 <= (pktsangle[5] + sweepangle) )
												count++;
										}
										else if(getx > pktx[5] && gety < pkty[5])
										{
											if( (syy >= pktsangle[5]) && syy <= (pktsangle[5] + sweepangle) || syy + 360 <= (pktsangle[5] + sweepangle) )
												count++;
										}
									}
									if(hypt6 <= locatorRadius)
									{
										float tx= (float)(Math.Acos(Math.Abs(pktx[6] - getx) / hypt6) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[6] - gety) / hypt6) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										if(getx >= pktx[6] && gety >= pkty[6])
										{
											if( (tx >= pktsangle[6]) && tx <= (pktsangle[6] + sweepangle) || tx + 360 <= (pktsangle[6] + sweepangle) )
												count++;
										}
										else if(getx < pktx[6] && gety >= pkty[6])
										{
											if( (sy >= pktsangle[6]) && sy <= (pktsangle[6] + sweepangle) || sy + 360 <= (pktsangle[6] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[6] && gety < pkty[6])
										{
											if( (sx >= pktsangle[6]) && sx <= (pktsangle[6] + sweepangle) || sx + 360 <= (pktsangle[6] + sweepangle) )
												count++;
										}
										else if(getx > pktx[6] && gety < pkty[6])
										{
											if( (syy >= pktsangle[6]) && syy <= (pktsangle[6] + sweepangle) || syy + 360 <= (pktsangle[6] + sweepangle) )
												count++;
										}
									}
									// All seven sectors must contain the point.
									if(count == 7)
									{
										h++;
										x_est = x_est + getx;
										y_est = y_est + gety;
									}
									getx=getx + 10;
									fx++;			
								} //end of for loop 51
								gety= gety + 10;
								fy++;
							}//end of for loop 51

							// Recording and drawing match the eight-beacon case, using the
							// seven-beacon counters.
							if(h !=0)
							{
								int Ex = Math.Abs(x_est/h - ws.x);
								int Ey = Math.Abs(y_est/h - ws.y);
								i7++;
								tot7 = tot7 + ( (int)Math.Sqrt(Ex * Ex + Ey * Ey) );
								result7 = result7 + "," + p + ","+ (x_est/h)+"," + (y_est/h) + "," + ws.x + "," + ws.y + "," + Ex +"," + Ey+"," + ((int)Math.Sqrt(Ex * Ex + Ey * Ey)) + "\n";
								g.FillEllipse(brush, x_est/h -5 , y_est/h-5 , 10, 10);
							}
						}
						// Seven-beacon summary, rebuilt the same way with integer averaging.
						if(i7 != 0)
							result7_1 = ","+i7+",,,, Average Localization Error ="+tot7/i7+"\n";
					}
                    // The same search for exactly six beacons; results go to i6, tot6 and result6.
                    if(checkBox6 == true)
					{
						// Fires once the sixth beacon is copied; slots 0 to 5 are read.
						if(ws.apkts.Count == 6 && ap == 6 )
						{
							int gety = 20, h = 0,x_est = 0, y_est = 0, fy = 1;
							while(fy < 51)
							{
								int getx = 20, fx=1;
								while(fx<51)
								{
									int count = 0;
									float hypt0 = (float) Math.Sqrt(Math.Pow(pktx[0] - getx, 2) + Math.Pow(pkty[0] - gety,2));
									float hypt1 = (float) Math.Sqrt(Math.Pow(pktx[1] - getx, 2) + Math.Pow(pkty[1] - gety,2));
									float hypt2 = (float) Math.Sqrt(Math.Pow(pktx[2] - getx, 2) + Math.Pow(pkty[2] - gety,2));
									float hypt3 = (float) Math.Sqrt(Math.Pow(pktx[3] - getx, 2) + Math.Pow(pkty[3] - gety,2));
									float hypt4 = (float) Math.Sqrt(Math.Pow(pktx[4] - getx, 2) + Math.Pow(pkty[4] - gety,2));
									float hypt5 = (float) Math.Sqrt(Math.Pow(pktx[5] - getx, 2) + Math.Pow(pkty[5] - gety,2));

									if(hypt0 <= locatorRadius)
									{
										float tx= (float)(Math.Acos(Math.Abs(pktx[0] - getx) / hypt0) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[0] - gety) / hypt0) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										if(getx >= pktx[0] && gety >= pkty[0])
										{
											if( (tx >= pktsangle[0]) && tx <= (pktsangle[0] + sweepangle) || tx + 360 <= (pktsangle[0] + sweepangle) )
												count++;
										}
										else if(getx < pktx[0] && gety >= pkty[0])
										{
											if( (sy >= pktsangle[0]) && sy <= (pktsangle[0] + sweepangle) || sy + 360 <= (pktsangle[0] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[0] && gety < pkty[0])
										{
											if( (sx >= pktsangle[0]) && sx <= (pktsangle[0] + sweepangle) || sx + 360 <= (pktsangle[0] + sweepangle) )
												count++;
										}
										else if(getx > pktx[0] && gety < pkty[0])
										{
											if( (syy >= pktsangle[0]) && syy <= (pktsangle[0] + sweepangle) || syy + 360 <= (pktsangle[0] + sweepangle) )
												count++;
										}
									}
									if(hypt1 <= locatorRadius)
									{
										float tx= (float)(Math.Acos(Math.Abs(pktx[1] - getx) / hypt1) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[1] - gety) / hypt1) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										if(getx >= pktx[1] && gety >= pkty[1])
										{
											if( (tx >= pktsangle[1]) && tx <= (pktsangle[1] + sweepangle) || tx + 360 <= (pktsangle[1] + sweepangle) )
												count++;
										}
										else if(getx < pktx[1] && gety >= pkty[1])
										{
											if( (sy >= pktsangle[1]) && sy <= (pktsangle[1] + sweepangle) || sy + 360 <= (pktsangle[1] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[1] && gety < pkty[1])
										{
											if( (sx >= pktsangle[1]) && sx <= (pktsangle[1] + sweepangle) || sx + 360 <= (pktsangle[1] + sweepangle) )
												count++;
										}
										else if(getx > pktx[1] && gety < pkty[1])
										{
											if( (syy >= pktsangle[1]) && syy <= (pktsangle[1] + sweepangle) || syy + 360 <= (pktsangle[1] + sweepangle) )
												count++;
										}
									}
									if(hypt2 <= locatorRadius)
									{
										float tx= (float)(Math.Acos(Math.Abs(pktx[2] - getx) / hypt2) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[2] - gety) / hypt2) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										if(getx >= pktx[2] && gety >= pkty[2])
										{
											if( (tx >= pktsangle[2]) && tx <= (pktsangle[2] + sweepangle) || tx + 360 <= (pktsangle[2] + sweepangle) )
												count++;
										}
										else if(getx < pktx[2] && gety >= pkty[2])
										{
											if( (sy >= pktsangle[2]) && sy <= (pktsangle[2] + sweepangle) || sy + 360 <= (pktsangle[2] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[2] && gety < pkty[2])
										{
											if( (sx >= pktsangle[2]) && sx <= (pktsangle[2] + sweepangle) || sx + 360 <= (pktsangle[2] + sweepangle) )
												count++;
										}
										else if(getx > pktx[2] && gety < pkty[2])
										{
											if( (syy >= pktsangle[2]) && syy <= (pktsangle[2] + sweepangle) || syy + 360 <= (pktsangle[2] + sweepangle) )
												count++;
										}
									}
									if(hypt3 <= locatorRadius)
									{
										float tx= (float)(Math.Acos(Math.Abs(pktx[3] - getx) / hypt3) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[3] - gety) / hypt3) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										if(getx >= pktx[3] && gety >= pkty[3])
										{
											if( (tx >= pktsangle[3]) && tx <= (pktsangle[3] + sweepangle) || tx + 360 <= (pktsangle[3] + sweepangle) )
												count++;
										}
										else if(getx < pktx[3] && gety >= pkty[3])
										{
											if( (sy >= pktsangle[3]) && sy <= (pktsangle[3] + sweepangle) || sy + 360 <= (pktsangle[3] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[3] && gety < pkty[3])
										{
											if( (sx >= pktsangle[3]) && sx <= (pktsangle[3] + sweepangle) || sx + 360 <= (pktsangle[3] + sweepangle) )
												count++;
										}
										else if(getx > pktx[3] && gety < pkty[3])
										{
											if( (syy >= pktsangle[3]) && syy <= (pktsangle[3] + sweepangle) || syy + 360 <= (pktsangle[3] + sweepangle) )
												count++;
										}
									}
									if(hypt4 <= locatorRadius)
									{
										float tx= (float)(Math.Acos(Math.Abs(pktx[4] - getx) / hypt4) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[4] - gety) / hypt4) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										if(getx >= pktx[4] && gety >= pkty[4])
										{
											if( (tx >= pktsangle[4]) && tx <= (pktsangle[4] + sweepangle) || tx + 360 <= (pktsangle[4] + sweepangle) )
												count++;
										}
										else if(getx < pktx[4] && gety >= pkty[4])
										{
											if( (sy >= pktsangle[4]) && sy <= (pktsangle[4] + sweepangle) || sy + 360 <= (pktsangle[4] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[4] && gety < pkty[4])
										{
											if( (sx >= pktsangle[4]) && sx <= (pktsangle[4] + sweepangle) || sx + 360 <= (pktsangle[4] + sweepangle) )
												count++;
										}
										else if(getx > pktx[4] && gety < pkty[4])
										{
											if( (syy >= pktsangle[4]) && syy <= (pktsangle[4] + sweepangle) || syy + 360 <= (pktsangle[4] + sweepangle) )
												count++;
										}
									}
									if(hypt5 <= locatorRadius)
									{
										float tx= (float)(Math.Acos(Math.Abs(pktx[5] - getx) / hypt5) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[5] - gety) / hypt5) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										if(getx >= pktx[5] && gety >= pkty[5])
										{
											if( (tx >= pktsangle[5]) && tx <= (pktsangle[5] + sweepangle) || tx + 360 <= (pktsangle[5] + sweepangle) )
												count++;
										}
										else if(getx < pktx[5] && gety >= pkty[5])
										{
											if( (sy >= pktsangle[5]) && sy <= (pktsangle[5] + sweepangle) || sy + 360 <= (pktsangle[5] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[5] && gety < pkty[5])
										{
											if( (sx >= pktsangle[5]) && sx <= (pktsangle[5] + sweepangle) || sx + 360 <= (pktsangle[5] + sweepangle) )
												count++;
										}
										else if(getx > pktx[5] && gety < pkty[5])
										{
											if( (syy >= pktsangle[5]) && syy <= (pktsangle[5] + sweepangle) || syy + 360 <= (pktsangle[5] + sweepangle) )
												count++;
										}
									}
									// All six sectors must contain the point.
									if(count == 6)
									{
										h++;
										x_est = x_est + getx;
										y_est = y_est + gety;
									}
									getx=getx + 10;
									fx++;			
								} //end of for loop 51
								gety= gety + 10;
								fy++;
							}//end of for loop 51

							// A sensor whose six sectors share no grid point is left out of the
							// file and is not drawn.
							if(h !=0)
							{
								int Ex = Math.Abs(x_est/h - ws.x);
								int Ey = Math.Abs(y_est/h - ws.y);
								i6++;
								tot6 = tot6 + ( (int)Math.Sqrt(Ex * Ex + Ey * Ey) );
								result6 = result6 + "," + p + ","+ (x_est/h)+"," + (y_est/h) + "," + ws.x + "," + ws.y + "," + Ex +"," + Ey+"," + ((int)Math.Sqrt(Ex * Ex + Ey * Ey)) + "\n";
								g.FillEllipse(brush, x_est/h -5 , y_est/h-5 , 10, 10);
							}
						}
						// Six-beacon summary line with the integer average of truncated errors.
						if(i6 != 0)
							result6_1 = ","+i6+",,,, Average Localization Error ="+tot6/i6+"\n";
					}
                    // The same search for exactly five beacons; results go to i5, tot5 and
                    // result5.
                    if(checkBox5 == true)
					{
						// Fires once the fifth beacon is copied; slots 0 to 4 are read.
						if(ws.apkts.Count == 5 && ap == 5)
						{
							int gety = 20, h = 0,x_est = 0, y_est = 0, fy = 1;
							while(fy < 51)
							{
								int getx = 20, fx=1;
								while(fx<51)
								{
									int count = 0;
									float hypt0 = (float) Math.Sqrt(Math.Pow(pktx[0] - getx, 2) + Math.Pow(pkty[0] - gety,2));
									float hypt1 = (float) Math.Sqrt(Math.Pow(pktx[1] - getx, 2) + Math.Pow(pkty[1] - gety,2));
									float hypt2 = (float) Math.Sqrt(Math.Pow(pktx[2] - getx, 2) + Math.Pow(pkty[2] - gety,2));
									float hypt3 = (float) Math.Sqrt(Math.Pow(pktx[3] - getx, 2) + Math.Pow(pkty[3] - gety,2));
									float hypt4 = (float) Math.Sqrt(Math.Pow(pktx[4] - getx, 2) + Math.Pow(pkty[4] - gety,2));

									if(hypt0 <= locatorRadius)
									{
										float tx= (float)(Math.Acos(Math.Abs(pktx[0] - getx) / hypt0) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[0] - gety) / hypt0) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										if(getx >= pktx[0] && gety >= pkty[0])
										{
											if( (tx >= pktsangle[0]) && tx <= (pktsangle[0] + sweepangle) || tx + 360 <= (pktsangle[0] + sweepangle) )
												count++;
										}
										else if(getx < pktx[0] && gety >= pkty[0])
										{
											if( (sy >= pktsangle[0]) && sy <= (pktsangle[0] + sweepangle) || sy + 360 <= (pktsangle[0] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[0] && gety < pkty[0])
										{
											if( (sx >= pktsangle[0]) && sx <= (pktsangle[0] + sweepangle) || sx + 360 <= (pktsangle[0] + sweepangle) )
												count++;
										}
										else if(getx > pktx[0] && gety < pkty[0])
										{
											if( (syy >= pktsangle[0]) && syy <= (pktsangle[0] + sweepangle) || syy + 360 <= (pktsangle[0] + sweepangle) )
												count++;
										}
									}
									if(hypt1 <= locatorRadius)
									{
										float tx= (float)(Math.Acos(Math.Abs(pktx[1] - getx) / hypt1) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[1] - gety) / hypt1) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										if(getx >= pktx[1] && gety >= pkty[1])
										{
											if( (tx >= pktsangle[1]) && tx <= (pktsangle[1] + sweepangle) || tx + 360 <= (pktsangle[1] + sweepangle) )
												count++;
										}
										else if(getx < pktx[1] && gety >= pkty[1])
										{
											if( (sy >= pktsangle[1]) && sy <= (pktsangle[1] + sweepangle) || sy + 360 <= (pktsangle[1] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[1] && gety < pkty[1])
										{
											if( (sx >= pktsangle[1]) && sx <= (pktsangle[1] + sweepangle) || sx + 360 <= (pktsangle[1] + sweepangle) )
												count++;
										}
										else if(getx > pktx[1] && gety < pkty[1])
										{
											if( (syy >= pktsangle[1]) && syy <= (pktsangle[1] + sweepangle) || syy + 360 <= (pktsangle[1] + sweepangle) )
												count++;
										}
									}
									if(hypt2 <= locatorRadius)
									{
										float tx= (float)(Math.Acos(Math.Abs(pktx[2] - getx) / hypt2) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[2] - gety) / hypt2) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										if(getx >= pktx[2] && gety >= pkty[2])
										{
											if( (tx >= pktsangle[2]) && tx <= (pktsangle[2] + sweepangle) || tx + 360 <= (pktsangle[2] + sweepangle) )
												count++;
										}
										else if(getx < pktx[2] && gety >= pkty[2])
										{
											if( (sy >= pktsangle[2]) && sy <= (pktsangle[2] + sweepangle) || sy + 360 <= (pktsangle[2] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[2] && gety < pkty[2])
										{
											if( (sx >= pktsangle[2]) && sx <= (pktsangle[2] + sweepangle) || sx + 360 <= (pktsangle[2] + sweepangle) )
												count++;
										}
										else if(getx > pktx[2] && gety < pkty[2])
										{
											if( (syy >= pktsangle[2]) && syy <= (pktsangle[2] + sweepangle) || syy + 360 <= (pktsangle[2] + sweepangle) )
												count++;
										}
									}
									if(hypt3 <= locatorRadius)
									{
										float tx= (float)(Math.Acos(Math.Abs(pktx[3] - getx) / hypt3) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[3] - gety) / hypt3) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										if(getx >= pktx[3] && gety >= pkty[3])
										{
											if( (tx >= pktsangle[3]) && tx <= (pktsangle[3] + sweepangle) || tx + 360 <= (pktsangle[3] + sweepangle) )
												count++;
										}
										else if(getx < pktx[3] && gety >= pkty[3])
										{
											if( (sy >= pktsangle[3]) && sy <= (pktsangle[3] + sweepangle) || sy + 360 <= (pktsangle[3] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[3] && gety < pkty[3])
										{
											if( (sx >= pktsangle[3]) && sx <= (pktsangle[3] + sweepangle) || sx + 360 <= (pktsangle[3] + sweepangle) )
												count++;
										}
										else if(getx > pktx[3] && gety < pkty[3])
										{
											if( (syy >= pktsangle[3]) && syy <= (pktsangle[3] + sweepangle) || syy + 360 <= (pktsangle[3] + sweepangle) )
												count++;
										}
									}
									if(hypt4 <= locatorRadius)
									{
										float tx= (float)(Math.Acos(Math.Abs(pktx[4] - getx) / hypt4) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[4] - gety) / hypt4) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										if(getx >= pktx[4] && gety >= pkty[4])
										{
											if( (tx >= pktsangle[4]) && tx <= (pktsangle[4] + sweepangle) || tx + 360 <= (pktsangle[4] + sweepangle) )
												count++;
										}
										else if(getx < pktx[4] && gety >= pkty[4])
										{
											if( (sy >= pktsangle[4]) && sy <= (pktsangle[4] + sweepangle) || sy + 360 <= (pktsangle[4] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[4] && gety < pkty[4])
										{
											if( (sx >= pktsangle[4]) && sx <= (pktsangle[4] + sweepangle) || sx + 360 <= (pktsangle[4] + sweepangle) )
												count++;
										}
										else if(getx > pktx[4] && gety < pkty[4])
										{
											if( (syy >= pktsangle[4]) && syy <= (pktsangle[4] + sweepangle) || syy + 360 <= (pktsangle[4] + sweepangle) )
												count++;
										}
									}
									// All five sectors must contain the point.
									if(count == 5)
									{
										h++;
										x_est = x_est + getx;
										y_est = y_est + gety;
									}
									getx=getx + 10;
									fx++;			
								} //end of for loop 51
								gety= gety + 10;
								fy++;
							}//end of for loop 51

							// Results are recorded only when at least one grid point matched.
							if(h !=0)
							{
								int Ex = Math.Abs(x_est/h - ws.x);
								int Ey = Math.Abs(y_est/h - ws.y);
								i5++;
								tot5 = tot5 + ( (int)Math.Sqrt(Ex * Ex + Ey * Ey) );
								result5 = result5 + "," + p + ","+ (x_est/h)+"," + (y_est/h) + "," + ws.x + "," + ws.y + "," + Ex +"," + Ey+"," + ((int)Math.Sqrt(Ex * Ex + Ey * Ey)) + "\n";
								g.FillEllipse(brush, x_est/h -5 , y_est/h-5 , 10, 10);
							}
						}
						// Five-beacon summary line.
						if(i5 != 0)
							result5_1 = ","+i5+",,,, Average Localization Error ="+tot5/i5+"\n";
					}
                    // The same search for exactly four beacons; results go to i4, tot4 and
                    // result4.
                    if(checkBox4 == true)
					{
						// Fires once the fourth beacon is copied; slots 0 to 3 are read.
						if(ws.apkts.Count == 4 && ap == 4 )
						{
							int gety = 20, h = 0,x_est = 0, y_est = 0, fy = 1;
							while(fy < 51)
							{
								int getx = 20, fx=1;
								while(fx<51)
								{
									int count = 0;
									float hypt0 = (float) Math.Sqrt(Math.Pow(pktx[0] - getx, 2) + Math.Pow(pkty[0] - gety,2));
									float hypt1 = (float) Math.Sqrt(Math.Pow(pktx[1] - getx, 2) + Math.Pow(pkty[1] - gety,2));
									float hypt2 = (float) Math.Sqrt(Math.Pow(pktx[2] - getx, 2) + Math.Pow(pkty[2] - gety,2));
									float hypt3 = (float) Math.Sqrt(Math.Pow(pktx[3] - getx, 2) + Math.Pow(pkty[3] - gety,2));

									if(hypt0 <= locatorRadius)
									{
										float tx= (float)(Math.Acos(Math.Abs(pktx[0] - getx) / hypt0) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[0] - gety) / hypt0) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										if(getx >= pktx[0] && gety >= pkty[0])
										{
											if( (tx >= pktsangle[0]) && tx <= (pktsangle[0] + sweepangle) || tx + 360 <= (pktsangle[0] + sweepangle) )
												count++;
										}
										else if(getx < pktx[0] && gety >= pkty[0])
										{
											if( (sy >= pktsangle[0]) && sy <= (pktsangle[0] + sweepangle) || sy + 360 <= (pktsangle[0] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[0] && gety < pkty[0])
										{
											if( (sx >= pktsangle[0]) && sx <= (pktsangle[0] + sweepangle) || sx + 360 <= (pktsangle[0] + sweepangle) )
												count++;
										}
										else if(getx > pktx[0] && gety < pkty[0])
										{
											if( (syy >= pktsangle[0]) && syy <= (pktsangle[0] + sweepangle) || syy + 360 <= (pktsangle[0] + sweepangle) )
												count++;
										}
									}
									if(hypt1 <= locatorRadius)
									{
										float tx= (float)(Math.Acos(Math.Abs(pktx[1] - getx) / hypt1) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[1] - gety) / hypt1) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										if(getx >= pktx[1] && gety >= pkty[1])
										{
											if( (tx >= pktsangle[1]) && tx <= (pktsangle[1] + sweepangle) || tx + 360 <= (pktsangle[1] + sweepangle) )
												count++;
										}
										else if(getx < pktx[1] && gety >= pkty[1])
										{
											if( (sy >= pktsangle[1]) && sy <= (pktsangle[1] + sweepangle) || sy + 360 <= (pktsangle[1] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[1] && gety < pkty[1])
										{
											if( (sx >= pktsangle[1]) && sx <= (pktsangle[1] + sweepangle) || sx + 360 <= (pktsangle[1] + sweepangle) )
												count++;
										}
										else if(getx > pktx[1] && gety < pkty[1])
										{
											if( (syy >= pktsangle[1]) && syy <= (pktsangle[1] + sweepangle) || syy + 360 <= (pktsangle[1] + sweepangle) )
												count++;
										}
									}
									if(hypt2 <= locatorRadius)
									{
										float tx= (float)(Math.Acos(Math.Abs(pktx[2] - getx) / hypt2) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[2] - gety) / hypt2) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										if(getx >= pktx[2] && gety >= pkty[2])
										{
											if( (tx >= pktsangle[2]) && tx <= (pktsangle[2] + sweepangle) || tx + 360 <= (pktsangle[2] + sweepangle) )
												count++;
										}
										else if(getx < pktx[2] && gety >= pkty[2])
										{
											if( (sy >= pktsangle[2]) && sy <= (pktsangle[2] + sweepangle) || sy + 360 <= (pktsangle[2] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[2] && gety < pkty[2])
										{
											if( (sx >= pktsangle[2]) && sx <= (pktsangle[2] + sweepangle) || sx + 360 <= (pktsangle[2] + sweepangle) )
												count++;
										}
										else if(getx > pktx[2] && gety < pkty[2])
										{
											if( (syy >= pktsangle[2]) && syy <= (pktsangle[2] + sweepangle) || syy + 360 <= (pktsangle[2] + sweepangle) )
												count++;
										}
									}
									if(hypt3 <= locatorRadius)
									{
										float tx= (float)(Math.Acos(Math.Abs(pktx[3] - getx) / hypt3) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[3] - gety) / hypt3) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										if(getx >= pktx[3] && gety >= pkty[3])
										{
											if( (tx >= pktsangle[3]) && tx <= (pktsangle[3] + sweepangle) || tx + 360 <= (pktsangle[3] + sweepangle) )
												count++;
										}
										else if(getx < pktx[3] && gety >= pkty[3])
										{
											if( (sy >= pktsangle[3]) && sy <= (pktsangle[3] + sweepangle) || sy + 360 <= (pktsangle[3] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[3] && gety < pkty[3])
										{
											if( (sx >= pktsangle[3]) && sx <= (pktsangle[3] + sweepangle) || sx + 360 <= (pktsangle[3] + sweepangle) )
												count++;
										}
										else if(getx > pktx[3] && gety < pkty[3])
										{
											if( (syy >= pktsangle[3]) && syy <= (pktsangle[3] + sweepangle) || syy + 360 <= (pktsangle[3] + sweepangle) )
												count++;
										}
									}
									// All four sectors must contain the point.
									if(count == 4)
									{
										h++;
										x_est = x_est + getx;
										y_est = y_est + gety;
									}
									getx=getx + 10;
									fx++;			
								} //end of for loop 51
								gety= gety + 10;
								fy++;
							}//end of for loop 51

							if(h !=0)
							{
								int Ex = Math.Abs(x_est/h - ws.x);
								int Ey = Math.Abs(y_est/h - ws.y);
								i4++;
								tot4 = tot4 + ( (int)Math.Sqrt(Ex * Ex + Ey * Ey) );
								result4 = result4 + "," + p + ","+ (x_est/h)+"," + (y_est/h) + "," + ws.x + "," + ws.y + "," + Ex +"," + Ey+"," + ((int)Math.Sqrt(Ex * Ex + Ey * Ey)) + "\n";
								g.FillEllipse(brush, x_est/h -5 , y_est/h-5 , 10, 10);
							}
						}
						// Four-beacon summary line.
						if(i4 != 0)
							result4_1 = ","+i4+",,,, Average Localization Error ="+tot4/i4+"\n";
					}
                    // The same search for exactly three beacons; results go to i3, tot3 and
                    // result3.
                    if(checkBox3 == true)
					{
						// Fires once the third beacon is copied; slots 0 to 2 are read.
						if(ws.apkts.Count == 3 && ap == 3)
						{
							int gety = 20, h = 0,x_est = 0, y_est = 0, fy = 1;
							while(fy < 51)
							{
								int getx = 20, fx=1;
								while(fx<51)
								{
									int count = 0;
									float hypt0 = (float) Math.Sqrt(Math.Pow(pktx[0] - getx, 2) + Math.Pow(pkty[0] - gety,2));
									float hypt1 = (float) Math.Sqrt(Math.Pow(pktx[1] - getx, 2) + Math.Pow(pkty[1] - gety,2));
									float hypt2 = (float) Math.Sqrt(Math.Pow(pktx[2] - getx, 2) + Math.Pow(pkty[2] - gety,2));

									if(hypt0 <= locatorRadius)
									{
										float tx= (float)(Math.Acos(Math.Abs(pktx[0] - getx) / hypt0) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[0] - gety) / hypt0) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										if(getx >= pktx[0] && gety >= pkty[0])
										{
											if( (tx >= pktsangle[0]) && tx <= (pktsangle[0] + sweepangle) || tx + 360 <= (pktsangle[0] + sweepangle) )
												count++;
										}
										else if(getx < pktx[0] && gety >= pkty[0])
										{
											if( (sy >= pktsangle[0]) && sy <= (pktsangle[0] + sweepangle) || sy + 360 <= (pktsangle[0] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[0] && gety < pkty[0])
										{
											if( (sx >= pktsangle[0]) && sx <= (pktsangle[0] + sweepangle) || sx + 360 <= (pktsangle[0] + sweepangle) )
												count++;
										}
										else if(getx > pktx[0] && gety < pkty[0])
										{
											if( (syy >= pktsangle[0]) && syy <= (pktsangle[0] + sweepangle) || syy + 360 <= (pktsangle[0] + sweepangle) )
												count++;
										}
									}
									if(hypt1 <= locatorRadius)
									{
										float tx= (float)(Math.Acos(Math.Abs(pktx[1] - getx) / hypt1) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[1] - gety) / hypt1) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										if(getx >= pktx[1] && gety >= pkty[1])
										{
											if( (tx >= pktsangle[1]) && tx <= (pktsangle[1] + sweepangle) || tx + 360 <= (pktsangle[1] + sweepangle) )
												count++;
										}
										else if(getx < pktx[1] && gety >= pkty[1])
										{
											if( (sy >= pktsangle[1]) && sy <= (pktsangle[1] + sweepangle) || sy + 360 <= (pktsangle[1] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[1] && gety < pkty[1])
										{
											if( (sx >= pktsangle[1]) && sx <= (pktsangle[1] + sweepangle) || sx + 360 <= (pktsangle[1] + sweepangle) )
												count++;
										}
										else if(getx > pktx[1] && gety < pkty[1])
										{
											if( (syy >= pktsangle[1]) && syy <= (pktsangle[1] + sweepangle) || syy + 360 <= (pktsangle[1] + sweepangle) )
												count++;
										}
									}
									if(hypt2 <= locatorRadius)
									{
										float tx= (float)(Math.Acos(Math.Abs(pktx[2] - getx) / hypt2) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[2] - gety) / hypt2) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										if(getx >= pktx[2] && gety >= pkty[2])
										{
											if( (tx >= pktsangle[2]) && tx <= (pktsangle[2] + sweepangle) || tx + 360 <= (pktsangle[2] + sweepangle) )
												count++;
										}
										else if(getx < pktx[2] && gety >= pkty[2])
										{
											if( (sy >= pktsangle[2]) && sy <= (pktsangle[2] + sweepangle) || sy + 360 <= (pktsangle[2] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[2] && gety < pkty[2])
										{
											if( (sx >= pktsangle[2]) && sx <= (pktsangle[2] + sweepangle) || sx + 360 <= (pktsangle[2] + sweepangle) )
												count++;
										}
										else if(getx > pktx[2] && gety < pkty[2])
										{
											if( (syy >= pktsangle[2]) && syy <= (pktsangle[2] + sweepangle) || syy + 360 <= (pktsangle[2] + sweepangle) )
												count++;
										}
									}
									// All three sectors must contain the point.
									if(count == 3)
									{
										h++;
										x_est = x_est + getx;
										y_est = y_est + gety;
									}
									getx=getx + 10;
									fx++;			
								} //end of for loop 51
								gety= gety + 10;
								fy++;
							}//end of for loop 51

							if(h !=0)
							{
								int Ex = Math.Abs(x_est/h - ws.x);
								int Ey = Math.Abs(y_est/h - ws.y);
								i3++;
								tot3 = tot3 + ( (int)Math.Sqrt(Ex * Ex + Ey * Ey) );
								result3 = result3 + "," + p + ","+ (x_est/h)+"," + (y_est/h) + "," + ws.x + "," + ws.y + "," + Ex +"," + Ey+"," + ((int)Math.Sqrt(Ex * Ex + Ey * Ey)) + "\n";
								g.FillEllipse(brush, x_est/h -5 , y_est/h-5 , 10, 10);
							}
						}
						// Three-beacon summary line.
						if(i3 != 0)
							result3_1 = ","+i3+",,,, Average Localization Error ="+tot3/i3+"\n";
					}
                    // The same search for exactly two beacons; results go to i2, tot2 and result2.
                    if(checkBox2 == true)
					{
						// With only two beacons, the area inside both sectors can be large, and
						// the estimate is the mean of every grid point in it.
						if(ws.apkts.Count == 2 && ap == 2)
						{
							int gety = 20, h = 0,x_est = 0, y_est = 0, fy = 1;
							while(fy < 51)
							{
								int getx = 20, fx=1;
								while(fx<51)
								{
									int count = 0;
									float hypt0 = (float) Math.Sqrt(Math.Pow(pktx[0] - getx, 2) + Math.Pow(pkty[0] - gety,2));
									float hypt1 = (float) Math.Sqrt(Math.Pow(pktx[1] - getx, 2) + Math.Pow(pkty[1] - gety,2));

									if(hypt0 <= locatorRadius)
									{
										float tx= (float)(Math.Acos(Math.Abs(pktx[0] - getx) / hypt0) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[0] - gety) / hypt0) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										if(getx >= pktx[0] && gety >= pkty[0])
										{
											if( (tx >= pktsangle[0]) && tx <= (pktsangle[0] + sweepangle) || tx + 360 <= (pktsangle[0] + sweepangle) )
												count++;
										}
										else if(getx < pktx[0] && gety >= pkty[0])
										{
											if( (sy >= pktsangle[0]) && sy <= (pktsangle[0] + sweepangle) || sy + 360 <= (pktsangle[0] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[0] && gety < pkty[0])
										{
											if( (sx >= pktsangle[0]) && sx <= (pktsangle[0] + sweepangle) || sx + 360 <= (pktsangle[0] + sweepangle) )
												count++;
										}
										else if(getx > pktx[0] && gety < pkty[0])
										{
											if( (syy >= pktsangle[0]) && syy <= (pktsangle[0] + sweepangle) || syy + 360 <= (pktsangle[0] + sweepangle) )
												count++;
										}
									}
									if(hypt1 <= locatorRadius)
									{
										float tx= (float)(Math.Acos(Math.Abs(pktx[1] - getx) / hypt1) * 57);
										float ty= (float)(Math.Acos(Math.Abs(pkty[1] - gety) / hypt1) * 57);
										float sy=  ty + 90;
										float sx=  tx + 180 ;
										float syy= 270 + ty ;

										if(getx >= pktx[1] && gety >= pkty[1])
										{
											if( (tx >= pktsangle[1]) && tx <= (pktsangle[1] + sweepangle) || tx + 360 <= (pktsangle[1] + sweepangle) )
												count++;
										}
										else if(getx < pktx[1] && gety >= pkty[1])
										{
											if( (sy >= pktsangle[1]) && sy <= (pktsangle[1] + sweepangle) || sy + 360 <= (pktsangle[1] + sweepangle) )
												count++;
										}
										else if(getx <= pktx[1] && gety < pkty[1])
										{
											if( (sx >= pktsangle[1]) && sx <= (pktsangle[1] + sweepangle) || sx + 360 <= (pktsangle[1] + sweepangle) )
												count++;
										}
										else if(getx > pktx[1] && gety < pkty[1])
										{
											if( (syy >= pktsangle[1]) && syy <= (pktsangle[1] + sweepangle) || syy + 360 <= (pktsangle[1] + sweepangle) )
												count++;
										}
									}
									// Both sectors must contain the point.
									if(count == 2)
									{
										h++;
										x_est = x_est + getx;
										y_est = y_est + gety;
									}
									getx=getx + 10;
									fx++;			
								} //end of for loop 51
								gety= gety + 10;
								fy++;
							}//end of for loop 51

							if(h !=0)
							{
								int Ex = Math.Abs(x_est/h - ws.x);
								int Ey = Math.Abs(y_est/h - ws.y);
								i2++;
								tot2 = tot2 + ( (int)Math.Sqrt(Ex * Ex + Ey * Ey) );
								result2 = result2 + "," + p + ","+ (x_est/h)+"," + (y_est/h) + "," + ws.x + "," + ws.y + "," + Ex +"," + Ey+"," + ((int)Math.Sqrt(Ex * Ex + Ey * Ey)) + "\n";
								g.FillEllipse(brush, x_est/h -5 , y_est/h-5 , 10, 10);
							}
						}
						// Two-beacon summary line.
						if(i2 != 0)
							result2_1 = ","+i2+",,,, Average Localization Error ="+tot2/i2+"\n";
					}
				}
				// p advances after the packet loop, once per sensor.
				p++;
			}
			long endTime = System.DateTime.Now.Ticks;
			long dif  = endTime-StartTime;
			// Dividing ticks by 10000 gives milliseconds. The long division happens before the
			// cast, so fractions are dropped: 1234567 ticks prints 123.
			string executionTime = " " + (double)(dif/10000);
			// Creates or overwrites the file named by textbox as UTF-8 text and closes it when the
			// block ends. Since this runs after all drawing, a bad path throws only once the dots
			// are already drawn.
			using (StreamWriter file = new StreamWriter(textbox, false, System.Text.Encoding.UTF8))
			{
				// Header row naming the nine columns; the first, LHs, holds only the group names.
				file.WriteLine("LHs,Node,X Estimated,Y Estimated,X Actual,Y Actual,Ex,Ey,Error");
				// Sections run from two to eight beacons. Each starts with the group name,
				// followed directly by its rows and then by 'No. of Sensors =,' with the count and
				// average; a blank line separates sections. A group with no rows has its name run
				// straight into that label with nothing after it, and the execution time ends the
				// file.
				file.WriteLine("Two"+result2 +"No. of Sensors =," +result2_1 +"\nThree"+result3+"No. of Sensors =," +result3_1 +"\nFour"+result4 +"No. of Sensors =," +result4_1 +"\nFive"+result5 +"No. of Sensors =," +result5_1 +"\nSix"+result6 +"No. of Sensors =," +result6_1 +"\nSeven"+result7 + "No. of Sensors =," +result7_1 +"\nEight"+ result8 +"No. of Sensors =," +result8_1 +"\n Execution Time = " + executionTime + " ms");
			}
		}
	}
}
