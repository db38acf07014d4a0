/*
 * Checks feedback contacts and model time through a connected TMoBaSRCPClient. Each test drives a
 * bus object, reads the lines StandIn received and waits for the init, change and term events,
 * which arrive asynchronously. A second client changes contacts as another session, so the first
 * client learns of them only through its events. Event lists are locked on every access because
 * handlers run on another thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MoBaSRCP;
using Xunit;

namespace MoBaSRCP.Tests
{
    public class FeedbackAndTimeTests
    {
        [Fact]
        public void ContactChangesArriveWithAddressAndFinalValue()
        {
            using (var standIn = new StandIn())
            {
                var client = standIn.Connect();
                var other = standIn.Connect();
                var events = new List<string>();
                client.OnFeedbackInitEvent += (s, f) => { lock (events) events.Add("init"); };
                client.OnFeedbackTermEvent += (s, f) => { lock (events) events.Add("term"); };
                client.OnFeedbackChangeEvent += (s, f) => { lock (events) events.Add(f.Address + "=" + f.Value); };
                var fbs = client.GetBusses(1).FBs;

                // InitString is sent verbatim after INIT 1 FB once Enabled is set.
                fbs.InitString = "S88 2";
                fbs.Enabled = true;
                Assert.True(fbs.Enabled);
                Assert.Contains("INIT 1 FB S88 2", standIn.Received());
                StandIn.WaitFor(() => { lock (events) return events.Contains("init"); });

                // A change sent by the other session reaches this client as a change event with
                // address 3 and value 1.
                other.SendCommand("SET 1 FB 3 1");
                StandIn.WaitFor(() => { lock (events) return events.Contains("3=1"); });
                // Two changes of one contact sent at once, as a fast train does, share a millisecond.
                other.FCmdClnt.WriteLn("SET 1 FB 2 1\nSET 1 FB 2 0");
                // Both changes must raise an event, and the last one for contact 2 must carry 0,
                // its final state.
                StandIn.WaitFor(() => { lock (events) return events.Count(e => e.StartsWith("2=")) == 2; });
                lock (events)
                    Assert.Equal("2=0", events.Last(e => e.StartsWith("2=")));
                Assert.Equal(3, fbs.Count);

                // Update asks for one contact with GET.
                fbs.Update(3);
                Assert.Contains("GET 1 FB 3", standIn.Received());

                fbs.Enabled = false;
                Assert.False(fbs.Enabled);
                StandIn.WaitFor(() => { lock (events) return events.Contains("term"); });
                other.Disconnect();
                client.Disconnect();
            }
        }

        [Fact]
        public void ModelTimeIsSentAsItsJulianDayAndReadBack()
        {
            using (var standIn = new StandIn())
            {
                var client = standIn.Connect();
                var events = new List<string>();
                client.OnTimeInitEvent += s => { lock (events) events.Add("init"); };
                client.OnTimeChangeEvent += s => { lock (events) events.Add("change"); };
                client.OnTimeTermEvent += s => { lock (events) events.Add("term"); };
                var time = client.GetBusses(0).Time;

                // The ratio is set before enabling so that INIT carries 4 1.
                time.Multiplicator = 4;
                time.Divisor = 1;
                var before = DateTime.Now;
                time.Enabled = true;
                Assert.Contains("INIT 0 TIME 4 1", standIn.Received());
                // Enabling also sends the current local time. The day is checked as a Julian day
                // counted from 2460664 on 19 December 2024; for example, 20 December 2024 gives
                // 2460665.
                var sent = standIn.Received().Last(l => l.StartsWith("SET 0 TIME")).Split(' ');
                // 19 December 2024 is Julian day 2460664.
                Assert.Equal(2460664 + (before.Date - new DateTime(2024, 12, 19)).Days, int.Parse(sent[3]));
                // The sent clock is rebuilt on today's date and must be no later than before, and
                // at most 60 seconds earlier.
                var clock = before.Date.AddHours(int.Parse(sent[4])).AddMinutes(int.Parse(sent[5])).AddSeconds(int.Parse(sent[6]));
                Assert.InRange((before - clock).TotalSeconds, 0, 60);

                var date = new DateTime(2024, 12, 19, 17, 45, 3);
                // Setting Date_Time sends a SET at once; 17:45:03 on 19 December 2024 gives day
                // 2460664.
                time.Date_Time = date;
                Assert.Equal("SET 0 TIME 2460664 17 45 3", standIn.Received().Last());
                // Both SET lines come back on the info session first, so neither overwrites what Update reads.
                StandIn.WaitFor(() => { lock (events) return events.Count(e => e == "change") >= 2; });
                // Update reads the time back, and it must equal what was set.
                time.Update();
                Assert.Equal(date, time.Date_Time);

                time.Enabled = false;
                Assert.Equal("TERM 0 TIME", standIn.Received().Last());
                StandIn.WaitFor(() => { lock (events) return events.Contains("init") && events.Contains("change") && events.Contains("term"); });
                client.Disconnect();
            }
        }
    }
}
