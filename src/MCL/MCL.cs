using System;
using System.IO;

namespace MCL
{
	/// <summary>
	/// Localization using Monte Carlo
	/// </summary>
	public class MCL
	{
		public int counter;
		public int slot_duration;
		public DateTime timeStart;
		public int delimiter = 0;
		public string path;
		public string path1;
		public float locatorRadius = 0;
		public float sensorRadius = 0;		//predefined radiuses (Radius that user predefined, not the physical radius)
		public int no_locators;
		/// <summary>
		/// constructor
		/// </summary>
		public MCL(System.Collections.ArrayList asensor,System.Collections.ArrayList alocator,
			int counter, int slot_duration, string path,string path1,float locatorRadius, float sensorRadius,
			int delimiter,int SensorModel,double initialenergy,int no_locators)
		{
			// The parameters are stored before localize runs, because localize reads sensorRadius,
			// counter and slot_duration from the fields.
			set_parameters(locatorRadius,sensorRadius,counter,slot_duration,no_locators);
			localize(asensor ,alocator,locatorRadius,path,path1,delimiter,SensorModel,initialenergy);
		}
		/// <summary>
		/// set parameters 
		/// </summary>
		public void set_parameters(float locatorRadius, float sensorRadius,int counter, int slot_duration,int no_locators)
		{
			this.locatorRadius = locatorRadius;
			this.sensorRadius = sensorRadius;
			this.slot_duration = slot_duration;
			this.counter = counter;
			this.no_locators = no_locators;
		}
		/// <summary>
		/// Estimates each live sensor's position from a grid of candidate points that fit its
		/// one-hop and two-hop anchor hints. It also charges processing energy and appends the
		/// cycle summary.
		/// </summary>
		public void localize(System.Collections.ArrayList asensor,
			System.Collections.ArrayList alocator,
			float locatorRadius,
			string path,string path1,
			int delimiter,
			int SensorModel,
			double initialenergy)
		{	
			int countLocalized = 0;						//number of localized nodes at each cycle			
			networkdll.AnchorMobility.Trace T = new networkdll.AnchorMobility.Trace();
			networkdll.AnchorMobility.Battery batt = new networkdll.AnchorMobility.Battery();
			int MC = 0;										//node's iterator
			int er = 0;										//sum of errors of localized nodes
			int averageError = 0;										//average error of localized nodes
			int communicationCost = 0;							//sum of packets of all nodes
			float percentLocalized = 0;						//percentage of localized nodes
			int samples = 0;								//sum of numbers of samples of all nodes
			int av_no_samples = 0;
			string deli = "";
			string extentionOfFiles = "";
			string results1 = "";							//This string contains results of each node.
			string totalResults = "";						//This string contains results of each cycle.
			float lx,ly;									//final prediction of location
			double processingTime = 0.1;					//processing time charged at PwrTx
			double PwrTx = 0.029;							//the power consumption in Tx mode(in wats)
			
			//select the file extobtion (xls if the files is for Excel) and the delimiter (\t or , )
			if(delimiter == 0)
			{
				deli = ",";
				extentionOfFiles = "xls";
			}
			else
				if(delimiter == 1)
			{
				deli = "\t";
				extentionOfFiles = "doc";
			}
			//select the power consumption of Tx (in wats)
			lx=0;ly=0;
			PwrTx=0.029;											
			// The Tx power is 0.029 W for model 0 and 0.038 W for model 1. Other model numbers
			// keep 0.029.
			if(SensorModel == 0)
				PwrTx = 0.029;
			else
				if(SensorModel == 1)
				PwrTx = 0.038;
			// Localization runs only on cycles that are a multiple of slot_duration; all other
			// calls leave estimates, files and batteries untouched. The slot number written
			// everywhere is counter/slot_duration.
			if(counter%slot_duration == 0)
			{
				string anchorLine = "";
				int anchorNo = 0;
				foreach(networkdll.AnchorMobility.Locator l in alocator)
				{
					anchorLine= counter/slot_duration + "," + l.x + "," + l.y;
					// Each anchor appends one line per slot to its own file, numbered by its
					// position in alocator. The header is written only when counter is 0.
					using(System.IO.FileStream fs = new System.IO.FileStream(path+"\\anchor_"+anchorNo+".xls", System.IO.FileMode.Append))
					{
						using(System.IO.StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8))
						{
							if(counter == 0)
								sw.WriteLine("slot,X,Y\n");
							sw.WriteLine(anchorLine);
						}
					}
					anchorNo++;
				}

				er = 0;
				averageError = 0;
				foreach(networkdll.AnchorMobility.WirelessSensor s in asensor)
				{						
					// Nodes whose ResidualEnergy is zero or below are skipped. They are neither
					// localized nor charged, but they still advance MC.
					if(s.ResidualEnergy > 0)
					{
						/*
						 * Perform LIKELIHOOD TEST if counter = 0
						 */
						if(counter == 0)
						{
							string filenameOfCurrectNode = "";			//name of file which it keeps absract of each node	
							string samplesOneHop = "";					//samples that satisfy only the one-hop hints
							string samplesBoth = "";					//samples that satisfy the one-hop and two-hop hints
							string Out1 = "";							//estimated location as string
							results1 = "";
							lx=0;ly=0;
							filenameOfCurrectNode = path + "\\sensor"+MC+"."+extentionOfFiles;
							int xs,ys,t=0,td=0;
							float tx=0,ty=0,rx=0,ry=0,errx,erry;
							int x1=0,y1=0;
							//determine begining of x and y
							foreach(networkdll.AnchorMobility.AnchorPacket p in s.apkts)
							{
								x1=p.x;
								y1=p.y;
							}
							// The 10 by 10 grid has step 10, starting sensorRadius below and to
							// the left of the last anchor packet in apkts. For example, an anchor
							// at (100,100) with sensorRadius 40 gives xs and ys from 60 to 150.
							ys = y1-(int)sensorRadius;
							/*
							 * for all entry y
							 */			
							for(int i = 1; i<11; i++)
							{
								xs = x1-(int)sensorRadius;
								/*
								 * for all entry x
								 */
								for(int j = 1; j < 11; j++)
								{
									// Grid points with either coordinate below 20 are ignored, so
									// samples near the lower edges are never taken.
									if(xs >= 20 && ys >= 20)	//entry is valid
									{
										int numberOfAnchorsInsideUseableRegion = 0;				//number of apkts
										int numberOfAnchorsInsideUnuseableRegion = 0;				//number of two_hop_apkts
										foreach(networkdll.AnchorMobility.AnchorPacket p in s.apkts)
										{
											float radius1 = (float)Math.Sqrt(Math.Pow((double)(p.x-xs),2)+Math.Pow((double)(p.y-ys),2));
											if(radius1 <= locatorRadius)
												numberOfAnchorsInsideUseableRegion++;
										}
										foreach(networkdll.AnchorMobility.two_hop_apkts p in s.two_hop_apkts)
										{
											float radius2 = (float)Math.Sqrt(Math.Pow((double)(p.x-xs),2)+Math.Pow((double)(p.y-ys),2));
											// A two-hop hint counts only when the point lies in
											// the ring between locatorRadius and 2*locatorRadius
											// from that anchor. A distance of exactly
											// locatorRadius counts for both the one-hop and the
											// two-hop test.
											if(radius2 >= locatorRadius && radius2 <=2*locatorRadius)
												numberOfAnchorsInsideUnuseableRegion++;												
										}
										// A point is put in the "both" set only when it agrees
										// with every one-hop and every two-hop hint and there is
										// at least one of each. A node with no two-hop hints can
										// only ever produce one-hop samples.
										if(numberOfAnchorsInsideUnuseableRegion == s.two_hop_apkts.Count && numberOfAnchorsInsideUseableRegion == s.apkts.Count && numberOfAnchorsInsideUseableRegion != 0 && numberOfAnchorsInsideUnuseableRegion != 0)
										{
											tx+=xs;ty+=ys;td++;
											samplesBoth = samplesBoth + xs + deli + ys + "\n";
										}
										else
											if(numberOfAnchorsInsideUseableRegion == s.apkts.Count && numberOfAnchorsInsideUseableRegion != 0 && numberOfAnchorsInsideUnuseableRegion == 0)
										{
											rx+=xs;ry+=ys;t++;
											samplesOneHop = samplesOneHop + xs + deli + ys + "\n";
										}
									}
									xs+=10;
								}
								ys+=10;
							}
							// The average of the "both" samples is preferred. The one-hop average
							// is used only when no point satisfied both kinds of hint.
							if(td != 0)
							{
								lx = tx/td;ly=ty/td;
								errx = Math.Abs(lx-s.x);
								erry = Math.Abs(ly-s.y);
								// Packet cost is 1.7 per one-hop anchor packet, truncated to int
								// for each node. For example, 3 packets add 5.
								communicationCost += (int)(1.7*s.apkts.Count);
								// In the first cycle, samples add 1.5 times the accepted count,
								// truncated. Later cycles add 3 times the accepted count.
								samples += (int)(1.5*td);
								Out1 = lx+deli+ly+"\n"+s.x+deli+s.y;
								// The per-node error is truncated to an int before it is summed,
								// so averageError is an integer division over localized nodes.
								er += (int)Math.Sqrt(errx*errx+erry*erry);	//add the distance between estimated location with real location to the sum of errors
								countLocalized++;			//node is localized
								//make output files
								results1 = results1 + counter/slot_duration + deli+s.x +deli+ s.y + deli + (int)Math.Sqrt(errx*errx+erry*erry);
								// The results file is opened in Append mode, so values from
								// earlier runs in the same folder remain in it.
								using(System.IO.FileStream fs = new System.IO.FileStream(path + "\\results_sensor"+MC+"."+extentionOfFiles, System.IO.FileMode.Append))
								{
									using(System.IO.StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8))
									{
										sw.WriteLine("slot"+deli+"X"+deli+"Y"+deli+"Error\n");
										sw.WriteLine(results1);
									}
								}
								// The sensor file is overwritten each time with the accepted
								// samples, a blank line, the estimate and the true position. Later
								// cycles read this file back as their sample source.
								using(System.IO.FileStream fs = new System.IO.FileStream(filenameOfCurrectNode, System.IO.FileMode.Create))
								{
									using(System.IO.StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8))
										sw.WriteLine(samplesBoth + "\n" + Out1);
								}
							}
							else
								if(t != 0)
							{
								lx = rx/t;ly=ry/t;
								errx = Math.Abs(lx-s.x);
								erry = Math.Abs(ly-s.y);
								communicationCost += (int)(1.7*s.apkts.Count);
								samples += (int)(1.5*t);
								Out1 = lx+deli+ly+"\n"+s.x+deli+s.y;
								er += (int)Math.Sqrt(errx*errx+erry*erry);	//add the distance between estimated location with real location to the sum of errors
								countLocalized++;			//node is localized
								//make output files
								results1 = results1 + counter/slot_duration + deli+s.x +deli+ s.y + deli + (int)Math.Sqrt(errx*errx+erry*erry);
								using(System.IO.FileStream fs = new System.IO.FileStream(path + "\\results_sensor"+MC+"."+extentionOfFiles, System.IO.FileMode.Append))
								{
									using(System.IO.StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8))
									{
										sw.WriteLine("slot"+deli+"X"+deli+"Y"+deli+"Error\n");
										sw.WriteLine(results1);
									}
								}
								using(System.IO.FileStream fs = new System.IO.FileStream(filenameOfCurrectNode, System.IO.FileMode.Create))
								{
									using(System.IO.StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8))
										sw.WriteLine(samplesOneHop + "\n" + Out1);
								}
							}
							//computing energy consumption for processing
							if(s.apkts.Count>0)processingTime = 0.1;else processingTime = 0;
							batt.DecrProcessingEnergy(s,processingTime,PwrTx);
						}
						else
							if(counter > 0)
						{
							/*
							 * Perform LIKELIHOOD TEST if counter > 0
							 */
							int numberOfAnchorsInsideUseableRegion = 0;				//number of apkts
							int numberOfAnchorsInsideUnuseableRegion = 0;				//number of two_hop_apkts
							string filenameOfCurrectNode = "";			//name of file which it keeps absract of each node	
							string samplesOneHop = "";					//samples that satisfy only the one-hop hints
							string samplesBoth = "";					//samples that satisfy the one-hop and two-hop hints
							string Out1 = "";							//estimated location as string
							results1 = "";
							lx = 0;
							ly = 0;
							filenameOfCurrectNode = path + "\\sensor"+MC+"."+extentionOfFiles;
							string buffer = "";
							int countUseableRegion = 0;
							int countUnUseableRegion = 0;
							int x1=0,y1=0,xs,ys;
							float px=0,tx=0,ty=0,py=0,errx,erry;
							float txUseAbelRegion=0,tyUseAbelRegion=0,txUnUseAbelRegion=0,tyUnUseAbelRegion=0;
							//read txt file of each node
							try
							{
								using(StreamReader sr = new StreamReader(filenameOfCurrectNode))
								{
									buffer = sr.ReadToEnd();
								}
								int i=0;
								// Only a file whose first delimiter comes after position 0 is
								// scanned. A missing file or a line that fails to parse throws and
								// falls through to the catch block, which resamples from scratch.
								if(buffer.IndexOf(deli,i)> 0)
								{
									while(true)
									{
										// Each saved line "x,y" from the previous cycle becomes
										// the corner of a new 10 by 10 grid. py starts from the
										// saved y minus sensorRadius, and px from the
										// saved x minus sensorRadius.
										tx = float.Parse(buffer.Substring(i,buffer.IndexOf(deli,i)-i));
										ty = float.Parse(buffer.Substring(buffer.IndexOf(deli,i)+1,buffer.IndexOf("\n",i)-buffer.IndexOf(deli,i)));
										// py is the y coordinate of the candidate point, reset for
										// each saved sample.
										py = ty - (int)sensorRadius;
										/*
										 * if node have at least one hint from each group of sensor's abstract it is localized
										 */
										for(int y = 1; y<11; y++)
										{
											px = tx - (int)sensorRadius;
											for(int j = 1; j < 11; j++)
											{
												// Unlike the first-cycle grid, this test is strict
												// (> 20), so points lying exactly on 20 are skipped
												// here.
												if(px > 20 && py > 20)	//entry is valid
												{						
													numberOfAnchorsInsideUseableRegion = 0;				//number of apkts
													numberOfAnchorsInsideUnuseableRegion = 0;				//number of two_hop_apkts								
													foreach(networkdll.AnchorMobility.AnchorPacket p in s.apkts)
													{
														float radius1 = (float)Math.Sqrt(Math.Pow((double)(p.x-px),2)+Math.Pow((double)(p.y-py),2));
														if(radius1 <= locatorRadius)
															numberOfAnchorsInsideUseableRegion++;
													}
													foreach(networkdll.AnchorMobility.two_hop_apkts p in s.two_hop_apkts)
													{
														float radius2 = (float)Math.Sqrt(Math.Pow((double)(p.x-px),2)+Math.Pow((double)(p.y-py),2));
														if(radius2 >= locatorRadius && radius2 <=2*locatorRadius)
															numberOfAnchorsInsideUnuseableRegion++;												
													}
													if(numberOfAnchorsInsideUnuseableRegion == s.two_hop_apkts.Count && numberOfAnchorsInsideUseableRegion == s.apkts.Count && numberOfAnchorsInsideUseableRegion != 0 && numberOfAnchorsInsideUnuseableRegion != 0)
													{
														txUseAbelRegion+=px;
														tyUseAbelRegion+=py;
														countUseableRegion++;
														samplesBoth = samplesBoth + px + deli + py+"\n";
													}
													else
														if(numberOfAnchorsInsideUseableRegion == s.apkts.Count && numberOfAnchorsInsideUseableRegion != 0 && numberOfAnchorsInsideUnuseableRegion == 0)
													{
														txUnUseAbelRegion+=px;
														tyUnUseAbelRegion+=py;
														countUnUseableRegion++;
														samplesOneHop = samplesOneHop + px + deli + py+"\n";
													}
												}
												px+=10;
											}
											py+=10;
										}
										if(countUseableRegion != 0)
										{
											lx = txUseAbelRegion/countUseableRegion;
											ly = tyUseAbelRegion/countUseableRegion;
											communicationCost += (int)(1.7*s.apkts.Count);
											samples += 3*countUseableRegion;
											Out1 = lx+deli+ly+"\n"+s.x+deli+s.y;
											errx = Math.Abs(lx-s.x);
											erry = Math.Abs(ly-s.y);
											er += (int)Math.Sqrt(errx*errx+erry*erry);	//add the distance between estimated location with real location to the sum of errors
											countLocalized++;			//node is localized
											//make output files
											results1 = results1 + counter/slot_duration + deli+s.x +deli+ s.y + deli + (int)Math.Sqrt(errx*errx+erry*erry);
											using(System.IO.FileStream fs = new System.IO.FileStream(path + "\\results_sensor"+MC+"."+extentionOfFiles, System.IO.FileMode.Append))
											{
												using(System.IO.StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8))
													sw.WriteLine(results1);
											}
											using(System.IO.FileStream fs = new System.IO.FileStream(filenameOfCurrectNode, System.IO.FileMode.Create))
											{
												using(System.IO.StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8))
													sw.WriteLine(samplesBoth + "\n" + Out1);
											}
											// The first saved sample whose grid yields any
											// accepted point ends the scan, so later saved samples
											// are not tried in this cycle.
											break;
										}
										else
											if(countUnUseableRegion != 0)
										{
											lx = txUnUseAbelRegion/countUnUseableRegion;
											ly = tyUnUseAbelRegion/countUnUseableRegion;
											communicationCost += (int)(1.7*s.apkts.Count);
											samples += 3*countUnUseableRegion;
											Out1 = lx+deli+ly+"\n"+s.x+deli+s.y;
											errx = Math.Abs(lx-s.x);
											erry = Math.Abs(ly-s.y);
											er += (int)Math.Sqrt(errx*errx+erry*erry);	//add the distance between estimated location with real location to the sum of errors
											countLocalized++;			//node is localized
											//make output files
											results1 = results1 + counter/slot_duration + deli+s.x +deli+ s.y + deli + (int)Math.Sqrt(errx*errx+erry*erry);
											using(System.IO.FileStream fs = new System.IO.FileStream(path + "\\results_sensor"+MC+"."+extentionOfFiles, System.IO.FileMode.Append))
											{
												using(System.IO.StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8))
													sw.WriteLine(results1);
											}
											using(System.IO.FileStream fs = new System.IO.FileStream(filenameOfCurrectNode, System.IO.FileMode.Create))
											{
												using(System.IO.StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8))
													sw.WriteLine(samplesOneHop + "\n" + Out1);
											}
											break;
										}
										//check for end of file
										i = buffer.IndexOf("\n",i) + 1;
										// The file loop ends when the next line is empty, such as
										// the blank line written between the sample list and the
										// estimate, so the estimate lines at the end are never
										// read back as samples.
										if(i == buffer.IndexOf("\n",i))
											break;
									}			//end of while()
									//no sample of the file is acceptable, so sample around the last heard anchor
									if(countUseableRegion == 0 && countUnUseableRegion == 0)
									{
										samplesOneHop = "";
										samplesBoth = "";
										x1 = 0;
										y1 = 0;
										foreach(networkdll.AnchorMobility.AnchorPacket p in s.apkts)
										{
											x1=p.x;
											y1=p.y;
										}
										ys = y1-(int)sensorRadius;
										/*
										* for all entry y
										*/			
										for(int k = 1; k<11; k++)
										{
											xs = x1-(int)sensorRadius;
											/*
											* for all entry x
											*/
											for(int j = 1; j < 11; j++)
											{
												if(xs >= 20 && ys >= 20)	//entry is valid
												{
													numberOfAnchorsInsideUseableRegion = 0;				//number of apkts
													numberOfAnchorsInsideUnuseableRegion = 0;				//number of two_hop_apkts
													foreach(networkdll.AnchorMobility.AnchorPacket p in s.apkts)
													{
														float radius1 = (float)Math.Sqrt(Math.Pow((double)(p.x-xs),2)+Math.Pow((double)(p.y-ys),2));
														if(radius1 <= locatorRadius)
															numberOfAnchorsInsideUseableRegion++;
													}
													foreach(networkdll.AnchorMobility.two_hop_apkts p in s.two_hop_apkts)
													{
														float radius2 = (float)Math.Sqrt(Math.Pow((double)(p.x-xs),2)+Math.Pow((double)(p.y-ys),2));
														if(radius2 >= locatorRadius && radius2 <=2*locatorRadius)
															numberOfAnchorsInsideUnuseableRegion++;												
													}
													if(numberOfAnchorsInsideUnuseableRegion == s.two_hop_apkts.Count && numberOfAnchorsInsideUseableRegion == s.apkts.Count && numberOfAnchorsInsideUseableRegion != 0 && numberOfAnchorsInsideUnuseableRegion != 0)
													{
														txUseAbelRegion+=xs;
														tyUseAbelRegion+=ys;
														countUseableRegion++;
														samplesBoth = samplesBoth + xs + deli + ys + "\n";
													}
													else
														if(numberOfAnchorsInsideUseableRegion == s.apkts.Count && numberOfAnchorsInsideUseableRegion != 0 && numberOfAnchorsInsideUnuseableRegion == 0)
													{
														txUnUseAbelRegion+=xs;
														tyUnUseAbelRegion+=ys;
														countUnUseableRegion++;
														samplesOneHop = samplesOneHop + xs + deli + ys + "\n";
													}
												}
												xs+=10;
											}
											ys+=10;
										}
										if(countUseableRegion != 0)
										{
											lx = txUseAbelRegion/countUseableRegion;
											ly = tyUseAbelRegion/countUseableRegion;
											communicationCost += (int)(1.7*s.apkts.Count);
											samples += 3*countUseableRegion;
											errx = Math.Abs(lx-s.x);
											erry = Math.Abs(ly-s.y);
											Out1 = lx+deli+ly+"\n"+s.x+deli+s.y;
											er += (int)Math.Sqrt(errx*errx+erry*erry);	//add the distance between estimated location with real location to the sum of errors
											countLocalized++;			//node is localized
											//make output files
											results1 = results1 + counter/slot_duration + deli+s.x +deli+ s.y + deli + (int)Math.Sqrt(errx*errx+erry*erry);
											using(System.IO.FileStream fs = new System.IO.FileStream(path + "\\results_sensor"+MC+"."+extentionOfFiles, System.IO.FileMode.Append))
											{
												using(System.IO.StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8))
													sw.WriteLine(results1);
											}
											using(System.IO.FileStream fs = new System.IO.FileStream(filenameOfCurrectNode, System.IO.FileMode.Create))
											{
												using(System.IO.StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8))
													sw.WriteLine(samplesBoth + "\n" + Out1);
											}
										}
										else
											if(countUnUseableRegion != 0)
										{
											lx = txUnUseAbelRegion/countUnUseableRegion;
											ly = tyUnUseAbelRegion/countUnUseableRegion;
											communicationCost += (int)(1.7*s.apkts.Count);
											samples += 3*countUnUseableRegion;
											errx = Math.Abs(lx-s.x);
											erry = Math.Abs(ly-s.y);
											Out1 = lx+deli+ly+"\n"+s.x+deli+s.y;
											er += (int)Math.Sqrt(errx*errx+erry*erry);	//add the distance between estimated location with real location to the sum of errors
											countLocalized++;			//node is localized
											//make output files
											results1 = results1 + counter/slot_duration + deli+s.x +deli+ s.y + deli + (int)Math.Sqrt(errx*errx+erry*erry);
											using(System.IO.FileStream fs = new System.IO.FileStream(path + "\\results_sensor"+MC+"."+extentionOfFiles, System.IO.FileMode.Append))
											{
												using(System.IO.StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8))
													sw.WriteLine(results1);
											}
											using(System.IO.FileStream fs = new System.IO.FileStream(filenameOfCurrectNode, System.IO.FileMode.Create))
											{
												using(System.IO.StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8))
													sw.WriteLine(samplesOneHop + "\n" + Out1);
											}
										}
									}
								}
							}
							catch
							{
								samplesOneHop = "";
								samplesBoth = "";
								countUseableRegion = 0;
								countUnUseableRegion = 0;
								txUseAbelRegion = 0;
								tyUseAbelRegion = 0;
								txUnUseAbelRegion = 0;
								tyUnUseAbelRegion = 0;
								x1 = 0;
								y1 = 0;
								//determine begining of x and y
								foreach(networkdll.AnchorMobility.AnchorPacket p in s.apkts)
								{
									x1=p.x;
									y1=p.y;
								}
								// This fallback grid is offset by locatorRadius rather than
								// sensorRadius, so its corner differs from the other grids
								// whenever the two radii differ.
								ys = y1-(int)locatorRadius;
								/*
								* for all entry y
								*/			
								for(int i = 1; i<11; i++)
								{
									xs = x1-(int)locatorRadius;
									/*
									* for all entry x
									*/
									for(int j = 1; j < 11; j++)
									{
										if(xs >= 20 && ys >= 20)	//entry is valid
										{
											numberOfAnchorsInsideUseableRegion = 0;				//number of apkts
											numberOfAnchorsInsideUnuseableRegion = 0;				//number of two_hop_apkts
											foreach(networkdll.AnchorMobility.AnchorPacket p in s.apkts)
											{
												float radius1 = (float)Math.Sqrt(Math.Pow((double)(p.x-xs),2)+Math.Pow((double)(p.y-ys),2));
												if(radius1 <= locatorRadius)
													numberOfAnchorsInsideUseableRegion++;
											}
											foreach(networkdll.AnchorMobility.two_hop_apkts p in s.two_hop_apkts)
											{
												float radius2 = (float)Math.Sqrt(Math.Pow((double)(p.x-xs),2)+Math.Pow((double)(p.y-ys),2));
												if(radius2 >= locatorRadius && radius2 <=2*locatorRadius)
													numberOfAnchorsInsideUnuseableRegion++;												
											}
											if(numberOfAnchorsInsideUnuseableRegion == s.two_hop_apkts.Count && numberOfAnchorsInsideUseableRegion == s.apkts.Count && numberOfAnchorsInsideUseableRegion != 0 && numberOfAnchorsInsideUnuseableRegion != 0)
											{
												txUseAbelRegion+=xs;
												tyUseAbelRegion+=ys;
												countUseableRegion++;
												samplesBoth = samplesBoth + xs + deli + ys + "\n";
											}
											else
												if(numberOfAnchorsInsideUseableRegion == s.apkts.Count && numberOfAnchorsInsideUseableRegion != 0 && numberOfAnchorsInsideUnuseableRegion == 0)
											{
												txUnUseAbelRegion+=xs;
												tyUnUseAbelRegion+=ys;
												countUnUseableRegion++;
												samplesOneHop = samplesOneHop + xs + deli + ys + "\n";
											}
										}
										xs+=10;
									}
									ys+=10;
								}
								if(countUseableRegion != 0)
								{
									lx = txUseAbelRegion/countUseableRegion;
									ly = tyUseAbelRegion/countUseableRegion;
									communicationCost += (int)(1.7*s.apkts.Count);
									samples += 3*countUseableRegion;
									errx = Math.Abs(lx-s.x);
									erry = Math.Abs(ly-s.y);
									Out1 = lx+deli+ly+"\n"+s.x+deli+s.y;
									er += (int)Math.Sqrt(errx*errx+erry*erry);	//add the distance between estimated location with real location to the sum of errors
									countLocalized++;			//node is localized
									//make output files
									results1 = results1 + counter/slot_duration + deli+s.x +deli+ s.y + deli + (int)Math.Sqrt(errx*errx+erry*erry);
									using(System.IO.FileStream fs = new System.IO.FileStream(path + "\\results_sensor"+MC+"."+extentionOfFiles, System.IO.FileMode.Append))
									{
										using(System.IO.StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8))
											sw.WriteLine(results1);
									}
									using(System.IO.FileStream fs = new System.IO.FileStream(filenameOfCurrectNode, System.IO.FileMode.Create))
									{
										using(System.IO.StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8))
											sw.WriteLine(samplesBoth + "\n" + Out1);
									}
								}
								else
									if(countUnUseableRegion != 0)
								{
									lx = txUnUseAbelRegion/countUnUseableRegion;
									ly = tyUnUseAbelRegion/countUnUseableRegion;
									communicationCost += (int)(1.7*s.apkts.Count);
									samples += 3*countUnUseableRegion;
									errx = Math.Abs(lx-s.x);
									erry = Math.Abs(ly-s.y);
									Out1 = lx+deli+ly+"\n"+s.x+deli+s.y;
									er += (int)Math.Sqrt(errx*errx+erry*erry);	//add the distance between estimated location with real location to the sum of errors
									countLocalized++;			//node is localized
									//make output files
									results1 = results1 + counter/slot_duration + deli+s.x +deli+ s.y + deli + (int)Math.Sqrt(errx*errx+erry*erry);
									using(System.IO.FileStream fs = new System.IO.FileStream(path + "\\results_sensor"+MC+"."+extentionOfFiles, System.IO.FileMode.Append))
									{
										using(System.IO.StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8))
											sw.WriteLine(results1);
									}
									using(System.IO.FileStream fs = new System.IO.FileStream(filenameOfCurrectNode, System.IO.FileMode.Create))
									{
										using(System.IO.StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8))
											sw.WriteLine(samplesOneHop + "\n" + Out1);
									}
								}
							}
							//computing energy consumption for processing
							if(s.apkts.Count>0)processingTime = 0.1;else processingTime = 0;
							batt.DecrProcessingEnergy(s,processingTime,PwrTx);
						}
						//update estimated location
						s.estx = (int)lx;
						s.esty = (int)ly;
					}
					// MC counts every sensor, including those with no residual energy, so file
					// numbering stays tied to the list position and the localized percentage is
					// taken over all nodes.
					MC ++;
				}
				T.Percent_Residual_Energy(path1,asensor,counter/slot_duration,initialenergy);
				//calculation of average error and number of samples
				if(countLocalized != 0)
				{
					averageError = er/countLocalized;
					// The average number of samples per localized node uses integer division.
					av_no_samples = samples/countLocalized;

				}
				//compute the percentage of nodes are localized
				if(MC != 0 && countLocalized != 0)
					percentLocalized = ((float)countLocalized/(float)MC)*(float)100;
				//set output according to user select
				if(delimiter == 1)
					totalResults = totalResults+counter/slot_duration+deli+averageError/sensorRadius+deli+deli+deli+communicationCost+deli+deli+deli+av_no_samples+deli+deli+percentLocalized;
				else
					totalResults = totalResults+counter/slot_duration+deli+averageError/sensorRadius+deli+communicationCost+deli+av_no_samples+deli+percentLocalized;
				//output result of current run to the MCL_total_results file
				if(counter == 0)		//create file and save
				{
					using(System.IO.FileStream fs = new System.IO.FileStream(path + "\\MCL_total_results."+extentionOfFiles, System.IO.FileMode.Create))
					{
						using(System.IO.StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8))
						{
							if(delimiter == 1)
								sw.WriteLine("Slot"+deli + "Localization"+deli + "Communication"+deli+"Number of"+deli+"Localized\nNo." + deli+"Error \"R\""+deli+deli+ "Cost \"packet\""+deli+"samples \"sample\"" + deli+"Sensors \"%\"\n===================================================================\n" +totalResults);
							else
								sw.WriteLine("Slot"+deli+"Localization"+deli + "Communication"+deli+"Number of"+deli+"Localized\nNo." + deli+"Error \"R\""+deli+"Cost \"packet\""+deli+"samples \"sample\"" + deli+"Sensors \"%\"\n" +totalResults);
							sw.Dispose();
						}
					}
				}
				else					// The file wiil be open and add the current result
				{
					using(System.IO.FileStream fs = new System.IO.FileStream(path + "\\MCL_total_results."+extentionOfFiles, System.IO.FileMode.Append))
					{
						using(System.IO.StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8))
						{
							sw.WriteLine(totalResults);
							sw.Dispose();
						}
					}
				}
			}
		}
	}
}
