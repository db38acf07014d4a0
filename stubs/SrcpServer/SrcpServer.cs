// Stand-in for an SRCP 0.8.2 command-station server, the host that the MoBaSRCP library talks to.
// It is not part of the library: a plain replacement, written from shared/SRCP-STANDIN.md alone,
// that keeps its devices in memory and drives no hardware (no ticking clock, no lock expiry).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SrcpStandIn
{
    public class SrcpServer
    {
        const string WelcomeLine = "SRCPServer V1.0; SRCP 0.8.2; SRCPOTHER 0.7.3";
        static readonly string[] BusGroups = { "SESSION SERVER TIME DESCRIPTION", "GL GA FB POWER LOCK DESCRIPTION" };
        const string LocoProtocols = "AFLMNPSZ";

        class Session
        {
            public Socket Socket;
            public long Id;
            public bool Info, Go;
        }

        class Lock
        {
            public long Duration, Owner;
        }

        readonly object sync = new object();
        readonly List<Session> sessions = new List<Session>();
        TcpListener listener;
        long lastSessionId;

        bool power;
        readonly SortedDictionary<int, string> locoInit = new SortedDictionary<int, string>();
        readonly SortedDictionary<int, string> locoData = new SortedDictionary<int, string>();
        readonly SortedDictionary<int, int[]> locoFunctions = new SortedDictionary<int, int[]>();
        readonly SortedDictionary<int, string> accInit = new SortedDictionary<int, string>();
        readonly SortedDictionary<int, SortedDictionary<int, int>> accPorts = new SortedDictionary<int, SortedDictionary<int, int>>();
        readonly SortedDictionary<int, int> contacts = new SortedDictionary<int, int>();
        readonly Dictionary<string, Lock> locks = new Dictionary<string, Lock>();
        string timeInit, timeData;

        /// <summary>Every line received ("&lt; ") and sent ("&gt; "), with the session it belongs to.</summary>
        public event Action<string> OnLine;

        public int Port { get; private set; }

        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
            lock (sync)
            {
                foreach (var s in sessions.ToArray())
                    s.Socket.Close();
                sessions.Clear();
            }
        }

        public static void Main(string[] args)
        {
            var server = new SrcpServer();
            server.OnLine += Console.WriteLine;
            server.Start(args.Length > 0 ? int.Parse(args[0]) : 4303);
            Console.WriteLine("SRCP 0.8.2 stand-in listening on 127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
        }

        void AcceptLoop()
        {
            while (true)
            {
                Socket socket;
                try { socket = listener.AcceptSocket(); }
                catch (Exception) { return; }
                var session = new Session { Socket = socket };
                lock (sync)
                {
                    sessions.Add(session);
                    Send(session, WelcomeLine);
                }
                new Thread(() => ReadLoop(session)) { IsBackground = true }.Start();
            }
        }

        void ReadLoop(Session session)
        {
            var pending = new StringBuilder();
            var buffer = new byte[4096];
            try
            {
                int n;
                while ((n = session.Socket.Receive(buffer)) > 0)
                {
                    pending.Append(Encoding.ASCII.GetString(buffer, 0, n));
                    string text = pending.ToString();
                    int nl;
                    while ((nl = text.IndexOf('\n')) >= 0)
                    {
                        string line = text.Substring(0, nl).TrimEnd('\r');
                        text = text.Substring(nl + 1);
                        lock (sync)
                        {
                            OnLine?.Invoke(session.Id + " < " + line);
                            if (!Handle(session, line))
                            {
                                EndSession(session);
                                return;
                            }
                        }
                    }
                    pending.Clear().Append(text);
                }
            }
            catch (Exception) { }
            lock (sync)
                EndSession(session);
        }

        void EndSession(Session session)
        {
            if (!sessions.Remove(session))
                return;
            session.Socket.Close();
            foreach (var key in locks.Where(l => l.Value.Owner == session.Id).Select(l => l.Key).ToList())
            {
                locks.Remove(key);
                Broadcast("102 INFO 1 LOCK " + key);
            }
        }

        static string TimeStamp()
        {
            long ms = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            return (ms / 1000) + "." + (ms % 1000).ToString("D3");
        }

        void Send(Session session, string line)
        {
            OnLine?.Invoke(session.Id + " > " + line);
            try { session.Socket.Send(Encoding.ASCII.GetBytes(line + "\n")); }
            catch (Exception) { }
        }

        void Reply(Session session, string text) => Send(session, TimeStamp() + " " + text);

        void Broadcast(string text)
        {
            foreach (var s in sessions.Where(s => s.Info && s.Go))
                Reply(s, text);
        }

        /// <summary>Handles one line; false ends the session.</summary>
        bool Handle(Session session, string line)
        {
            var w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (!session.Go)
            {
                Reply(session, Handshake(session, w));
                if (session.Go && session.Info)
                    SendState(session);
            }
            else if (!session.Info)
            {
                string answer;
                try { answer = Command(session, w); }
                catch (SrcpError e) { answer = e.Message; }
                Reply(session, answer);
                if (answer == "200 OK" && w[0] == "TERM" && w[2] == "SESSION")
                    return false;
            }
            return true;
        }

        string Handshake(Session session, string[] w)
        {
            string all = string.Join(" ", w);
            if (w.Length == 4 && w[0] == "SET" && w[1] == "PROTOCOL" && w[2] == "SRCP")
                return w[3] == "0.8.2" ? "201 OK PROTOCOL SRCP" : "400 ERROR unsupported protocol";
            if (w.Length >= 2 && w[0] == "SET" && w[1] == "CONNECTIONMODE")
            {
                if (all == "SET CONNECTIONMODE SRCP COMMAND" || all == "SET CONNECTIONMODE SRCP INFO")
                {
                    session.Info = w[3] == "INFO";
                    return "202 OK CONNECTIONMODE";
                }
                return "401 ERROR unsupported connection mode";
            }
            if (all == "GO")
            {
                session.Go = true;
                session.Id = ++lastSessionId;
                return "200 OK GO " + session.Id;
            }
            return "410 ERROR unknown command";
        }

        void SendState(Session s)
        {
            Reply(s, "100 INFO 0 DESCRIPTION " + BusGroups[0]);
            Reply(s, "100 INFO 1 DESCRIPTION " + BusGroups[1]);
            Reply(s, "100 INFO 1 POWER " + (power ? "ON" : "OFF"));
            if (timeInit != null)
            {
                Reply(s, "101 INFO 0 TIME " + timeInit);
                if (timeData != null)
                    Reply(s, "100 INFO 0 TIME " + timeData);
            }
            foreach (var gl in locoInit)
            {
                Reply(s, "101 INFO 1 GL " + gl.Value);
                Reply(s, "100 INFO 1 GL " + locoData[gl.Key]);
            }
            foreach (var ga in accInit)
            {
                Reply(s, "101 INFO 1 GA " + ga.Value);
                foreach (var port in accPorts[ga.Key])
                    Reply(s, "100 INFO 1 GA " + ga.Key + " " + port.Key + " " + port.Value);
            }
            foreach (var fb in contacts.Where(c => c.Value == 1))
                Reply(s, "100 INFO 1 FB " + fb.Key + " 1");
        }

        class SrcpError : Exception
        {
            public SrcpError(string text) : base(text) { }
        }

        static readonly SrcpError UnknownCommand = new SrcpError("410 ERROR unknown command");
        static readonly SrcpError WrongValue = new SrcpError("412 ERROR wrong value");
        static readonly SrcpError DeviceLocked = new SrcpError("414 ERROR device locked");
        static readonly SrcpError NoData = new SrcpError("416 ERROR no data");
        static readonly SrcpError ListTooShort = new SrcpError("419 ERROR list too short");
        static readonly SrcpError UnsupportedGroup = new SrcpError("422 ERROR unsupported device group");

        static int Number(string field, int min = int.MinValue, int max = int.MaxValue)
        {
            if (!int.TryParse(field, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out int n) || n < min || n > max)
                throw WrongValue;
            return n;
        }

        static void Need(string[] w, int count)
        {
            if (w.Length < count)
                throw ListTooShort;
        }

        static void NoMore(string[] w, int count)
        {
            if (w.Length > count)
                throw WrongValue;
        }

        void CheckLock(Session session, string key)
        {
            if (locks.TryGetValue(key, out Lock l) && l.Owner != session.Id)
                throw DeviceLocked;
        }

        string Command(Session session, string[] w)
        {
            if (w.Length == 0 || Array.IndexOf(new[] { "GET", "SET", "INIT", "TERM" }, w[0]) < 0)
                throw UnknownCommand;
            Need(w, 3);
            int bus = Number(w[1]);
            if (bus < 0 || bus >= BusGroups.Length)
                throw WrongValue;
            if (!BusGroups[bus].Split(' ').Contains(w[2]))
                throw UnsupportedGroup;
            string op = w[0];
            switch (w[2])
            {
                case "DESCRIPTION": return Description(op, bus, w);
                case "POWER": return Power(op, w);
                case "GL": return Loco(session, op, w);
                case "GA": return Accessory(session, op, w);
                case "FB": return Feedback(op, w);
                case "TIME": return Time(op, w);
                case "LOCK": return LockCommand(session, op, w);
                case "SERVER":
                    if (op != "GET") throw UnknownCommand;
                    NoMore(w, 3);
                    return "100 INFO 0 SERVER RUNNING";
                default: // SESSION
                    if (op != "TERM") throw UnknownCommand;
                    Need(w, 4);
                    NoMore(w, 4);
                    if (Number(w[3]) != session.Id) throw WrongValue;
                    return "200 OK";
            }
        }

        string Description(string op, int bus, string[] w)
        {
            if (op != "GET") throw UnknownCommand;
            if (w.Length == 3)
                return "100 INFO " + bus + " DESCRIPTION " + BusGroups[bus];
            Need(w, 5);
            NoMore(w, 5);
            if (bus != 1 || (w[3] != "GL" && w[3] != "GA")) throw UnsupportedGroup;
            var init = w[3] == "GL" ? locoInit : accInit;
            if (!init.TryGetValue(Number(w[4], 1), out string line)) throw NoData;
            return "101 INFO 1 " + w[3] + " " + line;
        }

        string Power(string op, string[] w)
        {
            switch (op)
            {
                case "SET":
                    Need(w, 4);
                    NoMore(w, 4);
                    if (w[3] != "ON" && w[3] != "OFF") throw WrongValue;
                    power = w[3] == "ON";
                    Broadcast("100 INFO 1 POWER " + w[3]);
                    return "200 OK";
                case "GET":
                    NoMore(w, 3);
                    return "100 INFO 1 POWER " + (power ? "ON" : "OFF");
                default:
                    NoMore(w, 3);
                    Broadcast((op == "INIT" ? "101" : "102") + " INFO 1 POWER");
                    return "200 OK";
            }
        }

        string Loco(Session session, string op, string[] w)
        {
            Need(w, 4);
            int a = Number(w[3], 1);
            string key = "GL " + a;
            switch (op)
            {
                case "INIT":
                {
                    Need(w, 6);
                    if (w[4].Length != 1 || LocoProtocols.IndexOf(w[4][0]) < 0) throw WrongValue;
                    int fields = w[4] == "M" || w[4] == "N" ? 8 : 7;
                    Need(w, fields);
                    NoMore(w, fields);
                    if (fields == 8) Number(w[5], 0);
                    int steps = Number(w[fields - 2], 1);
                    int funcs = Number(w[fields - 1], 0);
                    locoInit[a] = string.Join(" ", w.Skip(3));
                    locoFunctions[a] = new int[funcs];
                    locoData[a] = a + " 1 0 " + steps + Functions(locoFunctions[a]);
                    Broadcast("101 INFO 1 GL " + locoInit[a]);
                    return "200 OK";
                }
                case "SET":
                {
                    Need(w, 7);
                    int dir = Number(w[4], 0, 2);
                    int vmax = Number(w[6], 1);
                    int v = Number(w[5], 0, vmax);
                    var f = w.Skip(7).Select(x => Number(x, 0, 1)).ToArray();
                    CheckLock(session, key);
                    if (!locoInit.ContainsKey(a)) throw NoData;
                    var functions = locoFunctions[a];
                    if (f.Length > functions.Length) throw WrongValue;
                    f.CopyTo(functions, 0);
                    var init = locoInit[a].Split(' ');
                    int steps = int.Parse(init[init.Length - 2]);
                    long step = dir == 2 ? 0 : (long)Math.Round((double)v * steps / vmax, MidpointRounding.AwayFromZero);
                    locoData[a] = a + " " + dir + " " + step + " " + steps + Functions(functions);
                    Broadcast("100 INFO 1 GL " + locoData[a]);
                    return "200 OK";
                }
                case "GET":
                    NoMore(w, 4);
                    if (!locoData.ContainsKey(a)) throw NoData;
                    return "100 INFO 1 GL " + locoData[a];
                default:
                    NoMore(w, 4);
                    CheckLock(session, key);
                    if (!locoInit.Remove(a)) throw NoData;
                    locoData.Remove(a);
                    locoFunctions.Remove(a);
                    Broadcast("102 INFO 1 GL " + a);
                    return "200 OK";
            }
        }

        static string Functions(int[] f) => string.Concat(f.Select(x => " " + x));

        string Accessory(Session session, string op, string[] w)
        {
            Need(w, 4);
            int a = Number(w[3], 1);
            string key = "GA " + a;
            switch (op)
            {
                case "INIT":
                    Need(w, 5);
                    NoMore(w, 5);
                    if (w[4] != "M" && w[4] != "N" && w[4] != "P") throw WrongValue;
                    accInit[a] = a + " " + w[4];
                    if (!accPorts.ContainsKey(a)) accPorts[a] = new SortedDictionary<int, int>();
                    Broadcast("101 INFO 1 GA " + accInit[a]);
                    return "200 OK";
                case "SET":
                {
                    Need(w, 7);
                    NoMore(w, 7);
                    int port = Number(w[4], 0, 1);
                    int value = Number(w[5], 0, 1);
                    // The delay is range-checked and then dropped, so the port keeps its value. An
                    // SRCP server switches the port off again after a positive delay in
                    // milliseconds; -1 means never.
                    Number(w[6], -1);
                    CheckLock(session, key);
                    if (!accInit.ContainsKey(a)) throw NoData;
                    accPorts[a][port] = value;
                    Broadcast("100 INFO 1 GA " + a + " " + port + " " + value);
                    return "200 OK";
                }
                case "GET":
                {
                    Need(w, 5);
                    NoMore(w, 5);
                    int port = Number(w[4], 0, 1);
                    if (!accInit.ContainsKey(a)) throw NoData;
                    accPorts[a].TryGetValue(port, out int value);
                    return "100 INFO 1 GA " + a + " " + port + " " + value;
                }
                default:
                    NoMore(w, 4);
                    CheckLock(session, key);
                    if (!accInit.Remove(a)) throw NoData;
                    accPorts.Remove(a);
                    Broadcast("102 INFO 1 GA " + a);
                    return "200 OK";
            }
        }

        string Feedback(string op, string[] w)
        {
            switch (op)
            {
                case "INIT":
                case "TERM":
                    if (op == "TERM") NoMore(w, 3);
                    Broadcast((op == "INIT" ? "101" : "102") + " INFO 1 FB");
                    return "200 OK";
                case "GET":
                {
                    Need(w, 4);
                    NoMore(w, 4);
                    int a = Number(w[3], 1);
                    contacts.TryGetValue(a, out int value);
                    return "100 INFO 1 FB " + a + " " + value;
                }
                default:
                {
                    Need(w, 5);
                    NoMore(w, 5);
                    int a = Number(w[3], 1);
                    contacts[a] = Number(w[4], 0, 1);
                    Broadcast("100 INFO 1 FB " + a + " " + contacts[a]);
                    return "200 OK";
                }
            }
        }

        string Time(string op, string[] w)
        {
            switch (op)
            {
                case "INIT":
                    Need(w, 5);
                    NoMore(w, 5);
                    timeInit = Number(w[3], 0) + " " + Number(w[4], 1);
                    Broadcast("101 INFO 0 TIME " + timeInit);
                    return "200 OK";
                case "SET":
                    Need(w, 7);
                    NoMore(w, 7);
                    timeData = Number(w[3], 0) + " " + Number(w[4], 0, 23) + " " + Number(w[5], 0, 59) + " " + Number(w[6], 0, 59);
                    Broadcast("100 INFO 0 TIME " + timeData);
                    return "200 OK";
                case "GET":
                    NoMore(w, 3);
                    if (timeData == null) throw NoData;
                    return "100 INFO 0 TIME " + timeData;
                default:
                    NoMore(w, 3);
                    timeInit = timeData = null;
                    Broadcast("102 INFO 0 TIME");
                    return "200 OK";
            }
        }

        string LockCommand(Session session, string op, string[] w)
        {
            Need(w, 4);
            if (w[3] != "GL" && w[3] != "GA") throw UnsupportedGroup;
            Need(w, 5);
            string key = w[3] + " " + Number(w[4], 1);
            switch (op)
            {
                case "SET":
                    Need(w, 6);
                    NoMore(w, 6);
                    long duration = Number(w[5], 0);
                    CheckLock(session, key);
                    locks[key] = new Lock { Duration = duration, Owner = session.Id };
                    Broadcast("100 INFO 1 LOCK " + key + " " + duration + " " + session.Id);
                    return "200 OK";
                case "GET":
                    NoMore(w, 5);
                    locks.TryGetValue(key, out Lock l);
                    return "100 INFO 1 LOCK " + key + " " + (l?.Duration ?? 0) + " " + (l?.Owner ?? 0);
                case "TERM":
                    NoMore(w, 5);
                    CheckLock(session, key);
                    locks.Remove(key);
                    Broadcast("102 INFO 1 LOCK " + key);
                    return "200 OK";
                default:
                    throw UnknownCommand;
            }
        }
    }
}
