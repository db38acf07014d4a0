/*
 * Combines two SRCP server connections, a command channel and an info channel, into one client and
 * keeps their host, port and logging settings alike. Connect opens the command channel first,
 * builds a description object (and, when QueryServer is set, probes busses), and only then opens
 * the info channel. If the command channel fails, the flag drops back; if the info channel fails,
 * Disconnect tears both down. Bus objects collect in FBusList, either from that probe or one at a
 * time as the description reports higher bus numbers, and ClearBusses empties the list on every
 * disconnect. The many On... methods are called from outside this class and re-raise each
 * notification as an event of this client.
 */
using System;
using System.Net.Sockets;
using System.Collections.Generic;

namespace MoBaSRCP
{
    public class TMoBaSRCPClient
    {
        /// <summary>
        /// One entry per bus, in the order added; a bus's position is the index GetBusses and
        /// SetEmergencyStop use, and HandleDescriptionOnChange compares bus numbers against its
        /// Count.
        /// </summary>
        readonly List<TMoBaSRCPBus> FBusList = new List<TMoBaSRCPBus>();
        public TSRCPCommandClient FCmdClnt;
        /// <summary>
        /// Set by Connect and Disconnect rather than read from the sockets, so it can differ from
        /// FCmdClnt.Connected or FInfoClnt.Connected, for instance after HandleDisconnect, which
        /// leaves it alone.
        /// </summary>
        bool FConnected;
        /// <summary>
        /// Built anew by CreateDescription on each connect and set to null by ClearBusses;
        /// HandleDescriptionOnChange reads it.
        /// </summary>
        TSRCPCustomDescription FDescription;
        public TSRCPInfoClient FInfoClnt;

        public TMoBaSRCPClient ()
        {
            HelperClass.InitHelperClass ();
            FCmdClnt = new TSRCPCommandClient ();
            FCmdClnt.OnLogEvent += FCmdClnt_OnLogEvent;
            if (FCmdClnt != null)
            {
                // Both channels feed the same OnConnect and OnDisconnect handlers, so subscribers
                // tell the channels apart only by the Socket they receive.
                FCmdClnt.OnTCPClientDisconnectEvent += OnDisconnect;
                FCmdClnt.OnTCPClientConnectEvent += OnConnect;
            }
            FInfoClnt = new TSRCPInfoClient ();
            if (FInfoClnt != null)
            {
                FInfoClnt.OnTCPClientDisconnectEvent += OnDisconnect;
                FInfoClnt.OnTCPClientConnectEvent += OnConnect;
            }
            FInfoClnt.OnLogEvent += FInfoClnt_OnLogEvent;
            // With QueryServer false, CreateBusses adds no busses at connect time, and busses
            // appear only through description changes.
            QueryServer = false;
            FConnected = false;
        }

        protected string ProfileIniFile
        {
            get { return GetProfileIniFile (); }
        }

        public int BusCount
        {
            get { return GetBusCount (); }
        }

        public bool AutoPowerOn { get; set; }

        public bool Connected
        {
            get { return FConnected; }
            set { SetConnected (value); }
        }

        public bool EmergencyStop
        {
            set { SetEmergencyStop (value); }
        }

        /// <summary>
        /// Reads come from the command channel only, while the setter writes both channels.
        /// </summary>
        public string Host
        {
            get { return FCmdClnt.Host; }
            set { SetHost (value); }
        }

        public bool LogEnabled
        {
            get { return FCmdClnt.LogEnabled; }
            set { SetLogEnabled (value); }
        }

        public int Port
        {
            get { return FCmdClnt.Port; }
            set { SetPort (value); }
        }

        public bool ProfileActive
        {
            get { return GetProfileActive (); }
        }

        public bool QueryServer { get; set; }

        /// <summary>
        /// SessionID belongs to the command channel; InfoSessionID gives the info channel's own id.
        /// </summary>
        public long SessionID
        {
            get { return FCmdClnt.SessionID; }
        }

        public long InfoSessionID
        {
            get { return FInfoClnt.SessionID; }
        }

