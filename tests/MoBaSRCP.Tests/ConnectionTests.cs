/*
 * Exercises TMoBaSRCPClient and TTCPClient against live TCP peers on loopback. The peer is either
 * StandIn, which hands out clients and records every line it receives, or a TcpListener with a
 * hand-written server thread when a test needs exact bytes. Each client holds a command channel
 * FCmdClnt and an info channel FInfoClnt, and the tests check that both open and close. Bus lists
 * and events fill in from other threads, so the tests poll with StandIn.WaitFor instead of
 * asserting at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MoBaSRCP;
using Xunit;

namespace MoBaSRCP.Tests
{
    public class ConnectionTests
    {
        /// <summary>
        /// After connecting, bus 0 has a time device and no locos, while bus 1 has power, locos,
        /// accessories and feedback.
        /// </summary>
        static void AssertBuses(TMoBaSRCPClient client)
        {
            Assert.Equal(2, client.BusCount);
            Assert.NotNull(client.GetBusses(0).Time);
            Assert.Null(client.GetBusses(0).GLs);
            Assert.NotNull(client.GetBusses(1).Power);
            Assert.NotNull(client.GetBusses(1).GLs);
            Assert.NotNull(client.GetBusses(1).GAs);
            Assert.NotNull(client.GetBusses(1).FBs);
        }

        [Fact]
        public void ConnectDisconnectAndConnectAgain()
        {
            using (var standIn = new StandIn())
            {
                var client = standIn.Connect();
                Assert.True(client.Connected);
                // The command session gets id 1 and the info session id 2.
                Assert.Equal(1, client.SessionID);
                Assert.Equal(2, client.InfoSessionID);
                Assert.Equal("SRCPServer V1.0", client.Welcome);
                AssertBuses(client);

                client.Disconnect();
                Assert.False(client.Connected);
                Assert.False(client.FCmdClnt.Connected);
                Assert.False(client.FInfoClnt.Connected);
                // Disconnect ends its own command session with TERM 0 SESSION 1 and empties the
                // bus list.
                StandIn.WaitFor(() => standIn.Received().Contains("TERM 0 SESSION 1"));
                Assert.Equal(0, client.BusCount);

                // Setting Connected to true connects again. The buses return asynchronously, hence
                // the wait, and the new command session is 3 because ids keep counting on the same
                // StandIn.
                client.Connected = true;
                StandIn.WaitFor(() => client.BusCount == 2);
                Assert.Equal(3, client.SessionID);
                AssertBuses(client);
                client.Connected = false;
                Assert.False(client.FInfoClnt.Connected);
                standIn.NewClient().FCmdClnt.Disconnect();
            }
        }

        [Fact]
        public void AServerWithoutSrcp082LeavesTheClientDisconnected()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // This server offers only SRCP 0.7.3 in its welcome, then answers every line with code
            // 400 until the client closes. IsBackground keeps the thread from holding the process
            // open.
            var server = new Thread(() =>
            {
                using (var socket = listener.AcceptSocket())
                {
                    socket.Send(Encoding.ASCII.GetBytes("OldServer; SRCP 0.7.3\n"));
                    var buffer = new byte[1024];
                    while (socket.Receive(buffer) > 0)
                        socket.Send(Encoding.ASCII.GetBytes("1734600000.000 400 ERROR unsupported protocol\n"));
                }
            }) { IsBackground = true };
            server.Start();
            try
            {
                var client = new TMoBaSRCPClient { Host = "127.0.0.1", Port = ((IPEndPoint)listener.LocalEndpoint).Port };
                client.Connect();
                // Without 0.8.2 on offer, Connect returns without throwing, and both the client
                // and its command channel stay disconnected.
                Assert.False(client.Connected);
                Assert.False(client.FCmdClnt.Connected);
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void ALineSplitAcrossReceivesComesBackWhole()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // The second line is split mid-word over two sends, and its newline comes in a third.
            // The 200 ms pauses make each part likely to arrive in a receive of its own.
            var server = new Thread(() =>
            {
                using (var socket = listener.AcceptSocket())
                    foreach (var part in new[] { "1734600000.000 100 INFO 1 POWER OFF\n1734600000.000 100 INFO 1 PO", "WER ON", "\n" })
                    {
                        socket.Send(Encoding.ASCII.GetBytes(part));
                        Thread.Sleep(200);
                    }
            }) { IsBackground = true };
            server.Start();
            try
            {
                var channel = new TTCPClient { Host = "127.0.0.1", Port = ((IPEndPoint)listener.LocalEndpoint).Port };
                channel.Connect(1000);
                // receivedDataLines counts only complete lines, so it reaches 2 only after the
                // last newline. ReadLn then returns each line whole, without its newline, in
                // order.
                StandIn.WaitFor(() => channel.receivedDataLines == 2);
                Assert.Equal("1734600000.000 100 INFO 1 POWER OFF", channel.ReadLn());
                Assert.Equal("1734600000.000 100 INFO 1 POWER ON", channel.ReadLn());
                channel.Disconnect();
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void TheServerClosingTheConnectionIsReported()
        {
            var standIn = new StandIn();
            var client = standIn.Connect();
            int disconnects = 0;
            // The handler runs on other threads, hence Interlocked.
            client.OnDisconnectEvent += sock => Interlocked.Increment(ref disconnects);
            standIn.Dispose();
            // Disposing StandIn closes both channels from the far side, and each channel raises
            // OnDisconnectEvent, so the count reaches 2.
            StandIn.WaitFor(() => disconnects == 2);
            Assert.False(client.FCmdClnt.Connected);
            Assert.False(client.FInfoClnt.Connected);
        }

        [Fact]
        public void SendCommandReturnsTheReplyToItsOwnLine()
        {
            using (var standIn = new StandIn())
            {
                var client = standIn.NewClient();
                // Before connecting, SendCommand returns the text "not connected" instead of a
                // reply.
                Assert.Equal("not connected", client.SendCommand("GET 1 POWER"));
                StandIn.Connect(client);
                // Each reply is the answer to the line just sent.
                Assert.EndsWith(" 100 INFO 1 POWER OFF", client.SendCommand("GET 1 POWER"));
                Assert.EndsWith(" 200 OK", client.SendCommand("SET 1 POWER ON"));
                Assert.EndsWith(" 100 INFO 0 SERVER RUNNING", client.SendCommand("GET 0 SERVER"));
                client.Disconnect();
            }
        }

        [Fact]
        public void TheLogReportsEveryLineSentAndIsSaved()
        {
            using (var standIn = new StandIn())
            {
                var client = standIn.NewClient();
                var sent = new List<string>();
                client.LogEnabled = true;
                // Log lines arrive prefixed with "Snd: "; the list is locked because the handler
                // may run on another thread.
                client.OnCmdLogEvent += line => { lock (sent) sent.Add(line); };
                StandIn.Connect(client);
                client.GetBusses(1).Power.Update();
                client.SendCommand("GET 0 SERVER");
                client.Disconnect();
                // Every logged line, with its prefix removed, must be one that StandIn actually
                // received, including the handshake and the closing TERM.
                Assert.All(sent, line => Assert.Contains(line.Substring("Snd: ".Length), standIn.Received()));
                Assert.Contains("Snd: SET CONNECTIONMODE SRCP COMMAND", sent);
                Assert.Contains("Snd: GET 1 POWER", sent);
                Assert.Contains("Snd: GET 0 SERVER", sent);
                Assert.Contains("Snd: TERM 0 SESSION 1", sent);

                // The static list is cleared first, so the saved file holds only the line added
                // here.
                Log.LogList.Clear();
                Log.LogList.Add("Snd: GET 1 POWER");
                var before = Directory.GetFiles(Environment.CurrentDirectory, "*.dat");
                Log.saveLogList();
                // saveLogList writes one new .dat file in the working directory. The test finds it
                // by comparing listings before and after, and Single fails if none or several
                // appeared.
                var saved = Directory.GetFiles(Environment.CurrentDirectory, "*.dat").Except(before).Single();
                Assert.Equal(new[] { "Snd: GET 1 POWER" }, File.ReadAllLines(saved));
                File.Delete(saved);
            }
        }
    }
}
