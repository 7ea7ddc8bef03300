using System;
using System.Collections;
using System.Text;
using System.IO;
using networkdll;

namespace Application1
{
	public class Application1
	{
		public double temp;		
		public double now;  //it's the sim_clock
		public double avg_temp;
		public double max_temp;
		public double std_dev;
		public string location;
		public string trace_location;
		public bool generate_scenario;
		public bool read_scenario;
		public bool check_application1;
		public bool check_application2;
		public int simulation_duration;  
		public int slot;
		public int slot_dur;
		public double sensing_time;  // is the time for sense of 1 packet
		public double sensing_power;
		public double initialenergy;
		public string File_Name;
		public Application1(ArrayList asensor,double avg_temp,double max_temp,double std_dev,string location,string trace_location,bool generate_scenario,bool read_scenario,int simulation_duration,int slot,int slot_dur,double now,double initialenergy,bool check_application1,bool check_application2)
		{
			this.avg_temp= avg_temp;
			this.max_temp= max_temp;
			this.std_dev= std_dev;
			this.location=location;
			this.trace_location=trace_location;
			this.generate_scenario= generate_scenario;
			this.read_scenario= read_scenario;
			this.simulation_duration= simulation_duration;
			this.slot=slot;
			this.slot_dur=slot_dur;
			this.now=now;
			this.initialenergy=initialenergy;
			this.check_application1=check_application1;
			this.check_application2=check_application2;
			sensing_time= 1; //it will be measured as the packet has one unit lenght
			sensing_power= 0.015;
			// If neither application flag is set, File_Name stays null and the trace path becomes
			// just the folder.
			if(check_application1 == true)
				File_Name="\\Application1.txt";
			else
				if(check_application2 == true)
					File_Name="\\Application2.txt";
			// Temperatures must be set before sensing, because the trace records each node's
			// temperature.
			generate_temp(asensor,now);
			sense_temperature(asensor,trace_location);
		}

		public void generate_temp(ArrayList asensor,double now)
		{
			foreach (AnchorMobility.WirelessSensor asensor_t in asensor)
			{
				// Seeds from node ID plus current clock ticks, so nodes created in the same tick
				// still draw different sequences, but runs are not reproducible; replay depends on
				// the saved scenario files instead.
				AnchorMobility.Rand random_temp = new AnchorMobility.Rand(asensor_t.ID + (int)DateTime.Now.Ticks, true);
				double new_temp= random_temp.NextGuass_Double(avg_temp,std_dev);
				asensor_t.temperature= Math.Abs(new_temp); // to make that all temperatures standon the positive numbers and don't have any negative!!!
				string temp_str= asensor_t.temperature.ToString();
				if(generate_scenario == true)  //only to generate a file to save scenario for later use
				{
					// Slot 0 starts the file afresh and later steps append, so each step adds one
					// line per node and line n of the file becomes slot n on replay.
					FileStream afile_stream= new FileStream(location+"\\Temp_sen_"+asensor_t.ID+"_.txt",slot == 0 ? FileMode.Create : FileMode.Append);
					using(StreamWriter aStreamWriter= new StreamWriter(afile_stream,Encoding.UTF8))
					{
						aStreamWriter.WriteLine(temp_str);
					}
				}
				else if(read_scenario == true)
				{
					// Holds one value per slot, slots 0 through simulation_duration/slot_dur, e.g.
					// 100/10 gives 11 entries; a scenario file with more lines than that overflows
					// the array.
					double[] temp_temperature_array= new double[(1+ (simulation_duration/slot_dur))];
					using(StreamReader aStreamReader= new StreamReader(location+"\\Temp_sen_"+asensor_t.ID+"_.txt"))
					{
						int aux =0;
						while(!aStreamReader.EndOfStream)
						{
							string aLine=aStreamReader.ReadLine();
							temp_temperature_array[aux]= double.Parse(aLine);
							aux++;
						}
					}
					//after we read the temperature lets populate the nodes
					asensor_t.temperature = temp_temperature_array[slot];
				}
			}
		}

		public void sense_temperature(ArrayList asensors,string path)
		{
			AnchorMobility.Battery anyBattery = new AnchorMobility.Battery();
			// The trace file is recreated only on the first step; later steps append to it.
			if(now == 0)   //to create the trace file just the first time
			{ // create a file for the trace
				FileStream afile= new FileStream(path+File_Name,FileMode.Create);
				using(StreamWriter aStreamWriter= new StreamWriter(afile,Encoding.UTF8))
				{
					aStreamWriter.WriteLine("Clock  Node_ID  Temperature  Residual_Energy  Location");
					aStreamWriter.WriteLine("======================================================");
				}
			} 
			foreach (AnchorMobility.WirelessSensor asensor in asensors)
			{
				// Energy is charged before the trace line, so the logged residual energy already
				// includes this step's sensing cost.
				anyBattery.DecrSensingEnergy(asensor,sensing_time,sensing_power);
				Temperature_Trace(trace_location,now,("S" + asensor.ID),asensor.temperature,asensor.ResidualEnergy,asensor.x,asensor.y);
			}
		}

		public void Temperature_Trace(string path,double Event_Time,string Node_Id,double temperature,double Residual_Energy,int x_position,int y_position)
		{
			// Opens and closes the file for every node so each line is flushed at once.
			FileStream afile_stream= new FileStream(path+File_Name,FileMode.Append);
			using(StreamWriter aStreamWriter= new StreamWriter(afile_stream,Encoding.UTF8))
				aStreamWriter.WriteLine(Event_Time +"  "+ Node_Id +"  "+ temperature +"  "+ Residual_Energy +"  ("+ x_position +","+ y_position +")");
		}
	}
}