        public string Welcome
        {
            get { return GetWelcome (); }
        }

        int GetBusCount ()
        {
            return FBusList.Count;
        }

        string GetWelcome ()
        {
            return FCmdClnt.GreetingText;
        }

        /// <summary>
        /// Always reports false.
        /// </summary>
        bool GetProfileActive ()
        {
            return false;
        }

        bool GetConnected ()
        {
            return FConnected;
        }

        string GetHost ()
        {
            return FCmdClnt.Host;
        }

        long GetInfoSessionID ()
        {
            return FInfoClnt.SessionID;
        }

        bool GetLogEnabled ()
        {
            return FCmdClnt.LogEnabled;
        }

        int GetPort ()
        {
            return FCmdClnt.Port;
        }

        long GetSessionID ()
        {
            return FCmdClnt.SessionID;
        }

        void SetConnected (bool Value)
        {
            if (Value)
                Connect ();
            else
                Disconnect ();
        }

        /// <summary>
        /// Applies the flag to every bus currently in FBusList; with no busses, as before
        /// connecting, the setter has no effect.
        /// </summary>
        void SetEmergencyStop (bool Value)
        {
            for (int i = 0; i < BusCount; i++)
                GetBusses (i).EmergencyStop = Value;
        }

        void SetHost (string Value)
        {
            FCmdClnt.Host = Value;
            // The info channel copies the value back from the command client rather than taking
            // Value, so both end up with whatever the command client's Host setter stored.
            FInfoClnt.Host = FCmdClnt.Host;
        }

        void SetLogEnabled (bool Value)
        {
            FCmdClnt.LogEnabled = Value;
            // As with Host, the info channel takes the value the command client now reports.
            FInfoClnt.LogEnabled = FCmdClnt.LogEnabled;
        }

        void SetPort (int Value)
        {
            FCmdClnt.Port = Value;
            // Unlike Host and LogEnabled, the port is passed to both channels exactly as given.
            FInfoClnt.Port = Value;
        }

        string GetProfileIniFile ()
        {
            throw new NotImplementedException ();
        }

        /// <summary>
        /// Wires the new description to both channels and asks for all event kinds (semAll); its
        /// change event then drives HandleDescriptionOnChange. Called from CreateBusses, so each
        /// connect replaces the previous description.
        /// </summary>
        protected void CreateDescription ()
        {
            TSRCPCustomDescription aTSRCPCustomDescription = new TSRCPCustomDescription ();
            aTSRCPCustomDescription.CommandClient = FCmdClnt;
            aTSRCPCustomDescription.InfoClient = FInfoClnt;
            aTSRCPCustomDescription.EventMode = TSRCPEventMode.semAll;
            FDescription = aTSRCPCustomDescription;
            FDescription.OnChangeEvent += new TMoBaSRCPSimpleDel (HandleDescriptionOnChange);
        }

        protected void HandleDescriptionOnChange (object Sender)
        {
            // Adds one bus when the reported bus number lies beyond the list: with two busses
            // (Count 2), Bus 2 gives 3 > 2 and a third bus is added, while Bus 1 gives 2 > 2 and
            // nothing happens. Only one bus is added per change, even if the number jumps by more
            // than one.
            if (FDescription.Bus + 1 > FBusList.Count)
            {
                var AddBusImpl = new TMoBaSRCPBus (this, FDescription);
                FBusList.Add (AddBusImpl);
                OnBusInit (AddBusImpl);
            }
        }

        public void HandleConnect (object Sender)
        {
        }

        /// <summary>
        /// Same teardown as Disconnect, info channel before command channel with busses cleared in
        /// finally, but FConnected keeps its value.
        /// </summary>
        public void HandleDisconnect (object Sender)
        {
            try
            {
                if (FInfoClnt.Connected)
                    FInfoClnt.Disconnect ();
                if (FCmdClnt.Connected)
                    FCmdClnt.Disconnect ();
            }
            finally
            {
                ClearBusses ();
            }
        }

