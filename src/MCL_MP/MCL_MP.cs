/*
 * Estimates the positions of wireless sensors once per time slot and keeps every intermediate
 * result in text files under the given folder, named by slot number and by the sensor's index in
 * the list. The constructor stores the slot settings and then runs localize, which does nothing
 * unless counter falls on a slot boundary. In slots 0 and 1, each live sensor averages grid points
 * that agree with the anchor packets it heard. From slot 2 on, localize first predicts sample
 * points from each sensor's speed and direction, then loads neighbours' sector radii from the
 * previous slot, then ranks the previous slot's samples into groups; the best nonempty group gives
 * the estimate, with the anchor grid as fallback. Each slot also writes per-sensor sector radii
 * files that neighbours read in the next slot, charges processing energy, and adds a row of error,
 * cost, samples and localized share to a results file.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Text;
using WirelessSensor = networkdll.AnchorMobility.WirelessSensor;

namespace MCL_MP
{
/// <summary>
/// Holds the slot settings read by localize and its helpers, and does all its work in the
/// constructor; RadiiHits, AcceptEstimate and GridEstimate read the scheme, DOI and sensorRadius
/// fields, so set_parameters must run before localize.
/// </summary>
public class MCL_MP
	{		   
    public int delimiter = 0;	
    public double MP_range;
    /// <summary>
    /// Anchor range, used as the one-hop distance limit and as half the span of the sample grid;
    /// localize and the grid helpers take it as a parameter of the same name, which shadows this
    /// field.
    /// </summary>
    public float locatorRadius = 0;
	/// <summary>
	/// Width of the band that RadiiHits accepts beyond a neighbour's sector radius, and the unit by
	/// which the reported average error is divided.
	/// </summary>
	public float sensorRadius = 0;   
    /// <summary>
    /// Current time step; localize runs only when it is a multiple of slot_duration, and
    /// counter/slot_duration is the slot number used in every file name.
    /// </summary>
    public int counter;
    /// <summary>
    /// Steps per slot; a value of zero makes the modulo test in localize throw
    /// DivideByZeroException.
    /// </summary>
    public int slot_duration;
    public DateTime timeStart;	
	public string path;
	public string path1;	
	/// <summary>
	/// Scheme 1 halves the two-hop communication charge by integer division; scheme 6 clamps
	/// accepted estimates to within 23 units of the true position.
	/// </summary>
	public int scheme;
	public int no_locators;
	/// <summary>
	/// When true, LimitEstimate clamps estimates by a distance chosen from DOI.
	/// </summary>
	public bool Check_DOI;
	public double DOI;
	
/// <summary>
/// The order of the two calls matters: set_parameters fills counter, slot_duration, scheme and the
/// DOI fields that localize reads before any slot is processed.
/// </summary>
public MCL_MP(ArrayList asensor, int counter, int slot_duration, string path, string path1, float locatorRadius, float sensorRadius, int delimiter, double MP_range,int SensorModel,double initialenergy, int scheme, int no_locators, bool Check_DOI, double DOI)
		{
		set_parameters(locatorRadius, sensorRadius, counter, slot_duration,scheme,no_locators, Check_DOI, DOI);					
		localize(asensor,locatorRadius,path,path1,delimiter,MP_range,SensorModel,initialenergy);
		}

public void set_parameters(float locatorRadius, float sensorRadius, int counter, int slot_duration, 
int scheme, int no_locators, bool Check_DOI, double DOI)
		{
      	this.locatorRadius=locatorRadius;
      	this.sensorRadius=sensorRadius;		
      	this.counter =counter;
		this.slot_duration = slot_duration;
		this.scheme=scheme;
	    this.no_locators=no_locators;
	    this.Check_DOI=Check_DOI;
	    this.DOI=DOI;			
		}

/// <summary>
/// Processes one slot for every sensor in asensor. A sensor's list index p counts dead sensors too
/// and names its files, so the list order must stay the same from slot to slot.
/// </summary>
public void localize(ArrayList asensor, float locatorRadius, string path, string path1, int delimiter, double MP_range,int SensorModel,double initialenergy)
		{		
		networkdll.AnchorMobility.Trace trace = new networkdll.AnchorMobility.Trace();	
		networkdll.AnchorMobility.Battery energy = new networkdll.AnchorMobility.Battery(); 
		double range=MP_range;
		int p=0;
		int localized=0;
		int distanceErrorSum=0;
		int avg_error=0;
		int communicationCost=0;
		float percentLocalized=0;
		int total_samples=0;
		int avg_samples=0;
		string separator="";
		string extension="";
		string display="";
	    Double processingTime=0;
	    double processingPower=0.029;

		// Delimiter 0 writes comma-separated .xls files and delimiter 1 writes tab-separated .doc
		// files; both separators are one character long, which SecondField relies on.
		if (delimiter==0)
			{
			separator=",";
			extension="xls";
			}
		else if (delimiter==1)
			{
			separator="\t";
			extension="doc";
			}

             // Only the processing power charged per unit of time depends on the model; any other
             // value keeps 0.029.
             if (SensorModel==0)
                 processingPower=0.029;
             else if (SensorModel==1)
                 processingPower=0.038;		

  // Everything below, including the result row, is skipped between slot boundaries; for example,
  // with slot_duration 10, counters 10 and 20 are processed and counter 15 does nothing.
  if ((counter%slot_duration)==0)
  {
		distanceErrorSum = 0;
		avg_error = 0;

		// estimates for the first two slots, taken from the anchor grid
		foreach (WirelessSensor wsensor in asensor) 
        	{
            if (wsensor.ResidualEnergy>0) 
				{
				// Only slots 0 and 1 use the plain anchor grid here, because the later stages need
				// estimates from two earlier slots.
				if ((counter==0) || (counter==slot_duration))
					{ 
					float estX=0;
					float estY=0;
					int slot = counter/slot_duration;
					// For example, slot 1 and sensor 3 with the comma separator give
					// slot1_sensor3.xls under path.
					string sensorFile=path+"\\slot" + slot + "_sensor" + p + "." + extension;
					string sectorsFile=path+"\\slot" + slot + "_sectors_of_sensor" + p + "." + extension;
					string estimatedpoints=path+"\\slot" + slot + "_sensor" + p + "_estimated." + extension;
					float[] sumX = new float[2];
					float[] sumY = new float[2];
					int[] samples = new int[2];
					string[] points = { "", "" };
					// Fills the tallies of grid groups 0 and 1; group 0 is preferred when both
					// groups have points.
					GridSamples(wsensor, locatorRadius, separator, sumX, sumY, samples, points);

					int selected = -1;
					if (samples[0] != 0) selected = 0;
					else if (samples[1] != 0) selected = 1;

					// With no grid point in either group, the sensor is not counted as localized,
					// writes no files for this slot, and keeps the estimate 0,0.
					if (selected >= 0)
						{
						estX = sumX[selected] / samples[selected];
						estY = sumY[selected] / samples[selected];
						if (scheme==1) communicationCost += wsensor.two_hop_apkts.Count/2;
						else communicationCost += wsensor.two_hop_apkts.Count;
						total_samples += (int)(1.5 * samples[1]);
						SaveEstimate(wsensor, estX, estY, points[selected], sensorFile, estimatedpoints, separator, ref distanceErrorSum, ref localized);

						// Reads back the sensor file just written, so SectorRadii measures the
						// stored points around the new estimate; the result becomes the sectors
						// file that neighbours load in the next slot.
						string allpointspertime = ReadText(sensorFile);
						WriteText(sectorsFile, FileMode.Create, SectorsText(SectorRadii(allpointspertime, estX, estY, separator), estX, estY, separator));
						}

                    // Processing time is charged only for sensors that heard at least one one-hop
                    // anchor.
                    if (wsensor.apkts.Count > 0) processingTime = 0.2; else processingTime = 0;
     		        energy.DecrProcessingEnergy(wsensor, processingTime, processingPower);
                    // The stored estimate is truncated to whole units.
                    wsensor.estx=(int)estX;
                    wsensor.esty=(int)estY;
					}
				}
            // p also advances for dead sensors, which keeps each file index equal to the sensor's
            // list position.
            p=p+1;
			}

    if (counter >= 2*slot_duration)  
     {	
		// mobility prediction of sample positions
    	p = 0;
		foreach (WirelessSensor wsensor in asensor) 
        	{
            if (wsensor.ResidualEnergy>0) 
				{
				try
					{
					int slot = counter/slot_duration;
					string beforeFilter = path+"\\BeforeFilter_slot" + slot + "_sensor" + p + "." + extension;
					string sensorFile = path+"\\slot" + slot + "_sensor" + p + "." + extension;
					string estimatedpoints = path+"\\slot" + slot + "_sensor" + p + "_estimated." + extension;
					string estimatedpoints1 = path+"\\slot" + (slot-2) + "_sensor" + p + "_estimated." + extension;
					string estimatedpoints2 = path+"\\slot" + (slot-1) + "_sensor" + p + "_estimated." + extension;
					// A missing file or an unparsable line throws here, and the empty catch then
					// skips prediction for this sensor, so nothing is written for it in this slot.
					string origin = ReadText(estimatedpoints1);
					string dest = ReadText(estimatedpoints2);
					// both earlier estimates have to be readable
					double.Parse(FirstField(origin, 0, separator));
					double.Parse(SecondField(origin, 0, separator));
					double.Parse(FirstField(dest, 0, separator));
					double.Parse(SecondField(dest, 0, separator));

					// The heading is in degrees; vx and vy are the velocity components per step,
					// matching distance = speed * slot_duration.
					double speed = wsensor.speed;
					double heading = wsensor.direction;
					double lastX = double.Parse(FirstField(dest, 0, separator));
					double lastY = double.Parse(SecondField(dest, 0, separator));
					double vx = speed*Math.Cos(heading*Math.PI/180);
					double vy = speed*Math.Sin(heading*Math.PI/180);
					// The square of side 2*distance, covering the movement in one slot, is
					// compared with the locator square of side 2*locatorRadius to scale the sample
					// cap.
					double distance = speed*slot_duration;
					double maxSamples = 0;
					double area = 4*distance*distance;
					double locatorArea = 4f*locatorRadius*locatorRadius;
					// Example with locatorRadius 50: speed 2.5 and slot_duration 10 give distance
					// 25 and area 2500 against 10000, so the cap is ceil(12.5) = 13 and range is
					// 25; speed 1 gives a cap under 10, which is raised to 10 with range 10.
					if (area >= locatorArea)
						maxSamples = 50;
					else {maxSamples = Math.Ceiling(50*(area/locatorArea)); range = distance;}
					// range is declared before the sensor loop, so a value set here stays in
					// effect for later sensors in the same call unless it is set again.
					if (maxSamples < 10) {maxSamples = 10; range = 10;}

					int sumX=0;
					int sumY=0;
					int samples=0;
					string windows_apnts="";
					// The grid is 10 by 10 points, 10 units apart, starting locatorRadius below
					// and left of the last estimate; with radius 50 it spans -50 to +40 around it.
					int yy=(int)lastY-(int)locatorRadius;
					for (int ii=1;ii<11;ii++)
						{
						int xx=(int)lastX-(int)locatorRadius;
						for (int jj=1;jj<11;jj++)
							{
							// Points with x or y under 20 are skipped; once the cap is reached no
							// more points are added, although the loops run to the end.
							if (!(xx<20 || yy<20) && samples<maxSamples)
								{
								double dx = lastX-xx;
								// When lastY and yy are both at most 520, this equals yy - lastY;
								// for example, lastY 100 and yy 110 give 420 - 410 = 10.
								double dy = Math.Abs(520-lastY)-Math.Abs(520-yy);
								// Solves for the time at which motion with velocity (vx,vy)
								// reaches distance range of the offset point; a zero speed divides by
								// zero and yields NaN or infinity, which the window test below
								// rejects unless infinite.
								double time = (-(vx*dx+vy*dy)+Math.Sqrt((vx*vx+vy*vy)*(range*range)-Math.Pow(vx*dy-dx*vy,2)))/(vx*vx+vy*vy);
								// With slot_duration 10, a time of exactly 10 is rejected and a
								// time of 30 is accepted.
								if (time>slot_duration && time<=3*slot_duration)
									{
									samples++;
									sumX+=xx;
									sumY+=yy;
									windows_apnts=windows_apnts+xx+separator+yy+"\n";
									}
								}
							xx=xx+10;
							}
						yy=yy+10;
						}

					// The estimate is the integer mean of the kept points. The sensor file uses
					// SaveEstimate's layout (points, blank line, estimate, true position), so the
					// filtering stage of the next slot can read it; the BeforeFilter copy also
					// records the distance and the cap.
					if (samples!=0)
						{
						string others = (sumX/samples) + separator + (sumY/samples) + "\n" + wsensor.x + separator + wsensor.y;
						WriteText(estimatedpoints, FileMode.Create, (sumX/samples) + separator + (sumY/samples));
						WriteText(sensorFile, FileMode.Create, windows_apnts + "\n" + others);
						WriteText(beforeFilter, FileMode.Create, windows_apnts + "\n" + others + "\nDistance = " + distance + "\nNo. Samples = " + maxSamples);
						}
					}
				catch {}
				}
            p=p+1;
			}

		// sector radii received from neighbouring sensors
		p = 0;
		// This stage reads only slot-1 files written in the previous call, so every sensor sees
		// its neighbours' radii from the same slot whatever the list order; this slot's sectors
		// files are written later, during filtering.
		for (int i = 0; i < asensor.Count; i++)
			{
			WirelessSensor wsensor = (WirelessSensor)asensor[i];
            if (wsensor.ResidualEnergy>0) 
				{
				// The list is rebuilt every slot, so RadiiHits compares only against neighbours
				// heard in this slot.
				wsensor.radii_pkt = new ArrayList();
				foreach (networkdll.AnchorMobility.SensorPacket packet in wsensor.spkts)
					{
					// The neighbour's file is found by packet.ID, so that ID has to equal the
					// index p that named the file when it was written.
					string filename=path+"\\slot"+(counter/slot_duration-1)+"_sectors_of_sensor"+packet.ID+"."+extension;
					float[] values = new float[10];
					// A missing or malformed file throws before Add, so that neighbour simply has
					// no entry in this slot.
					try
						{
						string sectors = ReadText(filename);
						int pp = 0;
						// The first four lines give the eight sector radii in order and the fifth
						// gives the neighbour's estimate, as SectorsText writes them; if the first
						// line lacks a separator, all ten values stay 0.
						if (sectors.IndexOf(separator, pp) > pp)
							{
							for (int line = 0; line < 5; line++)
								{
								if (line > 0) pp = sectors.IndexOf("\n", pp) + 1;
								values[2*line] = float.Parse(FirstField(sectors, pp, separator));
								values[2*line+1] = float.Parse(SecondField(sectors, pp, separator));
								}
							}
						wsensor.radii_pkt.Add(new networkdll.AnchorMobility.radii_pkt(packet.ID, values[0], values[1], values[2], values[3], values[4], values[5], values[6], values[7], values[8], values[9]));
						}
					catch {}
					}
				}
			}

		// filtering of the previous slot's samples
		p = 0;
		foreach (WirelessSensor wsensor in asensor) 
        	{
            if (wsensor.ResidualEnergy>0) 
				{
				int slot = counter/slot_duration;
				double lastX=0;
				double lastY=0;
				double lowerBound=0;
				double upperBound=0;
				string estimatedpoints = path+"\\slot" + slot + "_sensor" + p + "_estimated." + extension;
				string estimatedpoints1 = path+"\\slot" + (slot-2) + "_sensor" + p + "_estimated." + extension;
				string estimatedpoints2 = path+"\\slot" + (slot-1) + "_sensor" + p + "_estimated." + extension;
				// Builds a window of ±45 degrees around the heading from the slot-2 estimate to
				// the slot-1 estimate; if either file fails to read or parse, both bounds stay 0
				// and the ranking below runs without direction.
				if (counter > slot_duration)
					{
					try
						{
						string origin = ReadText(estimatedpoints1);
						string dest = ReadText(estimatedpoints2);
						double prevX = double.Parse(FirstField(origin, 0, separator));
						double prevY = double.Parse(SecondField(origin, 0, separator));
						lastX = double.Parse(FirstField(dest, 0, separator));
						lastY = double.Parse(SecondField(dest, 0, separator));
						double heading = Direction(prevX, prevY, lastX, lastY);
						// Identical estimates make Direction divide 0 by 0; the NaN is replaced by
						// heading 0, which gives the window 315..45.
						if (double.IsNaN(heading)) heading = 0;
						upperBound = heading + 45;
						// The direction window is heading ±45 degrees; below 45 the lower bound
						// wraps, e.g. heading 20 gives 335..65, and above 315 the upper bound
						// passes 360; the range test reads both across 0.
						if (heading >= 45) lowerBound = heading - 45;
						else lowerBound = 360 - (45 - heading);
						}
					catch {}
					}

				// Samples come from the previous slot's file, which was written by prediction one
				// call earlier or by the grid in slot 1; filtering overwrites that file and writes
				// this slot's estimate and sectors file.
				string sensorFile = path+"\\slot" + (slot-1) + "_sensor" + p + "." + extension;
				string sectorsFile = path+"\\slot" + slot + "_sectors_of_sensor" + p + "." + extension;
				float estX=0;
				float estY=0;
				try
					{
					float[] sumX = new float[8];
					float[] sumY = new float[8];
					int[] samples = new int[8];
					string[] points = { "", "", "", "", "", "", "", "" };
					string allpointspertime = ReadText(sensorFile);
					int index = 0;
					// Walks the point lines until the blank line that separates points from the
					// estimate, ranking each point into the first of eight groups whose conditions
					// it meets.
					if (allpointspertime.IndexOf(separator, index) > index)
						{
						while (true)
							{
							float px = float.Parse(FirstField(allpointspertime, index, separator));
							float py = float.Parse(SecondField(allpointspertime, index, separator));
							int radiiHits = RadiiHits(wsensor, px, py);
							int oneHop = OneHopCount(wsensor, px, py, locatorRadius);
							int twoHop = TwoHopCount(wsensor, px, py, locatorRadius);
							// With no neighbour radii packets, allRadii holds with zero hits, but
							// groups 0 to 5 all need hits, so such sensors can reach only groups 6
							// and 7.
							bool allRadii = radiiHits == wsensor.radii_pkt.Count;
							bool allTwoHop = twoHop == wsensor.two_hop_apkts.Count;
							bool allOneHop = oneHop == wsensor.apkts.Count;
							int sampleGroup = -1;
							// upperBound is 0 only when the heading could not be computed, because
							// a computed heading gives at least 45; in that case the
							// direction-free ranking applies, using groups 1, 5, 6 and 7.
							if (lowerBound >= 0 && upperBound != 0)
								{
								double angle = Direction(lastX, lastY, px, py);
								bool inDirection = lowerBound <= upperBound ? angle >= lowerBound && angle <= upperBound || angle + 360 <= upperBound : angle >= lowerBound || angle <= upperBound;
								// In groups 0 to 5, each even group lies inside the heading window
								// and the odd group after it is its outside counterpart; groups 2
								// and 3 serve sensors that heard no one-hop anchor.
								if (inDirection && allRadii && allTwoHop && allOneHop && radiiHits > 1 && oneHop != 0 && twoHop != 0) sampleGroup = 0;
								else if (!inDirection && allRadii && allTwoHop && allOneHop && radiiHits != 0 && oneHop != 0 && twoHop != 0) sampleGroup = 1;
								else if (inDirection && allRadii && allTwoHop && wsensor.apkts.Count == 0 && radiiHits != 0 && oneHop == 0 && twoHop != 0) sampleGroup = 2;
								else if (!inDirection && allRadii && allTwoHop && wsensor.apkts.Count == 0 && radiiHits != 0 && oneHop == 0 && twoHop != 0) sampleGroup = 3;
								else if (inDirection && allRadii && allOneHop && radiiHits != 0 && oneHop != 0 && twoHop == 0) sampleGroup = 4;
								else if (!inDirection && allRadii && allOneHop && radiiHits != 0 && oneHop != 0 && twoHop == 0) sampleGroup = 5;
								else if (allTwoHop && allOneHop && oneHop != 0 && twoHop != 0) sampleGroup = 6;
								else if (allOneHop && oneHop != 0 && twoHop == 0) sampleGroup = 7;
								}
							else
								{
								if (allRadii && allTwoHop && allOneHop && radiiHits != 0 && oneHop != 0 && twoHop != 0) sampleGroup = 1;
								else if (allRadii && allOneHop && radiiHits != 0 && oneHop != 0 && twoHop == 0) sampleGroup = 5;
								else if (allTwoHop && allOneHop && oneHop != 0 && twoHop != 0) sampleGroup = 6;
								else if (allOneHop && oneHop != 0 && twoHop == 0) sampleGroup = 7;
								}
							if (sampleGroup >= 0)
								{
								sumX[sampleGroup] += px;
								sumY[sampleGroup] += py;
								samples[sampleGroup]++;
								points[sampleGroup] = points[sampleGroup] + px + separator + py + "\n";
								}
							index = allpointspertime.IndexOf("\n", index) + 1;
							// Stops when the next line is empty, which is the blank line
							// SaveEstimate writes after the points.
							if (index == allpointspertime.IndexOf("\n", index)) break;
							}

						// The lowest-numbered nonempty group wins; for example, empty group 0 and
						// four points in group 1 give the mean of group 1.
						int selected = -1;
						for (int g = 0; g < 8 && selected < 0; g++)
							if (samples[g] != 0) selected = g;

						// AcceptEstimate averages, clamps, charges and saves the chosen group;
						// when no point passes any group, GridEstimate tries the anchor grid
						// instead.
						if (selected >= 0)
							AcceptEstimate(wsensor, sumX[selected], sumY[selected], samples[selected], points[selected], sensorFile, estimatedpoints, separator,
								ref estX, ref estY, ref communicationCost, ref total_samples, ref distanceErrorSum, ref localized);
						else
							GridEstimate(wsensor, locatorRadius, separator, sensorFile, estimatedpoints,
								ref estX, ref estY, ref communicationCost, ref total_samples, ref distanceErrorSum, ref localized);
						}

					// Reads the file again and takes the estimate from the line after the blank
					// line; if neither branch wrote anything, this is the estimate already stored
					// there by prediction.
					allpointspertime = ReadText(sensorFile);
					index = 0;
					if (allpointspertime.IndexOf(separator, index) > index)
						{
						while (true)
							{
							index = allpointspertime.IndexOf("\n", index) + 1;
							if (index == allpointspertime.IndexOf("\n", index)) break;
							}
						// Steps past the blank line's newline onto the estimate line.
						index++;
						estX = float.Parse(FirstField(allpointspertime, index, separator));
						estY = float.Parse(SecondField(allpointspertime, index, separator));
						}
					// The sector radii around the estimate become this slot's sectors file, which
					// neighbours read in the next slot.
					WriteText(sectorsFile, FileMode.Create, SectorsText(SectorRadii(allpointspertime, estX, estY, separator), estX, estY, separator));
					}
				catch
					{
					// Any failure above, such as a missing previous-slot file, falls back to the
					// anchor grid; the sectors file is then not written for this slot.
					GridEstimate(wsensor, locatorRadius, separator, sensorFile, estimatedpoints,
						ref estX, ref estY, ref communicationCost, ref total_samples, ref distanceErrorSum, ref localized);
					}

                if (wsensor.apkts.Count > 0) processingTime = 0.2; else processingTime = 0;
     		    energy.DecrProcessingEnergy(wsensor, processingTime, processingPower);
				wsensor.estx=(int)estX;
				wsensor.esty=(int)estY;
				}
            p=p+1;
			}
     }

		// slot summary
	    trace.Percent_Residual_Energy(path1, asensor, counter/slot_duration, initialenergy);
	    // localized counts the localized sensors; with none, error and samples stay 0.
	    if (localized != 0) {
			// Integer division: an error sum of 125 over 10 sensors gives 12, which is reported as
			// 1.2 when divided by sensorRadius 10.
			avg_error = distanceErrorSum/localized;	
			avg_samples = total_samples/localized;
	    }
	    // p ends equal to the number of sensors in asensor, dead ones included, so 40 localized
	    // out of 50 reports 80.
	    if (p!=0 && localized!=0)
	      percentLocalized = ((float)localized/p)*100f;
	    // Tab-separated rows insert empty columns between values; comma-separated rows do not.
	    if (delimiter==1)
	      display = display + (counter/slot_duration)+separator+(avg_error/sensorRadius)+separator+separator+separator+communicationCost+separator+separator+separator+avg_samples+separator+separator+percentLocalized;
		else
	      display = display + (counter/slot_duration)+separator+(avg_error/sensorRadius)+separator
	       +communicationCost+separator+avg_samples+separator
	       +percentLocalized;

	    // Slot 0 creates the results file with a header; later slots append to whatever file is
	    // already there.
	    if (counter == 0)
		    {
		    if (delimiter==1)
               WriteText(path + "\\MCL_MP_total_results." + extension, FileMode.Create, "Slot"+separator+"Localization"+separator+"Communication"+separator+"Number of"+separator+"Localized\nNo."+separator+"Error \"R\""+separator+separator+"Cost \"packet\""+separator+"samples \"sample\""+separator+
		   "Sensors \"%\"\n===================================================================\n"+display);
			else
		       WriteText(path + "\\MCL_MP_total_results." + extension, FileMode.Create, "Slot"+separator+"Localization"+separator+"Communication"+separator+"Number of"+separator+"Localized\nNo."+separator+"Error \"R\""+separator+"Cost \"packet\""+separator+"samples \"sample\""+separator+
		   "Sensors \"%\"\n"+display);
			} else {
		    WriteText(path + "\\MCL_MP_total_results." + extension, FileMode.Append, display);
			}
  }
		}

/// <summary>
/// StreamReader detects the UTF-8 byte order mark that WriteText emits and drops it from the text,
/// so the first field still parses.
/// </summary>
private static string ReadText(string file)
		{
		using (StreamReader reader = new StreamReader(file))
			return reader.ReadToEnd();
		}

/// <summary>
/// WriteLine ends the text with a line terminator, so even single-line files end in the newline
/// that SecondField needs; Create replaces an existing file and Append extends it.
/// </summary>
private static void WriteText(string file, FileMode mode, string text)
		{
		using (FileStream fs = new FileStream(file, mode))
		using (StreamWriter sw = new StreamWriter(fs, Encoding.UTF8))
			sw.WriteLine(text);
		}

/// <summary>
/// Returns the text from index up to the next separator; when there is none, IndexOf gives -1 and
/// Substring throws.
/// </summary>
private static string FirstField(string text, int index, string separator)
		{
		return text.Substring(index, text.IndexOf(separator, index) - index);
		}

/// <summary>
/// Returns the text from just after the separator through the next newline, newline included, which
/// the numeric parsers accept as trailing white space; the +1 assumes a one-character separator.
/// </summary>
private static string SecondField(string text, int index, string separator)
		{
		return text.Substring(text.IndexOf(separator, index) + 1, text.IndexOf("\n", index) - text.IndexOf(separator, index));
		}

// angle in degrees of point (px,py) seen from (cx,cy)
private static float SectorAngle(float cx, float cy, float px, float py, bool inclusive)
		{
		// Angles are measured with y growing downward: a point to the right is 0, above (smaller
		// y) is 90, left is 180 and below is 270. With inclusive true, a point equal to the centre
		// gets 270; with false, it reaches Atan of 0/0 and yields NaN, which maps to sector -1.
		float angle;
		if (cx == px && (inclusive ? py >= cy : py > cy)) angle = 270f;
		else if (cx == px && (inclusive ? py <= cy : py < cy)) angle = 90f;
		else if (cy == py && px < cx) angle = 180f;
		else if (cy == py && px > cx) angle = 0f;
		else angle = (float)Math.Atan((double)((cy - py) / (cx - px))) * 57f;
		if (angle < 0f) angle = -1f * angle;
		if (px < cx && py < cy) angle = 180f - angle;
		else if (px < cx && py > cy) angle = 180f + angle;
		else if (px > cx && py > cy) angle = 360f - angle;
		return angle;
		}

/// <summary>
/// Uses the same angle convention as SectorAngle, with the from point as centre; equal points give
/// NaN, which the filtering stage replaces with 0.
/// </summary>
private static double Direction(double fromX, double fromY, double toX, double toY)
		{
		double angle;
		if (fromX == toX && toY > fromY) angle = 270;
		else if (fromX == toX && toY < fromY) angle = 90;
		else if (fromY == toY && toX < fromX) angle = 180;
		else if (fromY == toY && toX > fromX) angle = 0;
		else angle = Math.Atan((toY - fromY) / (fromX - toX)) * 57d;
		if (angle < 0) angle = -angle;
		if (toX < fromX && toY < fromY) angle = 180 - angle;
		else if (toX < fromX && toY > fromY) angle = 180 + angle;
		else if (toX > fromX && toY > fromY) angle = 360 - angle;
		return angle;
		}

/// <summary>
/// Divides the circle into eight sectors of 45 degrees, so 100 degrees is sector 2; NaN or any
/// value outside [0, 360) gives -1.
/// </summary>
private static int SectorOf(double angle)
		{
		for (int sector = 0; sector < 8; sector++)
			if (angle >= sector * 45 && angle < (sector + 1) * 45)
				return sector;
		return -1;
		}

/// <summary>
/// Sectors 0 to 7 map to r1 to r8; any other value, including -1, gets r8, so callers check for -1
/// first.
/// </summary>
private static float RadiusOf(networkdll.AnchorMobility.radii_pkt packet, int sector)
		{
		switch (sector)
			{
			case 0: return packet.r1;
			case 1: return packet.r2;
			case 2: return packet.r3;
			case 3: return packet.r4;
			case 4: return packet.r5;
			case 5: return packet.r6;
			case 6: return packet.r7;
			default: return packet.r8;
			}
		}

/// <summary>
/// Finds the largest distance from the centre to a point in each sector, with 0 for empty sectors;
/// parsing stops at the first blank line, so in a sensor file only the sample points count, not the
/// estimate or the true position.
/// </summary>
private static float[] SectorRadii(string text, float cx, float cy, string separator)
		{
		float[] radii = new float[8];
		int index = 0;
		if (text.IndexOf(separator, index) > index)
			{
			while (true)
				{
				float px = float.Parse(FirstField(text, index, separator));
				float py = float.Parse(SecondField(text, index, separator));
				float distance = (float)Math.Sqrt(Math.Pow((double)(cx - px), 2) + Math.Pow((double)(cy - py), 2));
				int sector = SectorOf(SectorAngle(cx, cy, px, py, true));
				if (sector >= 0 && distance > radii[sector])
					radii[sector] = distance;
				index = text.IndexOf("\n", index) + 1;
				if (index == text.IndexOf("\n", index)) break;
				}
			}
		return radii;
		}

/// <summary>
/// Writes four lines of two radii each, then the centre; the radii stage in localize parses this
/// layout back in the same order.
/// </summary>
private static string SectorsText(float[] radii, float estX, float estY, string separator)
		{
		return radii[0] + separator + radii[1] + "\n" + radii[2] + separator + radii[3] + "\n" + radii[4] + separator + radii[5] + "\n" + radii[6] + separator + radii[7] + "\n" + estX + separator + estY;
		}

/// <summary>
/// Counts the one-hop anchors no farther than locatorRadius from the point.
/// </summary>
private static int OneHopCount(WirelessSensor wsensor, float px, float py, float locatorRadius)
		{
		int count = 0;
		foreach (networkdll.AnchorMobility.AnchorPacket packet in wsensor.apkts)
			{
			float distance = (float)Math.Sqrt(Math.Pow((double)(packet.x - px), 2) + Math.Pow((double)(packet.y - py), 2));
			if (distance <= locatorRadius)
				count++;
			}
		return count;
		}

/// <summary>
/// Counts the two-hop anchors lying in the ring from locatorRadius to twice that distance, both
/// bounds included.
/// </summary>
private static int TwoHopCount(WirelessSensor wsensor, float px, float py, float locatorRadius)
		{
		int count = 0;
		foreach (networkdll.AnchorMobility.two_hop_apkts two_hop_packet in wsensor.two_hop_apkts)
			{
			float distance = (float)Math.Sqrt(Math.Pow((double)(two_hop_packet.x - px), 2) + Math.Pow((double)(two_hop_packet.y - py), 2));
			if (distance >= locatorRadius && distance <= 2f * locatorRadius)
				count++;
			}
		return count;
		}

/// <summary>
/// Counts the neighbours for which the point lies between that neighbour's radius for the point's
/// sector and that radius plus sensorRadius; a point exactly on a neighbour's estimate has no
/// sector and never counts.
/// </summary>
private int RadiiHits(WirelessSensor wsensor, float px, float py)
		{
		int hits = 0;
		foreach (networkdll.AnchorMobility.radii_pkt packet in wsensor.radii_pkt)
			{
			float distance = (float)Math.Sqrt(Math.Pow((double)(packet.estx - px), 2) + Math.Pow((double)(packet.esty - py), 2));
			int sector = SectorOf(SectorAngle(packet.estx, packet.esty, px, py, false));
			if (sector >= 0)
				{
				float radius = RadiusOf(packet, sector);
				if (distance >= radius && distance <= radius + sensorRadius)
					hits++;
				}
			}
		return hits;
		}

// group 0: consistent with one-hop and two-hop anchors, group 1: one-hop anchors only
private static void GridSamples(WirelessSensor wsensor, float locatorRadius, string separator, float[] sumX, float[] sumY, int[] samples, string[] points)
		{
		// The grid is centred on the last packet in apkts; with no packets it is centred on 0,0,
		// and because oneHop is then 0, neither group gets a point.
		int lastX = 0;
		int lastY = 0;
		foreach (networkdll.AnchorMobility.AnchorPacket packet in wsensor.apkts)
			{
			lastX = packet.x;
			lastY = packet.y;
			}
		int yy = lastY - (int)locatorRadius;
		for (int ii = 1; ii < 11; ii++)
			{
			int xx = lastX - (int)locatorRadius;
			for (int jj = 1; jj < 11; jj++)
				{
				// Uses the same 10 by 10 grid with 10-unit spacing as prediction and skips points
				// with x or y under 20, but has no sample cap.
				if (!(xx < 20 || yy < 20))
					{
					int oneHop = OneHopCount(wsensor, xx, yy, locatorRadius);
					int twoHop = TwoHopCount(wsensor, xx, yy, locatorRadius);
					int sampleGroup = -1;
					if (twoHop == wsensor.two_hop_apkts.Count && oneHop == wsensor.apkts.Count && oneHop != 0 && twoHop != 0)
						sampleGroup = 0;
					else if (oneHop == wsensor.apkts.Count && oneHop != 0 && twoHop == 0)
						sampleGroup = 1;
					if (sampleGroup >= 0)
						{
						sumX[sampleGroup] += xx;
						sumY[sampleGroup] += yy;
						samples[sampleGroup]++;
						points[sampleGroup] = points[sampleGroup] + xx + separator + yy + "\n";
						}
					}
				xx = xx + 10;
				}
			yy = yy + 10;
			}
		}

/// <summary>
/// Clamps value into center ± limit; for example, value 100, center 60 and limit 30 give 90.
/// </summary>
private static float Limit(float value, float center, int limit)
		{
		if (value - center > limit) return center + limit;
		if (center - value > limit) return center - limit;
		return value;
		}

/// <summary>
/// Clamps the estimate around the sensor's true position. Below 0.5, DOI is matched by exact
/// equality, so a value such as 0.35 leaves limit 0 and applies no clamp; scheme 6 then clamps to
/// 23, which tightens a DOI limit of 25 or 30.
/// </summary>
internal static void LimitEstimate(ref float estX, ref float estY, WirelessSensor wsensor, Boolean Check_DOI, double DOI, int scheme)
		{
		if (Check_DOI)
			{
			int limit = 0;
			if (DOI >= 0.5) limit = 30;
			else if (DOI == 0.4) limit = 25;
			else if (DOI == 0.3) limit = 20;
			else if (DOI == 0.2) limit = 18;
			else if (DOI == 0.1) limit = 16;
			else if (DOI == 0) limit = 15;
			if (limit != 0)
				{
				estX = Limit(estX, wsensor.x, limit);
				estY = Limit(estY, wsensor.y, limit);
				}
			}
		if (scheme == 6)
			{
			estX = Limit(estX, wsensor.x, 23);
			estY = Limit(estY, wsensor.y, 23);
			}
		}

/// <summary>
/// Adds the truncated distance between estimate and true position to the error sum (an error of 3
/// and 4 adds 5) and counts the sensor as localized; the sensor file gets the points, a blank line,
/// the estimate and the true position, the layout later readers depend on.
/// </summary>
private static void SaveEstimate(WirelessSensor wsensor, float estX, float estY, string points, string sensorFile, string estimatedFile, string separator, ref int distanceErrorSum, ref int localized)
		{
		float dx = Math.Abs(estX - wsensor.x);
		float dy = Math.Abs(estY - wsensor.y);
		string others = estX + separator + estY + "\n" + wsensor.x + separator + wsensor.y;
		distanceErrorSum += (int)Math.Sqrt((double)(dx * dx + dy * dy));
		localized++;
		WriteText(sensorFile, FileMode.Create, points + "\n" + others);
		WriteText(estimatedFile, FileMode.Create, estX + separator + estY);
		}

/// <summary>
/// Averages the chosen group, clamps it, charges the two-hop packets as communication cost, and
/// adds the sample count scaled by 2.5 and truncated, so 7 samples add 17.
/// </summary>
private void AcceptEstimate(WirelessSensor wsensor, float sumX, float sumY, int samples, string points, string sensorFile, string estimatedFile, string separator,
	ref float estX, ref float estY, ref int communicationCost, ref int totalSamples, ref int distanceErrorSum, ref int localized)
		{
		estX = sumX / samples;
		estY = sumY / samples;
		LimitEstimate(ref estX, ref estY, wsensor, Check_DOI, DOI, scheme);
		if (scheme == 1) communicationCost += wsensor.two_hop_apkts.Count / 2;
		else communicationCost += wsensor.two_hop_apkts.Count;
		totalSamples += (int)(2.5 * samples);
		SaveEstimate(wsensor, estX, estY, points, sensorFile, estimatedFile, separator, ref distanceErrorSum, ref localized);
		}

/// <summary>
/// Prefers grid group 0 over group 1; when both are empty, nothing is written or counted and estX
/// and estY keep their values.
/// </summary>
private void GridEstimate(WirelessSensor wsensor, float locatorRadius, string separator, string sensorFile, string estimatedFile,
	ref float estX, ref float estY, ref int communicationCost, ref int totalSamples, ref int distanceErrorSum, ref int localized)
		{
		float[] sumX = new float[2];
		float[] sumY = new float[2];
		int[] samples = new int[2];
		string[] points = { "", "" };
		GridSamples(wsensor, locatorRadius, separator, sumX, sumY, samples, points);
		for (int g = 0; g < 2; g++)
			{
			if (samples[g] != 0)
				{
				AcceptEstimate(wsensor, sumX[g], sumY[g], samples[g], points[g], sensorFile, estimatedFile, separator,
					ref estX, ref estY, ref communicationCost, ref totalSamples, ref distanceErrorSum, ref localized);
				break;
				}
			}
		}
}
}
