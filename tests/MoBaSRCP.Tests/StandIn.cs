/*
 * Runs an SrcpServer inside the test process, records every line it reports and builds clients
 * aimed at its port. A test creates it, connects a client that waits until two buses are known,
 * then reads back the commands the server got; disposing stops the server.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using SrcpStandIn;
using Xunit;

namespace MoBaSRCP.Tests
{
    /// <summary>The stand-in server started in-process on a free port, with every line it saw.</summary>
    public sealed class StandIn : IDisposable
    {
        public readonly SrcpServer Server = new SrcpServer();
        readonly List<string> lines = new List<string>();

        public StandIn()
        {
            // The handler may run on server threads, so it locks the same list that Received
            // reads.
            Server.OnLine += line => { lock (lines) lines.Add(line); };
            Server.Start(0);
        }

        /// <summary>The lines the server received, without the session prefix.</summary>
        public string[] Received()
        {
            // Keeps only lines containing " < " and the text after it, so "x < GET 1" yields "GET
            // 1".
            lock (lines)
                return lines.Where(l => l.Contains(" < ")).Select(l => l.Substring(l.IndexOf(" < ") + 3)).ToArray();
        }

        public TMoBaSRCPClient NewClient(bool queryServer = false) =>
            new TMoBaSRCPClient { Host = "127.0.0.1", Port = Server.Port, QueryServer = queryServer };

        /// <summary>A connected client whose buses are found.</summary>
        public TMoBaSRCPClient Connect(bool queryServer = false) => Connect(NewClient(queryServer));

        public static TMoBaSRCPClient Connect(TMoBaSRCPClient client)
        {
            client.Connect();
            // Fails the test if the client has not reported exactly two buses within five seconds.
            WaitFor(() => client.BusCount == 2);
            return client;
        }

        public static void WaitFor(Func<bool> condition, int milliseconds = 5000)
        {
            var watch = Stopwatch.StartNew();
            // Polls every 10 ms and checks once more after the loop, so a success right at the
            // deadline still passes.
            while (!condition() && watch.ElapsedMilliseconds < milliseconds)
                Thread.Sleep(10);
            Assert.True(condition());
        }

        public void Dispose() => Server.Stop();
    }
}
