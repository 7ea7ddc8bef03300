/*
 * Collects the simulation settings from the form's controls, builds a WirelessSensorNetwork from
 * them on Deploy, runs its RunSimulation on a background thread on Run, and sets its abort flag on
 * Stop. While the simulation sets bPaint, a timer repaints the drawing panel, and it repaints once
 * more after the run ends. Each paint draws the anchors, beacons, base stations, adversaries and
 * sensors as small shapes, then locks the network and builds the localizer picked in the
 * Localization box, which draws onto the same PaintEventArgs. The network stays null until the
 * first Deploy, and Run, Stop and Paint return early until then.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using networkdll;
using static networkdll.AnchorMobility;

namespace Simulator
{
    /// <summary>
    /// The simulator's main window: deploys a network from the inputs, runs its simulation and
    /// draws it with the chosen paint localizer.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Replaced by each Deploy; the buttons, the timer and the paint handler always read the
        /// current network.
        /// </summary>
        public WirelessSensorNetwork network;

        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Uses int.Parse, so an empty or non-numeric box such as "2.5" throws FormatException out
        /// of the calling handler.
        /// </summary>
        private static int I(TextBox box) { return int.Parse(box.Text); }

        /// <summary>
        /// Uses double.Parse with the current culture, so the decimal separator the box needs
        /// depends on the machine's settings.
        /// </summary>
        private static double D(TextBox box) { return double.Parse(box.Text); }

        /// <summary>The folder a text box names, created when missing.</summary>
        private static string Folder(TextBox box)
        {
            // CreateDirectory creates any missing parent folders and does nothing if the folder
            // exists. The text is returned unchanged, so a relative path stays relative to the
            // working directory.
            Directory.CreateDirectory(box.Text);
            return box.Text;
        }

        private void Deploy_Click(object sender, EventArgs e)
        {
            // textbox.Text names a file rather than a folder, so only its parent directory is
            // created. The same text is passed to every localizer in Localize.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(textbox.Text)));
            // Arguments bind by position, so their order must match the constructor's parameter
            // list. They are all evaluated before the assignment, so a box that fails to parse
            // throws here and leaves the previous network in place. Folders named before that box
            // will already have been created.
            network = new WirelessSensorNetwork(I(NoSensors), I(iMaxX), I(iMaxY), I(LocatorRadius), I(sensorRadius),
                I(sangle1), I(sangle2), I(sangle3), I(sangle4), I(sangle5), I(sangle6), I(sangle7), I(sangle8), I(Sweepangle),
                I(stepx), I(stepy), radio1.Checked, radio2.Checked, combo1.SelectedIndex, combo2.SelectedIndex, I(combo3),
                I(BeaconRadius), I(noBeacons), checkBeacons.Checked, I(noMobSensors), I(noRLocators), I(pausetime),
                staticanchors.Checked, mobileanchors.Checked, combo4.SelectedIndex, I(thread_sleep), I(No_roads), Folder(scenario),
                gen_scenario.Checked, checkBSS.Checked, RPGM_combo.SelectedIndex, I(no_adversary), checkAdversary.Checked,
                I(AdversaryRadius), sensormodel.SelectedIndex, D(initialenergy), I(Simulation_Duration), generate_scenario.Checked,
                read_scenario.Checked, I(slot_duration), D(avg_temp), D(max_temp), D(temp_std_dev), Folder(trace_location),
                check_MCL.Checked, check_IMCL.Checked, check_MP.Checked, check_Unsec_kalman.Checked, check_Sec_kalman.Checked,
                D(DOI), I(wormholelink), checkWormholeAttack.Checked, checkSybilAttack.Checked, checkReplyAttack.Checked,
                checkSpoofAttack.Checked, comboPropagation.SelectedIndex, D(shadowing_reception), D(shadowing_std_dv),
                D(shadowing_pathloss), D(Packet_Size), D(Negotiation_pkt), D(Ack_packet), checkWormhole_Sybil_Defense.Checked,
                checkReplayAttack_Defense.Checked, checkSpoofingAttack_Defense.Checked, Corruption_Unit.SelectedIndex,
                D(Pkt_Err_Rate), file_extention.SelectedIndex, Folder(MCL_location), Folder(IMCL_location), D(MP_range),
                Folder(MP_location), D(q), D(r_x), D(r_y), D(r_vx), D(r_vy), D(ax_noise), D(ay_noise),
                Folder(MCL_kalman_location), Folder(MCL_kalman_secure_location), Check_DOI.Checked);
            // These three flags are set after construction rather than passed in, and they must be
            // set before Run starts the simulation thread.
            network.check_Sec_MP = check_Sec_MP.Checked;
            network.check_application1 = check_application1.Checked;
            network.check_application2 = check_application2.Checked;
            // Queues a repaint so the new deployment is drawn before any run starts.
            drawingPanel.Invalidate();
        }

        private void Run_Click(object sender, EventArgs e)
        {
            // This guard stops Run from starting a second simulation thread on a network that is
            // already running.
            if (network == null || network.bRunningSimulation)
                return;
            // RunSimulation runs off the UI thread so the form stays responsive. As a background
            // thread, it does not keep the process alive after the window closes.
            network.tSimulation = new Thread(network.RunSimulation);
            network.tSimulation.IsBackground = true;
            network.tSimulation.Start();
            // The timer is stopped only by timer1_Tick, once bRunningSimulation turns false.
            timer1.Start();
        }

        private void Stop_Click(object sender, EventArgs e)
        {
            // Stop only sets the flag and does not join the thread. The simulation ends only when
            // its own loop reads bAbort.
            if (network != null)
                network.bAbort = true;
        }

        /// <summary>Repaints when the simulation asks for it, and once more when it ends.</summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // bPaint is the simulation's request for a repaint, and drawingPanel_Paint clears it.
            // The extra repaint after the run ends shows the final state.
            if (network.bPaint || !network.bRunningSimulation)
                drawingPanel.Invalidate();
            if (!network.bRunningSimulation)
                timer1.Stop();
        }

        public void drawingPanel_Paint(object sender, PaintEventArgs e)
        {
            if (network == null)
                return;
            // bPainting is true for the length of the paint and is cleared at the end.
            network.bPainting = true;
            network.bPaint = false;
            // Static sensors (radio1) live in network.aSensors, and mobile ones in
            // network.sensors.aSensors. An empty list stands in while that object is null. Anchors
            // are chosen the same way, by mobileanchors.
            ArrayList sensors = network.radio1 ? network.aSensors : network.sensors == null ? new ArrayList() : network.sensors.aSensors;
            ArrayList anchors = network.mobileanchors ? network.locators == null ? new ArrayList() : network.locators.aLocators : network.aLocators;
            Graphics g = e.Graphics;
            // Each loop enumerates a ToArray copy, so changes the simulation thread makes to the
            // lists don't invalidate the foreach enumerator. Each shape is centred on the point:
            // an anchor at (100,100) fills 96..104 on both axes.
            foreach (Locator l in anchors.ToArray())
                g.FillRectangle(Brushes.Red, l.x - 4, l.y - 4, 8, 8);
            foreach (Beacon b in network.aBeacons.ToArray())
                g.FillEllipse(Brushes.Green, b.x - 3, b.y - 3, 6, 6);
            foreach (Base_Station b in network.aBase_Stations.ToArray())
                g.FillRectangle(Brushes.Black, b.x - 5, b.y - 5, 10, 10);
            foreach (Adversary a in network.aAdversaries.ToArray())
                g.FillEllipse(Brushes.Orange, a.x - 4, a.y - 4, 8, 8);
            foreach (WirelessSensor s in sensors.ToArray())
                g.FillEllipse(Brushes.Blue, s.x - 3, s.y - 3, 6, 6);
            // Runs the localizer while holding the network object's lock, which serializes it with
            // any other code that locks that same object.
            lock (network)
                Localize(sender, e, sensors, anchors);
            network.bPainting = false;
        }

        /// <summary>Runs the localizer chosen in the Localization box on the network shown.</summary>
        private void Localize(object sender, PaintEventArgs e, ArrayList sensors, ArrayList anchors)
        {
            WirelessSensorNetwork n = network;
            // Index 0 and any index outside 1..8 draw no localization. Each constructor does its
            // work and draws, and the object it returns is discarded. textBox1..3 are parsed on
            // every paint, so a bad value throws inside the paint handler.
            switch (Localization.SelectedIndex)
            {
                case 1:
                    new ADLA.ADLA(sender, e, sensors, anchors, checkBox1.Checked, checkBox2.Checked, I(textBox1), I(textBox2), I(textBox3),
                        n.LocatorRadius, n.Sweepangle, n.sangle1, n.sangle2, n.sangle3, n.sangle4, n.sangle5, n.sangle6, n.sangle7, n.sangle8, textbox.Text);
                    break;
                case 2:
                    new HADLA.HADLA(sender, e, sensors, anchors, checkBox1.Checked, checkBox2.Checked, I(textBox1), I(textBox2), I(textBox3),
                        n.LocatorRadius, n.Sweepangle, n.sangle1, n.sangle2, n.sangle3, n.sangle4, n.sangle5, n.sangle6, n.sangle7, n.sangle8, textbox.Text);
                    break;
                case 3:
                    // Unlike ADLA and HADLA, DIL reads textBox2 as a double and also receives the
                    // beacons and BeaconRadius.
                    new DIL.DIL(sender, e, sensors, anchors, n.aBeacons, checkBox1.Checked, checkBox2.Checked, I(textBox1), D(textBox2), I(textBox3),
                        n.LocatorRadius, n.BeaconRadius, n.Sweepangle, n.sangle1, n.sangle2, n.sangle3, n.sangle4, n.sangle5, n.sangle6, n.sangle7, n.sangle8, textbox.Text);
                    break;
                case 4:
                    new centroid.centroid(sender, e, sensors, anchors, checkBox2.Checked, checkBox3.Checked, checkBox4.Checked, checkBox5.Checked,
                        checkBox6.Checked, checkBox7.Checked, checkBox8.Checked, n.LocatorRadius, textbox.Text);
                    break;
                case 5:
                    new SeRLoc.SeRLoc(sender, e, sensors, anchors, checkBox2.Checked, checkBox3.Checked, checkBox4.Checked, checkBox5.Checked,
                        checkBox6.Checked, checkBox7.Checked, checkBox8.Checked, n.LocatorRadius, n.Sweepangle,
                        n.sangle1, n.sangle2, n.sangle3, n.sangle4, n.sangle5, n.sangle6, n.sangle7, n.sangle8, textbox.Text);
                    break;
                case 6:
                    new RAL.RAL(sender, e, sensors, anchors, checkBox1.Checked, n.LocatorRadius, n.Sweepangle,
                        n.sangle1, n.sangle2, n.sangle3, n.sangle4, n.sangle5, n.sangle6, n.sangle7, n.sangle8, textbox.Text);
                    break;
                case 7:
                    // Case 7 runs only during a simulation, since it passes the time elapsed since
                    // n.timeStart. It receives both the static anchors (n.aLocators) and the
                    // mobile ones (n.locators.aLocators).
                    if (n.bRunningSimulation)
                        new MCL_MP_collision.MCL_MP_collision(sender, e, sensors, n.aLocators, n.locators.aLocators, DateTime.Now - n.timeStart,
                            n.slot_duration, n.MP_location, n.LocatorRadius, n.sensorRadius, n.mobileanchors, n.file_extention, n.MP_range, I(collision_percent));
                    break;
                case 8:
                    // Case 8 has the same precondition as case 7, and it also passes the form's
                    // encrypt and decrypt labels along with the network's noise, attack and
                    // defense settings.
                    if (n.bRunningSimulation)
                        new Kalman_Filter_Secure.Kalman_Filter_Secure(sender, e, sensors, n.aLocators, n.locators.aLocators, DateTime.Now - n.timeStart,
                            n.slot_duration, n.MCL_kalman_secure_location, n.LocatorRadius, n.sensorRadius, n.mobileanchors, n.file_extention,
                            I(collision_percent), n.BSSRadius, n.aBase_Stations, n.ProcessNoise, n.MeasurementNoiseX, n.MeasurementNoiseY,
                            n.MeasurementNoiseVx, n.MeasurementNoiseVy, n.ax_noise, n.ay_noise, encrypt_label, decrypt_label, n.aAdversaries,
                            n.AdversaryRadius, n.checkWormhole_Sybil_Defense, n.checkWormholeAttack, n.checkSybilAttack, n.checkReplyAttack,
                            n.checkReplayAttack_Defense, n.checkSpoofAttack, n.checkSpoofingAttack_Defense, n.wormholelink);
                    break;
            }
        }
    }
}
