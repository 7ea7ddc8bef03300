/*
 * Simulates sector-based localization of sensors from directional anchors, then draws and logs the
 * estimates. The constructor runs four steps in a fixed order. set_parameters stores the angles,
 * range and sweep; connect links each sensor to every locator whose range and angular sector cover
 * it; send turns each link into an anchor packet on the sensor; localize estimates a position from
 * the first packet with a path-loss model. Each step reads state the previous one filled (the
 * sangle fields, then Connections, then apkts), so reordering them breaks the chain. Estimates are
 * painted on the supplied Graphics and written as CSV text to the path in textbox.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using networkdll;
using System.IO;
using System.Text;

namespace ADLA
{

	public class ADLA
	{
		public string textbox;

		public bool checkBox1;

		public bool checkBox2;

		public int textBox1;

		public int textBox2;

		public int textBox3;

		public int sangle1;

		public int sangle2;

		public int sangle3;

		public int sangle4;

		public int sangle5;

		public int sangle6;

		public int sangle7;

		public int sangle8;

		public float locatorRadius = 0f;

		public float sweepangle = 0f;

		public Label label = null;

		public object sender = null;

		public PaintEventArgs e = null;

		public ArrayList asensor = new ArrayList();

		public ArrayList alocator = new ArrayList();

		/// <summary>
		/// Seeded from the clock ticks; only the noisy estimate in localize draws from it.
		/// </summary>
		public Random r = new Random((int) DateTime.Now.Ticks);

		/// <summary>
		/// Arguments go straight to the four steps; apart from what set_parameters stores, none of
		/// them is kept in this object's fields.
		/// </summary>
		public ADLA(object sender, PaintEventArgs e, ArrayList asensor, ArrayList alocator, bool checkBox1, bool checkBox2, int textBox1, int textBox2, int textBox3, float locatorRadius, float sweepangle, int sangle1, int sangle2, int sangle3, int sangle4, int sangle5, int sangle6, int sangle7, int sangle8, string textbox)
		{
			set_parameters(locatorRadius, sweepangle, sangle1, sangle2, sangle3, sangle4, sangle5, sangle6, sangle7, sangle8);
			connect(asensor, alocator);
			send(asensor);
			localize(sender, e, asensor, checkBox1, checkBox2, textBox1, textBox2, textBox3, locatorRadius, sweepangle, textbox);
		}

		/// <summary>
		/// Must run before connect, which copies sangle1 to sangle8 onto the locators and reads
		/// locatorRadius and sweepangle from these fields.
		/// </summary>
		public void set_parameters(float locatorRadius, float sweepangle, int sangle1, int sangle2, int sangle3, int sangle4, int sangle5, int sangle6, int sangle7, int sangle8)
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
		/// Clears each sensor's packet and connection lists, so a previous run leaves nothing
		/// behind, then tests every locator against that sensor. Locators at index 0 to 7 get
		/// sangle1 to sangle8; a ninth or later locator keeps the sangle it already had.
		/// </summary>
		public void connect(ArrayList asensor, ArrayList alocator)
		{
			foreach ( AnchorMobility.WirelessSensor s in asensor)
			{
				s.apkts = new ArrayList();
				s.Connections = new ArrayList();
				for (int c = 0; c < alocator.Count; c++)
				{
					AnchorMobility.Locator l = (AnchorMobility.Locator) alocator[c];
					if (c == 0)
						l.sangle = sangle1;
					if (c == 1)
						l.sangle = sangle2;
					if (c == 2)
						l.sangle = sangle3;
					if (c == 3)
						l.sangle = sangle4;
					if (c == 4)
						l.sangle = sangle5;
					if (c == 5)
						l.sangle = sangle6;
					if (c == 6)
						l.sangle = sangle7;
					if (c == 7)
						l.sangle = sangle8;

					// Euclidean distance, compared with locatorRadius below.
					float d = (float) Math.Sqrt(Math.Pow(l.x - s.x, 2d) + Math.Pow(l.y - s.y, 2d));
					// Radians are turned into whole degrees with 180/pi, e.g. 1.5708 rad gives 90.
					int sector_angle = (int) Math.Floor(Math.Acos(Math.Abs(s.x - l.x) / d) * 180d / Math.PI);
					// sector_angle is the angle off the x axis and sector_angle2 the angle off the
					// y axis, both 0 to 90; adding 90, 180 or 270 gives a 0 to 360 bearing for the
					// sensor's quadrant. Example: dx -3, dy 4, d 5 gives floor(acos(0.8)) = 36 and
					// sector_angle3 = 126.
					int sector_angle2 = (int) Math.Floor(Math.Acos(Math.Abs(s.y - l.y) / d) * 180d / Math.PI);
					int sector_angle3 = sector_angle2 + 90;
					int sector_angle4 = sector_angle + 180;
					int sector_angle5 = 270 + sector_angle2;
					// A sensor connects only if it is in range and its bearing falls within
					// [sangle, sangle + sweepangle], a window past 360 wrapping on to 0; the continue
					// skips the other quadrant tests.
					if (d <= locatorRadius)
					{
						if (s.x >= l.x && s.y >= l.y)
						{
							// Example: sangle 330 and sweep 60 give a window up to 390; bearing 10
							// passes since 370 <= 390 and 10 <= 390, while bearing 200 fails both
							// left-hand tests and is rejected.
							if ((sector_angle >= l.sangle || sector_angle + 360 <= l.sangle + sweepangle) && sector_angle <= l.sangle + sweepangle)
							{
								s.Connections.Add(new AnchorMobility.WirelessSensorConnection(l, s, l.sangle));
							}
							continue;
						}
						if (s.x < l.x && s.y >= l.y)
						{
							if ((sector_angle3 >= l.sangle || sector_angle3 + 360 <= l.sangle + sweepangle) && sector_angle3 <= l.sangle + sweepangle)
							{
								s.Connections.Add(new AnchorMobility.WirelessSensorConnection(l, s, l.sangle));
							}
							continue;
						}
						if (s.x <= l.x && s.y < l.y)
						{
							if ((sector_angle4 >= l.sangle || sector_angle4 + 360 <= l.sangle + sweepangle) && sector_angle4 <= l.sangle + sweepangle)
							{
								s.Connections.Add(new AnchorMobility.WirelessSensorConnection(l, s, l.sangle));
							}
							continue;
						}
						// A sensor straight below or above with s.x equal to l.x was already taken
						// by the earlier branches, so this one only sees s.x > l.x.
						if (s.x > l.x && s.y < l.y && (sector_angle5 >= l.sangle || sector_angle5 + 360 <= l.sangle + sweepangle) && sector_angle5 <= l.sangle + sweepangle)
						{
							s.Connections.Add(new AnchorMobility.WirelessSensorConnection(l, s, l.sangle));
						}
					}
				}
			}
		}

		/// <summary>
		/// Packets follow Connections order, so apkts[0] comes from the lowest-index covering
		/// locator in alocator, the only one localize uses.
		/// </summary>
		public void send(ArrayList asensor)
		{
			foreach ( AnchorMobility.WirelessSensor sensor in asensor)
			{
				foreach ( AnchorMobility.WirelessSensorConnection connection in sensor.Connections)
				{
					sensor.apkts.Add(new AnchorMobility.AnchorPacket(connection.sLocator.id, connection.sLocator.x, connection.sLocator.y, connection.sLocator.sangle));
				}
			}
		}

		/// <summary>
		/// Only each sensor's first packet yields an estimate (the j == 1 checks). checkBox1 picks
		/// a noise-free model with exponent 2; checkBox2 picks a noisy one with exponent textBox1,
		/// variance textBox2 and mean textBox3. node counts every sensor, including those with no
		/// packets, which produce no row.
		/// </summary>
		public void localize(object sender, PaintEventArgs e, ArrayList asensor, bool checkBox1, bool checkBox2, int textBox1, int textBox2, int textBox3, float locatorRadius, float sweepangle, string textbox)
		{
			Graphics g = e.Graphics;
			Brush b = Brushes.Aqua;
			string rows1 = "";
			string rows2 = "";
			string summary1 = "";
			string summary2 = "";
			int node = 0;
			int errorSum1 = 0;
			int count1 = 0;
			int errorSum2 = 0;
			int count2 = 0;
			// Timing stops before the file writes, so it covers estimation and drawing only.
			long ticks = DateTime.Now.Ticks;
			foreach ( AnchorMobility.WirelessSensor s in asensor)
			{
				// Nine slots per sensor, or one per packet when more arrived.
				int[] xs = new int[Math.Max(9, s.apkts.Count)];
				int[] ys = new int[Math.Max(9, s.apkts.Count)];
				int[] ss = new int[Math.Max(9, s.apkts.Count)];
				int[] ang = new int[Math.Max(9, s.apkts.Count)];
				int j = 0;
				foreach ( AnchorMobility.AnchorPacket p in s.apkts)
				{
					xs[j] = p.x;
					ys[j] = p.y;
					ss[j] = p.ID;
					ang[j] = p.sangle;
					j++;
					if (checkBox1)
					{
						if (j == 1)
						{
							int x = 0;
							int y = 0;
							float n = 2f;
							float d = (float) Math.Sqrt(Math.Pow(xs[0] - s.x, 2d) + Math.Pow(ys[0] - s.y, 2d));
							// Log-distance path loss with -30 dBm at 1 unit: d = 10 and n = 2 give
							// -30 - 20 = -50 dBm.
							float pr = (float) (-30d - 10f * n * Math.Log10(d / 1f));
							float powerMw = (float) Math.Pow(10d, pr / 10f);
							float referenceMw = (float) Math.Pow(10d, -3d);
							// Inverts the same model, so without noise radius equals d: -50 dBm is 1e-5
							// mW, and (1e-5/1e-3)^(-1/2) = 10.
							float radius = (float) (1d * Math.Pow(powerMw / referenceMw, -1f / n));
							// The estimate lies at distance radius on the sector's bisector, ang +
							// sweepangle/2, measured from the locator.
							if (ang[0] >= 0 && ang[0] < 90)
							{
								// Each branch computes the same point written per quadrant.
								// Example: ang 0, sweep 60, radius 10 give a bisector of 30
								// degrees, x = xs[0] + 8 (8.66 truncated) and y = ys[0] + 5. An
								// ang outside 0 to 359 matches no branch and leaves the estimate
								// at (0,0).
								x = (int) (radius * Math.Cos((ang[0] + sweepangle / 2f) * Math.PI / 180d)) + xs[0];
								y = (int) (radius * Math.Sin((ang[0] + sweepangle / 2f) * Math.PI / 180d)) + ys[0];
							}
							else if (ang[0] >= 90 && ang[0] < 180)
							{
								x = xs[0] - (int) (radius * Math.Cos((180f - (ang[0] + sweepangle / 2f)) * Math.PI / 180d));
								y = (int) (radius * Math.Sin((180f - (ang[0] + sweepangle / 2f)) * Math.PI / 180d)) + ys[0];
							}
							else if (ang[0] >= 180 && ang[0] < 270)
							{
								x = xs[0] - (int) (radius * Math.Cos((ang[0] + sweepangle / 2f - 180f) * Math.PI / 180d));
								y = ys[0] - (int) (radius * Math.Sin((ang[0] + sweepangle / 2f - 180f) * Math.PI / 180d));
							}
							else if (ang[0] >= 270 && ang[0] < 360)
							{
								x = (int) (radius * Math.Cos((360f - (ang[0] + sweepangle / 2f)) * Math.PI / 180d)) + xs[0];
								y = ys[0] - (int) (radius * Math.Sin((360f - (ang[0] + sweepangle / 2f)) * Math.PI / 180d));
							}
							// Errors are absolute offsets from the true position; the logged error
							// is their Euclidean length truncated, e.g. ex 3 and ey 4 give 5.
							int ex = Math.Abs(x - s.x);
							int ey = Math.Abs(y - s.y);
							count1++;
							errorSum1 += (int) Math.Sqrt(ex * ex + ey * ey);
							rows1 = rows1 + node + "," + x + "," + y + "," + s.x + "," + s.y + "," + ex + "," + ey + "," + (int) Math.Sqrt(ex * ex + ey * ey) + "\n";
							g.FillEllipse(b, x - 5, y - 5, 10, 10);
						}
						if (count1 != 0)
						{
							// Integer division: errorSum1 17 over count1 4 reports 4. The summary
							// is rebuilt after each packet, so the last build holds the totals.
							summary1 = count1 + "\n Average Localization Error =" + errorSum1 / count1 + "\n";
						}
					}
					// With checkBox2 off, the noisy estimate is skipped for this packet.
					if (!checkBox2)
					{
						continue;
					}
					if (j == 1)
					{
						int x = 0;
						int y = 0;
						float n = textBox1;
						float d = (float) Math.Sqrt(Math.Pow(xs[0] - s.x, 2d) + Math.Pow(ys[0] - s.y, 2d));
						// sample is one of 0.00 to 0.99 in steps of 0.01.
						double rand = r.Next(100);
						double sample = rand / 100d;
						int variance = textBox2;
						int mean = textBox3;
						// noise is the normal density with the given mean and variance evaluated
						// at sample, and it is added in dB to the received power.
						double noise = Math.Pow(Math.E, -0.5 * ((sample - mean) * (sample - mean) / variance)) / Math.Sqrt(2.0 * Math.PI * variance);
						// 10 / ln 10, about 4.343, converts natural-log units to dB.
						float dbFactor = (float) (10d / Math.Log(10.0, Math.E));
						float pr = (float) (-30d - 10f * n * Math.Log10(d / 1f) + noise);
						float powerMw = (float) Math.Pow(10d, pr / 10f);
						float referenceMw = (float) Math.Pow(10d, -3d);
						// The exp factor shrinks the radius; variance 4 and n 2 give exp(-4 /
						// 150.9), about 0.974.
						float radius = (float) (1d * Math.Pow(powerMw / referenceMw, -1f / n) * Math.Pow(Math.E, -variance / (2f * dbFactor * dbFactor * n * n)));
						if (ang[0] >= 0 && ang[0] < 90)
						{
							x = (int) (radius * Math.Cos((ang[0] + sweepangle / 2f) * Math.PI / 180d)) + xs[0];
							y = (int) (radius * Math.Sin((ang[0] + sweepangle / 2f) * Math.PI / 180d)) + ys[0];
						}
						else if (ang[0] >= 90 && ang[0] < 180)
						{
							x = xs[0] - (int) (radius * Math.Cos((180f - (ang[0] + sweepangle / 2f)) * Math.PI / 180d));
							y = (int) (radius * Math.Sin((180f - (ang[0] + sweepangle / 2f)) * Math.PI / 180d)) + ys[0];
						}
						else if (ang[0] >= 180 && ang[0] < 270)
						{
							x = xs[0] - (int) (radius * Math.Cos((ang[0] + sweepangle / 2f - 180f) * Math.PI / 180d));
							y = ys[0] - (int) (radius * Math.Sin((ang[0] + sweepangle / 2f - 180f) * Math.PI / 180d));
						}
						else if (ang[0] >= 270 && ang[0] < 360)
						{
							x = (int) (radius * Math.Cos((360f - (ang[0] + sweepangle / 2f)) * Math.PI / 180d)) + xs[0];
							y = ys[0] - (int) (radius * Math.Sin((360f - (ang[0] + sweepangle / 2f)) * Math.PI / 180d));
						}
						int ex = Math.Abs(x - s.x);
						int ey = Math.Abs(y - s.y);
						count2++;
						errorSum2 += (int) Math.Sqrt(ex * ex + ey * ey);
						rows2 = rows2 + node + "," + x + "," + y + "," + s.x + "," + s.y + "," + ex + "," + ey + "," + (int) Math.Sqrt(ex * ex + ey * ey) + "\n";
						g.FillEllipse(b, x - 5, y - 5, 10, 10);
					}
					if (count2 != 0)
					{
						summary2 = count2 + "\n Average Localization Error =" + errorSum2 / count2 + "\n";
					}
				}
				// Advances once per sensor, so the Node column is the sensor's index in asensor.
				node++;
			}
			long elapsed = DateTime.Now.Ticks - ticks;
			// Ticks are 100 ns, so dividing by 10000 gives milliseconds; the division truncates
			// before the double cast.
			string elapsedMs = " " + ((double) (elapsed / 10000));
			if (checkBox1)
			{
				// Append is false, so this overwrites the file; summary1 stays empty when no
				// sensor had a packet.
				StreamWriter streamWriter = new StreamWriter(textbox, false, Encoding.UTF8);
				try
				{
					streamWriter.WriteLine("Node,X Estimated,Y Estimated,X Actual,Y Actual,Ex,Ey,Error");
					streamWriter.WriteLine(rows1 + "\nNo. of Sensors =" + summary1 + "Execution Time = " + elapsedMs + " ms");
				}
				finally
				{
					if (streamWriter != null)
                        streamWriter.Dispose();
				}
			}
			if (!checkBox2)
			{
				return;
			}
			// Both reports go to the same path; when both boxes are set the noisy report is
			// appended after the noise-free one.
			StreamWriter streamWriter2 = new StreamWriter(textbox, checkBox1, Encoding.UTF8);
			try
			{
				streamWriter2.WriteLine("Node,X Estimated,Y Estimated,X Actual,Y Actual,Ex,Ey,Error");
				streamWriter2.WriteLine(rows2 + "\nNo. of Sensors =" + summary2 + "Execution Time = " + elapsedMs + " ms");
			}
			finally
			{
				if (streamWriter2 != null)
                    streamWriter2.Dispose();
			}
		}
	}
}
