/*
 * Stores the run's configuration in public fields, then starts localization over the given sensor
 * and locator lists. The constructor calls set_parameters first and localize second, passing along
 * paths, delimiter, sensor model and initial energy.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Net.Sockets;

namespace IMCL
{
    public partial class IMCL
    {
       
        /// <summary>
        /// delimiter and both radii start at zero; set_parameters assigns the radii but not
        /// delimiter, which the constructor hands directly to localize.
        /// </summary>
        public int delimiter = 0;
        public float locatorRadius = 0;
        public float sensorRadius = 0;
        public int counter;
        public int slot_duration;
        public DateTime timeStart;      
        public string path;
        public int scheme;
        public int no_locators;
        public Boolean Check_DOI;
        public double DOI;
    
        public IMCL(ArrayList asensor,ArrayList alocator,
            int counter, int slot_duration, string path, string path1, float locatorRadius,float sensorRadius,
            int delimiter, int SensorModel, double initialenergy,int scheme,Boolean Check_DOI ,double DOI,int no_locators)
            {
      
            // Runs before localize so the fields already hold the caller's values; sensorRadius is
            // only stored here, not passed to localize.
            set_parameters(locatorRadius,sensorRadius,counter,slot_duration, scheme, Check_DOI, DOI, no_locators);
           localize(asensor, alocator, locatorRadius, path,path1, delimiter, SensorModel, initialenergy);
           
        }
        
      
       

        public void set_parameters(float locatorRadius, float sensorRadius,int counter,int slot_duration, int scheme, Boolean Check_DOI, double DOI, int no_locators)
        {
            this.locatorRadius = locatorRadius;
            this.sensorRadius = sensorRadius;
            this.counter = counter;
            this.slot_duration = slot_duration;
            this.scheme = scheme;
            this.Check_DOI = Check_DOI;
            this.DOI = DOI;
            this.no_locators = no_locators;
        } 

     

    }
}
