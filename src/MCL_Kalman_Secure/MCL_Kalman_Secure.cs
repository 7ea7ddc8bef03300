/*
 * Estimates the positions of mobile sensor nodes once per slot, when counter is a multiple of
 * slot_duration. For each sensor it tests a 10 by 10 grid of candidate points against the sensor's
 * one-hop and two-hop anchor packets, averages the matching points, and passes that estimate plus
 * noise through a Kalman filter. The constructor stores the settings with set_parameters and then
 * runs localize, which depends on those fields. Each sensor's matching grid points are saved to a
 * per-sensor file, and later slots read them back as grid centers, falling back to an
 * anchor-centered grid when none match or the file cannot be read. Per-sensor measurement and
 * position logs and a per-slot results file are created on slot 0 and appended to afterwards.
 */
using System;
using localizationAlgorithms;

namespace MCL_Kalman_Secure
{
	public class MCL_Kalman_Secure
	{
		public bool            checkWormhole_Sybil_Defense, checkReplayAttack_Defense, checkSpoofingAttack_Defense, checkWormholeAttack, checkSybilAttack, checkReplayAttack, checkSpoofingAttack;
		public int             counter, slot_duration;
		public DateTime        timeStart;
		/// <summary>
		/// Inside localize this locatorRadius field is hidden by the method's own locatorRadius
		/// parameter, so only the argument passed in takes effect there.
		/// </summary>
		public float           locatorRadius = 0, sensorRadius = 0, AdvRadius = 0;
		public string          path, path1;
		public int delimiter = 0;
		public int             scheme;
		public bool            check_DOI;
		public double          DOI;
		/// <summary>
		/// Runs one full localization pass at construction: parameters are stored first, because
		/// localize reads counter, slot_duration and sensorRadius from the fields.
		/// </summary>
		public MCL_Kalman_Secure(System.Collections.ArrayList asensor,  int counter, int slot_duration, string path, string path1, float locatorRadius, float sensorRadius, int delimiter, double  q, double r_x, double r_y, double r_vx, double r_vy, double ax_noise, double ay_noise, bool checkWormholeAttack, bool checkSybilAttack, bool checkReplayAttack, bool checkSpoofingAttack, bool checkWormhole_Sybil_Defense, bool checkSpoofingAttack_Defense, bool checkReplayAttack_Defense, int SensorModel, double  initialenergy, int scheme, bool check_DOI, double DOI)
		{
			set_parameters(locatorRadius, sensorRadius, counter, slot_duration,scheme,check_DOI,DOI);
			localize(asensor, locatorRadius, path, path1, delimiter, q,  r_x , r_y , r_vx , r_vy ,ax_noise, ay_noise, checkWormholeAttack, checkSybilAttack,checkReplayAttack, checkSpoofingAttack,
			         checkWormhole_Sybil_Defense, checkSpoofingAttack_Defense,checkReplayAttack_Defense, SensorModel,initialenergy);
		}
		#region set parameters
		/// <summary>
		/// Performs no validation: a slot_duration of zero makes localize throw
		/// DivideByZeroException at its first modulo test.
		/// </summary>
		public void set_parameters(float locatorRadius, float sensorRadius, int counter, int slot_duration, int scheme, bool check_DOI, double DOI)
		{
			this.locatorRadius = locatorRadius;
			this.sensorRadius  = sensorRadius;
			this.counter       = counter;
			this.slot_duration = slot_duration;
			this.scheme = scheme;
			this.check_DOI = check_DOI;
			this.DOI = DOI;
		} 	
		#endregion
		