        protected void CreateBusses ()
        {
            // The description is created whether or not QueryServer is set.
            CreateDescription ();
            if (QueryServer)
            {
                var tryagain = true;
                // Keeps constructing busses without a description until the constructor marks one
                // Invalid; each valid one is appended and announced through OnBusInit, and the
                // invalid one is discarded. The loop ends only when an invalid bus comes back.
                while (tryagain)
                {
                    var AddBusImpl = new TMoBaSRCPBus (this, null);
                    if (AddBusImpl.Invalid)
                    {
                        AddBusImpl = null;
                        tryagain = false;
                    }
                    else
                    {
                        FBusList.Add (AddBusImpl);
                        OnBusInit (AddBusImpl);
                    }
                }
            }
        }

        /// <summary>
        /// Drops every bus and the description so the next Connect starts from an empty list;
        /// calling it on an already empty client does nothing.
        /// </summary>
        protected void ClearBusses ()
        {
            if (FBusList.Count > 0)
            {
                for (int i = 0; i < FBusList.Count; i++)
                    FBusList [i] = null;
                FBusList.Clear ();
            }
            if (FDescription != null)
            {
                FDescription = null;
            }
        }

        #region events

        public event TMoBaSRCPLogDel OnCmdLogEvent;

        public event TMoBaSRCPLogDel OnInfoLogEvent;

        public event TMoBaSRCPBusDel OnBusEvent;

        public event TMoBaSRCPLocoDel OnLocoInitEvent;

        public event TMoBaSRCPLocoDel OnLocoTermEvent;

        public event TMoBaSRCPLocoDel OnLocoChangeEvent;

        public event TMoBaSRCPLocoDel OnLocoLockEvent;

        public event TMoBaSRCPLocoDel OnLocoUnlockEvent;

        public event TMoBaSRCPAccessoireDel OnAccessoireInitEvent;

        public event TMoBaSRCPAccessoireDel OnAccessoireTermEvent;

        public event TMoBaSRCPAccessoireDel OnAccessoireChangeEvent;

        public event TMoBaSRCPAccessoireDel OnAccessoireLockEvent;

        public event TMoBaSRCPAccessoireDel OnAccessoireUnlockEvent;

        public event TMoBaSRCPFeedbackDel OnFeedbackInitEvent;

        public event TMoBaSRCPFeedbackDel OnFeedbackTermEvent;

        public event TMoBaSRCPFeedbackDel OnFeedbackChangeEvent;

        public event TMoBaSRCPSimpleDel OnTimeInitEvent;

        public event TMoBaSRCPSimpleDel OnTimeTermEvent;

        public event TMoBaSRCPSimpleDel OnTimeChangeEvent;

        public event TMoBaSRCPSocketDisConDel OnConnectEvent;

        public event TMoBaSRCPSocketDisConDel OnDisconnectEvent;

        public event TMoBaSRCPSimpleDel OnPowerInitEvent;

        public event TMoBaSRCPSimpleDel OnPowerTermEvent;

        public event TMoBaSRCPSimpleDel OnPowerChangeEvent;

        #endregion events

        public void OnConnect (Socket sender)
        {
            if (OnConnectEvent != null)
                OnConnectEvent (sender);
        }

        public void OnDisconnect (Socket sender)
        {
            if (OnDisconnectEvent != null)
                OnDisconnectEvent (sender);
        }

        /// <summary>
        /// OnBusInit and OnBusConfigChange raise the same OnBusEvent, so a handler cannot tell a
        /// new bus from a changed one by the event alone.
        /// </summary>
        public void OnBusInit (TMoBaSRCPBus Sender)
        {
            if (OnBusEvent != null)
                OnBusEvent (this, Sender);
        }

        public void OnBusConfigChange (TMoBaSRCPBus Sender)
        {
            if (OnBusEvent != null)
                OnBusEvent (this, Sender);
        }

        public void OnPowerInit (TMoBaSRCPBus sender)
        {
            if (OnPowerInitEvent != null)
                OnPowerInitEvent (sender);
        }

