/*
 * Checks the bus set-up a client builds from the server's descriptions. Bus 0 carries only the
 * model time, and bus 1 carries power, locos, accessories and feedback. Both buses must be
 * announced in order, with or without probing the server for further buses. Power changes made by
 * any session must reach the client's power object and its power event. AutoPowerOn must switch
 * power on after another session initialises power.
 */
using System.Collections.Generic;
using System.Linq;
using MoBaSRCP;
using Xunit;

namespace MoBaSRCP.Tests
{
    public class BusAndPowerTests
    {
        /// <summary>
        /// Runs once with and once without queryServer; only the second expects the client to ask
        /// for the description of bus 2, beyond the last bus.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void BothBusesAreFoundWithTheirParts(bool queryServer)
        {
            using (var standIn = new StandIn())
            {
                var announced = new List<int>();
                var client = standIn.NewClient(queryServer);
                client.OnBusEvent += (sender, bus) => { lock (announced) announced.Add(bus.BusNumber); };
                StandIn.Connect(client);
                var time = client.GetBusses(0);
                Assert.Equal(0, time.BusNumber);
                Assert.NotNull(time.Time);
                Assert.Null(time.GLs);
                Assert.Null(time.Power);
                var layout = client.GetBusses(1);
                Assert.Equal(1, layout.BusNumber);
                Assert.NotNull(layout.Power);
                Assert.NotNull(layout.GLs);
                Assert.NotNull(layout.GAs);
                Assert.NotNull(layout.FBs);
                Assert.Null(layout.Time);
                // Only the first two announcements are checked, so later bus events do not fail
                // the test.
                lock (announced)
                    Assert.Equal(new[] { 0, 1 }, announced.Take(2));
                if (queryServer)
                    Assert.Contains("GET 2 DESCRIPTION", standIn.Received());
                client.Disconnect();
            }
        }

        [Fact]
        public void PowerChangesOfEverySessionArriveWithTheBusState()
        {
            using (var standIn = new StandIn())
            {
                var states = new List<bool?>();
                var client = standIn.NewClient();
                // Records null whenever the sender has no Power object; the later DoesNotContain
                // check requires every power event to come from bus 1.
                client.OnPowerChangeEvent += sender => { lock (states) states.Add(((TMoBaSRCPBus)sender).Power?.PowerOn); };
                StandIn.Connect(client);
                var other = standIn.Connect();
                var power = client.GetBusses(1).Power;

                power.PowerOn = true;
                StandIn.WaitFor(() => { lock (states) return states.LastOrDefault() == true; });
                Assert.EndsWith("100 INFO 1 POWER ON", other.SendCommand("GET 1 POWER"));

                other.GetBusses(1).Power.PowerOn = false;
                StandIn.WaitFor(() => { lock (states) return states.LastOrDefault() == false; });
                // A change made by the other session must reach the client's own power object, not
                // only the event.
                Assert.False(power.PowerOn);
                lock (states)
                    Assert.DoesNotContain(null, states);

                other.SendCommand("SET 1 POWER ON");
                // Update is checked without waiting, so it must return with the state the other
                // session set.
                power.Update();
                Assert.True(power.PowerOn);

                // Locking the power device is expected to be refused and return false.
                Assert.False(power.Lock(10));
                other.Disconnect();
                client.Disconnect();
            }
        }

        [Fact]
        public void AutoPowerOnSwitchesPowerOnWhenPowerIsInitialised()
        {
            using (var standIn = new StandIn())
            {
                var client = standIn.NewClient();
                client.AutoPowerOn = true;
                StandIn.Connect(client);
                var other = standIn.Connect();
                // Another session initialises power; the client with AutoPowerOn must then switch
                // it on, which is polled through that session's GET.
                Assert.EndsWith(" 200 OK", other.SendCommand("INIT 1 POWER"));
                StandIn.WaitFor(() => other.SendCommand("GET 1 POWER").EndsWith("POWER ON"));
                Assert.True(client.GetBusses(1).Power.PowerOn);
                other.Disconnect();
                client.Disconnect();
            }
        }
    }
}
