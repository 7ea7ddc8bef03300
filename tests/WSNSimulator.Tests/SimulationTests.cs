/*
 * Exercises the sensor network simulator end to end and checks positions, trace files, scenario
 * files and packet lists. It also unit-tests smaller parts: the error model, the random source,
 * sensed-data storage, the residual-energy percentage, packet allocation and anchor motion. Most
 * tests build a network with Network.Deploy in a fresh folder from Network.NewFolder and then call
 * RunSimulation. Several tests run a generating pass and then a replaying pass into the same
 * folder, so the order of the runs is part of what they check. ScenarioFiles writes a fixed layout
 * so that a replay starts from positions the test chose.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static networkdll.AnchorMobility;

namespace WSNSimulator.Tests
{
    /// <summary>
    /// Writes the files a replay (read_scenario) reads: sensor and adversary positions and one
    /// temperature per slot, so that a run's layout is fixed by the test.
    /// </summary>
    public static class ScenarioFiles
    {
        /// <summary>
        /// Writes one "x y" line per sensor in array order. The adversary file is written only when
        /// adversaries are passed. Each sensor index i gets its own Temp_sen_i_ file holding "25"
        /// once per slot.
        /// </summary>
        public static void Write(string folder, int[][] sensors, int[][] adversaries = null, int slots = 1)
        {
            // WriteAllLines overwrites any existing file, so each call replaces the layout rather
            // than adding to it.
            File.WriteAllLines(Path.Combine(folder, "sensor_topology.txt"), sensors.Select(p => p[0] + " " + p[1]));
            if (adversaries != null)
                File.WriteAllLines(Path.Combine(folder, "adv_topology.txt"), adversaries.Select(p => p[0] + " " + p[1]));
            for (int i = 0; i < sensors.Length; i++)
                File.WriteAllLines(Path.Combine(folder, "Temp_sen_" + i + "_.txt"), Enumerable.Repeat("25", slots));
        }

        /// <summary>
        /// Concatenates every matching file in path order, so traces spread over several files are
        /// searched as one string. It returns an empty string when nothing matches.
        /// </summary>
        public static string ReadAll(string folder, string pattern)
        {
            return string.Concat(Directory.GetFiles(folder, pattern).OrderBy(f => f).Select(File.ReadAllText));
        }
    }

    public class SimulationTests
    {
        [Theory]
        [InlineData(0)] [InlineData(1)] [InlineData(2)] [InlineData(3)] [InlineData(4)] [InlineData(5)] [InlineData(6)]
        public void MobileSensorsAndAnchorsMoveAndTheMovementTraceIsWritten(int model)
        {
            string folder = Network.NewFolder();
            // Mobile sensors (radio2) and mobile anchors share one model index, with four nodes
            // each and a four-second run.
            WirelessSensorNetwork net = Network.Deploy(folder, radio1: false, radio2: true, combo2: model, noMobSensors: 4,
                staticanchors: false, mobileanchors: true, combo4: model, noRLocators: 4, RPGM_combo: 1, gen_scenario: true,
                pausetime: 1, stepx: 2, stepy: 1, Simulation_Duration: 4);

            net.RunSimulation();

            string sensorTrace = ScenarioFiles.ReadAll(folder, "*_sensors.txt"), anchorTrace = ScenarioFiles.ReadAll(folder, "*_anchors.txt");
            // Projects sensors and anchors onto one shape. Anchors use their lower-case id field,
            // and each node carries the trace it must appear in.
            var moved = net.sensors.aSensors.Cast<WirelessSensor>().Select(s => new { s.ID, s.x, s.y, Trace = sensorTrace, Name = "Sensor" })
                .Concat(net.locators.aLocators.Cast<Locator>().Select(l => new { ID = l.id, l.x, l.y, Trace = anchorTrace, Name = "Anchor" })).ToList();
            // There are four mobile sensors plus four mobile anchors.
            Assert.Equal(8, moved.Count);
            // Reads a node's starting X from its "Name_(id) set X_ n" trace line. If the line is
            // missing, Groups[1].Value is empty and int.Parse throws, which fails the test.
            Func<string, string, int, int> start = (trace, name, id) => int.Parse(Regex.Match(trace, name + @"_\(" + id + @"\) set X_ (\d+)").Groups[1].Value);
            foreach (var n in moved)
            {
                int x0 = start(n.Trace, n.Name, n.ID), y0 = int.Parse(Regex.Match(n.Trace, n.Name + @"_\(" + n.ID + @"\) set Y_ (\d+)").Groups[1].Value);
                // Compared as an "x,y" string, so a move along either axis is enough.
                Assert.NotEqual(x0 + "," + y0, n.x + "," + n.y);
                // Needs a setdest line at time 3 naming the node's final position. The trailing
                // space stops, for example, 12 from matching a line that says 123.
                Assert.Contains("WSN at 3 \"" + n.Name.ToLower() + "_(" + n.ID + ") setdest " + n.x + " " + n.y + " ", n.Trace);
                // This check is limited to model 6 and odd ids, which are the followers.
                if (model == 6 && n.ID % 2 == 1)
                {
                    // RPGM_combo 1 with 4 nodes: 0 and 2 lead, 1 and 3 follow them step by step.
                    var leader = moved.First(m => m.Name == n.Name && m.ID == n.ID - 1);
                    // A follower's X shift must equal its leader's. For example, if the leader
                    // goes from 40 to 52, the follower must also move +12 in X.
                    Assert.Equal(leader.x - start(n.Trace, n.Name, leader.ID), n.x - x0);
                }
            }
        }

        /// <summary>Generates (or replays) 100 steps of 5 mobile sensors and 4 mobile anchors with one mobility model.</summary>
        static WirelessSensorNetwork RunMobile(string folder, int model, bool replay)
        {
            // Runs 100 seconds with 100-second slots. The replay flag switches between writing a
            // scenario and reading one back.
            WirelessSensorNetwork net = Network.Deploy(folder, radio1: false, radio2: true, combo2: model, noMobSensors: 5,
                staticanchors: false, mobileanchors: true, combo4: model, noRLocators: 4, RPGM_combo: 2, gen_scenario: true,
                pausetime: 2, stepx: 12, stepy: 4, Simulation_Duration: 100, slot_duration: 100,
                generate_scenario: !replay, read_scenario: replay);
            net.RunSimulation();
            return net;
        }

        static string Positions(WirelessSensorNetwork net)
        {
            // Sensor positions come first and anchor positions second, each in list order, which
            // makes the string a comparison key between two runs.
            return string.Join(" ", net.sensors.aSensors.Cast<WirelessSensor>().Select(s => s.x + "," + s.y)) + " | " +
                string.Join(" ", net.locators.aLocators.Cast<Locator>().Select(l => l.x + "," + l.y));
        }

        [Theory]
        [InlineData(0)] [InlineData(1)] [InlineData(2)] [InlineData(3)] [InlineData(4)] [InlineData(5)] [InlineData(6)]
        public void ReplayAfterGeneratingTwiceIntoOneFolderReadsOnlyTheSecondGeneration(int model)
        {
            string folder = Network.NewFolder();
            // The first generation is meant to be overwritten by the next one.
            RunMobile(folder, model, false);
            // Arguments are evaluated left to right, so the second generation has finished before
            // the replay reads the folder.
            Assert.Equal(Positions(RunMobile(folder, model, false)), Positions(RunMobile(folder, model, true)));
        }

        [Theory]
        [InlineData(true)] [InlineData(false)]
        public void ARunWithNoMobilityModelChosenShowsTheMessageAndStops(bool mobileSensors)
        {
            // Combo -1 means no mobility model. With true there are mobile sensors and static
            // anchors; with false there are static sensors and mobile anchors.
            WirelessSensorNetwork net = Network.Deploy(radio1: !mobileSensors, radio2: mobileSensors, combo2: -1, noMobSensors: 4,
                staticanchors: mobileSensors, mobileanchors: !mobileSensors, combo4: -1, noRLocators: 4, Simulation_Duration: 4);
            int shown = 0;
            // The run goes on its own thread because the message box is modal and would block the
            // test. The WinForms timer ticks inside that box's message loop on the same thread.
            Thread run = new Thread(() =>
            {
                // Closes the message box from its own modal loop, as a user pressing OK would.
                var ok = new System.Windows.Forms.Timer { Interval = 100 };
                // ToArray takes a snapshot because closing a form changes Application.OpenForms
                // while it is being walked.
                ok.Tick += (o, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) { shown++; f.Close(); } };
                ok.Start();
                net.RunSimulation();
                ok.Stop();
            }) { IsBackground = true };
            run.Start();

            // A 30-second limit turns a box nobody closed into a failure instead of a hang.
            Assert.True(run.Join(30000));
            // iProcessTime must still be 1, although the duration was set to 4.
            Assert.Equal(1, net.iProcessTime);
            // Exactly one message must be shown for the whole run, not one per node or per slot.
            Assert.Equal(1, shown);
        }

        [Theory]
        [InlineData(0)] [InlineData(1)] [InlineData(2)] [InlineData(3)] [InlineData(4)] [InlineData(5)] [InlineData(6)]
        public void ReplayOfAGeneratedScenarioMakesTheSameMoves(int model)
        {
            string folder = Network.NewFolder();
            // The initializers run in order, so generation finishes before the replay starts.
            WirelessSensorNetwork generated = RunMobile(folder, model, false), replayed = RunMobile(folder, model, true);

            Assert.Equal(Positions(generated), Positions(replayed));
            // The trace files are appended to, so the replay must have written the same text again.
            string[] traces = Directory.GetFiles(folder, "*_sensors.txt").Concat(Directory.GetFiles(folder, "*_anchors.txt")).Select(File.ReadAllText).ToArray();
            // At least one trace must contain moves, so the half-and-half check below cannot pass
            // on empty files.
            Assert.Contains(traces, t => t.Contains("setdest"));
            // Each file must be two equal halves. For example, "ab" written by the generation
            // followed by "ab" from the replay gives "abab". A file of odd length fails.
            Assert.All(traces, t => Assert.Equal(t.Substring(0, t.Length / 2), t.Substring(t.Length / 2)));
        }

        [Fact]
        public void RpgmFollowersKeepTheirPlaceAndTheirLeadersSpeedWhenTheLeaderTurnsAtAnEdge()
        {
            string folder = Network.NewFolder();
            // Model 6 with RPGM_combo 0 applies to both sensors and anchors.
            WirelessSensorNetwork net = Network.Deploy(folder, radio1: false, radio2: true, combo2: 6, noMobSensors: 4,
                staticanchors: false, mobileanchors: true, combo4: 6, noRLocators: 4, RPGM_combo: 0,
                stepx: 12, stepy: 4, Simulation_Duration: 100, slot_duration: 100);

            net.RunSimulation();

            // RPGM_combo 0: node 0 leads, the others follow; 99 steps of 4 to 11 units reach an edge.
            var sensors = net.sensors.aSensors.Cast<WirelessSensor>().Select(s => new { s.x, s.y, s.speed, File = "topo_sen_" + s.ID + "_.txt" });
            var anchors = net.locators.aLocators.Cast<Locator>().Select(l => new { l.x, l.y, l.speed, File = "topo_anch_" + l.id + "_.txt" });
            foreach (var group in new[] { sensors.ToList(), anchors.ToList() })
                foreach (var n in group)
                {
                    // Reads a node's starting "x y" from the first line of its topo file.
                    Func<string, int[]> start = name => File.ReadAllLines(Path.Combine(folder, name))[0].Split(' ').Select(int.Parse).ToArray();
                    int[] s0 = start(group[0].File), s = start(n.File);
                    // A node's offset from node 0 at the end must equal its offset at the start.
                    // For example, if it starts 30 right and 5 up of node 0, it must end the same
                    // way. For node 0 itself the offset is trivially 0,0.
                    Assert.Equal((s[0] - s0[0]) + "," + (s[1] - s0[1]), (n.x - group[0].x) + "," + (n.y - group[0].y));
                    // Every node must end with node 0's speed.
                    Assert.Equal(group[0].speed, n.speed);
                }
        }

        [Theory]
        [InlineData(0)] [InlineData(6)]
        public void MobileSensorsSetOutInAllFourDiagonalDirections(int model)
        {
            // Uses 60 mobile sensors and a one-second run, which is enough to set their
            // directions.
            WirelessSensorNetwork net = Network.Deploy(radio1: false, radio2: true, combo2: model, noMobSensors: 60, RPGM_combo: 0, Simulation_Duration: 1);

            net.RunSimulation();

            // Exactly four distinct (sign of dx, sign of dy) pairs must appear across the sensors.
            Assert.Equal(4, net.sensors.aSensors.Cast<WirelessSensor>().Select(s => Math.Sign(s.dx) + "," + Math.Sign(s.dy)).Distinct().Count());
        }

        [Fact]
        public void ReplayReadsBackTheStaticLayoutAdversariesAndTemperaturesLastGenerated()
        {
            string folder = Network.NewFolder();
            Func<bool, WirelessSensorNetwork> run = replay =>
            {
                // The layout is static: five sensors, four locators, three adversaries and a
                // six-second run.
                WirelessSensorNetwork net = Network.Deploy(folder, NoSensors: 5, combo1: 0, noRLocators: 4, checkAdversary: true,
                    no_adversary: 3, Simulation_Duration: 6, generate_scenario: !replay, read_scenario: replay);
                net.RunSimulation();
                return net;
            };
            // Generating again into the same folder starts its files afresh.
            run(false);
            // The replay must match this second generation, not the first one above.
            WirelessSensorNetwork generated = run(false), replayed = run(true);

            // The key covers sensor positions with temperatures, then locators, then adversaries.
            // It reads the network-level lists rather than the mobile lists.
            Func<WirelessSensorNetwork, string> layout = net =>
                string.Join(" ", net.aSensors.Cast<WirelessSensor>().Select(s => s.x + "," + s.y + "," + s.temperature)) + " | " +
                string.Join(" ", net.aLocators.Cast<Locator>().Select(l => l.x + "," + l.y)) + " | " +
                string.Join(" ", net.aAdversaries.Cast<Adversary>().Select(a => a.x + "," + a.y));
            Assert.Equal(layout(generated), layout(replayed));
            // One temperature per slot, drawn around avg_temp 25 with deviation 2.
            Assert.All(File.ReadAllLines(Path.Combine(folder, "Temp_sen_4_.txt")).Select(double.Parse), t => Assert.InRange(t, 19, 31));
            // Two values are expected. If the second generation had appended to the first, the
            // file would hold four.
            Assert.Equal(2, File.ReadAllLines(Path.Combine(folder, "Temp_sen_4_.txt")).Length);
        }

        [Fact]
        public void AScenarioFileWithFewerLinesThanSensorsLeavesTheRestAtTheOrigin()
        {
            string folder = Network.NewFolder();
            // Two positions are given for the four sensors deployed below.
            File.WriteAllLines(Path.Combine(folder, "sensor_topology.txt"), new[] { "100 200", "300 400" });

            // No run is needed here, because Deploy alone reads the layout.
            WirelessSensorNetwork net = Network.Deploy(folder, NoSensors: 4, generate_scenario: false, read_scenario: true);

            Assert.Equal(new[] { "0:100,200", "1:300,400", "2:0,0", "3:0,0" },
                net.aSensors.Cast<WirelessSensor>().Select(s => s.ID + ":" + s.x + "," + s.y));
        }

        [Fact]
        public void EachSlotTracesPacketsDropsWhatTheErrorModelCorruptsAndDrainsEnergy()
        {
            string folder = Network.NewFolder();
            // Six fixed sensors, each with two temperature slots.
            ScenarioFiles.Write(folder, new[] { new[] { 60, 60 }, new[] { 150, 100 }, new[] { 260, 240 }, new[] { 400, 120 }, new[] { 480, 470 }, new[] { 100, 420 } }, slots: 2);
            WirelessSensorNetwork net = Network.Deploy(folder, NoSensors: 6, combo1: 1, checkBSS: true, Simulation_Duration: 6,
                generate_scenario: false, read_scenario: true, Pkt_Err_Rate: 0.05, Corruption_Unit: 0);

            net.RunSimulation();

            string[] trace = File.ReadAllLines(Path.Combine(folder, "Trace.txt"));
            // Recomputes which anchor ids 0 to 7 a 512-unit packet at rate 0.05 and unit 0
            // corrupts. This relies on corrupt giving the same answer for the same id.
            Error_Model errors = new Error_Model();
            var corrupted = Enumerable.Range(0, 8).Where(id => errors.corrupt(512, 0, 0.05, id) == 1).ToList();
            // At least one id must be corrupted, or the drop checks below would prove nothing.
            Assert.NotEmpty(corrupted);
            foreach (WirelessSensor s in net.aSensors)
            {
                Assert.DoesNotContain(s.apkts.Cast<AnchorPacket>(), p => corrupted.Contains(p.ID));
                // Received packets equal scheduled events minus those from corrupted anchors. For
                // example, 5 events with 1 from a corrupted anchor leave 4 packets.
                Assert.Equal(s.FELs.Count - s.FELs.Cast<Event>().Count(e => corrupted.Contains(e.sLocator.id)), s.apkts.Count);
                // Picks this sensor's "st " lines by their double-spaced " S<id> " field and reads
                // the residual energy from the last token.
                var residual = trace.Where(l => l.StartsWith("st ") && l.Contains("  S" + s.ID + "  ")).Select(l => double.Parse(l.Split(' ').Last())).ToList();
                // There must be one energy line per slot.
                Assert.Equal(2, residual.Count);
                // Energy must fall strictly: the first value is below 1000, the second below the
                // first, and the final ResidualEnergy below the second.
                Assert.True(residual[0] < 1000 && residual[1] < residual[0] && s.ResidualEnergy < residual[1]);
            }
            Assert.Contains(net.aSensors.Cast<WirelessSensor>(), s => s.apkts.Count > 0);
            var drops = trace.Where(l => l.StartsWith("d ") && l.Contains("-CRP---")).ToList();
            Assert.NotEmpty(drops);
            // The third double-space-separated field is the sender. Each sender starting with "A"
            // must be a corrupted anchor, so "A3" needs 3 in the list.
            Assert.All(drops.Select(l => l.Split(new[] { "  " }, StringSplitOptions.None)[2]).Where(from => from.StartsWith("A")),
                from => Assert.Contains(int.Parse(from.Substring(1)), corrupted));
            // At least one packet must be received at the MAC layer.
            Assert.Contains(trace, l => l.StartsWith("r ") && l.Contains("  MAC  "));
        }

        [Fact]
        public void SensedDataKeepsTheLastHundredEntries()
        {
            // The run only supplies a sensor list for the constructor.
            WirelessSensorNetwork net = Network.Deploy(Simulation_Duration: 1);
            net.RunSimulation();
            Sensed_Data data = new Sensed_Data(net.aSensors);

            Assert.False(data.existsData());
            // Inserts 101 entries, 0 through 100.
            for (int i = 0; i <= 100; i++)
                data.insert_new_data(new ArrayList { i });
            Assert.True(data.existsData());
            // Entry 0 is dropped and 1 through 100 stay in insertion order.
            Assert.Equal(Enumerable.Range(1, 100), data.get_data().Cast<ArrayList>().Select(d => (int)d[0]));
        }

        [Fact]
        public void EachSlotsResidualEnergyPercentageCountsThatSlotAlone()
        {
            string folder = Network.NewFolder();
            // The energies are 500 and 300 out of 1000 each, so (500 + 300) / 2000 gives 40%.
            ArrayList sensors = new ArrayList { new WirelessSensor(0, 100, 100) { ResidualEnergy = 500 }, new WirelessSensor(1, 200, 200) { ResidualEnergy = 300 } };
            Trace trace = new Trace();

            trace.Percent_Residual_Energy(folder, sensors, 0, 1000);
            // Two calls with unchanged energy must each write 40 rather than a running total of
            // 80.
            trace.Percent_Residual_Energy(folder, sensors, 1, 1000);

            // The file holds a header plus one row per call.
            Assert.Equal(new[] { "Slot,Residual Energy %", "0,40", "1,40" }, File.ReadAllLines(Path.Combine(folder, "Residual_Energy.xls")));
        }

        [Fact]
        public void TheErrorModelCorruptsByUnitAndRateAndNeverForAnUnknownUnit()
        {
            Error_Model errors = new Error_Model();
            // For units 0 to 2, rate 0 never corrupts and rate 1 always does.
            for (int unit = 0; unit < 3; unit++)
                for (int id = 0; id < 5; id++)
                {
                    Assert.Equal(0, errors.corrupt(512, unit, 0, id));
                    Assert.Equal(1, errors.corrupt(512, unit, 1, id));
                }
            // Unit 3 gives 0 even at rate 1.
            Assert.Equal(0, errors.corrupt(512, 3, 1, 0));
            Assert.Equal(0, errors.CorruptBit(512, 0, 0));
        }

        [Fact]
        public void TheRandomSourceRunsTheMinimalStandardSequenceFromItsSeed()
        {
            // This is the multiplicative generator seed × 16807 mod (2^31 − 1), so seed 1 yields
            // 16807 first.
            RandomSource random = new RandomSource();
            // Unseeded, or seeded with 0, it starts from the default seed 1.
            Assert.Equal(16807, random.next());
            random.set_seed(0);
            Assert.Equal(16807, random.next());
            random.set_seed(1);
            // The seed set is reported back unchanged.
            Assert.Equal(1, random.seed());
            long value = 0;
            // Keeps the 10000th value drawn from seed 1. 1043618065 is the known check value for
            // this generator.
            for (int i = 0; i < 10000; i++) value = random.next();
            Assert.Equal(1043618065, value);
        }

        [Fact]
        public void AnAnchorMovesTowardsItsDestinationAsTheSchedulerClockAdvances()
        {
            Locator anchor = new Locator(0, 100, 100, 250, 0, 1000);
            anchor.set_destination(200, 100, 10);
            // The Scheduler instance is discarded, so the clock at 5 reaches update_position
            // through shared state.
            new Scheduler().dispatch(new Event(5, 0));

            anchor.update_position();

            // The anchor moves from 100 to 150 in x, half of the 100-unit distance to its
            // destination.
            Assert.Equal("150,100", anchor.x + "," + anchor.y);
        }

        [Fact]
        public void APacketAllocatesRoomForTheDataItIsGiven()
        {
            Packet packet = new Packet().alloc(4);

            Assert.Equal(4, packet.datalen);
            // alloc sizes both datalen and the capacity of the data list.
            Assert.Equal(4, packet.accessdata().Capacity);
        }

        [Theory]
        [InlineData("WORMHOLE")] [InlineData("SYBIL")] [InlineData("REPLY")] [InlineData("SPOOF")]
        public void AttackPacketsReachTheSensors(string attack)
        {
            string folder = Network.NewFolder();
            // Five sensors and three adversaries at fixed spots.
            ScenarioFiles.Write(folder, new[] { new[] { 60, 60 }, new[] { 260, 140 }, new[] { 420, 300 }, new[] { 130, 430 }, new[] { 300, 480 } },
                new[] { new[] { 150, 150 }, new[] { 400, 150 }, new[] { 250, 380 } });
            // Only one attack flag is on in each case.
            WirelessSensorNetwork net = Network.Deploy(folder, NoSensors: 5, combo1: 1, checkBSS: true, Simulation_Duration: 1,
                generate_scenario: false, read_scenario: true, checkAdversary: true, no_adversary: 3, wormholelink: 400,
                checkWormholeAttack: attack == "WORMHOLE", checkSybilAttack: attack == "SYBIL", checkReplyAttack: attack == "REPLY", checkSpoofAttack: attack == "SPOOF");

            net.RunSimulation();

            int delivered = 0;
            foreach (WirelessSensor s in net.aSensors)
            {
                // Each attack has its own event list on the sensor. SPOOF takes the last branch.
                ArrayList events = attack == "WORMHOLE" ? s.AdvWormFEL : attack == "SYBIL" ? s.AdvSybilFEL : attack == "REPLY" ? s.AdvRepFEL : s.AdvSpoofFEL;
                // Genuine one-hop packets come first; the attack packets follow them.
                var forged = s.apkts.Cast<AnchorPacket>().Skip(s.FELs.Count).ToList();
                // A wormhole delivers at most one packet per sensor. For example, 3 wormhole
                // events give 1 forged packet, and 0 events give none.
                Assert.Equal(attack == "WORMHOLE" ? Math.Min(1, events.Count) : events.Count, forged.Count);
                foreach (AnchorPacket p in forged)
                {
                    // A packet's ID is used as an index into aLocators.
                    Locator anchor = (Locator)net.aLocators[p.ID];
                    Assert.Contains(events.Cast<Event>(), e => e.sLocator == anchor);
                    bool real = p.x == anchor.x && p.y == anchor.y;
                    // Wormhole and reply packets carry the anchor's true position, while sybil and
                    // spoof packets do not.
                    Assert.Equal(attack == "WORMHOLE" || attack == "REPLY", real);
                    // All spoofed packets at one sensor claim the same position as the first.
                    if (attack == "SPOOF") Assert.Equal(forged[0].x + "," + forged[0].y, p.x + "," + p.y);
                }
                delivered += forged.Count;
            }
            // At least one attack packet must arrive somewhere in the network.
            Assert.True(delivered > 0);
            // The trace must hold a receive line whose field names the attack.
            Assert.Contains(File.ReadAllLines(Path.Combine(folder, "Trace.txt")), l => l.StartsWith("r ") && l.Contains("  " + attack + "  "));
        }
    }
}