        public void OnPowerTerm (TMoBaSRCPBus sender)
        {
            if (OnPowerTermEvent != null)
                OnPowerTermEvent (sender);
        }

        /// <summary>
        /// The locos collection passed as Sender is not forwarded; handlers get this client and the
        /// loco.
        /// </summary>
        public void OnLocoInit (TMoBaSRCPLocos Sender, TMoBaSRCPLoco ALoco)
        {
            if (OnLocoInitEvent != null)
                OnLocoInitEvent (this, ALoco);
        }

        public void OnLocoTerm (TMoBaSRCPLocos Sender, TMoBaSRCPLoco ALoco)
        {
            if (OnLocoTermEvent != null)
                OnLocoTermEvent (this, ALoco);
        }

        public void OnLocoChange (TMoBaSRCPLocos Sender, TMoBaSRCPLoco ALoco)
        {
            if (OnLocoChangeEvent != null)
                OnLocoChangeEvent (this, ALoco);
        }

        public void OnLocoLockUnlock (TMoBaSRCPLocos Sender, TMoBaSRCPLoco ALoco)
        {
            // Chooses between lock and unlock by the loco's Locked value at the time of the call,
            // so that state has to be updated before this is invoked.
            if (ALoco.Locked)
            {
                if (OnLocoLockEvent != null)
                    OnLocoLockEvent (this, ALoco);
            }
            else if (OnLocoUnlockEvent != null)
                OnLocoUnlockEvent (this, ALoco);
        }

        public void OnAccessoireInit (TMoBaSRCPAccessoires Sender, TMoBaSRCPSolenoid ASolenoid)
        {
            if (OnAccessoireInitEvent != null)
                OnAccessoireInitEvent (this, ASolenoid);
        }

        public void OnAccessoireTerm (TMoBaSRCPAccessoires Sender, TMoBaSRCPSolenoid ASolenoid)
        {
            if (OnAccessoireTermEvent != null)
                OnAccessoireTermEvent (this, ASolenoid);
        }

        public void OnAccessoireChange (TMoBaSRCPAccessoires Sender, TMoBaSRCPSolenoid ASolenoid)
        {
            if (OnAccessoireChangeEvent != null)
                OnAccessoireChangeEvent (this, ASolenoid);
        }

        public void OnAccessoireLockUnlock (TMoBaSRCPAccessoires Sender, TMoBaSRCPSolenoid ASolenoid)
        {
            // As for locos, the solenoid's current Locked value picks the lock or unlock event.
            if (ASolenoid.Locked)
            {
                if (OnAccessoireLockEvent != null)
                    OnAccessoireLockEvent (this, ASolenoid);
            }
            else if (OnAccessoireUnlockEvent != null)
                OnAccessoireUnlockEvent (this, ASolenoid);
        }

        public void OnFeedbackInit (TMoBaSRCPFeedbacks Sender, TMoBaSRCPFeedback AFeedback)
        {
            if (OnFeedbackInitEvent != null)
                OnFeedbackInitEvent (this, AFeedback);
        }

        public void OnFeedbackTerm (TMoBaSRCPFeedbacks Sender, TMoBaSRCPFeedback AFeedback)
        {
            if (OnFeedbackTermEvent != null)
                OnFeedbackTermEvent (this, AFeedback);
        }

        public void OnFeedbackChange (TMoBaSRCPFeedbacks Sender, TMoBaSRCPFeedback AFeedback)
        {
            if (OnFeedbackChangeEvent != null)
                OnFeedbackChangeEvent (this, AFeedback);
        }

        /// <summary>
        /// Time events carry only this client, not the TMoBaSRCPTime that raised them.
        /// </summary>
        public void OnTimeInit (TMoBaSRCPTime Sender)
        {
            if (OnTimeInitEvent != null)
                OnTimeInitEvent (this);
        }

        public void OnTimeTerm (TMoBaSRCPTime Sender)
        {
            if (OnTimeTermEvent != null)
                OnTimeTermEvent (this);
        }

        public void OnTimeChange (TMoBaSRCPTime Sender)
        {
            if (OnTimeChangeEvent != null)
                OnTimeChangeEvent (this);
        }

