/*
 * Builds WirelessSensorNetwork instances for tests from defaulted, named arguments, with output
 * written to a new temporary directory. Deploy passes its parameters to the constructor, fills the
 * other constructor arguments with fixed literals, and passes one folder wherever the constructor
 * receives it. NewFolder supplies that folder when the test gives none.
 */
using System;
using System.IO;
using static networkdll.AnchorMobility;

// Windows Forms and GDI+ under Mono are driven from one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace WSNSimulator.Tests
{
    /// <summary>
    /// Builds a WirelessSensorNetwork as the main window does, with the constructor's own
    /// parameter names; every folder is a fresh temporary one unless a test names it.
    /// </summary>
    public static class Network
    {
        /// <summary>
        /// Gives each network its own directory so that files written by one test are not seen by
        /// another; nothing here deletes it.
        /// </summary>
        public static string NewFolder()
        {
            // The "N" format writes the GUID as 32 hex digits without hyphens, so each name is
            // unique and has no separators.
            string dir = Path.Combine(Path.GetTempPath(), "wsn-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// With the defaults, a network has 10 sensors in a 500 by 500 area, static anchors, 1000
        /// initial energy and a 10-unit simulation with 5-unit slots.
        /// </summary>
        public static WirelessSensorNetwork Deploy(string folder = null, int NoSensors = 10, int iMaxX = 500, int iMaxY = 500,
            int LocatorRadius = 250, int sensorRadius = 50, int sangle = 0, int Sweepangle = 45, bool radio1 = true, bool radio2 = false,
            int combo1 = 1, int combo2 = 0, int combo3 = 50, int BeaconRadius = 125, int noBeacons = 50, bool checkBeacons = false,
            int noMobSensors = 10, int noRLocators = 8, int pausetime = 0, bool staticanchors = true, bool mobileanchors = false,
            int combo4 = 0, int No_roads = 5, bool gen_scenario = false, bool checkBSS = false, int RPGM_combo = 0,
            int no_adversary = 3, bool checkAdversary = false, int AdversaryRadius = 250, int sensormodel = 0, double initialenergy = 1000,
            int Simulation_Duration = 10, bool generate_scenario = true, bool read_scenario = false, int slot_duration = 5,
            bool check_MCL = false, bool check_IMCL = false, bool check_MP = false, bool check_Unsec_kalman = false, bool check_Sec_kalman = false,
            double DOI = 0, int wormholelink = 0, bool checkWormholeAttack = false, bool checkSybilAttack = false, bool checkReplyAttack = false,
            bool checkSpoofAttack = false, int comboPropagation = 0, double Pkt_Err_Rate = 0, int Corruption_Unit = 0,
            bool checkWormhole_Sybil_Defense = false, bool checkReplayAttack_Defense = false, bool checkSpoofingAttack_Defense = false,
            int file_extention = 0, double MP_range = 100, bool Check_DOI = false, int stepx = 1, int stepy = 1)
        {
            // A folder passed by the caller is used as given and is not created here.
            folder = folder ?? NewFolder();
            // The one sangle value fills all eight angle arguments. Arguments with no Deploy
            // parameter are literals such as 25, 50, 2 and 0.9, so every test gets the same values
            // for them. The folder appears at seven positions.
            return new WirelessSensorNetwork(NoSensors, iMaxX, iMaxY, LocatorRadius, sensorRadius,
                sangle, sangle, sangle, sangle, sangle, sangle, sangle, sangle, Sweepangle, stepx, stepy, radio1, radio2, combo1, combo2, combo3,
                BeaconRadius, noBeacons, checkBeacons, noMobSensors, noRLocators, pausetime, staticanchors, mobileanchors,
                combo4, 0, No_roads, folder, gen_scenario, checkBSS, RPGM_combo, no_adversary, checkAdversary, AdversaryRadius,
                sensormodel, initialenergy, Simulation_Duration, generate_scenario, read_scenario, slot_duration, 25, 50,
                2, folder, check_MCL, check_IMCL, check_MP, check_Unsec_kalman, check_Sec_kalman, DOI, wormholelink, checkWormholeAttack,
                checkSybilAttack, checkReplyAttack, checkSpoofAttack, comboPropagation, 0.9, 4, 2, 512, 64, 32,
                checkWormhole_Sybil_Defense, checkReplayAttack_Defense, checkSpoofingAttack_Defense, Corruption_Unit, Pkt_Err_Rate,
                file_extention, folder, folder, MP_range, folder, 0.1, 1, 1, 1, 1, 1, 1, folder, folder, Check_DOI);
        }
    }
}
