namespace Simulator
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.inputPanel = new System.Windows.Forms.Panel();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.Deploy = new System.Windows.Forms.Button();
            this.Run = new System.Windows.Forms.Button();
            this.Stop = new System.Windows.Forms.Button();
            this.encrypt_label = new System.Windows.Forms.Label();
            this.decrypt_label = new System.Windows.Forms.Label();
            this.drawingPanel = new System.Windows.Forms.Panel();
            this.groupNetwork = new System.Windows.Forms.Label();
            this.label_NoSensors = new System.Windows.Forms.Label();
            this.NoSensors = new System.Windows.Forms.TextBox();
            this.label_iMaxX = new System.Windows.Forms.Label();
            this.iMaxX = new System.Windows.Forms.TextBox();
            this.label_iMaxY = new System.Windows.Forms.Label();
            this.iMaxY = new System.Windows.Forms.TextBox();
            this.label_LocatorRadius = new System.Windows.Forms.Label();
            this.LocatorRadius = new System.Windows.Forms.TextBox();
            this.label_sensorRadius = new System.Windows.Forms.Label();
            this.sensorRadius = new System.Windows.Forms.TextBox();
            this.label_BeaconRadius = new System.Windows.Forms.Label();
            this.BeaconRadius = new System.Windows.Forms.TextBox();
            this.label_AdversaryRadius = new System.Windows.Forms.Label();
            this.AdversaryRadius = new System.Windows.Forms.TextBox();
            this.label_Sweepangle = new System.Windows.Forms.Label();
            this.Sweepangle = new System.Windows.Forms.TextBox();
            this.label_sangle1 = new System.Windows.Forms.Label();
            this.sangle1 = new System.Windows.Forms.TextBox();
            this.label_sangle2 = new System.Windows.Forms.Label();
            this.sangle2 = new System.Windows.Forms.TextBox();
            this.label_sangle3 = new System.Windows.Forms.Label();
            this.sangle3 = new System.Windows.Forms.TextBox();
            this.label_sangle4 = new System.Windows.Forms.Label();
            this.sangle4 = new System.Windows.Forms.TextBox();
            this.label_sangle5 = new System.Windows.Forms.Label();
            this.sangle5 = new System.Windows.Forms.TextBox();
            this.label_sangle6 = new System.Windows.Forms.Label();
            this.sangle6 = new System.Windows.Forms.TextBox();
            this.label_sangle7 = new System.Windows.Forms.Label();
            this.sangle7 = new System.Windows.Forms.TextBox();
            this.label_sangle8 = new System.Windows.Forms.Label();
            this.sangle8 = new System.Windows.Forms.TextBox();
            this.label_combo1 = new System.Windows.Forms.Label();
            this.combo1 = new System.Windows.Forms.ComboBox();
            this.label_noRLocators = new System.Windows.Forms.Label();
            this.noRLocators = new System.Windows.Forms.TextBox();
            this.checkBeacons = new System.Windows.Forms.CheckBox();
            this.label_noBeacons = new System.Windows.Forms.Label();
            this.noBeacons = new System.Windows.Forms.TextBox();
            this.checkBSS = new System.Windows.Forms.CheckBox();
            this.checkAdversary = new System.Windows.Forms.CheckBox();
            this.label_no_adversary = new System.Windows.Forms.Label();
            this.no_adversary = new System.Windows.Forms.TextBox();
            this.label_combo3 = new System.Windows.Forms.Label();
            this.combo3 = new System.Windows.Forms.TextBox();
            this.groupMobility = new System.Windows.Forms.Label();
            this.panelradio1 = new System.Windows.Forms.Panel();
            this.radio1 = new System.Windows.Forms.RadioButton();
            this.radio2 = new System.Windows.Forms.RadioButton();
            this.panelstaticanchors = new System.Windows.Forms.Panel();
            this.staticanchors = new System.Windows.Forms.RadioButton();
            this.mobileanchors = new System.Windows.Forms.RadioButton();
            this.label_noMobSensors = new System.Windows.Forms.Label();
            this.noMobSensors = new System.Windows.Forms.TextBox();
            this.label_combo2 = new System.Windows.Forms.Label();
            this.combo2 = new System.Windows.Forms.ComboBox();
            this.label_combo4 = new System.Windows.Forms.Label();
            this.combo4 = new System.Windows.Forms.ComboBox();
            this.label_RPGM_combo = new System.Windows.Forms.Label();
            this.RPGM_combo = new System.Windows.Forms.ComboBox();
            this.label_stepx = new System.Windows.Forms.Label();
            this.stepx = new System.Windows.Forms.TextBox();
            this.label_stepy = new System.Windows.Forms.Label();
            this.stepy = new System.Windows.Forms.TextBox();
            this.label_pausetime = new System.Windows.Forms.Label();
            this.pausetime = new System.Windows.Forms.TextBox();
            this.label_No_roads = new System.Windows.Forms.Label();
            this.No_roads = new System.Windows.Forms.TextBox();
            this.label_thread_sleep = new System.Windows.Forms.Label();
            this.thread_sleep = new System.Windows.Forms.TextBox();
            this.groupSimulation = new System.Windows.Forms.Label();
            this.label_Simulation_Duration = new System.Windows.Forms.Label();
            this.Simulation_Duration = new System.Windows.Forms.TextBox();
            this.label_slot_duration = new System.Windows.Forms.Label();
            this.slot_duration = new System.Windows.Forms.TextBox();
            this.label_scenario = new System.Windows.Forms.Label();
            this.scenario = new System.Windows.Forms.TextBox();
            this.generate_scenario = new System.Windows.Forms.CheckBox();
            this.read_scenario = new System.Windows.Forms.CheckBox();
            this.gen_scenario = new System.Windows.Forms.CheckBox();
            this.label_trace_location = new System.Windows.Forms.Label();
            this.trace_location = new System.Windows.Forms.TextBox();
            this.label_sensormodel = new System.Windows.Forms.Label();
            this.sensormodel = new System.Windows.Forms.ComboBox();
            this.label_initialenergy = new System.Windows.Forms.Label();
            this.initialenergy = new System.Windows.Forms.TextBox();
            this.label_avg_temp = new System.Windows.Forms.Label();
            this.avg_temp = new System.Windows.Forms.TextBox();
            this.label_max_temp = new System.Windows.Forms.Label();
            this.max_temp = new System.Windows.Forms.TextBox();
            this.label_temp_std_dev = new System.Windows.Forms.Label();
            this.temp_std_dev = new System.Windows.Forms.TextBox();
            this.label_comboPropagation = new System.Windows.Forms.Label();
            this.comboPropagation = new System.Windows.Forms.ComboBox();
            this.label_shadowing_reception = new System.Windows.Forms.Label();
            this.shadowing_reception = new System.Windows.Forms.TextBox();
            this.label_shadowing_std_dv = new System.Windows.Forms.Label();
            this.shadowing_std_dv = new System.Windows.Forms.TextBox();
            this.label_shadowing_pathloss = new System.Windows.Forms.Label();
            this.shadowing_pathloss = new System.Windows.Forms.TextBox();
            this.label_Packet_Size = new System.Windows.Forms.Label();
            this.Packet_Size = new System.Windows.Forms.TextBox();
            this.label_Negotiation_pkt = new System.Windows.Forms.Label();
            this.Negotiation_pkt = new System.Windows.Forms.TextBox();
            this.label_Ack_packet = new System.Windows.Forms.Label();
            this.Ack_packet = new System.Windows.Forms.TextBox();
            this.label_Corruption_Unit = new System.Windows.Forms.Label();
            this.Corruption_Unit = new System.Windows.Forms.ComboBox();
            this.label_Pkt_Err_Rate = new System.Windows.Forms.Label();
            this.Pkt_Err_Rate = new System.Windows.Forms.TextBox();
            this.groupAttacks = new System.Windows.Forms.Label();
            this.checkWormholeAttack = new System.Windows.Forms.CheckBox();
            this.label_wormholelink = new System.Windows.Forms.Label();
            this.wormholelink = new System.Windows.Forms.TextBox();
            this.checkSybilAttack = new System.Windows.Forms.CheckBox();
            this.checkReplyAttack = new System.Windows.Forms.CheckBox();
            this.checkSpoofAttack = new System.Windows.Forms.CheckBox();
            this.checkWormhole_Sybil_Defense = new System.Windows.Forms.CheckBox();
            this.checkReplayAttack_Defense = new System.Windows.Forms.CheckBox();
            this.checkSpoofingAttack_Defense = new System.Windows.Forms.CheckBox();
            this.groupSlotlocalizers = new System.Windows.Forms.Label();
            this.check_MCL = new System.Windows.Forms.CheckBox();
            this.check_IMCL = new System.Windows.Forms.CheckBox();
            this.check_MP = new System.Windows.Forms.CheckBox();
            this.check_Unsec_kalman = new System.Windows.Forms.CheckBox();
            this.check_Sec_kalman = new System.Windows.Forms.CheckBox();
            this.check_Sec_MP = new System.Windows.Forms.CheckBox();
            this.check_application1 = new System.Windows.Forms.CheckBox();
            this.check_application2 = new System.Windows.Forms.CheckBox();
            this.label_file_extention = new System.Windows.Forms.Label();
            this.file_extention = new System.Windows.Forms.ComboBox();
            this.label_MCL_location = new System.Windows.Forms.Label();
            this.MCL_location = new System.Windows.Forms.TextBox();
            this.label_IMCL_location = new System.Windows.Forms.Label();
            this.IMCL_location = new System.Windows.Forms.TextBox();
            this.label_MP_location = new System.Windows.Forms.Label();
            this.MP_location = new System.Windows.Forms.TextBox();
            this.label_MP_range = new System.Windows.Forms.Label();
            this.MP_range = new System.Windows.Forms.TextBox();
            this.label_MCL_kalman_location = new System.Windows.Forms.Label();
            this.MCL_kalman_location = new System.Windows.Forms.TextBox();
            this.label_MCL_kalman_secure_location = new System.Windows.Forms.Label();
            this.MCL_kalman_secure_location = new System.Windows.Forms.TextBox();
            this.label_q = new System.Windows.Forms.Label();
            this.q = new System.Windows.Forms.TextBox();
            this.label_r_x = new System.Windows.Forms.Label();
            this.r_x = new System.Windows.Forms.TextBox();
            this.label_r_y = new System.Windows.Forms.Label();
            this.r_y = new System.Windows.Forms.TextBox();
            this.label_r_vx = new System.Windows.Forms.Label();
            this.r_vx = new System.Windows.Forms.TextBox();
            this.label_r_vy = new System.Windows.Forms.Label();
            this.r_vy = new System.Windows.Forms.TextBox();
            this.label_ax_noise = new System.Windows.Forms.Label();
            this.ax_noise = new System.Windows.Forms.TextBox();
            this.label_ay_noise = new System.Windows.Forms.Label();
            this.ay_noise = new System.Windows.Forms.TextBox();
            this.Check_DOI = new System.Windows.Forms.CheckBox();
            this.label_DOI = new System.Windows.Forms.Label();
            this.DOI = new System.Windows.Forms.TextBox();
            this.groupPaintlocalizers = new System.Windows.Forms.Label();
            this.label_Localization = new System.Windows.Forms.Label();
            this.Localization = new System.Windows.Forms.ComboBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.checkBox6 = new System.Windows.Forms.CheckBox();
            this.checkBox7 = new System.Windows.Forms.CheckBox();
            this.checkBox8 = new System.Windows.Forms.CheckBox();
            this.label_textBox1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label_textBox2 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label_textBox3 = new System.Windows.Forms.Label();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.label_textbox = new System.Windows.Forms.Label();
            this.textbox = new System.Windows.Forms.TextBox();
            this.label_collision_percent = new System.Windows.Forms.Label();
            this.collision_percent = new System.Windows.Forms.TextBox();
            this.inputPanel.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // timer1
            this.timer1.Interval = 100;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // groupNetwork
            this.groupNetwork.AutoSize = true;
            this.groupNetwork.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont, System.Drawing.FontStyle.Bold);
            this.groupNetwork.Location = new System.Drawing.Point(8, 8);
            this.groupNetwork.Name = "groupNetwork";
            this.groupNetwork.Text = "Network";
            // label_NoSensors
            this.label_NoSensors.AutoSize = true;
            this.label_NoSensors.Location = new System.Drawing.Point(8, 37);
            this.label_NoSensors.Name = "label_NoSensors";
            this.label_NoSensors.Text = "Sensors";
            // NoSensors
            this.NoSensors.Location = new System.Drawing.Point(128, 34);
            this.NoSensors.Name = "NoSensors";
            this.NoSensors.Size = new System.Drawing.Size(150, 20);
            this.NoSensors.Text = "10";
            // label_iMaxX
            this.label_iMaxX.AutoSize = true;
            this.label_iMaxX.Location = new System.Drawing.Point(8, 63);
            this.label_iMaxX.Name = "label_iMaxX";
            this.label_iMaxX.Text = "Width";
            // iMaxX
            this.iMaxX.Location = new System.Drawing.Point(128, 60);
            this.iMaxX.Name = "iMaxX";
            this.iMaxX.Size = new System.Drawing.Size(150, 20);
            this.iMaxX.Text = "500";
            // label_iMaxY
            this.label_iMaxY.AutoSize = true;
            this.label_iMaxY.Location = new System.Drawing.Point(8, 89);
            this.label_iMaxY.Name = "label_iMaxY";
            this.label_iMaxY.Text = "Height";
            // iMaxY
            this.iMaxY.Location = new System.Drawing.Point(128, 86);
            this.iMaxY.Name = "iMaxY";
            this.iMaxY.Size = new System.Drawing.Size(150, 20);
            this.iMaxY.Text = "500";
            // label_LocatorRadius
            this.label_LocatorRadius.AutoSize = true;
            this.label_LocatorRadius.Location = new System.Drawing.Point(8, 115);
            this.label_LocatorRadius.Name = "label_LocatorRadius";
            this.label_LocatorRadius.Text = "Anchor radius";
            // LocatorRadius
            this.LocatorRadius.Location = new System.Drawing.Point(128, 112);
            this.LocatorRadius.Name = "LocatorRadius";
            this.LocatorRadius.Size = new System.Drawing.Size(150, 20);
            this.LocatorRadius.Text = "250";
            // label_sensorRadius
            this.label_sensorRadius.AutoSize = true;
            this.label_sensorRadius.Location = new System.Drawing.Point(8, 141);
            this.label_sensorRadius.Name = "label_sensorRadius";
            this.label_sensorRadius.Text = "Sensor radius";
            // sensorRadius
            this.sensorRadius.Location = new System.Drawing.Point(128, 138);
            this.sensorRadius.Name = "sensorRadius";
            this.sensorRadius.Size = new System.Drawing.Size(150, 20);
            this.sensorRadius.Text = "50";
            // label_BeaconRadius
            this.label_BeaconRadius.AutoSize = true;
            this.label_BeaconRadius.Location = new System.Drawing.Point(8, 167);
            this.label_BeaconRadius.Name = "label_BeaconRadius";
            this.label_BeaconRadius.Text = "Beacon radius";
            // BeaconRadius
            this.BeaconRadius.Location = new System.Drawing.Point(128, 164);
            this.BeaconRadius.Name = "BeaconRadius";
            this.BeaconRadius.Size = new System.Drawing.Size(150, 20);
            this.BeaconRadius.Text = "125";
            // label_AdversaryRadius
            this.label_AdversaryRadius.AutoSize = true;
            this.label_AdversaryRadius.Location = new System.Drawing.Point(8, 193);
            this.label_AdversaryRadius.Name = "label_AdversaryRadius";
            this.label_AdversaryRadius.Text = "Adversary radius";
            // AdversaryRadius
            this.AdversaryRadius.Location = new System.Drawing.Point(128, 190);
            this.AdversaryRadius.Name = "AdversaryRadius";
            this.AdversaryRadius.Size = new System.Drawing.Size(150, 20);
            this.AdversaryRadius.Text = "250";
            // label_Sweepangle
            this.label_Sweepangle.AutoSize = true;
            this.label_Sweepangle.Location = new System.Drawing.Point(8, 219);
            this.label_Sweepangle.Name = "label_Sweepangle";
            this.label_Sweepangle.Text = "Sweep angle";
            // Sweepangle
            this.Sweepangle.Location = new System.Drawing.Point(128, 216);
            this.Sweepangle.Name = "Sweepangle";
            this.Sweepangle.Size = new System.Drawing.Size(150, 20);
            this.Sweepangle.Text = "90";
            // label_sangle1
            this.label_sangle1.AutoSize = true;
            this.label_sangle1.Location = new System.Drawing.Point(8, 245);
            this.label_sangle1.Name = "label_sangle1";
            this.label_sangle1.Text = "Sector angle 1";
            // sangle1
            this.sangle1.Location = new System.Drawing.Point(128, 242);
            this.sangle1.Name = "sangle1";
            this.sangle1.Size = new System.Drawing.Size(150, 20);
            this.sangle1.Text = "0";
            // label_sangle2
            this.label_sangle2.AutoSize = true;
            this.label_sangle2.Location = new System.Drawing.Point(8, 271);
            this.label_sangle2.Name = "label_sangle2";
            this.label_sangle2.Text = "Sector angle 2";
            // sangle2
            this.sangle2.Location = new System.Drawing.Point(128, 268);
            this.sangle2.Name = "sangle2";
            this.sangle2.Size = new System.Drawing.Size(150, 20);
            this.sangle2.Text = "45";
            // label_sangle3
            this.label_sangle3.AutoSize = true;
            this.label_sangle3.Location = new System.Drawing.Point(8, 297);
            this.label_sangle3.Name = "label_sangle3";
            this.label_sangle3.Text = "Sector angle 3";
            // sangle3
            this.sangle3.Location = new System.Drawing.Point(128, 294);
            this.sangle3.Name = "sangle3";
            this.sangle3.Size = new System.Drawing.Size(150, 20);
            this.sangle3.Text = "90";
            // label_sangle4
            this.label_sangle4.AutoSize = true;
            this.label_sangle4.Location = new System.Drawing.Point(8, 323);
            this.label_sangle4.Name = "label_sangle4";
            this.label_sangle4.Text = "Sector angle 4";
            // sangle4
            this.sangle4.Location = new System.Drawing.Point(128, 320);
            this.sangle4.Name = "sangle4";
            this.sangle4.Size = new System.Drawing.Size(150, 20);
            this.sangle4.Text = "135";
            // label_sangle5
            this.label_sangle5.AutoSize = true;
            this.label_sangle5.Location = new System.Drawing.Point(8, 349);
            this.label_sangle5.Name = "label_sangle5";
            this.label_sangle5.Text = "Sector angle 5";
            // sangle5
            this.sangle5.Location = new System.Drawing.Point(128, 346);
            this.sangle5.Name = "sangle5";
            this.sangle5.Size = new System.Drawing.Size(150, 20);
            this.sangle5.Text = "180";
            // label_sangle6
            this.label_sangle6.AutoSize = true;
            this.label_sangle6.Location = new System.Drawing.Point(8, 375);
            this.label_sangle6.Name = "label_sangle6";
            this.label_sangle6.Text = "Sector angle 6";
            // sangle6
            this.sangle6.Location = new System.Drawing.Point(128, 372);
            this.sangle6.Name = "sangle6";
            this.sangle6.Size = new System.Drawing.Size(150, 20);
            this.sangle6.Text = "225";
            // label_sangle7
            this.label_sangle7.AutoSize = true;
            this.label_sangle7.Location = new System.Drawing.Point(8, 401);
            this.label_sangle7.Name = "label_sangle7";
            this.label_sangle7.Text = "Sector angle 7";
            // sangle7
            this.sangle7.Location = new System.Drawing.Point(128, 398);
            this.sangle7.Name = "sangle7";
            this.sangle7.Size = new System.Drawing.Size(150, 20);
            this.sangle7.Text = "270";
            // label_sangle8
            this.label_sangle8.AutoSize = true;
            this.label_sangle8.Location = new System.Drawing.Point(8, 427);
            this.label_sangle8.Name = "label_sangle8";
            this.label_sangle8.Text = "Sector angle 8";
            // sangle8
            this.sangle8.Location = new System.Drawing.Point(128, 424);
            this.sangle8.Name = "sangle8";
            this.sangle8.Size = new System.Drawing.Size(150, 20);
            this.sangle8.Text = "315";
            // label_combo1
            this.label_combo1.AutoSize = true;
            this.label_combo1.Location = new System.Drawing.Point(8, 453);
            this.label_combo1.Name = "label_combo1";
            this.label_combo1.Text = "Anchor layout";
            // combo1
            this.combo1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo1.Items.AddRange(new object[] { "0 Random (scenario)", "1 Eight on the edges", "2 Five in a cross", "3 Six in two rows", "4 Two anchors, sensor grid", "5 Grid of 81", "6 Grid of 25", "7 Four rows of seven" });
            this.combo1.Location = new System.Drawing.Point(128, 450);
            this.combo1.Name = "combo1";
            this.combo1.Size = new System.Drawing.Size(150, 21);
            this.combo1.SelectedIndex = 0;
            // label_noRLocators
            this.label_noRLocators.AutoSize = true;
            this.label_noRLocators.Location = new System.Drawing.Point(8, 479);
            this.label_noRLocators.Name = "label_noRLocators";
            this.label_noRLocators.Text = "Anchors";
            // noRLocators
            this.noRLocators.Location = new System.Drawing.Point(128, 476);
            this.noRLocators.Name = "noRLocators";
            this.noRLocators.Size = new System.Drawing.Size(150, 20);
            this.noRLocators.Text = "8";
            // checkBeacons
            this.checkBeacons.AutoSize = true;
            this.checkBeacons.Checked = false;
            this.checkBeacons.Location = new System.Drawing.Point(8, 502);
            this.checkBeacons.Name = "checkBeacons";
            this.checkBeacons.Text = "Beacons";
            // label_noBeacons
            this.label_noBeacons.AutoSize = true;
            this.label_noBeacons.Location = new System.Drawing.Point(8, 531);
            this.label_noBeacons.Name = "label_noBeacons";
            this.label_noBeacons.Text = "Beacons";
            // noBeacons
            this.noBeacons.Location = new System.Drawing.Point(128, 528);
            this.noBeacons.Name = "noBeacons";
            this.noBeacons.Size = new System.Drawing.Size(150, 20);
            this.noBeacons.Text = "50";
            // checkBSS
            this.checkBSS.AutoSize = true;
            this.checkBSS.Checked = false;
            this.checkBSS.Location = new System.Drawing.Point(8, 554);
            this.checkBSS.Name = "checkBSS";
            this.checkBSS.Text = "Base stations";
            // checkAdversary
            this.checkAdversary.AutoSize = true;
            this.checkAdversary.Checked = false;
            this.checkAdversary.Location = new System.Drawing.Point(8, 580);
            this.checkAdversary.Name = "checkAdversary";
            this.checkAdversary.Text = "Adversaries";
            // label_no_adversary
            this.label_no_adversary.AutoSize = true;
            this.label_no_adversary.Location = new System.Drawing.Point(8, 609);
            this.label_no_adversary.Name = "label_no_adversary";
            this.label_no_adversary.Text = "Adversaries";
            // no_adversary
            this.no_adversary.Location = new System.Drawing.Point(128, 606);
            this.no_adversary.Name = "no_adversary";
            this.no_adversary.Size = new System.Drawing.Size(150, 20);
            this.no_adversary.Text = "10";
            // label_combo3
            this.label_combo3.AutoSize = true;
            this.label_combo3.Location = new System.Drawing.Point(8, 635);
            this.label_combo3.Name = "label_combo3";
            this.label_combo3.Text = "combo3";
            // combo3
            this.combo3.Location = new System.Drawing.Point(128, 632);
            this.combo3.Name = "combo3";
            this.combo3.Size = new System.Drawing.Size(150, 20);
            this.combo3.Text = "50";
            // groupMobility
            this.groupMobility.AutoSize = true;
            this.groupMobility.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont, System.Drawing.FontStyle.Bold);
            this.groupMobility.Location = new System.Drawing.Point(8, 658);
            this.groupMobility.Name = "groupMobility";
            this.groupMobility.Text = "Mobility";
            // panelradio1
            this.panelradio1.Location = new System.Drawing.Point(8, 684);
            this.panelradio1.Name = "panelradio1";
            this.panelradio1.Size = new System.Drawing.Size(270, 26);
            // radio1
            this.radio1.AutoSize = true;
            this.radio1.Checked = true;
            this.radio1.Location = new System.Drawing.Point(0, 2);
            this.radio1.Name = "radio1";
            this.radio1.Text = "Static sensors";
            this.panelradio1.Controls.Add(this.radio1);
            // radio2
            this.radio2.AutoSize = true;
            this.radio2.Checked = false;
            this.radio2.Location = new System.Drawing.Point(120, 2);
            this.radio2.Name = "radio2";
            this.radio2.Text = "Mobile sensors";
            this.panelradio1.Controls.Add(this.radio2);
            // panelstaticanchors
            this.panelstaticanchors.Location = new System.Drawing.Point(8, 710);
            this.panelstaticanchors.Name = "panelstaticanchors";
            this.panelstaticanchors.Size = new System.Drawing.Size(270, 26);
            // staticanchors
            this.staticanchors.AutoSize = true;
            this.staticanchors.Checked = true;
            this.staticanchors.Location = new System.Drawing.Point(0, 2);
            this.staticanchors.Name = "staticanchors";
            this.staticanchors.Text = "Static anchors";
            this.panelstaticanchors.Controls.Add(this.staticanchors);
            // mobileanchors
            this.mobileanchors.AutoSize = true;
            this.mobileanchors.Checked = false;
            this.mobileanchors.Location = new System.Drawing.Point(120, 2);
            this.mobileanchors.Name = "mobileanchors";
            this.mobileanchors.Text = "Mobile anchors";
            this.panelstaticanchors.Controls.Add(this.mobileanchors);
            // label_noMobSensors
            this.label_noMobSensors.AutoSize = true;
            this.label_noMobSensors.Location = new System.Drawing.Point(8, 739);
            this.label_noMobSensors.Name = "label_noMobSensors";
            this.label_noMobSensors.Text = "Mobile sensors";
            // noMobSensors
            this.noMobSensors.Location = new System.Drawing.Point(128, 736);
            this.noMobSensors.Name = "noMobSensors";
            this.noMobSensors.Size = new System.Drawing.Size(150, 20);
            this.noMobSensors.Text = "20";
            // label_combo2
            this.label_combo2.AutoSize = true;
            this.label_combo2.Location = new System.Drawing.Point(8, 765);
            this.label_combo2.Name = "label_combo2";
            this.label_combo2.Text = "Sensor mobility";
            // combo2
            this.combo2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo2.Items.AddRange(new object[] { "0 Random waypoint", "1 Modified random waypoint", "2 Random direction", "3 Modified boundless", "4 Manhattan", "5 Freeway", "6 RPGM" });
            this.combo2.Location = new System.Drawing.Point(128, 762);
            this.combo2.Name = "combo2";
            this.combo2.Size = new System.Drawing.Size(150, 21);
            this.combo2.SelectedIndex = 0;
            // label_combo4
            this.label_combo4.AutoSize = true;
            this.label_combo4.Location = new System.Drawing.Point(8, 791);
            this.label_combo4.Name = "label_combo4";
            this.label_combo4.Text = "Anchor mobility";
            // combo4
            this.combo4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo4.Items.AddRange(new object[] { "0 Random waypoint", "1 Modified random waypoint", "2 Random direction", "3 Modified boundless", "4 Manhattan", "5 Freeway", "6 RPGM" });
            this.combo4.Location = new System.Drawing.Point(128, 788);
            this.combo4.Name = "combo4";
            this.combo4.Size = new System.Drawing.Size(150, 21);
            this.combo4.SelectedIndex = 0;
            // label_RPGM_combo
            this.label_RPGM_combo.AutoSize = true;
            this.label_RPGM_combo.Location = new System.Drawing.Point(8, 817);
            this.label_RPGM_combo.Name = "label_RPGM_combo";
            this.label_RPGM_combo.Text = "RPGM groups";
            // RPGM_combo
            this.RPGM_combo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RPGM_combo.Items.AddRange(new object[] { "0 One group", "1 Two groups", "2 Three groups", "3 Four groups" });
            this.RPGM_combo.Location = new System.Drawing.Point(128, 814);
            this.RPGM_combo.Name = "RPGM_combo";
            this.RPGM_combo.Size = new System.Drawing.Size(150, 21);
            this.RPGM_combo.SelectedIndex = 0;
            // label_stepx
            this.label_stepx.AutoSize = true;
            this.label_stepx.Location = new System.Drawing.Point(8, 843);
            this.label_stepx.Name = "label_stepx";
            this.label_stepx.Text = "Step x";
            // stepx
            this.stepx.Location = new System.Drawing.Point(128, 840);
            this.stepx.Name = "stepx";
            this.stepx.Size = new System.Drawing.Size(150, 20);
            this.stepx.Text = "1";
            // label_stepy
            this.label_stepy.AutoSize = true;
            this.label_stepy.Location = new System.Drawing.Point(8, 869);
            this.label_stepy.Name = "label_stepy";
            this.label_stepy.Text = "Step y";
            // stepy
            this.stepy.Location = new System.Drawing.Point(128, 866);
            this.stepy.Name = "stepy";
            this.stepy.Size = new System.Drawing.Size(150, 20);
            this.stepy.Text = "1";
            // label_pausetime
            this.label_pausetime.AutoSize = true;
            this.label_pausetime.Location = new System.Drawing.Point(8, 895);
            this.label_pausetime.Name = "label_pausetime";
            this.label_pausetime.Text = "Pause time";
            // pausetime
            this.pausetime.Location = new System.Drawing.Point(128, 892);
            this.pausetime.Name = "pausetime";
            this.pausetime.Size = new System.Drawing.Size(150, 20);
            this.pausetime.Text = "1";
            // label_No_roads
            this.label_No_roads.AutoSize = true;
            this.label_No_roads.Location = new System.Drawing.Point(8, 921);
            this.label_No_roads.Name = "label_No_roads";
            this.label_No_roads.Text = "Roads";
            // No_roads
            this.No_roads.Location = new System.Drawing.Point(128, 918);
            this.No_roads.Name = "No_roads";
            this.No_roads.Size = new System.Drawing.Size(150, 20);
            this.No_roads.Text = "5";
            // label_thread_sleep
            this.label_thread_sleep.AutoSize = true;
            this.label_thread_sleep.Location = new System.Drawing.Point(8, 947);
            this.label_thread_sleep.Name = "label_thread_sleep";
            this.label_thread_sleep.Text = "Sleep (ms)";
            // thread_sleep
            this.thread_sleep.Location = new System.Drawing.Point(128, 944);
            this.thread_sleep.Name = "thread_sleep";
            this.thread_sleep.Size = new System.Drawing.Size(150, 20);
            this.thread_sleep.Text = "1000";
            // groupSimulation
            this.groupSimulation.AutoSize = true;
            this.groupSimulation.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont, System.Drawing.FontStyle.Bold);
            this.groupSimulation.Location = new System.Drawing.Point(8, 970);
            this.groupSimulation.Name = "groupSimulation";
            this.groupSimulation.Text = "Simulation";
            // label_Simulation_Duration
            this.label_Simulation_Duration.AutoSize = true;
            this.label_Simulation_Duration.Location = new System.Drawing.Point(8, 999);
            this.label_Simulation_Duration.Name = "label_Simulation_Duration";
            this.label_Simulation_Duration.Text = "Duration";
            // Simulation_Duration
            this.Simulation_Duration.Location = new System.Drawing.Point(128, 996);
            this.Simulation_Duration.Name = "Simulation_Duration";
            this.Simulation_Duration.Size = new System.Drawing.Size(150, 20);
            this.Simulation_Duration.Text = "100";
            // label_slot_duration
            this.label_slot_duration.AutoSize = true;
            this.label_slot_duration.Location = new System.Drawing.Point(8, 1025);
            this.label_slot_duration.Name = "label_slot_duration";
            this.label_slot_duration.Text = "Slot duration";
            // slot_duration
            this.slot_duration.Location = new System.Drawing.Point(128, 1022);
            this.slot_duration.Name = "slot_duration";
            this.slot_duration.Size = new System.Drawing.Size(150, 20);
            this.slot_duration.Text = "10";
            // label_scenario
            this.label_scenario.AutoSize = true;
            this.label_scenario.Location = new System.Drawing.Point(8, 1051);
            this.label_scenario.Name = "label_scenario";
            this.label_scenario.Text = "Scenario folder";
            // scenario
            this.scenario.Location = new System.Drawing.Point(128, 1048);
            this.scenario.Name = "scenario";
            this.scenario.Size = new System.Drawing.Size(150, 20);
            this.scenario.Text = "Scenario";
            // generate_scenario
            this.generate_scenario.AutoSize = true;
            this.generate_scenario.Checked = true;
            this.generate_scenario.Location = new System.Drawing.Point(8, 1074);
            this.generate_scenario.Name = "generate_scenario";
            this.generate_scenario.Text = "Generate scenario";
            // read_scenario
            this.read_scenario.AutoSize = true;
            this.read_scenario.Checked = false;
            this.read_scenario.Location = new System.Drawing.Point(8, 1100);
            this.read_scenario.Name = "read_scenario";
            this.read_scenario.Text = "Read scenario";
            // gen_scenario
            this.gen_scenario.AutoSize = true;
            this.gen_scenario.Checked = false;
            this.gen_scenario.Location = new System.Drawing.Point(8, 1126);
            this.gen_scenario.Name = "gen_scenario";
            this.gen_scenario.Text = "Save movement trace";
            // label_trace_location
            this.label_trace_location.AutoSize = true;
            this.label_trace_location.Location = new System.Drawing.Point(8, 1155);
            this.label_trace_location.Name = "label_trace_location";
            this.label_trace_location.Text = "Trace folder";
            // trace_location
            this.trace_location.Location = new System.Drawing.Point(128, 1152);
            this.trace_location.Name = "trace_location";
            this.trace_location.Size = new System.Drawing.Size(150, 20);
            this.trace_location.Text = "Trace";
            // label_sensormodel
            this.label_sensormodel.AutoSize = true;
            this.label_sensormodel.Location = new System.Drawing.Point(8, 1181);
            this.label_sensormodel.Name = "label_sensormodel";
            this.label_sensormodel.Text = "Sensor model";
            // sensormodel
            this.sensormodel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sensormodel.Items.AddRange(new object[] { "0 Tx 0.029 W", "1 Tx 0.038 W" });
            this.sensormodel.Location = new System.Drawing.Point(128, 1178);
            this.sensormodel.Name = "sensormodel";
            this.sensormodel.Size = new System.Drawing.Size(150, 21);
            this.sensormodel.SelectedIndex = 0;
            // label_initialenergy
            this.label_initialenergy.AutoSize = true;
            this.label_initialenergy.Location = new System.Drawing.Point(8, 1207);
            this.label_initialenergy.Name = "label_initialenergy";
            this.label_initialenergy.Text = "Initial energy";
            // initialenergy
            this.initialenergy.Location = new System.Drawing.Point(128, 1204);
            this.initialenergy.Name = "initialenergy";
            this.initialenergy.Size = new System.Drawing.Size(150, 20);
            this.initialenergy.Text = "100";
            // label_avg_temp
            this.label_avg_temp.AutoSize = true;
            this.label_avg_temp.Location = new System.Drawing.Point(8, 1233);
            this.label_avg_temp.Name = "label_avg_temp";
            this.label_avg_temp.Text = "Average temp.";
            // avg_temp
            this.avg_temp.Location = new System.Drawing.Point(128, 1230);
            this.avg_temp.Name = "avg_temp";
            this.avg_temp.Size = new System.Drawing.Size(150, 20);
            this.avg_temp.Text = "25";
            // label_max_temp
            this.label_max_temp.AutoSize = true;
            this.label_max_temp.Location = new System.Drawing.Point(8, 1259);
            this.label_max_temp.Name = "label_max_temp";
            this.label_max_temp.Text = "Max. temp.";
            // max_temp
            this.max_temp.Location = new System.Drawing.Point(128, 1256);
            this.max_temp.Name = "max_temp";
            this.max_temp.Size = new System.Drawing.Size(150, 20);
            this.max_temp.Text = "40";
            // label_temp_std_dev
            this.label_temp_std_dev.AutoSize = true;
            this.label_temp_std_dev.Location = new System.Drawing.Point(8, 1285);
            this.label_temp_std_dev.Name = "label_temp_std_dev";
            this.label_temp_std_dev.Text = "Temp. std. dev.";
            // temp_std_dev
            this.temp_std_dev.Location = new System.Drawing.Point(128, 1282);
            this.temp_std_dev.Name = "temp_std_dev";
            this.temp_std_dev.Size = new System.Drawing.Size(150, 20);
            this.temp_std_dev.Text = "2";
            // label_comboPropagation
            this.label_comboPropagation.AutoSize = true;
            this.label_comboPropagation.Location = new System.Drawing.Point(8, 1311);
            this.label_comboPropagation.Name = "label_comboPropagation";
            this.label_comboPropagation.Text = "Propagation";
            // comboPropagation
            this.comboPropagation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboPropagation.Items.AddRange(new object[] { "0 Two-ray ground", "1 Shadowing" });
            this.comboPropagation.Location = new System.Drawing.Point(128, 1308);
            this.comboPropagation.Name = "comboPropagation";
            this.comboPropagation.Size = new System.Drawing.Size(150, 21);
            this.comboPropagation.SelectedIndex = 0;
            // label_shadowing_reception
            this.label_shadowing_reception.AutoSize = true;
            this.label_shadowing_reception.Location = new System.Drawing.Point(8, 1337);
            this.label_shadowing_reception.Name = "label_shadowing_reception";
            this.label_shadowing_reception.Text = "Reception rate";
            // shadowing_reception
            this.shadowing_reception.Location = new System.Drawing.Point(128, 1334);
            this.shadowing_reception.Name = "shadowing_reception";
            this.shadowing_reception.Size = new System.Drawing.Size(150, 20);
            this.shadowing_reception.Text = "0.95";
            // label_shadowing_std_dv
            this.label_shadowing_std_dv.AutoSize = true;
            this.label_shadowing_std_dv.Location = new System.Drawing.Point(8, 1363);
            this.label_shadowing_std_dv.Name = "label_shadowing_std_dv";
            this.label_shadowing_std_dv.Text = "Shadowing std. dev.";
            // shadowing_std_dv
            this.shadowing_std_dv.Location = new System.Drawing.Point(128, 1360);
            this.shadowing_std_dv.Name = "shadowing_std_dv";
            this.shadowing_std_dv.Size = new System.Drawing.Size(150, 20);
            this.shadowing_std_dv.Text = "4";
            // label_shadowing_pathloss
            this.label_shadowing_pathloss.AutoSize = true;
            this.label_shadowing_pathloss.Location = new System.Drawing.Point(8, 1389);
            this.label_shadowing_pathloss.Name = "label_shadowing_pathloss";
            this.label_shadowing_pathloss.Text = "Path loss exp.";
            // shadowing_pathloss
            this.shadowing_pathloss.Location = new System.Drawing.Point(128, 1386);
            this.shadowing_pathloss.Name = "shadowing_pathloss";
            this.shadowing_pathloss.Size = new System.Drawing.Size(150, 20);
            this.shadowing_pathloss.Text = "2";
            // label_Packet_Size
            this.label_Packet_Size.AutoSize = true;
            this.label_Packet_Size.Location = new System.Drawing.Point(8, 1415);
            this.label_Packet_Size.Name = "label_Packet_Size";
            this.label_Packet_Size.Text = "Packet size";
            // Packet_Size
            this.Packet_Size.Location = new System.Drawing.Point(128, 1412);
            this.Packet_Size.Name = "Packet_Size";
            this.Packet_Size.Size = new System.Drawing.Size(150, 20);
            this.Packet_Size.Text = "512";
            // label_Negotiation_pkt
            this.label_Negotiation_pkt.AutoSize = true;
            this.label_Negotiation_pkt.Location = new System.Drawing.Point(8, 1441);
            this.label_Negotiation_pkt.Name = "label_Negotiation_pkt";
            this.label_Negotiation_pkt.Text = "Negotiation pkt";
            // Negotiation_pkt
            this.Negotiation_pkt.Location = new System.Drawing.Point(128, 1438);
            this.Negotiation_pkt.Name = "Negotiation_pkt";
            this.Negotiation_pkt.Size = new System.Drawing.Size(150, 20);
            this.Negotiation_pkt.Text = "64";
            // label_Ack_packet
            this.label_Ack_packet.AutoSize = true;
            this.label_Ack_packet.Location = new System.Drawing.Point(8, 1467);
            this.label_Ack_packet.Name = "label_Ack_packet";
            this.label_Ack_packet.Text = "Ack packet";
            // Ack_packet
            this.Ack_packet.Location = new System.Drawing.Point(128, 1464);
            this.Ack_packet.Name = "Ack_packet";
            this.Ack_packet.Size = new System.Drawing.Size(150, 20);
            this.Ack_packet.Text = "32";
            // label_Corruption_Unit
            this.label_Corruption_Unit.AutoSize = true;
            this.label_Corruption_Unit.Location = new System.Drawing.Point(8, 1493);
            this.label_Corruption_Unit.Name = "label_Corruption_Unit";
            this.label_Corruption_Unit.Text = "Corruption unit";
            // Corruption_Unit
            this.Corruption_Unit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Corruption_Unit.Items.AddRange(new object[] { "0 Packet", "1 Byte", "2 Bit" });
            this.Corruption_Unit.Location = new System.Drawing.Point(128, 1490);
            this.Corruption_Unit.Name = "Corruption_Unit";
            this.Corruption_Unit.Size = new System.Drawing.Size(150, 21);
            this.Corruption_Unit.SelectedIndex = 0;
            // label_Pkt_Err_Rate
            this.label_Pkt_Err_Rate.AutoSize = true;
            this.label_Pkt_Err_Rate.Location = new System.Drawing.Point(8, 1519);
            this.label_Pkt_Err_Rate.Name = "label_Pkt_Err_Rate";
            this.label_Pkt_Err_Rate.Text = "Error rate";
            // Pkt_Err_Rate
            this.Pkt_Err_Rate.Location = new System.Drawing.Point(128, 1516);
            this.Pkt_Err_Rate.Name = "Pkt_Err_Rate";
            this.Pkt_Err_Rate.Size = new System.Drawing.Size(150, 20);
            this.Pkt_Err_Rate.Text = "0.01";
            // groupAttacks
            this.groupAttacks.AutoSize = true;
            this.groupAttacks.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont, System.Drawing.FontStyle.Bold);
            this.groupAttacks.Location = new System.Drawing.Point(8, 1542);
            this.groupAttacks.Name = "groupAttacks";
            this.groupAttacks.Text = "Attacks";
            // checkWormholeAttack
            this.checkWormholeAttack.AutoSize = true;
            this.checkWormholeAttack.Checked = false;
            this.checkWormholeAttack.Location = new System.Drawing.Point(8, 1568);
            this.checkWormholeAttack.Name = "checkWormholeAttack";
            this.checkWormholeAttack.Text = "Wormhole";
            // label_wormholelink
            this.label_wormholelink.AutoSize = true;
            this.label_wormholelink.Location = new System.Drawing.Point(8, 1597);
            this.label_wormholelink.Name = "label_wormholelink";
            this.label_wormholelink.Text = "Wormhole link";
            // wormholelink
            this.wormholelink.Location = new System.Drawing.Point(128, 1594);
            this.wormholelink.Name = "wormholelink";
            this.wormholelink.Size = new System.Drawing.Size(150, 20);
            this.wormholelink.Text = "100";
            // checkSybilAttack
            this.checkSybilAttack.AutoSize = true;
            this.checkSybilAttack.Checked = false;
            this.checkSybilAttack.Location = new System.Drawing.Point(8, 1620);
            this.checkSybilAttack.Name = "checkSybilAttack";
            this.checkSybilAttack.Text = "Sybil";
            // checkReplyAttack
            this.checkReplyAttack.AutoSize = true;
            this.checkReplyAttack.Checked = false;
            this.checkReplyAttack.Location = new System.Drawing.Point(8, 1646);
            this.checkReplyAttack.Name = "checkReplyAttack";
            this.checkReplyAttack.Text = "Replay";
            // checkSpoofAttack
            this.checkSpoofAttack.AutoSize = true;
            this.checkSpoofAttack.Checked = false;
            this.checkSpoofAttack.Location = new System.Drawing.Point(8, 1672);
            this.checkSpoofAttack.Name = "checkSpoofAttack";
            this.checkSpoofAttack.Text = "Spoofing";
            // checkWormhole_Sybil_Defense
            this.checkWormhole_Sybil_Defense.AutoSize = true;
            this.checkWormhole_Sybil_Defense.Checked = false;
            this.checkWormhole_Sybil_Defense.Location = new System.Drawing.Point(8, 1698);
            this.checkWormhole_Sybil_Defense.Name = "checkWormhole_Sybil_Defense";
            this.checkWormhole_Sybil_Defense.Text = "Wormhole/Sybil defence";
            // checkReplayAttack_Defense
            this.checkReplayAttack_Defense.AutoSize = true;
            this.checkReplayAttack_Defense.Checked = false;
            this.checkReplayAttack_Defense.Location = new System.Drawing.Point(8, 1724);
            this.checkReplayAttack_Defense.Name = "checkReplayAttack_Defense";
            this.checkReplayAttack_Defense.Text = "Replay defence";
            // checkSpoofingAttack_Defense
            this.checkSpoofingAttack_Defense.AutoSize = true;
            this.checkSpoofingAttack_Defense.Checked = false;
            this.checkSpoofingAttack_Defense.Location = new System.Drawing.Point(8, 1750);
            this.checkSpoofingAttack_Defense.Name = "checkSpoofingAttack_Defense";
            this.checkSpoofingAttack_Defense.Text = "Spoofing defence";
            // groupSlotlocalizers
            this.groupSlotlocalizers.AutoSize = true;
            this.groupSlotlocalizers.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont, System.Drawing.FontStyle.Bold);
            this.groupSlotlocalizers.Location = new System.Drawing.Point(8, 1776);
            this.groupSlotlocalizers.Name = "groupSlotlocalizers";
            this.groupSlotlocalizers.Text = "Slot localizers";
            // check_MCL
            this.check_MCL.AutoSize = true;
            this.check_MCL.Checked = false;
            this.check_MCL.Location = new System.Drawing.Point(8, 1802);
            this.check_MCL.Name = "check_MCL";
            this.check_MCL.Text = "MCL";
            // check_IMCL
            this.check_IMCL.AutoSize = true;
            this.check_IMCL.Checked = false;
            this.check_IMCL.Location = new System.Drawing.Point(8, 1828);
            this.check_IMCL.Name = "check_IMCL";
            this.check_IMCL.Text = "IMCL";
            // check_MP
            this.check_MP.AutoSize = true;
            this.check_MP.Checked = false;
            this.check_MP.Location = new System.Drawing.Point(8, 1854);
            this.check_MP.Name = "check_MP";
            this.check_MP.Text = "MCL-MP";
            // check_Unsec_kalman
            this.check_Unsec_kalman.AutoSize = true;
            this.check_Unsec_kalman.Checked = false;
            this.check_Unsec_kalman.Location = new System.Drawing.Point(8, 1880);
            this.check_Unsec_kalman.Name = "check_Unsec_kalman";
            this.check_Unsec_kalman.Text = "MCL-Kalman";
            // check_Sec_kalman
            this.check_Sec_kalman.AutoSize = true;
            this.check_Sec_kalman.Checked = false;
            this.check_Sec_kalman.Location = new System.Drawing.Point(8, 1906);
            this.check_Sec_kalman.Name = "check_Sec_kalman";
            this.check_Sec_kalman.Text = "Secure MCL-Kalman";
            // check_Sec_MP
            this.check_Sec_MP.AutoSize = true;
            this.check_Sec_MP.Checked = false;
            this.check_Sec_MP.Location = new System.Drawing.Point(8, 1932);
            this.check_Sec_MP.Name = "check_Sec_MP";
            this.check_Sec_MP.Text = "Secure MCL-MP";
            // check_application1
            this.check_application1.AutoSize = true;
            this.check_application1.Checked = false;
            this.check_application1.Location = new System.Drawing.Point(8, 1958);
            this.check_application1.Name = "check_application1";
            this.check_application1.Text = "Application 1";
            // check_application2
            this.check_application2.AutoSize = true;
            this.check_application2.Checked = false;
            this.check_application2.Location = new System.Drawing.Point(8, 1984);
            this.check_application2.Name = "check_application2";
            this.check_application2.Text = "Application 2";
            // label_file_extention
            this.label_file_extention.AutoSize = true;
            this.label_file_extention.Location = new System.Drawing.Point(8, 2013);
            this.label_file_extention.Name = "label_file_extention";
            this.label_file_extention.Text = "Result files";
            // file_extention
            this.file_extention.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.file_extention.Items.AddRange(new object[] { "0 xls, comma", "1 doc, tab" });
            this.file_extention.Location = new System.Drawing.Point(128, 2010);
            this.file_extention.Name = "file_extention";
            this.file_extention.Size = new System.Drawing.Size(150, 21);
            this.file_extention.SelectedIndex = 0;
            // label_MCL_location
            this.label_MCL_location.AutoSize = true;
            this.label_MCL_location.Location = new System.Drawing.Point(8, 2039);
            this.label_MCL_location.Name = "label_MCL_location";
            this.label_MCL_location.Text = "MCL folder";
            // MCL_location
            this.MCL_location.Location = new System.Drawing.Point(128, 2036);
            this.MCL_location.Name = "MCL_location";
            this.MCL_location.Size = new System.Drawing.Size(150, 20);
            this.MCL_location.Text = "MCL";
            // label_IMCL_location
            this.label_IMCL_location.AutoSize = true;
            this.label_IMCL_location.Location = new System.Drawing.Point(8, 2065);
            this.label_IMCL_location.Name = "label_IMCL_location";
            this.label_IMCL_location.Text = "IMCL folder";
            // IMCL_location
            this.IMCL_location.Location = new System.Drawing.Point(128, 2062);
            this.IMCL_location.Name = "IMCL_location";
            this.IMCL_location.Size = new System.Drawing.Size(150, 20);
            this.IMCL_location.Text = "IMCL";
            // label_MP_location
            this.label_MP_location.AutoSize = true;
            this.label_MP_location.Location = new System.Drawing.Point(8, 2091);
            this.label_MP_location.Name = "label_MP_location";
            this.label_MP_location.Text = "MCL-MP folder";
            // MP_location
            this.MP_location.Location = new System.Drawing.Point(128, 2088);
            this.MP_location.Name = "MP_location";
            this.MP_location.Size = new System.Drawing.Size(150, 20);
            this.MP_location.Text = "MCL_MP";
            // label_MP_range
            this.label_MP_range.AutoSize = true;
            this.label_MP_range.Location = new System.Drawing.Point(8, 2117);
            this.label_MP_range.Name = "label_MP_range";
            this.label_MP_range.Text = "MP range";
            // MP_range
            this.MP_range.Location = new System.Drawing.Point(128, 2114);
            this.MP_range.Name = "MP_range";
            this.MP_range.Size = new System.Drawing.Size(150, 20);
            this.MP_range.Text = "50";
            // label_MCL_kalman_location
            this.label_MCL_kalman_location.AutoSize = true;
            this.label_MCL_kalman_location.Location = new System.Drawing.Point(8, 2143);
            this.label_MCL_kalman_location.Name = "label_MCL_kalman_location";
            this.label_MCL_kalman_location.Text = "MCL-Kalman folder";
            // MCL_kalman_location
            this.MCL_kalman_location.Location = new System.Drawing.Point(128, 2140);
            this.MCL_kalman_location.Name = "MCL_kalman_location";
            this.MCL_kalman_location.Size = new System.Drawing.Size(150, 20);
            this.MCL_kalman_location.Text = "MCL_Kalman";
            // label_MCL_kalman_secure_location
            this.label_MCL_kalman_secure_location.AutoSize = true;
            this.label_MCL_kalman_secure_location.Location = new System.Drawing.Point(8, 2169);
            this.label_MCL_kalman_secure_location.Name = "label_MCL_kalman_secure_location";
            this.label_MCL_kalman_secure_location.Text = "Secure Kalman folder";
            // MCL_kalman_secure_location
            this.MCL_kalman_secure_location.Location = new System.Drawing.Point(128, 2166);
            this.MCL_kalman_secure_location.Name = "MCL_kalman_secure_location";
            this.MCL_kalman_secure_location.Size = new System.Drawing.Size(150, 20);
            this.MCL_kalman_secure_location.Text = "MCL_Kalman_Secure";
            // label_q
            this.label_q.AutoSize = true;
            this.label_q.Location = new System.Drawing.Point(8, 2195);
            this.label_q.Name = "label_q";
            this.label_q.Text = "Process noise";
            // q
            this.q.Location = new System.Drawing.Point(128, 2192);
            this.q.Name = "q";
            this.q.Size = new System.Drawing.Size(150, 20);
            this.q.Text = "0.1";
            // label_r_x
            this.label_r_x.AutoSize = true;
            this.label_r_x.Location = new System.Drawing.Point(8, 2221);
            this.label_r_x.Name = "label_r_x";
            this.label_r_x.Text = "Noise x";
            // r_x
            this.r_x.Location = new System.Drawing.Point(128, 2218);
            this.r_x.Name = "r_x";
            this.r_x.Size = new System.Drawing.Size(150, 20);
            this.r_x.Text = "1";
            // label_r_y
            this.label_r_y.AutoSize = true;
            this.label_r_y.Location = new System.Drawing.Point(8, 2247);
            this.label_r_y.Name = "label_r_y";
            this.label_r_y.Text = "Noise y";
            // r_y
            this.r_y.Location = new System.Drawing.Point(128, 2244);
            this.r_y.Name = "r_y";
            this.r_y.Size = new System.Drawing.Size(150, 20);
            this.r_y.Text = "1";
            // label_r_vx
            this.label_r_vx.AutoSize = true;
            this.label_r_vx.Location = new System.Drawing.Point(8, 2273);
            this.label_r_vx.Name = "label_r_vx";
            this.label_r_vx.Text = "Noise vx";
            // r_vx
            this.r_vx.Location = new System.Drawing.Point(128, 2270);
            this.r_vx.Name = "r_vx";
            this.r_vx.Size = new System.Drawing.Size(150, 20);
            this.r_vx.Text = "1";
            // label_r_vy
            this.label_r_vy.AutoSize = true;
            this.label_r_vy.Location = new System.Drawing.Point(8, 2299);
            this.label_r_vy.Name = "label_r_vy";
            this.label_r_vy.Text = "Noise vy";
            // r_vy
            this.r_vy.Location = new System.Drawing.Point(128, 2296);
            this.r_vy.Name = "r_vy";
            this.r_vy.Size = new System.Drawing.Size(150, 20);
            this.r_vy.Text = "1";
            // label_ax_noise
            this.label_ax_noise.AutoSize = true;
            this.label_ax_noise.Location = new System.Drawing.Point(8, 2325);
            this.label_ax_noise.Name = "label_ax_noise";
            this.label_ax_noise.Text = "Noise ax";
            // ax_noise
            this.ax_noise.Location = new System.Drawing.Point(128, 2322);
            this.ax_noise.Name = "ax_noise";
            this.ax_noise.Size = new System.Drawing.Size(150, 20);
            this.ax_noise.Text = "1";
            // label_ay_noise
            this.label_ay_noise.AutoSize = true;
            this.label_ay_noise.Location = new System.Drawing.Point(8, 2351);
            this.label_ay_noise.Name = "label_ay_noise";
            this.label_ay_noise.Text = "Noise ay";
            // ay_noise
            this.ay_noise.Location = new System.Drawing.Point(128, 2348);
            this.ay_noise.Name = "ay_noise";
            this.ay_noise.Size = new System.Drawing.Size(150, 20);
            this.ay_noise.Text = "1";
            // Check_DOI
            this.Check_DOI.AutoSize = true;
            this.Check_DOI.Checked = false;
            this.Check_DOI.Location = new System.Drawing.Point(8, 2374);
            this.Check_DOI.Name = "Check_DOI";
            this.Check_DOI.Text = "Radio irregularity";
            // label_DOI
            this.label_DOI.AutoSize = true;
            this.label_DOI.Location = new System.Drawing.Point(8, 2403);
            this.label_DOI.Name = "label_DOI";
            this.label_DOI.Text = "DOI";
            // DOI
            this.DOI.Location = new System.Drawing.Point(128, 2400);
            this.DOI.Name = "DOI";
            this.DOI.Size = new System.Drawing.Size(150, 20);
            this.DOI.Text = "0.1";
            // groupPaintlocalizers
            this.groupPaintlocalizers.AutoSize = true;
            this.groupPaintlocalizers.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont, System.Drawing.FontStyle.Bold);
            this.groupPaintlocalizers.Location = new System.Drawing.Point(8, 2426);
            this.groupPaintlocalizers.Name = "groupPaintlocalizers";
            this.groupPaintlocalizers.Text = "Paint localizers";
            // label_Localization
            this.label_Localization.AutoSize = true;
            this.label_Localization.Location = new System.Drawing.Point(8, 2455);
            this.label_Localization.Name = "label_Localization";
            this.label_Localization.Text = "Localization";
            // Localization
            this.Localization.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Localization.Items.AddRange(new object[] { "None", "ADLA", "HADLA", "DIL", "Centroid", "SeRLoc", "RAL", "MCL-MP with collisions", "Secure Kalman filter" });
            this.Localization.Location = new System.Drawing.Point(128, 2452);
            this.Localization.Name = "Localization";
            this.Localization.Size = new System.Drawing.Size(150, 21);
            this.Localization.SelectedIndex = 0;
            // checkBox1
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.Location = new System.Drawing.Point(8, 2478);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Text = "Noise-free / checkBox1";
            // checkBox2
            this.checkBox2.AutoSize = true;
            this.checkBox2.Checked = false;
            this.checkBox2.Location = new System.Drawing.Point(8, 2504);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Text = "Noisy / 2 anchors";
            // checkBox3
            this.checkBox3.AutoSize = true;
            this.checkBox3.Checked = true;
            this.checkBox3.Location = new System.Drawing.Point(8, 2530);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Text = "3 anchors";
            // checkBox4
            this.checkBox4.AutoSize = true;
            this.checkBox4.Checked = true;
            this.checkBox4.Location = new System.Drawing.Point(8, 2556);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Text = "4 anchors";
            // checkBox5
            this.checkBox5.AutoSize = true;
            this.checkBox5.Checked = false;
            this.checkBox5.Location = new System.Drawing.Point(8, 2582);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Text = "5 anchors";
            // checkBox6
            this.checkBox6.AutoSize = true;
            this.checkBox6.Checked = false;
            this.checkBox6.Location = new System.Drawing.Point(8, 2608);
            this.checkBox6.Name = "checkBox6";
            this.checkBox6.Text = "6 anchors";
            // checkBox7
            this.checkBox7.AutoSize = true;
            this.checkBox7.Checked = false;
            this.checkBox7.Location = new System.Drawing.Point(8, 2634);
            this.checkBox7.Name = "checkBox7";
            this.checkBox7.Text = "7 anchors";
            // checkBox8
            this.checkBox8.AutoSize = true;
            this.checkBox8.Checked = false;
            this.checkBox8.Location = new System.Drawing.Point(8, 2660);
            this.checkBox8.Name = "checkBox8";
            this.checkBox8.Text = "8 anchors";
            // label_textBox1
            this.label_textBox1.AutoSize = true;
            this.label_textBox1.Location = new System.Drawing.Point(8, 2689);
            this.label_textBox1.Name = "label_textBox1";
            this.label_textBox1.Text = "Path-loss exp.";
            // textBox1
            this.textBox1.Location = new System.Drawing.Point(128, 2686);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(150, 20);
            this.textBox1.Text = "2";
            // label_textBox2
            this.label_textBox2.AutoSize = true;
            this.label_textBox2.Location = new System.Drawing.Point(8, 2715);
            this.label_textBox2.Name = "label_textBox2";
            this.label_textBox2.Text = "Noise variance";
            // textBox2
            this.textBox2.Location = new System.Drawing.Point(128, 2712);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(150, 20);
            this.textBox2.Text = "1";
            // label_textBox3
            this.label_textBox3.AutoSize = true;
            this.label_textBox3.Location = new System.Drawing.Point(8, 2741);
            this.label_textBox3.Name = "label_textBox3";
            this.label_textBox3.Text = "Noise mean";
            // textBox3
            this.textBox3.Location = new System.Drawing.Point(128, 2738);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(150, 20);
            this.textBox3.Text = "0";
            // label_textbox
            this.label_textbox.AutoSize = true;
            this.label_textbox.Location = new System.Drawing.Point(8, 2767);
            this.label_textbox.Name = "label_textbox";
            this.label_textbox.Text = "Report file";
            // textbox
            this.textbox.Location = new System.Drawing.Point(128, 2764);
            this.textbox.Name = "textbox";
            this.textbox.Size = new System.Drawing.Size(150, 20);
            this.textbox.Text = "Reports\\localization.xls";
            // label_collision_percent
            this.label_collision_percent.AutoSize = true;
            this.label_collision_percent.Location = new System.Drawing.Point(8, 2793);
            this.label_collision_percent.Name = "label_collision_percent";
            this.label_collision_percent.Text = "Collision %";
            // collision_percent
            this.collision_percent.Location = new System.Drawing.Point(128, 2790);
            this.collision_percent.Name = "collision_percent";
            this.collision_percent.Size = new System.Drawing.Size(150, 20);
            this.collision_percent.Text = "10";
            // inputPanel
            this.inputPanel.AutoScroll = true;
            this.inputPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.inputPanel.Name = "inputPanel";
            this.inputPanel.Size = new System.Drawing.Size(308, 700);
            this.inputPanel.Controls.Add(this.groupNetwork);
            this.inputPanel.Controls.Add(this.label_NoSensors);
            this.inputPanel.Controls.Add(this.NoSensors);
            this.inputPanel.Controls.Add(this.label_iMaxX);
            this.inputPanel.Controls.Add(this.iMaxX);
            this.inputPanel.Controls.Add(this.label_iMaxY);
            this.inputPanel.Controls.Add(this.iMaxY);
            this.inputPanel.Controls.Add(this.label_LocatorRadius);
            this.inputPanel.Controls.Add(this.LocatorRadius);
            this.inputPanel.Controls.Add(this.label_sensorRadius);
            this.inputPanel.Controls.Add(this.sensorRadius);
            this.inputPanel.Controls.Add(this.label_BeaconRadius);
            this.inputPanel.Controls.Add(this.BeaconRadius);
            this.inputPanel.Controls.Add(this.label_AdversaryRadius);
            this.inputPanel.Controls.Add(this.AdversaryRadius);
            this.inputPanel.Controls.Add(this.label_Sweepangle);
            this.inputPanel.Controls.Add(this.Sweepangle);
            this.inputPanel.Controls.Add(this.label_sangle1);
            this.inputPanel.Controls.Add(this.sangle1);
            this.inputPanel.Controls.Add(this.label_sangle2);
            this.inputPanel.Controls.Add(this.sangle2);
            this.inputPanel.Controls.Add(this.label_sangle3);
            this.inputPanel.Controls.Add(this.sangle3);
            this.inputPanel.Controls.Add(this.label_sangle4);
            this.inputPanel.Controls.Add(this.sangle4);
            this.inputPanel.Controls.Add(this.label_sangle5);
            this.inputPanel.Controls.Add(this.sangle5);
            this.inputPanel.Controls.Add(this.label_sangle6);
            this.inputPanel.Controls.Add(this.sangle6);
            this.inputPanel.Controls.Add(this.label_sangle7);
            this.inputPanel.Controls.Add(this.sangle7);
            this.inputPanel.Controls.Add(this.label_sangle8);
            this.inputPanel.Controls.Add(this.sangle8);
            this.inputPanel.Controls.Add(this.label_combo1);
            this.inputPanel.Controls.Add(this.combo1);
            this.inputPanel.Controls.Add(this.label_noRLocators);
            this.inputPanel.Controls.Add(this.noRLocators);
            this.inputPanel.Controls.Add(this.checkBeacons);
            this.inputPanel.Controls.Add(this.label_noBeacons);
            this.inputPanel.Controls.Add(this.noBeacons);
            this.inputPanel.Controls.Add(this.checkBSS);
            this.inputPanel.Controls.Add(this.checkAdversary);
            this.inputPanel.Controls.Add(this.label_no_adversary);
            this.inputPanel.Controls.Add(this.no_adversary);
            this.inputPanel.Controls.Add(this.label_combo3);
            this.inputPanel.Controls.Add(this.combo3);
            this.inputPanel.Controls.Add(this.groupMobility);
            this.inputPanel.Controls.Add(this.panelradio1);
            this.inputPanel.Controls.Add(this.panelstaticanchors);
            this.inputPanel.Controls.Add(this.label_noMobSensors);
            this.inputPanel.Controls.Add(this.noMobSensors);
            this.inputPanel.Controls.Add(this.label_combo2);
            this.inputPanel.Controls.Add(this.combo2);
            this.inputPanel.Controls.Add(this.label_combo4);
            this.inputPanel.Controls.Add(this.combo4);
            this.inputPanel.Controls.Add(this.label_RPGM_combo);
            this.inputPanel.Controls.Add(this.RPGM_combo);
            this.inputPanel.Controls.Add(this.label_stepx);
            this.inputPanel.Controls.Add(this.stepx);
            this.inputPanel.Controls.Add(this.label_stepy);
            this.inputPanel.Controls.Add(this.stepy);
            this.inputPanel.Controls.Add(this.label_pausetime);
            this.inputPanel.Controls.Add(this.pausetime);
            this.inputPanel.Controls.Add(this.label_No_roads);
            this.inputPanel.Controls.Add(this.No_roads);
            this.inputPanel.Controls.Add(this.label_thread_sleep);
            this.inputPanel.Controls.Add(this.thread_sleep);
            this.inputPanel.Controls.Add(this.groupSimulation);
            this.inputPanel.Controls.Add(this.label_Simulation_Duration);
            this.inputPanel.Controls.Add(this.Simulation_Duration);
            this.inputPanel.Controls.Add(this.label_slot_duration);
            this.inputPanel.Controls.Add(this.slot_duration);
            this.inputPanel.Controls.Add(this.label_scenario);
            this.inputPanel.Controls.Add(this.scenario);
            this.inputPanel.Controls.Add(this.generate_scenario);
            this.inputPanel.Controls.Add(this.read_scenario);
            this.inputPanel.Controls.Add(this.gen_scenario);
            this.inputPanel.Controls.Add(this.label_trace_location);
            this.inputPanel.Controls.Add(this.trace_location);
            this.inputPanel.Controls.Add(this.label_sensormodel);
            this.inputPanel.Controls.Add(this.sensormodel);
            this.inputPanel.Controls.Add(this.label_initialenergy);
            this.inputPanel.Controls.Add(this.initialenergy);
            this.inputPanel.Controls.Add(this.label_avg_temp);
            this.inputPanel.Controls.Add(this.avg_temp);
            this.inputPanel.Controls.Add(this.label_max_temp);
            this.inputPanel.Controls.Add(this.max_temp);
            this.inputPanel.Controls.Add(this.label_temp_std_dev);
            this.inputPanel.Controls.Add(this.temp_std_dev);
            this.inputPanel.Controls.Add(this.label_comboPropagation);
            this.inputPanel.Controls.Add(this.comboPropagation);
            this.inputPanel.Controls.Add(this.label_shadowing_reception);
            this.inputPanel.Controls.Add(this.shadowing_reception);
            this.inputPanel.Controls.Add(this.label_shadowing_std_dv);
            this.inputPanel.Controls.Add(this.shadowing_std_dv);
            this.inputPanel.Controls.Add(this.label_shadowing_pathloss);
            this.inputPanel.Controls.Add(this.shadowing_pathloss);
            this.inputPanel.Controls.Add(this.label_Packet_Size);
            this.inputPanel.Controls.Add(this.Packet_Size);
            this.inputPanel.Controls.Add(this.label_Negotiation_pkt);
            this.inputPanel.Controls.Add(this.Negotiation_pkt);
            this.inputPanel.Controls.Add(this.label_Ack_packet);
            this.inputPanel.Controls.Add(this.Ack_packet);
            this.inputPanel.Controls.Add(this.label_Corruption_Unit);
            this.inputPanel.Controls.Add(this.Corruption_Unit);
            this.inputPanel.Controls.Add(this.label_Pkt_Err_Rate);
            this.inputPanel.Controls.Add(this.Pkt_Err_Rate);
            this.inputPanel.Controls.Add(this.groupAttacks);
            this.inputPanel.Controls.Add(this.checkWormholeAttack);
            this.inputPanel.Controls.Add(this.label_wormholelink);
            this.inputPanel.Controls.Add(this.wormholelink);
            this.inputPanel.Controls.Add(this.checkSybilAttack);
            this.inputPanel.Controls.Add(this.checkReplyAttack);
            this.inputPanel.Controls.Add(this.checkSpoofAttack);
            this.inputPanel.Controls.Add(this.checkWormhole_Sybil_Defense);
            this.inputPanel.Controls.Add(this.checkReplayAttack_Defense);
            this.inputPanel.Controls.Add(this.checkSpoofingAttack_Defense);
            this.inputPanel.Controls.Add(this.groupSlotlocalizers);
            this.inputPanel.Controls.Add(this.check_MCL);
            this.inputPanel.Controls.Add(this.check_IMCL);
            this.inputPanel.Controls.Add(this.check_MP);
            this.inputPanel.Controls.Add(this.check_Unsec_kalman);
            this.inputPanel.Controls.Add(this.check_Sec_kalman);
            this.inputPanel.Controls.Add(this.check_Sec_MP);
            this.inputPanel.Controls.Add(this.check_application1);
            this.inputPanel.Controls.Add(this.check_application2);
            this.inputPanel.Controls.Add(this.label_file_extention);
            this.inputPanel.Controls.Add(this.file_extention);
            this.inputPanel.Controls.Add(this.label_MCL_location);
            this.inputPanel.Controls.Add(this.MCL_location);
            this.inputPanel.Controls.Add(this.label_IMCL_location);
            this.inputPanel.Controls.Add(this.IMCL_location);
            this.inputPanel.Controls.Add(this.label_MP_location);
            this.inputPanel.Controls.Add(this.MP_location);
            this.inputPanel.Controls.Add(this.label_MP_range);
            this.inputPanel.Controls.Add(this.MP_range);
            this.inputPanel.Controls.Add(this.label_MCL_kalman_location);
            this.inputPanel.Controls.Add(this.MCL_kalman_location);
            this.inputPanel.Controls.Add(this.label_MCL_kalman_secure_location);
            this.inputPanel.Controls.Add(this.MCL_kalman_secure_location);
            this.inputPanel.Controls.Add(this.label_q);
            this.inputPanel.Controls.Add(this.q);
            this.inputPanel.Controls.Add(this.label_r_x);
            this.inputPanel.Controls.Add(this.r_x);
            this.inputPanel.Controls.Add(this.label_r_y);
            this.inputPanel.Controls.Add(this.r_y);
            this.inputPanel.Controls.Add(this.label_r_vx);
            this.inputPanel.Controls.Add(this.r_vx);
            this.inputPanel.Controls.Add(this.label_r_vy);
            this.inputPanel.Controls.Add(this.r_vy);
            this.inputPanel.Controls.Add(this.label_ax_noise);
            this.inputPanel.Controls.Add(this.ax_noise);
            this.inputPanel.Controls.Add(this.label_ay_noise);
            this.inputPanel.Controls.Add(this.ay_noise);
            this.inputPanel.Controls.Add(this.Check_DOI);
            this.inputPanel.Controls.Add(this.label_DOI);
            this.inputPanel.Controls.Add(this.DOI);
            this.inputPanel.Controls.Add(this.groupPaintlocalizers);
            this.inputPanel.Controls.Add(this.label_Localization);
            this.inputPanel.Controls.Add(this.Localization);
            this.inputPanel.Controls.Add(this.checkBox1);
            this.inputPanel.Controls.Add(this.checkBox2);
            this.inputPanel.Controls.Add(this.checkBox3);
            this.inputPanel.Controls.Add(this.checkBox4);
            this.inputPanel.Controls.Add(this.checkBox5);
            this.inputPanel.Controls.Add(this.checkBox6);
            this.inputPanel.Controls.Add(this.checkBox7);
            this.inputPanel.Controls.Add(this.checkBox8);
            this.inputPanel.Controls.Add(this.label_textBox1);
            this.inputPanel.Controls.Add(this.textBox1);
            this.inputPanel.Controls.Add(this.label_textBox2);
            this.inputPanel.Controls.Add(this.textBox2);
            this.inputPanel.Controls.Add(this.label_textBox3);
            this.inputPanel.Controls.Add(this.textBox3);
            this.inputPanel.Controls.Add(this.label_textbox);
            this.inputPanel.Controls.Add(this.textbox);
            this.inputPanel.Controls.Add(this.label_collision_percent);
            this.inputPanel.Controls.Add(this.collision_percent);
            // Deploy
            this.Deploy.Location = new System.Drawing.Point(8, 6);
            this.Deploy.Name = "Deploy";
            this.Deploy.Size = new System.Drawing.Size(80, 24);
            this.Deploy.Text = "Deploy";
            this.Deploy.Click += new System.EventHandler(this.Deploy_Click);
            // Run
            this.Run.Location = new System.Drawing.Point(96, 6);
            this.Run.Name = "Run";
            this.Run.Size = new System.Drawing.Size(80, 24);
            this.Run.Text = "Run";
            this.Run.Click += new System.EventHandler(this.Run_Click);
            // Stop
            this.Stop.Location = new System.Drawing.Point(184, 6);
            this.Stop.Name = "Stop";
            this.Stop.Size = new System.Drawing.Size(80, 24);
            this.Stop.Text = "Stop";
            this.Stop.Click += new System.EventHandler(this.Stop_Click);
            // encrypt_label
            this.encrypt_label.AutoEllipsis = true;
            this.encrypt_label.Location = new System.Drawing.Point(280, 2);
            this.encrypt_label.Name = "encrypt_label";
            this.encrypt_label.Size = new System.Drawing.Size(500, 16);
            this.encrypt_label.Text = "Encrypted:";
            // decrypt_label
            this.decrypt_label.AutoEllipsis = true;
            this.decrypt_label.Location = new System.Drawing.Point(280, 18);
            this.decrypt_label.Name = "decrypt_label";
            this.decrypt_label.Size = new System.Drawing.Size(500, 16);
            this.decrypt_label.Text = "Decrypted:";
            // buttonPanel
            this.buttonPanel.Controls.Add(this.Deploy);
            this.buttonPanel.Controls.Add(this.Run);
            this.buttonPanel.Controls.Add(this.Stop);
            this.buttonPanel.Controls.Add(this.encrypt_label);
            this.buttonPanel.Controls.Add(this.decrypt_label);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(1000, 36);
            // drawingPanel
            this.drawingPanel.BackColor = System.Drawing.Color.White;
            this.drawingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.drawingPanel.Name = "drawingPanel";
            this.drawingPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.drawingPanel_Paint);
            // MainForm
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 740);
            this.Controls.Add(this.drawingPanel);
            this.Controls.Add(this.inputPanel);
            this.Controls.Add(this.buttonPanel);
            this.Name = "MainForm";
            this.Text = "Wireless Sensor Network Simulator";
            this.inputPanel.ResumeLayout(false);
            this.inputPanel.PerformLayout();
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Panel inputPanel;
        private System.Windows.Forms.Panel buttonPanel;
        public System.Windows.Forms.Button Deploy;
        public System.Windows.Forms.Button Run;
        public System.Windows.Forms.Button Stop;
        public System.Windows.Forms.Label encrypt_label;
        public System.Windows.Forms.Label decrypt_label;
        public System.Windows.Forms.Panel drawingPanel;
        private System.Windows.Forms.Label groupNetwork;
        private System.Windows.Forms.Label label_NoSensors;
        public System.Windows.Forms.TextBox NoSensors;
        private System.Windows.Forms.Label label_iMaxX;
        public System.Windows.Forms.TextBox iMaxX;
        private System.Windows.Forms.Label label_iMaxY;
        public System.Windows.Forms.TextBox iMaxY;
        private System.Windows.Forms.Label label_LocatorRadius;
        public System.Windows.Forms.TextBox LocatorRadius;
        private System.Windows.Forms.Label label_sensorRadius;
        public System.Windows.Forms.TextBox sensorRadius;
        private System.Windows.Forms.Label label_BeaconRadius;
        public System.Windows.Forms.TextBox BeaconRadius;
        private System.Windows.Forms.Label label_AdversaryRadius;
        public System.Windows.Forms.TextBox AdversaryRadius;
        private System.Windows.Forms.Label label_Sweepangle;
        public System.Windows.Forms.TextBox Sweepangle;
        private System.Windows.Forms.Label label_sangle1;
        public System.Windows.Forms.TextBox sangle1;
        private System.Windows.Forms.Label label_sangle2;
        public System.Windows.Forms.TextBox sangle2;
        private System.Windows.Forms.Label label_sangle3;
        public System.Windows.Forms.TextBox sangle3;
        private System.Windows.Forms.Label label_sangle4;
        public System.Windows.Forms.TextBox sangle4;
        private System.Windows.Forms.Label label_sangle5;
        public System.Windows.Forms.TextBox sangle5;
        private System.Windows.Forms.Label label_sangle6;
        public System.Windows.Forms.TextBox sangle6;
        private System.Windows.Forms.Label label_sangle7;
        public System.Windows.Forms.TextBox sangle7;
        private System.Windows.Forms.Label label_sangle8;
        public System.Windows.Forms.TextBox sangle8;
        private System.Windows.Forms.Label label_combo1;
        public System.Windows.Forms.ComboBox combo1;
        private System.Windows.Forms.Label label_noRLocators;
        public System.Windows.Forms.TextBox noRLocators;
        public System.Windows.Forms.CheckBox checkBeacons;
        private System.Windows.Forms.Label label_noBeacons;
        public System.Windows.Forms.TextBox noBeacons;
        public System.Windows.Forms.CheckBox checkBSS;
        public System.Windows.Forms.CheckBox checkAdversary;
        private System.Windows.Forms.Label label_no_adversary;
        public System.Windows.Forms.TextBox no_adversary;
        private System.Windows.Forms.Label label_combo3;
        public System.Windows.Forms.TextBox combo3;
        private System.Windows.Forms.Label groupMobility;
        private System.Windows.Forms.Panel panelradio1;
        public System.Windows.Forms.RadioButton radio1;
        public System.Windows.Forms.RadioButton radio2;
        private System.Windows.Forms.Panel panelstaticanchors;
        public System.Windows.Forms.RadioButton staticanchors;
        public System.Windows.Forms.RadioButton mobileanchors;
        private System.Windows.Forms.Label label_noMobSensors;
        public System.Windows.Forms.TextBox noMobSensors;
        private System.Windows.Forms.Label label_combo2;
        public System.Windows.Forms.ComboBox combo2;
        private System.Windows.Forms.Label label_combo4;
        public System.Windows.Forms.ComboBox combo4;
        private System.Windows.Forms.Label label_RPGM_combo;
        public System.Windows.Forms.ComboBox RPGM_combo;
        private System.Windows.Forms.Label label_stepx;
        public System.Windows.Forms.TextBox stepx;
        private System.Windows.Forms.Label label_stepy;
        public System.Windows.Forms.TextBox stepy;
        private System.Windows.Forms.Label label_pausetime;
        public System.Windows.Forms.TextBox pausetime;
        private System.Windows.Forms.Label label_No_roads;
        public System.Windows.Forms.TextBox No_roads;
        private System.Windows.Forms.Label label_thread_sleep;
        public System.Windows.Forms.TextBox thread_sleep;
        private System.Windows.Forms.Label groupSimulation;
        private System.Windows.Forms.Label label_Simulation_Duration;
        public System.Windows.Forms.TextBox Simulation_Duration;
        private System.Windows.Forms.Label label_slot_duration;
        public System.Windows.Forms.TextBox slot_duration;
        private System.Windows.Forms.Label label_scenario;
        public System.Windows.Forms.TextBox scenario;
        public System.Windows.Forms.CheckBox generate_scenario;
        public System.Windows.Forms.CheckBox read_scenario;
        public System.Windows.Forms.CheckBox gen_scenario;
        private System.Windows.Forms.Label label_trace_location;
        public System.Windows.Forms.TextBox trace_location;
        private System.Windows.Forms.Label label_sensormodel;
        public System.Windows.Forms.ComboBox sensormodel;
        private System.Windows.Forms.Label label_initialenergy;
        public System.Windows.Forms.TextBox initialenergy;
        private System.Windows.Forms.Label label_avg_temp;
        public System.Windows.Forms.TextBox avg_temp;
        private System.Windows.Forms.Label label_max_temp;
        public System.Windows.Forms.TextBox max_temp;
        private System.Windows.Forms.Label label_temp_std_dev;
        public System.Windows.Forms.TextBox temp_std_dev;
        private System.Windows.Forms.Label label_comboPropagation;
        public System.Windows.Forms.ComboBox comboPropagation;
        private System.Windows.Forms.Label label_shadowing_reception;
        public System.Windows.Forms.TextBox shadowing_reception;
        private System.Windows.Forms.Label label_shadowing_std_dv;
        public System.Windows.Forms.TextBox shadowing_std_dv;
        private System.Windows.Forms.Label label_shadowing_pathloss;
        public System.Windows.Forms.TextBox shadowing_pathloss;
        private System.Windows.Forms.Label label_Packet_Size;
        public System.Windows.Forms.TextBox Packet_Size;
        private System.Windows.Forms.Label label_Negotiation_pkt;
        public System.Windows.Forms.TextBox Negotiation_pkt;
        private System.Windows.Forms.Label label_Ack_packet;
        public System.Windows.Forms.TextBox Ack_packet;
        private System.Windows.Forms.Label label_Corruption_Unit;
        public System.Windows.Forms.ComboBox Corruption_Unit;
        private System.Windows.Forms.Label label_Pkt_Err_Rate;
        public System.Windows.Forms.TextBox Pkt_Err_Rate;
        private System.Windows.Forms.Label groupAttacks;
        public System.Windows.Forms.CheckBox checkWormholeAttack;
        private System.Windows.Forms.Label label_wormholelink;
        public System.Windows.Forms.TextBox wormholelink;
        public System.Windows.Forms.CheckBox checkSybilAttack;
        public System.Windows.Forms.CheckBox checkReplyAttack;
        public System.Windows.Forms.CheckBox checkSpoofAttack;
        public System.Windows.Forms.CheckBox checkWormhole_Sybil_Defense;
        public System.Windows.Forms.CheckBox checkReplayAttack_Defense;
        public System.Windows.Forms.CheckBox checkSpoofingAttack_Defense;
        private System.Windows.Forms.Label groupSlotlocalizers;
        public System.Windows.Forms.CheckBox check_MCL;
        public System.Windows.Forms.CheckBox check_IMCL;
        public System.Windows.Forms.CheckBox check_MP;
        public System.Windows.Forms.CheckBox check_Unsec_kalman;
        public System.Windows.Forms.CheckBox check_Sec_kalman;
        public System.Windows.Forms.CheckBox check_Sec_MP;
        public System.Windows.Forms.CheckBox check_application1;
        public System.Windows.Forms.CheckBox check_application2;
        private System.Windows.Forms.Label label_file_extention;
        public System.Windows.Forms.ComboBox file_extention;
        private System.Windows.Forms.Label label_MCL_location;
        public System.Windows.Forms.TextBox MCL_location;
        private System.Windows.Forms.Label label_IMCL_location;
        public System.Windows.Forms.TextBox IMCL_location;
        private System.Windows.Forms.Label label_MP_location;
        public System.Windows.Forms.TextBox MP_location;
        private System.Windows.Forms.Label label_MP_range;
        public System.Windows.Forms.TextBox MP_range;
        private System.Windows.Forms.Label label_MCL_kalman_location;
        public System.Windows.Forms.TextBox MCL_kalman_location;
        private System.Windows.Forms.Label label_MCL_kalman_secure_location;
        public System.Windows.Forms.TextBox MCL_kalman_secure_location;
        private System.Windows.Forms.Label label_q;
        public System.Windows.Forms.TextBox q;
        private System.Windows.Forms.Label label_r_x;
        public System.Windows.Forms.TextBox r_x;
        private System.Windows.Forms.Label label_r_y;
        public System.Windows.Forms.TextBox r_y;
        private System.Windows.Forms.Label label_r_vx;
        public System.Windows.Forms.TextBox r_vx;
        private System.Windows.Forms.Label label_r_vy;
        public System.Windows.Forms.TextBox r_vy;
        private System.Windows.Forms.Label label_ax_noise;
        public System.Windows.Forms.TextBox ax_noise;
        private System.Windows.Forms.Label label_ay_noise;
        public System.Windows.Forms.TextBox ay_noise;
        public System.Windows.Forms.CheckBox Check_DOI;
        private System.Windows.Forms.Label label_DOI;
        public System.Windows.Forms.TextBox DOI;
        private System.Windows.Forms.Label groupPaintlocalizers;
        private System.Windows.Forms.Label label_Localization;
        public System.Windows.Forms.ComboBox Localization;
        public System.Windows.Forms.CheckBox checkBox1;
        public System.Windows.Forms.CheckBox checkBox2;
        public System.Windows.Forms.CheckBox checkBox3;
        public System.Windows.Forms.CheckBox checkBox4;
        public System.Windows.Forms.CheckBox checkBox5;
        public System.Windows.Forms.CheckBox checkBox6;
        public System.Windows.Forms.CheckBox checkBox7;
        public System.Windows.Forms.CheckBox checkBox8;
        private System.Windows.Forms.Label label_textBox1;
        public System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label_textBox2;
        public System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label_textBox3;
        public System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Label label_textbox;
        public System.Windows.Forms.TextBox textbox;
        private System.Windows.Forms.Label label_collision_percent;
        public System.Windows.Forms.TextBox collision_percent;
    }
}
