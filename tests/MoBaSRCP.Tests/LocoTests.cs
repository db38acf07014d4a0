/*
 * Drives locomotives through the GLs list of bus 1 on a connected TMoBaSRCPClient. The tests check
 * both the lines StandIn receives and the state the list builds from info answers. A second
 * connected client acts as another session, and its changes reach the first client only as info
 * messages, which the tests wait for. The caller's own TMoBaAdvancedLoco objects are sent with Add
 * and Change and filled by Update, while GetLocos returns the list's entries, which stay separate
 * from them.
 */
using System.Collections.Generic;
using System.Linq;
using MoBaSRCP;
using Xunit;

namespace MoBaSRCP.Tests
{
    public class LocoTests
    {
        /// <summary>
        /// Builds a loco with its own protocol record: base, version, step count and function
        /// count, with MaxAddress 10239 for every loco here.
        /// </summary>
        static TMoBaAdvancedLoco Loco(int address, TMoBaProtocolBase protocol, int version, int steps, int functions = 5) =>
            new TMoBaAdvancedLoco
            {
                Protocol = new TMoBaLocoProtocol { ProtocolBase = protocol, ProtocolExtension = version, MaxSteps = steps, MaxFunctions = functions, MaxAddress = 10239 },
                Address = address
            };

        /// <summary>
        /// Returns the newest received line that starts with prefix, so a later SET to the same
        /// loco replaces an earlier one.
        /// </summary>
        static string Sent(StandIn standIn, string prefix) => standIn.Received().Last(l => l.StartsWith(prefix));

        [Fact]
        public void LocosAreAddedDrivenUpdatedAndRemoved()
        {
            using (var standIn = new StandIn())
            {
                var client = standIn.Connect();
                var other = standIn.Connect();
                var events = new List<string>();
                client.OnLocoInitEvent += (s, l) => { lock (events) events.Add("init " + l.Address); };
                client.OnLocoChangeEvent += (s, l) => { lock (events) events.Add("change " + l.Address); };
                client.OnLocoTermEvent += (s, l) => { lock (events) events.Add("term " + l.Address); };
                var gls = client.GetBusses(1).GLs;
                var loco3 = Loco(3, TMoBaProtocolBase.mpbNMRA, 1, 28);
                var loco4 = Loco(4, TMoBaProtocolBase.mpbMotorola, 2, 14);

                Assert.True(gls.Add(loco3));
                // Add sends INIT with the protocol letter, version, steps and function count taken
                // from the protocol record.
                Assert.Contains("INIT 1 GL 3 N 1 28 5", standIn.Received());
                Assert.True(gls.Add(loco4));
                Assert.Contains("INIT 1 GL 4 M 2 14 5", standIn.Received());
                // The list fills from init info answers, so the wait covers both entries and the
                // protocol of the second.
                StandIn.WaitFor(() => gls.Count == 2 && gls.GetLocos(4)?.Protocol != null);
                Assert.Equal(TMoBaProtocolBase.mpbNMRA, gls.GetLocos(3).Protocol.ProtocolBase);
                Assert.Equal(TMoBaProtocolBase.mpbMotorola, gls.GetLocos(4).Protocol.ProtocolBase);

                loco3.Speed = 50;
                loco3.SetFunctions(0, true);
                loco3.SetFunctions(2, true);
                Assert.True(gls.Change(loco3));
                // Functions 0 and 2 switched on give the flags 1 0 1 0 0, and speed 50 of 100 is
                // sent as given.
                Assert.Equal("SET 1 GL 3 1 50 100 1 0 1 0 0", Sent(standIn, "SET 1 GL 3"));
                // The list entry records speed step 14: 50 of 100 scaled to 28 steps.
                StandIn.WaitFor(() => gls.GetLocos(3).SpeedStep == 14);

                // Another session drives loco 4: the caller's loco 3 stays as the caller left it.
                other.SendCommand("SET 1 GL 4 0 100 100 1 1 1 1 1");
                // Speed 100 of 100 on 14 steps gives step 14, and drive mode 0 is backwards.
                StandIn.WaitFor(() => gls.GetLocos(4).SpeedStep == 14 && gls.GetLocos(4).DriveMode == TMoBaDriveMode.mdmBackwards);
                Assert.Equal(3, loco3.Address);
                Assert.Equal(TMoBaDriveMode.mdmForward, loco3.DriveMode);
                Assert.False(loco3.GetFunctions(1));
                // Change still sends loco3's own values, untouched by what the other session did
                // to loco 4.
                Assert.True(gls.Change(loco3));
                Assert.Equal("SET 1 GL 3 1 50 100 1 0 1 0 0", Sent(standIn, "SET 1 GL 3"));

                // Update fills the caller's loco from the server.
                other.SendCommand("SET 1 GL 3 0 25 100 0 1 0 0 0");
                // No wait is needed before reading, because Update fills loco3 before returning.
                // Speed 25 of 100 on 28 steps gives step 7, drive mode 0 is backwards, and
                // function 1 is set.
                gls.Update(loco3);
                Assert.Equal(TMoBaDriveMode.mdmBackwards, loco3.DriveMode);
                Assert.Equal(7, loco3.SpeedStep);
                Assert.True(loco3.GetFunctions(1));

                gls.Remove(loco4);
                Assert.Contains("TERM 1 GL 4", standIn.Received());
                // The entry leaves the list just before the term event is raised.
                StandIn.WaitFor(() => { lock (events) return gls.Count == 1 && gls.GetLocos(4) == null && events.Contains("term 4"); });
                lock (events)
                    Assert.Equal(new[] { "change 3", "change 4", "init 3", "init 4", "term 4" }, events.Distinct().OrderBy(e => e));
                other.Disconnect();
                client.Disconnect();
            }
        }

