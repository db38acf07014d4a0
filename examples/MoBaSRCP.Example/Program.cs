/*
 * Connects a TMoBaSRCPClient to the host and port given on the command line and hooks a console
 * printer to each of its events. It then waits for buses 0 and 1 to be announced before touching
 * them. On bus 1 it switches power on, adds, drives, locks and unlocks two locos with different
 * protocols, switches an accessory, enables feedback and sets a contact with a raw command line.
 * On bus 0 it starts the model clock, then toggles emergency stop, removes one loco and
 * disconnects. Status lines arrive through the event handlers, not through return values.
 */
using System;
using System.Threading;
using MoBaSRCP;

// Drives the library against an SRCP 0.8.2 server, such as the stand-in in stubs/SrcpServer:
// MoBaSRCP.Example.exe [host] [port]
class Program
{
    static int Main(string[] args)
    {
        var client = new TMoBaSRCPClient
        {
            Host = args.Length > 0 ? args[0] : "127.0.0.1",
            Port = args.Length > 1 ? int.Parse(args[1]) : 4303
        };
        client.OnBusEvent += (s, bus) => Console.WriteLine($"bus {bus.BusNumber}");
        // The power event passes only the sender, which this handler casts to TMoBaSRCPBus to read
        // its bus number and Power state.
        client.OnPowerChangeEvent += s => Console.WriteLine($"power bus {((TMoBaSRCPBus)s).BusNumber}: {(((TMoBaSRCPBus)s).Power.PowerOn ? "on" : "off")}");
        client.OnLocoInitEvent += (s, l) => Console.WriteLine($"loco init bus {l.Bus} address {l.Address}: {l.Protocol?.ProtocolBase}, {l.MaxSteps} steps");
        client.OnLocoChangeEvent += (s, l) => Console.WriteLine($"loco bus {l.Bus} address {l.Address}: {l.DriveMode}, step {l.SpeedStep}");
        client.OnLocoLockEvent += (s, l) => Console.WriteLine($"loco locked bus {l.Bus} address {l.Address} by session {l.LockID}");
        client.OnLocoUnlockEvent += (s, l) => Console.WriteLine($"loco unlocked bus {l.Bus} address {l.Address}");
        client.OnLocoTermEvent += (s, l) => Console.WriteLine($"loco removed bus {l.Bus} address {l.Address}");
        client.OnAccessoireInitEvent += (s, a) => Console.WriteLine($"accessory init bus {a.Bus} address {a.Address}: {a.Protocol?.ProtocolBase}");
        // Only the most recently switched port is printed, read back through GetPorts(ActivePort).
        client.OnAccessoireChangeEvent += (s, a) => Console.WriteLine($"accessory bus {a.Bus} address {a.Address}: port {a.ActivePort} = {a.GetPorts(a.ActivePort)}");
        client.OnFeedbackInitEvent += (s, f) => Console.WriteLine($"feedback enabled bus {f.Bus}");
        client.OnFeedbackChangeEvent += (s, f) => Console.WriteLine($"feedback bus {f.Bus} address {f.Address}: {f.Value}");
        client.OnTimeInitEvent += s => Console.WriteLine($"model time enabled bus 0");
        // The time event carries no time object, so the handler reads the current value from bus 0
        // itself.
        client.OnTimeChangeEvent += s => Console.WriteLine($"model time bus 0: {client.GetBusses(0).Time.Date_Time}");

        client.Connect();
        // Polls at most 50 times, 100 ms apart (about five seconds), and stops as soon as both
        // buses are known.
        for (int i = 0; i < 50 && client.BusCount < 2; i++)
            Thread.Sleep(100);
        // Exit code 1 covers both an unreachable server and a server that never announces a second
        // bus.
        if (client.BusCount < 2)
        {
            Console.WriteLine("no SRCP server with buses 0 and 1 at " + client.Host + ":" + client.Port);
            return 1;
        }
        Console.WriteLine($"welcome: {client.Welcome}; sessions {client.SessionID} and {client.InfoSessionID}");

        var layout = client.GetBusses(1);
        layout.Power.PowerOn = true;

        // The two protocols differ in base, extension and step count (28 versus 14); both allow 5
        // functions.
        var nmra = new TMoBaLocoProtocol { ProtocolBase = TMoBaProtocolBase.mpbNMRA, ProtocolExtension = 1, MaxSteps = 28, MaxFunctions = 5 };
        var motorola = new TMoBaLocoProtocol { ProtocolBase = TMoBaProtocolBase.mpbMotorola, ProtocolExtension = 2, MaxSteps = 14, MaxFunctions = 5 };
        var loco3 = new TMoBaAdvancedLoco { Protocol = nmra, Address = 3 };
        var loco4 = new TMoBaAdvancedLoco { Protocol = motorola, Address = 4 };
        layout.GLs.Add(loco3);
        layout.GLs.Add(loco4);
        // Speed and function 0 are set on the object first and sent together by the following
        // Change.
        loco3.Speed = 50;
        loco3.SetFunctions(0, true);
        layout.GLs.Change(loco3);
        loco4.DriveMode = TMoBaDriveMode.mdmBackwards;
        loco4.Speed = 30;
        layout.GLs.Change(loco4);
        // Locks loco 3 with a value of 20 and releases it immediately, so only the lock and unlock
        // announcements show.
        layout.GLs.Lock(loco3, 20);
        layout.GLs.Unlock(loco3);

        var signal = new TMoBaAdvancedSolenoid { Protocol = new TMoBaSolenoidProtocol { ProtocolBase = TMoBaProtocolBase.mpbMotorola }, Address = 5 };
        layout.GAs.Add(signal);
        // Sets port 1 to value 1 on the local object; Change then sends it.
        signal.SetPorts(1, 1);
        layout.GAs.Change(signal);

        // There is no typed call here for setting a contact, so the command line is sent as raw
        // text.
        layout.FBs.Enabled = true;
        client.SendCommand("SET 1 FB 3 1");

        var time = client.GetBusses(0).Time;
        time.Multiplicator = 4;
        time.Enabled = true;
        time.Date_Time = new DateTime(2024, 12, 19, 17, 45, 0);

        // Emergency stop stays on for about 200 ms before it is cleared.
        client.EmergencyStop = true;
        Thread.Sleep(200);
        client.EmergencyStop = false;
        // Only loco 4 is removed; loco 3 and the signal remain on the server after disconnecting.
        layout.GLs.Remove(loco4);

        // Events raised by the last commands can still print during this half-second pause before
        // Disconnect.
        Thread.Sleep(500);
        client.Disconnect();
        Console.WriteLine("disconnected");
        return 0;
    }
}