		#region localize
		/// <summary>
		/// All work happens only when counter is a multiple of slot_duration; for any other counter
		/// the method returns without touching sensors or files. Inside that branch, for a
		/// non-negative counter, counter / slot_duration == 0 holds exactly when counter == 0, so
		/// both tests mark the first slot.
		/// </summary>
		public void localize(System.Collections.ArrayList asensor, float locatorRadius, string path, string path1, int delimiter, double q, double r_x, double r_y, double r_vx, double r_vy, double ax_noise, double ay_noise, bool checkWormholeAttack, bool checkSybilAttack, bool checkReplayAttack, bool checkSpoofingAttack, bool checkWormhole_Sybil_Defense, bool checkSpoofingAttack_Defense, bool checkReplayAttack_Defense, int SensorModel, double initialenergy)
		{
			networkdll.AnchorMobility.Trace            tr = new networkdll.AnchorMobility.Trace();
			networkdll.AnchorMobility.Battery          battery = new networkdll.AnchorMobility.Battery();
			int                                i = 0, rcv = 0, rmatch = 0;
			int                                error_sum = 0, err = 0;
			int                                tpacket = 0;
			int                                oneHopGridCount = 0;
			string                             seperator="", file_format="", resAll="";
			string                             site1="",site2="", Final="", path2="";
			float              s_estx = 0, s_esty = 0, nodeEstX = 0, nodeEstY = 0;
			double                             x = 0, y = 0;
			double                             energy_rate;
			Kalman_Filter.Kalman                           kalman;
			int                                anchorX = 0, anchorY = 0, gridX, gridY;
			int                                num_nei, num_2nei;
			networkdll.AnchorMobility.AnchorPacket              p;
			int                                j, k;
			float                              d;
			networkdll.AnchorMobility.two_hop_apkts    h;
			float                              es_x = 0, es_y = 0, es_x2 = 0, es_y2 = 0;
			System.IO.FileStream               ff;
			System.IO.StreamWriter             sw;
			string                             content;
			int                                ny;
			float                              WEstX = 0, WEstY = 0;
			System.IO.StreamReader             sr;
			float                              estX = 0, estY = 0;
			Mapack.Matrix                      zm;
			// The separator also decides how the per-sensor seed files are parsed on later slots,
			// so delimiter must stay the same from one call to the next.
			if (delimiter == 0)
			{
				seperator = ",";
				file_format = "xls";
			}
			else if (delimiter == 1)
			{
				seperator = "\t";
				file_format = "doc";
			}
			#region begin procedure
			s_estx = 0;
			s_esty = 0;
			energy_rate = 0.029;
			// SensorModel 1 uses 0.038, while 0 and every other value keep 0.029.
			if (SensorModel == 0) energy_rate = 0.029; else if (SensorModel == 1) energy_rate = 0.038;
			#region estimate sensor position
			if (counter % slot_duration == 0)
			{
				error_sum = 0; err = 0;
				// One generator for the slot, so sensors handled within one clock tick still
				// draw independent noise.
				Random rand = new Random();
				foreach (networkdll.AnchorMobility.WirelessSensor s in asensor)
				{
					
					nodeEstX = 0; nodeEstY = 0;
					// Sensors without residual energy are skipped and keep their previous estx and
					// esty, but i still advances at the bottom, so file index i always matches the
					// sensor's position in asensor.
					if (s.ResidualEnergy > 0)
					{
						kalman = new Kalman_Filter.Kalman();
						
						// Velocity components come from speed and a heading in degrees taken as
						// 360 - direction. For example, speed 2 and direction 90 give an angle of
						// 270 degrees, so x is 0 and y is -2.
						x =  s.speed * Math.Cos((360 - s.direction) * Math.PI/180.0);
						y =  s.speed * Math.Sin((360 - s.direction) * Math.PI/180.0);
						
						if (counter == 0)
						{
							site1 = ""; site2 = ""; Final = ""; path2="";
							s_estx = 0; s_esty = 0;
							path2 = path + "\\sensor" + i + "." + file_format;
							
							oneHopGridCount = 0; rmatch = 0;
							es_x = 0; es_y = 0; es_x2 = 0; es_y2 = 0;
							anchorX = 0; anchorY = 0;
							
							// Only the last packet in apkts_sec survives this loop, so its
							// coordinates become the grid center; with no packets the center stays
							// at (0, 0).
							foreach (networkdll.AnchorMobility.AnchorPacket pp in s.apkts_sec)
							{
								p = pp;
								anchorX = p.x;
								anchorY = p.y;
							}
							// The grid is 10 by 10 points spaced 10 apart, starting sensorRadius
							// below and left of the center. For example, center (100, 80) with
							// sensorRadius 30 gives x from 70 to 160 and y from 50 to 140, and any
							// point with a coordinate under 20 is skipped.
							gridY = anchorY-(int)sensorRadius;
							for (j = 1; j <= 10; j++)
							{
								gridX = anchorX-(int)sensorRadius;
								for (k = 1; k <= 10; k++)
								{
									if (gridX >= 20 && gridY >= 20)
									{
										num_nei = 0;
										num_2nei = 0;
										foreach (networkdll.AnchorMobility.AnchorPacket pp in s.apkts_sec)
										{
											p = pp;
											d = (float)Math.Sqrt(Math.Pow((p.x - gridX), 2) + Math.Pow((p.y - gridY), 2));
											if (d <= locatorRadius) { num_nei++; }
										}
										foreach (networkdll.AnchorMobility.two_hop_apkts hh in s.two_hop_apkts)
										{
											h = hh;
											d = (float)Math.Sqrt(Math.Pow((h.x - gridX), 2) + Math.Pow((h.y - gridY), 2));
											if (d >= locatorRadius && d <= 2 * locatorRadius) { num_2nei++; }
										}
										// A two-hop match needs every one-hop anchor within
										// locatorRadius and every two-hop anchor between
										// locatorRadius and twice that, with both lists non-empty.
										// With locatorRadius 50, a two-hop anchor at 70 counts and
										// one at 120 does not.
										if (num_2nei == s.two_hop_apkts.Count && num_nei == s.apkts_sec.Count && num_nei != 0 && num_2nei != 0)
										{
											es_x2 = es_x2 + gridX;
											es_y2 = es_y2 + gridY;
											rmatch++;
											site2 = site2 + gridX + seperator + gridY + "\n";
										}
										else if (num_nei == s.apkts_sec.Count && num_nei != 0 && num_2nei == 0)
										{
											// A one-hop match means all one-hop anchors are in
											// range and no two-hop anchor falls in the ring; these
											// points are used only when no two-hop match exists.
											es_x = es_x + gridX;
											es_y = es_y + gridY;
											oneHopGridCount++;
											site1 = site1 + gridX + seperator + gridY + "\n";
										}
										
									}
									gridX = gridX + 10;
								}
								gridY = gridY + 10;
							}
							// Two-hop matches take priority, and the estimate is the mean of the
							// matched points. If neither set has a point, no file is written and
							// s_estx and s_esty stay 0.
							if (rmatch != 0)
							{
								s_estx = (es_x2 / rmatch);
								s_esty = (es_y2 / rmatch);
								// Packet cost is 1.7 times the sensor's anchor packet count,
								// truncated, so 5 packets add 8. It is counted only when a match
								// produced an estimate.
								tpacket = tpacket + (int)(1.7 * s.apkts.Count);
								Final = s_estx + seperator + s_esty + "\n" + s.x + seperator + s.y;
								ff = new System.IO.FileStream(path2, System.IO.FileMode.Create);
								using (sw = new System.IO.StreamWriter(ff, System.Text.Encoding.UTF8))
								{
									// File layout: one "x<sep>y" line per matching grid point,
									// then the estimate, then the true position. The next
									// slot reads the leading lines back as seeds.
									sw.WriteLine(site2 + "\n" + Final);
								}
							}
							else if (oneHopGridCount != 0)
							{
								s_estx = (es_x / oneHopGridCount);
								s_esty = (es_y / oneHopGridCount);
								tpacket = tpacket + (int)(1.7 * s.apkts.Count);
								Final = s_estx + seperator + s_esty + "\n" + s.x + seperator + s.y;
								ff = new System.IO.FileStream(path2, System.IO.FileMode.Create);
								using (sw = new System.IO.StreamWriter(ff, System.Text.Encoding.UTF8))
								{
									sw.WriteLine(site1 + "\n" + Final);
								}
							}
						}
						else if (counter > 0)
						{
							
							site1 = ""; site2 = ""; Final = ""; path2="";
							s_estx = 0; s_esty = 0;
							path2=path + "\\sensor" + i + "." + file_format;
							content = "";
							oneHopGridCount = 0; rmatch = 0;
							es_x = 0; es_y = 0; es_x2 = 0; es_y2 = 0;
							// Any exception inside this try, such as a missing file from a slot
							// with no match or a value that fails to parse, sends the sensor to
							// the anchor-centered search in the catch block.
							try
							{
								using (sr = new System.IO.StreamReader(path2))
								{
									content = sr.ReadToEnd();
								}
								ny = 0;
								// Seeds are read only when a separator appears after the first
								// character. Each pass of the loop parses one "x<sep>y" line
								// starting at ny.
								if (content.IndexOf(seperator, ny) > ny)
								{
									while (true)
									{
										WEstX = float.Parse((content.Substring(ny, content.IndexOf(seperator, ny) - ny)));
										WEstY = float.Parse((content.Substring(content.IndexOf(seperator, ny) + 1, content.IndexOf("\n", ny) - content.IndexOf(seperator, ny))));
										estY = WEstY - (int)sensorRadius;
										// The grid has the same shape as the anchor case but is
										// centered on the seed, and here both coordinates must be
										// strictly above 20.
										for (int y1 = 1; y1 <= 10; y1++)
										{
											estX = WEstX - (int)sensorRadius;
											for (int x1 = 1; x1 <= 10; x1++)
											{
												if (estX > 20 && estY > 20)
												{
													num_nei = 0;
													num_2nei = 0;
													foreach (networkdll.AnchorMobility.AnchorPacket pp in s.apkts_sec)
													{
														p = pp;
														d = (float)Math.Sqrt(Math.Pow((p.x - estX), 2) + Math.Pow((p.y - estY), 2));
														if (d <= locatorRadius) { num_nei = num_nei + 1; }
													}
													foreach (networkdll.AnchorMobility.two_hop_apkts hh  in s.two_hop_apkts)
													{
														h = hh;
														d = (float)Math.Sqrt(Math.Pow((h.x - estX), 2) + Math.Pow((h.y - estY), 2));
														if (d >= locatorRadius && d <= 2 * locatorRadius) { num_2nei = num_2nei + 1; }
													}
													if (num_2nei == s.two_hop_apkts.Count && num_nei == s.apkts_sec.Count && num_nei != 0 && num_2nei != 0)
													{
														es_x2 = es_x2 + estX;
														es_y2 = es_y2 + estY;
														rmatch = rmatch + 1;
														site2 = site2 + estX + seperator + estY + "\n";
													}
													else if (num_nei == s.apkts_sec.Count && num_nei != 0 && num_2nei == 0)
													{
														es_x = es_x + estX;
														es_y = es_y + estY;
														oneHopGridCount = oneHopGridCount + 1;
														site1 = site1 + estX + seperator + estY + "\n";
													}
												}
												estX = estX + 10;
											}
											estY = estY + 10;
										}
										// The first seed that yields any match rewrites the file
										// and ends the search, so later seeds are never tried.
										if (rmatch != 0)
										{
											s_estx = es_x2 / rmatch;
											s_esty = es_y2 / rmatch;
											tpacket = tpacket + (int)(1.7 * s.apkts.Count);
											Final = s_estx + seperator + s_esty + "\n" + s.x + seperator + s.y;
											ff = new System.IO.FileStream(path2, System.IO.FileMode.Create);
											using (sw = new System.IO.StreamWriter(ff, System.Text.Encoding.UTF8))
											{
												sw.WriteLine(site2 + "\n" + Final);
											}
											break;
										}
										else if (oneHopGridCount != 0)
										{

											s_estx = es_x / oneHopGridCount;
											s_esty = es_y / oneHopGridCount;
											tpacket = tpacket + (int)(1.7 * s.apkts.Count);
											Final = s_estx + seperator + s_esty + "\n" + s.x + seperator + s.y;
											ff = new System.IO.FileStream(path2, System.IO.FileMode.Create);
											using (sw = new System.IO.StreamWriter(ff, System.Text.Encoding.UTF8))
											{
												sw.WriteLine(site1 + "\n" + Final);
											}
											break;
										}
										
										
										// This moves to the next line and stops at the empty line
										// the writer put between the points and the estimate. For
										// example, with "120,85\n130,85\n\n..." ny takes the
										// values 0, 7 and 14, and at 14 the next newline is also
										// at 14, so the loop ends after two seeds.
										ny = content.IndexOf("\n", ny) + 1;
										if (ny == content.IndexOf("\n", ny))
										{
											break;
										}
									}

									// No seed produced a match, so the search restarts from the
									// last one-hop anchor exactly as on slot 0.
									if (oneHopGridCount == 0 && rmatch == 0)
									{
										
										
										site1 = "";
										site2 = "";
										oneHopGridCount = 0; rmatch = 0;
										es_x = 0; es_y = 0; es_x2 = 0; es_y2 = 0;
										anchorX = 0; anchorY = 0;
										
										foreach (networkdll.AnchorMobility.AnchorPacket pp  in s.apkts_sec)
										{
											p = pp;
											anchorX = p.x;
											anchorY = p.y;
										}
										gridY = anchorY-(int)sensorRadius;
										for (j = 1; j <= 10; j++)
										{
											gridX = anchorX-(int)sensorRadius;
											for (k = 1; k <= 10; k++)
											{
												if (gridX >= 20 && gridY >= 20)
												{
													num_nei = 0;
													num_2nei = 0;
													foreach (networkdll.AnchorMobility.AnchorPacket pp in s.apkts_sec)
													{
														p = pp;
														d = (float)Math.Sqrt(Math.Pow((p.x - gridX), 2) + Math.Pow((p.y - gridY), 2));
														if (d <= locatorRadius) { num_nei++; }
													}
													foreach (networkdll.AnchorMobility.two_hop_apkts hh in s.two_hop_apkts)
													{
														h = hh;
														d = (float)Math.Sqrt(Math.Pow((h.x - gridX), 2) + Math.Pow((h.y - gridY), 2));
														if (d >= locatorRadius && d <= 2 * locatorRadius) { num_2nei++; }
													}
													if (num_2nei == s.two_hop_apkts.Count && num_nei == s.apkts_sec.Count && num_nei != 0 && num_2nei != 0)
													{
														es_x2 = es_x2 + gridX;
														es_y2 = es_y2 + gridY;
														rmatch = rmatch + 1;
														site2 = site2 + gridX + seperator + gridY + "\n";
													}
													else if (num_nei == s.apkts_sec.Count && num_nei != 0 && num_2nei == 0)
													{
														es_x = es_x + gridX;
														es_y = es_y + gridY;
														oneHopGridCount = oneHopGridCount + 1;
														site1 = site1 + gridX + seperator + gridY + "\n";
													}
												}
												gridX = gridX + 10;
											}
											gridY = gridY + 10;
										}
										if (rmatch != 0)
										{
											s_estx = es_x2 / rmatch;
											s_esty = es_y2 / rmatch;
											tpacket = tpacket + (int)(1.7 * s.apkts.Count);
											Final = s_estx + seperator + s_esty + "\n" + s.x + seperator + s.y;
											ff = new System.IO.FileStream(path2, System.IO.FileMode.Create);
											using (sw = new System.IO.StreamWriter(ff, System.Text.Encoding.UTF8))
											{
												sw.WriteLine(site2 + "\n" + Final);
											}
										}
										else if (oneHopGridCount != 0)
										{
											
											s_estx = es_x / oneHopGridCount;
											s_esty = es_y / oneHopGridCount;
											tpacket = tpacket + (int)(1.7 * s.apkts.Count);
											
											Final = s_estx + seperator + s_esty + "\n" + s.x + seperator + s.y;
											ff = new System.IO.FileStream(path2, System.IO.FileMode.Create);
											using (sw = new System.IO.StreamWriter(ff, System.Text.Encoding.UTF8))
											{
												sw.WriteLine(site1 + "\n" + Final);
											}
										}
									}
								}
							}
							catch
							{
								// This repeats the slot-0 anchor search, first clearing the sums
								// and point strings because the try may have stopped partway
								// through.
								site1 = "";
								site2 = "";
								oneHopGridCount = 0; rmatch = 0;
								es_x = 0; es_y = 0; es_x2 = 0; es_y2 = 0;
								anchorX = 0; anchorY = 0;
								foreach (networkdll.AnchorMobility.AnchorPacket pp in s.apkts_sec)
								{
									p = pp;
									anchorX = p.x;
									anchorY = p.y;
								}
								gridY = anchorY-(int)sensorRadius;
								for (j = 1; j <= 10; j++)
								{
									gridX = anchorX-(int)sensorRadius;
									for (k = 1; k <= 10; k++)
									{
										if (gridX >= 20 && gridY >= 20)
										{
											num_nei = 0;
											num_2nei = 0;
											foreach (networkdll.AnchorMobility.AnchorPacket pp in s.apkts_sec)
											{
												p = pp;
												d = (float)Math.Sqrt(Math.Pow((p.x - gridX), 2) + Math.Pow((p.y - gridY), 2));
												if (d <= locatorRadius) { num_nei++; }
											}
											foreach (networkdll.AnchorMobility.two_hop_apkts hh in s.two_hop_apkts)
											{
												h = hh;
												d = (float)Math.Sqrt(Math.Pow((h.x - gridX), 2) + Math.Pow((h.y - gridY), 2));
												if (d >= locatorRadius && d <= 2 * locatorRadius) { num_2nei++; }
											}
											if (num_2nei == s.two_hop_apkts.Count && num_nei == s.apkts_sec.Count && num_nei != 0 && num_2nei != 0)
											{
												es_x2 = es_x2 + gridX;
												es_y2 = es_y2 + gridY;
												rmatch = rmatch + 1;
												site2 = site2 + gridX + seperator + gridY + "\n";
											}
											else if (num_nei == s.apkts_sec.Count && num_nei != 0 && num_2nei == 0)
											{
												es_x = es_x + gridX;
												es_y = es_y + gridY;
												oneHopGridCount = oneHopGridCount + 1;
												site1 = site1 + gridX + seperator + gridY + "\n";
											}
										}
										gridX = gridX + 10;
									}
									gridY = gridY + 10;
								}
								if (rmatch != 0)
								{
									s_estx = es_x2 / rmatch;
									s_esty = es_y2 / rmatch;
							
									tpacket = tpacket + (int)(1.7 * s.apkts.Count);
									Final = s_estx + seperator + s_esty + "\n" + s.x + seperator + s.y;
									ff = new System.IO.FileStream(path2, System.IO.FileMode.Create);
									using (sw = new System.IO.StreamWriter(ff, System.Text.Encoding.UTF8))
									{
										sw.WriteLine(site2 + "\n" + Final);
									}
								}
								else if (oneHopGridCount != 0)
								{
									
									s_estx = es_x / oneHopGridCount;
									s_esty = es_y / oneHopGridCount;
									tpacket = tpacket + (int)(1.7 * s.apkts.Count);
									Final = s_estx + seperator + s_esty + "\n" + s.x + seperator + s.y;
									ff = new System.IO.FileStream(path2, System.IO.FileMode.Create);
									using (sw = new System.IO.StreamWriter(ff, System.Text.Encoding.UTF8))
									{
										sw.WriteLine(site1 + "\n" + Final);
									}
									
								}
							}
						}
						// On the first slot the filter is reset with the sensor index, path, noise
						// settings and zero initial values. A new Kalman object is created for
						// each sensor on every pass, and Update also receives the sensor index,
						// path and slot number.
						if (counter / slot_duration == 0)
						{
							kalman.Reset(i, path, q, slot_duration, r_x, r_y, r_vx, r_vy,0,0,0,0);	

						}
						// Sensors without a one-hop anchor packet get no filter update: nodeEstX
						// and nodeEstY stay 0, no error is counted, and 0 is stored as the
						// estimate. When no grid point matched, the measurement passed in is the
						// noise alone around 0.
						if (s.apkts_sec.Count >= 1)
						{
							// The measurement is the grid estimate plus Gaussian noise
							// with standard deviations ax_noise and ay_noise. Rows 0 and 1 of the
							// returned matrix are read as the position.
							zm = kalman.Update(i, path, counter / slot_duration, s_estx + rand.NextGuass_Double(0,ax_noise), s_esty + rand.NextGuass_Double(0, ay_noise), x, y, slot_duration);           
							nodeEstX = (float)zm[0, 0];
							nodeEstY = (float)zm[1, 0];

							// The error is the Euclidean distance truncated to an int. For
							// example, an estimate of (105.4, 98.2) against a true position of
							// (100, 95) gives about 6.28, so 6 is added.
							es_x = Math.Abs(nodeEstX - s.x);
							es_y = Math.Abs(nodeEstY - s.y);
							
							error_sum = error_sum + (int)Math.Sqrt((es_x * es_x) + (es_y * es_y));
							rcv++;
							// This file is always comma-separated whatever the delimiter: slot 0
							// creates it with a header, and later slots append one row.
							if (counter / slot_duration == 0)
							{
								ff = new System.IO.FileStream(path + "\\Actual_Measurement_Sensor(" + i + ").xls", System.IO.FileMode.Create);
								using (sw = new System.IO.StreamWriter(ff, System.Text.Encoding.UTF8))
								{
									sw.WriteLine("slot_No,AM_X,AM_Y");
									sw.WriteLine(counter / slot_duration + "," + s_estx + "," + s_esty);
								}
							}
							else
							{
								ff = new System.IO.FileStream(path + "\\Actual_Measurement_Sensor(" + i + ").xls", System.IO.FileMode.Append);
								using (sw = new System.IO.StreamWriter(ff, System.Text.Encoding.UTF8))
								{
									sw.WriteLine(counter / slot_duration + "," + s_estx + "," + s_esty);
								}
							}
						}
						x =  s.speed * Math.Cos((360 - s.direction) * Math.PI/180.0);
						y =  s.speed * Math.Sin((360 - s.direction) * Math.PI/180.0);
						// Logs the true position and velocity components each slot, creating the
						// file on slot 0 and appending to it afterwards.
						if (counter / slot_duration == 0)
						{
							ff = new System.IO.FileStream(path + "\\Actual_Sensor(" + i + ").xls", System.IO.FileMode.Create);
							using (sw = new System.IO.StreamWriter(ff, System.Text.Encoding.UTF8))
							{
								sw.WriteLine("slot_No,Actual_X,Actual_Y,Actual_X',Actual_Y'");
								sw.WriteLine(counter / slot_duration + "," + s.x + "," + s.y + "," + x + "," + y);
							}
						}
						else
						{
							ff = new System.IO.FileStream(path + "\\Actual_Sensor(" + i + ").xls", System.IO.FileMode.Append);
							using (sw = new System.IO.StreamWriter(ff, System.Text.Encoding.UTF8))
							{
								sw.WriteLine(counter / slot_duration + "," + s.x + "," + s.y + "," + x + "," + y);
							}
						}
						
						#region decrement sensor node energy
						double processing_time;
						// Half a time unit of processing is charged only when the sensor received
						// any packet in apkts.
						if (s.apkts.Count > 0) processing_time = 0.5; else processing_time = 0;
						battery.DecrProcessingEnergy(s, processing_time, energy_rate);
						#endregion
						#region trace
						// The trace time is counter plus 4 times the sensor's rcvtime, and the
						// estimates are truncated to int.
						tr.Localize_Trace(path1, "L", counter + 4 * s.rcvtime, "S" + s.ID, s.x, s.y, (int)nodeEstX, (int)nodeEstY, s.ResidualEnergy);
						#endregion
						s.estx = (int)nodeEstX;
						s.esty = (int)nodeEstY;
						#endregion
					}

					i = i + 1;
					
				}
				// This runs once per slot, after every sensor in the list has been handled.
				tr.Percent_Residual_Energy(path1, asensor, counter / slot_duration,initialenergy);
				if (rcv != 0)
				{
					// This is integer division. For example, error_sum 47 and rcv 5 give err 9.
					err = error_sum / rcv;
				}

				// The row holds the slot number, the mean error divided by sensorRadius, and the
				// packet cost. With err 9 and sensorRadius 30 the error column is 0.3. The tab
				// layout adds empty columns so the values line up under its header.
				if (delimiter == 1)
				{
					resAll = resAll + counter / slot_duration + seperator + err / sensorRadius + seperator + seperator + seperator + tpacket + seperator + seperator;
				}
				else
				{
					resAll = resAll + counter / slot_duration + seperator + err / sensorRadius + seperator + tpacket;
				}
				System.IO.FileStream fe;
				System.IO.StreamWriter wr;
				// Slot 0 replaces the results file and writes the header, and later slots append
				// one row, so slot 0 must run first for the header to exist.
				if (counter == 0)
				{
					if (delimiter == 1)
					{
						fe = new System.IO.FileStream(path + "\\Secure_MCL_Kalman_total_results." + file_format, System.IO.FileMode.Create);
						using (wr = new System.IO.StreamWriter(fe, System.Text.Encoding.UTF8))
						{
							wr.WriteLine("Slot" + seperator + "Localization" + seperator + "Communication\nNo."+seperator+"Error \"R\""+seperator+seperator+ "Cost \"packet\""+ "\n===================================================================\n" + resAll);
						}
					}
					else
					{
						fe = new System.IO.FileStream(path + "\\Secure_MCL_Kalman_total_results." + file_format, System.IO.FileMode.Create);
						using (wr = new System.IO.StreamWriter(fe, System.Text.Encoding.UTF8))
						{
							wr.WriteLine("Slot" + seperator + "Localization" + seperator + "Communication\nNo."+seperator+"Error \"R\""+ seperator+ "Cost \"packet\"" + "\n" + resAll);
						}
					}
				}
				else
				{
					fe = new System.IO.FileStream(path + "\\Secure_MCL_Kalman_total_results." + file_format, System.IO.FileMode.Append);
					using (wr = new System.IO.StreamWriter(fe, System.Text.Encoding.UTF8))
					{
						wr.WriteLine(resAll);
					}
				}
			}
			#endregion
		}
		#endregion
	}
}