        [Fact]
        public void LocosOfDifferentRangesKeepTheirOwnStepsAndFunctions()
        {
            using (var standIn = new StandIn())
            {
                var client = standIn.Connect();
                var other = standIn.Connect();
                var gls = client.GetBusses(1).GLs;
                var loco1000 = Loco(1000, TMoBaProtocolBase.mpbNMRA, 2, 128, 8);
                var loco11 = Loco(11, TMoBaProtocolBase.mpbMotorola, 1, 14, 4);
                Assert.True(gls.Add(loco1000));
                Assert.True(gls.Add(loco11));

                // Speed 75 of 100 on 128 steps gives step 96, and 50 of 100 on 14 steps gives 7.
                loco1000.Speed = 75;
                Assert.True(gls.Change(loco1000));
                loco11.Speed = 50;
                Assert.True(gls.Change(loco11));
                // Loco 11 sends only four function flags, matching its MaxFunctions of 4.
                Assert.Equal("SET 1 GL 11 1 50 100 0 0 0 0", Sent(standIn, "SET 1 GL 11"));
                // The other session's list learns both locos from info messages alone, including
                // the 8 functions of loco 1000.
                var theirs = other.GetBusses(1).GLs;
                StandIn.WaitFor(() => theirs.GetLocos(11)?.SpeedStep == 7);
                Assert.Equal(2, theirs.Count);
                Assert.Equal(96, theirs.GetLocos(1000).SpeedStep);
                Assert.Equal(8, theirs.GetLocos(1000).FunctionCount);
                other.Disconnect();
                client.Disconnect();
            }
        }

        [Fact]
        public void ALockedLocoRefusesAnotherSessionUntilUnlocked()
        {
            using (var standIn = new StandIn())
            {
                var client = standIn.Connect();
                var other = standIn.Connect();
                var events = new List<string>();
                client.OnLocoLockEvent += (s, l) => { lock (events) events.Add("lock " + l.Address); };
                client.OnLocoUnlockEvent += (s, l) => { lock (events) events.Add("unlock " + l.Address); };
                var gls = client.GetBusses(1).GLs;
                var mine = Loco(3, TMoBaProtocolBase.mpbNMRA, 1, 28);
                var theirs = Loco(3, TMoBaProtocolBase.mpbNMRA, 1, 28);
                Assert.True(gls.Add(mine));
                StandIn.WaitFor(() => gls.Count == 1);

                Assert.True(gls.Lock(mine, 20));
                Assert.Equal("SET 1 LOCK GL 3 20", Sent(standIn, "SET 1 LOCK"));
                theirs.Speed = 10;
                // While the lock holds, a Change from the other session for the same address
                // returns false, while the holder's own Change still succeeds.
                Assert.False(other.GetBusses(1).GLs.Change(theirs));
                Assert.True(gls.Change(mine));

                Assert.True(gls.Unlock(mine));
                Assert.Contains("TERM 1 LOCK GL 3", standIn.Received());
                // The lock and unlock events arrive once each, in that order.
                StandIn.WaitFor(() => { lock (events) return events.Count == 2; });
                lock (events)
                    Assert.Equal(new[] { "lock 3", "unlock 3" }, events);
                // Unlocking leaves the loco in the list.
                Assert.Equal(1, gls.Count);
                Assert.True(other.GetBusses(1).GLs.Change(theirs));
                other.Disconnect();
                client.Disconnect();
            }
        }

        [Fact]
        public void EmergencyStopStopsEveryLocoAndReleasingRestoresItsDirection()
        {
            using (var standIn = new StandIn())
            {
                var client = standIn.Connect();
                var gls = client.GetBusses(1).GLs;
                var loco3 = Loco(3, TMoBaProtocolBase.mpbNMRA, 1, 28);
                var loco4 = Loco(4, TMoBaProtocolBase.mpbMotorola, 2, 14);
                loco3.Speed = 50;
                loco4.Speed = 50;
                loco4.DriveMode = TMoBaDriveMode.mdmBackwards;
                Assert.True(gls.Add(loco3));
                Assert.True(gls.Add(loco4));
                // Speed 50 of 100 gives step 14 on 28 steps and step 7 on 14 steps.
                StandIn.WaitFor(() => gls.Count == 2 && gls.GetLocos(3).SpeedStep == 14 && gls.GetLocos(4).SpeedStep == 7);

                // Setting EmergencyStop sends drive mode 2 for every loco in the list, and the
                // server then reports step 0 for each.
                client.EmergencyStop = true;
                Assert.StartsWith("SET 1 GL 3 2 ", Sent(standIn, "SET 1 GL 3"));
                Assert.StartsWith("SET 1 GL 4 2 ", Sent(standIn, "SET 1 GL 4"));
                StandIn.WaitFor(() => gls.GetLocos(3).SpeedStep == 0 && gls.GetLocos(4).SpeedStep == 0);

                // Releasing resends each loco with its previous direction: 1 (forward) for loco 3
                // and 0 (backwards) for loco 4.
                client.EmergencyStop = false;
                Assert.StartsWith("SET 1 GL 3 1 ", Sent(standIn, "SET 1 GL 3"));
                Assert.StartsWith("SET 1 GL 4 0 ", Sent(standIn, "SET 1 GL 4"));
                client.Disconnect();
            }
        }
    }
}
