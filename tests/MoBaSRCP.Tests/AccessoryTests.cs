using System.Collections.Generic;
using System.Linq;
using MoBaSRCP;
using Xunit;

namespace MoBaSRCP.Tests
{
    public class AccessoryTests
    {
        /// <summary>
        /// Sets only the protocol base and address, so ports and activation time keep their
        /// defaults.
        /// </summary>
        static TMoBaAdvancedSolenoid Solenoid(int address, TMoBaProtocolBase protocol) =>
            new TMoBaAdvancedSolenoid { Protocol = new TMoBaSolenoidProtocol { ProtocolBase = protocol }, Address = address };

        [Fact]
        public void AccessoriesAreAddedSwitchedUpdatedAndRemoved()
        {
            using (var standIn = new StandIn())
            {
                var client = standIn.Connect();
                var other = standIn.Connect();
                var events = new List<string>();
                client.OnAccessoireInitEvent += (s, a) => { lock (events) events.Add("init " + a.Address); };
                client.OnAccessoireChangeEvent += (s, a) => { lock (events) events.Add("change " + a.Address + " " + a.ActivePort + " " + a.GetPorts(a.ActivePort)); };
                client.OnAccessoireTermEvent += (s, a) => { lock (events) events.Add("term " + a.Address); };
                var gas = client.GetBusses(1).GAs;
                var signal = Solenoid(5, TMoBaProtocolBase.mpbMotorola);
                var turnout = Solenoid(6, TMoBaProtocolBase.mpbNMRA);

                Assert.True(gas.Add(signal));
                Assert.True(gas.Add(turnout));
                // Motorola is sent as "M" and NMRA as "N" in the INIT line.
                Assert.Contains("INIT 1 GA 5 M", standIn.Received());
                Assert.Contains("INIT 1 GA 6 N", standIn.Received());
                // Waits until the list also holds entry 6 with its protocol filled in.
                StandIn.WaitFor(() => gas.Count == 2 && gas.GetSolenoids(6)?.Protocol != null);
                Assert.Equal(TMoBaProtocolBase.mpbMotorola, gas.GetSolenoids(5).Protocol.ProtocolBase);
                Assert.Equal(TMoBaProtocolBase.mpbNMRA, gas.GetSolenoids(6).Protocol.ProtocolBase);

                signal.SetPorts(1, 1);
                Assert.True(gas.Change(signal));
                // The solenoid has no ActivationTime set, so the delay field sent is 200.
                Assert.Equal("SET 1 GA 5 1 1 200", standIn.Received().Last());
                StandIn.WaitFor(() => gas.GetSolenoids(5).GetPorts(1) == 1);

                // Another session switches accessory 6: the caller's signal stays as it was.
                other.SendCommand("SET 1 GA 6 0 1 0");
                // Entry 6 in the caller's list changes only through the other session's
                // announcement: active port 0, value 1.
                StandIn.WaitFor(() => gas.GetSolenoids(6).ActivePort == 0 && gas.GetSolenoids(6).GetPorts(0) == 1);
                Assert.Equal(5, signal.Address);
                Assert.Equal(1, signal.ActivePort);
                Assert.Equal(TMoBaProtocolBase.mpbMotorola, signal.Protocol.ProtocolBase);

                other.SendCommand("SET 1 GA 5 1 0 0");
                // The assertion follows with no WaitFor, so Update must already hold port 1 = 0
                // when it returns.
                gas.Update(signal);
                Assert.Equal(0, signal.GetPorts(1));

                // Remove is expected to send a TERM line for address 6.
                Assert.True(gas.Remove(turnout));
                Assert.Contains("TERM 1 GA 6", standIn.Received());
                // The entry leaves the list just before the term event is raised.
                StandIn.WaitFor(() => { lock (events) return gas.Count == 1 && gas.GetSolenoids(6) == null && events.Contains("term 6"); });
                // "change 6 0 1" comes from the other session's SET, proving change events fire
                // for foreign commands as well.
                lock (events)
                {
                    Assert.Contains("init 5", events);
                    Assert.Contains("init 6", events);
                    Assert.Contains("change 5 1 1", events);
                    Assert.Contains("change 6 0 1", events);
                    Assert.Contains("term 6", events);
                }
                other.Disconnect();
                client.Disconnect();
            }
        }

        [Fact]
        public void AnAddedAccessoryKeepsItsActivationTimeInTheCallersList()
        {
            using (var standIn = new StandIn())
            {
                var client = standIn.Connect();
                var other = standIn.Connect();
                var gas = client.GetBusses(1).GAs;
                var theirs = other.GetBusses(1).GAs;
                // Both lists default to 350 so that the solenoid's own 750 can be told apart from
                // the default.
                gas.DefaultDelay = 350;
                theirs.DefaultDelay = 350;
                var signal = Solenoid(32, TMoBaProtocolBase.mpbNMRA);
                signal.ActivationTime = 750;
                signal.SetPorts(1, 1);

                // Adding a solenoid whose ports are already set is expected to send a SET after
                // the INIT; its delay field is the solenoid's 750.
                Assert.True(gas.Add(signal));
                Assert.Equal("SET 1 GA 32 1 1 750", standIn.Received().Last());
                StandIn.WaitFor(() => gas.GetSolenoids(32)?.GetPorts(1) == 1 && theirs.GetSolenoids(32)?.GetPorts(1) == 1);
                // The caller's list keeps 750 from the object it added, while the other list
                // learns of the solenoid from the server and falls back to its DefaultDelay of
                // 350.
                Assert.Equal(750, gas.GetSolenoids(32).ActivationTime);
                Assert.Equal(350, theirs.GetSolenoids(32).ActivationTime);
                other.Disconnect();
                client.Disconnect();
            }
        }

        [Fact]
        public void LockAndUnlockEventsCarryTheAccessorysAddress()
        {
            using (var standIn = new StandIn())
            {
                var client = standIn.Connect();
                var other = standIn.Connect();
                var events = new List<string>();
                client.OnAccessoireLockEvent += (s, a) => { lock (events) events.Add("lock " + a.Address); };
                client.OnAccessoireUnlockEvent += (s, a) => { lock (events) events.Add("unlock " + a.Address); };
                var gas = client.GetBusses(1).GAs;
                var signal = Solenoid(5, TMoBaProtocolBase.mpbMotorola);
                Assert.True(gas.Add(signal));
                StandIn.WaitFor(() => gas.Count == 1);

                Assert.True(gas.Lock(signal, 20));
                // While the first session holds the lock, a Change from the other session on
                // address 5 returns false.
                Assert.False(other.GetBusses(1).GAs.Change(Solenoid(5, TMoBaProtocolBase.mpbMotorola)));
                Assert.True(gas.Unlock(signal));
                // Exactly two events must arrive, lock before unlock, and neither changes the
                // number of entries in the list.
                StandIn.WaitFor(() => { lock (events) return events.Count == 2; });
                lock (events)
                    Assert.Equal(new[] { "lock 5", "unlock 5" }, events);
                Assert.Equal(1, gas.Count);
                other.Disconnect();
                client.Disconnect();
            }
        }
    }
}
