using System;
using System.Collections;
using System.IO;

namespace IMCL
{
	public partial class IMCL
	{
		/// <summary>
		/// Localizes with MCL on the slot's anchor packets, then bounds each estimate by the
		/// radio irregularity (Check_DOI, DOI) and the mobility scheme as MCL_MP does, and writes
		/// IMCL's result files under path.
		/// </summary>
		public void localize(ArrayList asensor, ArrayList alocator, float locatorRadius, string path, string path1, int delimiter, int SensorModel, double initialenergy)
		{
			// MCL samples and estimates each live sensor, charges its processing energy, writes the
			// residual-energy trace under path1 and keeps its own files in path; no_locators is
			// applied by MCL to its summary.
			new MCL.MCL(asensor, alocator, counter, slot_duration, path, path1, locatorRadius, sensorRadius, delimiter, SensorModel, initialenergy, no_locators);
			string deli = "";
			string extentionOfFiles = "";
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
			if(counter%slot_duration == 0)
			{
				int MC = 0;						//node's iterator
				int countLocalized = 0;			//number of localized nodes
				int er = 0;						//sum of errors of localized nodes
				int n = 0;						//average error of localized nodes
				int communicationCost = 0;
				float percentLocalized = 0;
				foreach(networkdll.AnchorMobility.WirelessSensor s in asensor)
				{
					// MCL sets a live sensor's estimate to 0,0 when no sample fits its hints.
					if(s.ResidualEnergy > 0 && (s.estx != 0 || s.esty != 0))
					{
						float lx = s.estx;
						float ly = s.esty;
						MCL_MP.MCL_MP.LimitEstimate(ref lx, ref ly, s, Check_DOI, DOI, scheme);
						float errx = Math.Abs(lx-s.x);
						float erry = Math.Abs(ly-s.y);
						int error = (int)Math.Sqrt(errx*errx+erry*erry);
						er += error;
						if(scheme == 1)
							communicationCost += s.two_hop_apkts.Count/2;
						else
							communicationCost += s.two_hop_apkts.Count;
						countLocalized++;
						using(FileStream fs = new FileStream(path + "\\IMCL_results_sensor"+MC+"."+extentionOfFiles, FileMode.Append))
						{
							using(StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8))
							{
								if(counter == 0)
									sw.WriteLine("slot"+deli+"Estimated X"+deli+"Estimated Y"+deli+"X"+deli+"Y"+deli+"Error");
								sw.WriteLine(counter/slot_duration+deli+lx+deli+ly+deli+s.x+deli+s.y+deli+error);
							}
						}
						s.estx = (int)lx;
						s.esty = (int)ly;
					}
					MC++;
				}
				if(countLocalized != 0)
				{
					n = er/countLocalized;
					percentLocalized = ((float)countLocalized/MC)*100;
				}
				string totalResults = counter/slot_duration+deli+n/sensorRadius+deli+communicationCost+deli+percentLocalized;
				using(FileStream fs = new FileStream(path + "\\IMCL_total_results."+extentionOfFiles, counter == 0 ? FileMode.Create : FileMode.Append))
				{
					using(StreamWriter sw = new StreamWriter(fs,System.Text.Encoding.UTF8))
					{
						if(counter == 0)
							sw.WriteLine("Slot"+deli+"Localization"+deli+"Communication"+deli+"Localized\nNo."+deli+"Error \"R\""+deli+"Cost \"packet\""+deli+"Sensors \"%\"");
						sw.WriteLine(totalResults);
					}
				}
			}
		}
	}
}