        /// <summary>
        /// Index is a position in FBusList from 0 to BusCount - 1; a value outside that range makes
        /// the List indexer throw ArgumentOutOfRangeException.
        /// </summary>
        public TMoBaSRCPBus GetBusses (int Index)
        {
            return FBusList [Index];
        }

        public void Connect ()
        {
            // The flag is set before either channel connects, so it reads true while the
            // connection is being made, and false again when the command channel fails.
            FConnected = true;
            FCmdClnt.Connect (0);
            if (FCmdClnt.Connected)
            {
                // Both branches run the same steps; whether busses are probed is decided inside
                // CreateBusses by QueryServer.
                if (QueryServer)
                {
                    // FDescription is set up with both clients before FInfoClnt.Connect runs.
                    CreateBusses ();
                    FInfoClnt.Connect (0);
                    // A failed info channel also closes the already open command channel and
                    // clears the busses just created, leaving FConnected false.
                    if (!FInfoClnt.Connected)
                        Disconnect ();
                }
                else
                {
                    CreateBusses ();
                    FInfoClnt.Connect (0);
                    if (!FInfoClnt.Connected)
                        Disconnect ();
                }
            }
            else
                FConnected = false;
        }

        /// <summary>
        /// Log lines of each channel go to a separate event, OnInfoLogEvent here and OnCmdLogEvent
        /// for the command channel.
        /// </summary>
        void FInfoClnt_OnLogEvent (string Log)
        {
            if (OnInfoLogEvent != null)
                OnInfoLogEvent (Log);
        }

        void FCmdClnt_OnLogEvent (string Log)
        {
            if (OnCmdLogEvent != null)
                OnCmdLogEvent (Log);
        }

        public void Disconnect ()
        {
            // The info channel closes first, then the command channel; the finally block clears
            // busses and resets FConnected even when one of the Disconnect calls throws.
            try
            {
                if (FInfoClnt.Connected)
                    FInfoClnt.Disconnect ();
                if (FCmdClnt.Connected)
                    FCmdClnt.Disconnect ();
            }
            finally
            {
                ClearBusses ();
                FConnected = false;
            }
        }

        public string SendCommand (string Cmd)
        {
            string s;
            // Uses the FConnected flag rather than the socket state; when it is false, the literal
            // text not connected is returned and nothing is written.
            if (Connected)
            {
                FCmdClnt.DoLog ("Snd: " + Cmd);
                FCmdClnt.WriteLn (Cmd);
                // Waits for the first reply line with a limit of 5000 passed to ReadLnWait, then
                // drains whatever further lines receivedDataLines reports.
                s = FCmdClnt.ReadLnWait (5000);
                while (FCmdClnt.receivedDataLines > 0)
                {
                    string s2 = FCmdClnt.ReadLn ();
                    // Further lines are joined with \n\r; an empty line is dropped only when
                    // receivedDataLines is zero after reading it. Example: reply 200 OK followed
                    // by x and a trailing empty line gives 200 OK\n\rx, while an empty line
                    // between two others is kept.
                    if (s2 != "" || FCmdClnt.receivedDataLines != 0)
                        s = s + "\n\r" + s2;
                }
            }
            else
                s = "not connected";
            return s;
        }

        /// <summary>
        /// Called with the bus whose power changed; the bus, not this client, is the event's
        /// sender.
        /// </summary>
        public void DoBusPowerEvent (TMoBaSRCPBus Sender)
        {
            if (OnPowerChangeEvent != null)
                OnPowerChangeEvent (Sender);
        }

        /// <summary>
        /// Raises the same OnFeedbackChangeEvent as OnFeedbackChange, but is reachable only from
        /// this class and its subclasses.
        /// </summary>
        protected void DoFeedbackChangeEvent (TMoBaSRCPFeedbacks Sender, TMoBaSRCPFeedback AFeedback)
        {
            if (OnFeedbackChangeEvent != null)
                OnFeedbackChangeEvent (this, AFeedback);
        }
    }
}
