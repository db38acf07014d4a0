/*
 * Connects to an SRCP server over TCP, splits incoming bytes into lines and runs the handshake
 * that opens a session. TTCPClient receives asynchronously: each callback decodes one buffer,
 * queues complete lines in ReceivedDataQueue and re-arms the receive, while ReadLn and ReadLnWait
 * take lines from that queue on the caller's thread. TSRCPBaseClient.Connect chains the welcome,
 * version, mode and go steps, each sending one command and waiting for one reply line. Its
 * Disconnect ends the session before closing the socket. The command and info clients fix the
 * mode, and the info client adds a reader thread that hands each received line to registered
 * device groups through one shared command object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace MoBaSRCP
{
    /// <summary>
    /// Line-based TCP client: receives run on the callback thread of the socket, while sends run
    /// synchronously on the caller's thread.
    /// </summary>
    public class TTCPClient
    {
        /// <summary>
        /// Matches four dotted decimal groups, each 0 to 255, and nothing else around them.
        /// </summary>
        private static Regex regIP = new Regex(
                 "^(?<First>2[0-4]\\d|25[0-5]|[01]?\\d\\d?)\\." +
                 "(?<Second>2[0-4]\\d|25[0-5]|[01]?\\d\\d?)\\." +
                 "(?<Third>2[0-4]\\d|25[0-5]|[01]?\\d\\d?)\\." +
                 "(?<Fourth>2[0-4]\\d|25[0-5]|[01]?\\d\\d?)$",
                 RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace |
                 RegexOptions.CultureInvariant);

        protected string FGreetingText = "";
        private string FHost = "";
        private int FPort = 4303;
        private bool FConnected;
        /// <summary>
        /// Synchronized because the receive callback enqueues while ReadLn dequeues on another
        /// thread. Entries are complete lines without their '\n'.
        /// </summary>
        public Queue ReceivedDataQueue = Queue.Synchronized(new Queue());
        /// <summary>
        /// Holds the text after the last newline received so far, until a later buffer completes
        /// the line.
        /// </summary>
        private string receivedStr = "";

        /// <summary>
        /// Created on the first WaitForData and reused for every later receive.
        /// </summary>
        public AsyncCallback pfnCallBack;
        private Socket socket;

        public bool Connected
        {
            get { return FConnected; }
        }

        public string GreetingText
        {
            get { return FGreetingText; }
        }

        public string Host
        {
            get { return FHost; }
            set { FHost = value; }
        }

        public int Port
        {
            get { return FPort; }
            set { FPort = value; }
        }

        public int receivedDataLines
        {
            get { return ReceivedDataQueue.Count; }
        }

        public event TMoBaSRCPSocketDisConDel OnTCPClientConnectEvent;
        public event TMoBaSRCPSocketDisConDel OnTCPClientDisconnectEvent;


        private static bool validateIP(string strIPAddressField)
        {
            if (regIP.IsMatch(strIPAddressField))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The host must be a dotted IPv4 address or "localhost" in any letter case, and any other
        /// name is refused with a message box instead of being resolved. The port must lie from 1
        /// to 65535. The connect call blocks, and on success Connected is set, the connect event
        /// fires and the first asynchronous receive starts. Each failure shows a message and closes
        /// the socket that was created before the checks.
        /// </summary>
        public virtual void Connect(int ATimeout)
        {
            try
            {
                // Lines left from an earlier connection are not answers on this one.
                ReceivedDataQueue.Clear();
                receivedStr = "";
                // Create the socket instance
                socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                // Cet the remote IP address
                IPAddress ip;
                if (validateIP(FHost))
                {
                    ip = IPAddress.Parse(FHost);
                }
                else
                {
                    switch (FHost.ToLower())
                    {
                        case "localhost":
                            ip = IPAddress.Parse("127.0.0.1");
                            break;

                        default:
                            MessageBox.Show("No correct Host IP Address!");
                            FConnected = false;
                            socket.Close();
                            return;
                    }
                }

                // Create the end point
                if (FPort <= 0 || FPort > 65535)
                {
                    MessageBox.Show("No valid port number!");
                    FConnected = false;
                    socket.Close();
                    return;
                }

                IPEndPoint ipEnd = new IPEndPoint(ip, FPort);
                // Connect to the remote host
                socket.Connect(ipEnd);
                // Watch for data
                FConnected = true;

                // The connect event fires before the first receive is started, so its handlers run
                // before any line can be queued.
                DoConnect(socket);
                WaitForData();
            }
            catch (SocketException se)
            {
                MessageBox.Show(se.Message);
                FConnected = false;
                socket.Close();
            }
        }

        /// <summary>
        /// Each receive gets a new SocketPacket with its own 1024-byte buffer. The callback calls
        /// this method again after every buffer, so one receive is pending at a time.
        /// </summary>
        private void WaitForData()
        {
            try
            {
                if (pfnCallBack == null)
                {
                    pfnCallBack = new AsyncCallback(OnDataReceived);
                }
                SocketPacket theSocPkt = new SocketPacket(socket);
                theSocPkt.currentSocket = socket;
                //  begin receiving the data from the remote host
                socket.BeginReceive(theSocPkt.dataBuffer, 0,
                    theSocPkt.dataBuffer.Length,
                    SocketFlags.None, pfnCallBack, theSocPkt);
            }
            catch (SocketException se)
            {
                MessageBox.Show(se.Message);
            }
        }

        /// <summary>
        /// Runs on the thread that completes the receive, not on the thread that called Connect.
        /// </summary>
        private void OnDataReceived(IAsyncResult asyn)
        {
            try
            {
                SocketPacket theSockId = (SocketPacket)asyn.AsyncState;
                int iRx = theSockId.currentSocket.EndReceive(asyn);
                // A 0-byte receive means the peer closed the connection: reading stops here and
                // the disconnect is reported once, unless a new connection has already replaced
                // that socket.
                if (iRx == 0)
                {
                    if (FConnected && theSockId.currentSocket == socket)
                    {
                        FConnected = false;
                        DoDisconnected(theSockId.currentSocket);
                    }
                    return;
                }
                if (iRx > 0)
                {
                    // The extra char slot stays '\0' and TrimEnd below strips it. UTF-8 yields no
                    // more chars than bytes, so iRx slots hold the decoded text.
                    char[] chars = new char[iRx + 1];
                    Decoder d = Encoding.UTF8.GetDecoder();
                    d.GetChars(theSockId.dataBuffer, 0, iRx, chars, 0);
                    string answer = new string(chars);
                    receivedStr += answer;

                    receivedStr = receivedStr.TrimEnd('\0');

                    if (receivedStr.Contains("\n"))
                    {
                        char[] separator = { '\n' };

                        // Every complete line is queued; the text after the last newline waits
                        // for the rest of its line. Pieces of length 0 or 1 are dropped. For
                        // example, "a\r\nbc" queues "a\r" and keeps "bc". A bare "\r" left by a
                        // CRLF ending is dropped.
                        string[] strSplit = receivedStr.Split(separator);
                        for (int i = 0; i < strSplit.Length - 1; i++)
                        {
                            if (strSplit[i].Length > 1)
                            {
                                ReceivedDataQueue.Enqueue(strSplit[i]);
                            }
                        }
                        // The last piece is "" when the text ended with '\n', which clears the
                        // remainder.
                        receivedStr = strSplit[strSplit.Length - 1];
                    }
                }

                // Re-arming after each buffer keeps the loop going, and the 0-byte return above is
                // its only exit without an exception.
                WaitForData();
            }
            catch (ObjectDisposedException)
            {
                // Closing the socket while a receive is pending, as Disconnect does, raises this
                // exception, and the receive loop stops here without reporting anything.
                Debugger.Log(0, "1", "\nOnDataReceived: Socket has been closed\n");
            }
            catch (SocketException se)
            {
                MessageBox.Show(se.Message);
            }
        }

        /// <summary>
        /// FConnected is cleared before closing, so a 0-byte receive during the close does not
        /// report a second disconnect. The event fires only when both the client and the socket
        /// were still connected.
        /// </summary>
        public virtual void Disconnect()
        {
            bool wasConnected = FConnected;
            FConnected = false;
            if (socket != null && socket.Connected)
            {
                socket.Close();
                if (wasConnected)
                    DoDisconnected(socket);
            }
        }

        /// <summary>
        /// Dequeues until a non-empty line appears and returns "" when the queue runs empty,
        /// without ever blocking.
        /// </summary>
        public string ReadLn()
        {
            string retS = "";
            while (ReceivedDataQueue.Count > 0)
            {
                retS = (string)ReceivedDataQueue.Dequeue();
                if (retS != "")
                    break;
            }
            return retS;
        }

        /// <summary>
        /// Encodes the text as ASCII, so every non-ASCII character is sent as '?'. Without a
        /// connected socket the text is dropped with no error.
        /// </summary>
        public void Write(string S)
        {
            Byte[] SendingBytes = Encoding.ASCII.GetBytes(S);
            if (socket != null && socket.Connected)
            {
                socket.Send(SendingBytes);
            }
        }

        public void WriteLn(string S)
        {
            Write(S + "\n");
        }


        protected void DoDisconnected(Socket sock)
        {
            if (OnTCPClientDisconnectEvent != null)
            {
                OnTCPClientDisconnectEvent(sock);
            }
        }

        protected void DoConnect(Socket sock)
        {
            if (OnTCPClientConnectEvent != null)
            {
                OnTCPClientConnectEvent(sock);
            }
        }


    }

    /// <summary>
    /// Adds the SRCP handshake and session handling on top of the line client.
    /// </summary>
    public class TSRCPBaseClient : TTCPClient
    {
        //generic client lib stuff
        private const int NrOfCommandVersions = 3;
        private bool FLogEnabled;
        /// <summary>
        /// Versions the server offers. The welcome overwrites entries from index 0, and slots past
        /// the server's count keep the defaults set in the constructor.
        /// </summary>
        private readonly TSRCPCommandVersion[] FServerVersions = new TSRCPCommandVersion[NrOfCommandVersions];

        private TSRCPClientMode FClientMode = TSRCPClientMode.cmCommand;
        private string FResponse = "";
        /// <summary>
        /// A value of -1 means no session, and DoDisconnect sends a termination only when this
        /// field holds another value.
        /// </summary>
        private long FSessionID = -1;
        protected TSRCPCommandVersion FVersion = TSRCPCommandVersion.cv082;

        public TSRCPBaseClient()
        {
            FServerVersions[0] = TSRCPCommandVersion.cv073;
            FServerVersions[1] = TSRCPCommandVersion.cv082;
            FServerVersions[2] = TSRCPCommandVersion.cvUnknown;
            FSessionID = -1;
            FLogEnabled = false;
            FClientMode = TSRCPClientMode.cmCommand;
            FVersion = TSRCPCommandVersion.cv082;
            Port = 4303; //SRCP-Default
        }

        public TSRCPClientMode ClientMode
        {
            get { return FClientMode; }
            set { SetClientMode(value); }
        }

        public long SessionID
        {
            get { return FSessionID; }
        }

        public string Response
        {
            get { return FResponse; }
        }

        public bool LogEnabled
        {
            get { return FLogEnabled; }
            set { FLogEnabled = value; }
        }

        public TSRCPCommandVersion Version
        {
            get { return FVersion; }
            set { SetVersion(value); }
        }

        /********************************  Log  ********************************/

        public event TMoBaSRCPLogDel OnLogEvent;
        public event EventHandler OnErrorEvent;


        /// <summary>
        /// Sleeps in 10 ms steps until at least interval milliseconds have passed on the Stopwatch,
        /// so pause(100) returns after about 100 to 110 ms. msDivisor is the number of ticks per
        /// millisecond.
        /// </summary>
        private void pause(long interval)
        {
            double msDivisor = Stopwatch.Frequency/1000;
            long currentTime = Stopwatch.GetTimestamp();

            do
            {
                Thread.Sleep(10);
            } while (((Stopwatch.GetTimestamp() - currentTime)/msDivisor) < interval);
        }

        /// <summary>
        /// Reads the first line the server sends. A reply that parses but is not a welcome is
        /// accepted with no change. An empty reply after five seconds, or an error reply, throws
        /// and so aborts Connect.
        /// </summary>
        private void ReceiveWelcome()
        {
            var cmd = new TSRCPCmd {SRCPVersion = FVersion};
            if (ReceiveAnswer(cmd))
            {
                if (cmd.CommandType == TSRCPCommandType.ctWelcome)
                {
                    FGreetingText = cmd.DevWelcome.Welcome;
                    FGreetingText += cmd.DevWelcome.Info;
                    for (int version = 0; version < cmd.DevWelcome.VersionCount; version++)
                        FServerVersions[version] = cmd.DevWelcome.GetVersions(version);
                }
            }
            else
                throw new Exception("invalid welcome string");
        }

        /// <summary>
        /// The requested version must match one of the three entries in FServerVersions, otherwise
        /// this throws. For example, a welcome listing only one version replaces only index 0, so
        /// cv082 at index 1 still passes. The reply to the version command is read but not checked.
        /// </summary>
        private void SetUsedVersion()
        {
            bool VersionOK = false;
            foreach (TSRCPCommandVersion t in FServerVersions)
            {
                if (FVersion == t)
                {
                    VersionOK = true;
                    break;
                }
            }
            if (VersionOK)
            {
                var cmd = new TSRCPCmd
                              {
                                  SRCPVersion = FVersion,
                                  DeviceGroup = TSRCPDeviceGroup.dgHandshake,
                                  CommandType = TSRCPCommandType.ctSetVersion
                              };
                cmd.DevHandshake.Version = FVersion;
                SendCommand(cmd);
                pause(100);
                ReceiveAnswer(cmd);
            }
            else
                throw new Exception("unsupported version");
        }

        /// <summary>
        /// Sends the mode chosen by ClientMode, and any mode other than command or info goes out as
        /// the invalid mode. The reply is read but not checked.
        /// </summary>
        private void SetConnectionMode()
        {
            var cmd = new TSRCPCmd();

            try
            {
                cmd.SRCPVersion = FVersion;
                cmd.DeviceGroup = TSRCPDeviceGroup.dgHandshake;
                cmd.CommandType = TSRCPCommandType.ctSetMode;
                switch (ClientMode)
                {
                    case TSRCPClientMode.cmCommand:
                        cmd.DevHandshake.Mode = TSRCPConnectionModeType.cmtCommand;
                        break;
                    case TSRCPClientMode.cmInfo:
                        cmd.DevHandshake.Mode = TSRCPConnectionModeType.cmtInfo;
                        break;
                    default:
                        cmd.DevHandshake.Mode = TSRCPConnectionModeType.cmtInvalid;
                        break;
                }
                SendCommand(cmd);
                pause(100);
                ReceiveAnswer(cmd);
            }
            finally
            {
                cmd = null;
            }
        }

        /// <summary>
        /// Last handshake step: the session ID is kept only for an OK reply type, otherwise the
        /// client disconnects and throws. If the connection is already gone, ReceiveAnswer sets the
        /// type to ctETempProhibited, which takes the refusal path.
        /// </summary>
        private void StartClient()
        {
            TSRCPCmd cmd = new TSRCPCmd
                               {
                                   SRCPVersion = FVersion,
                                   DeviceGroup = TSRCPDeviceGroup.dgHandshake,
                                   CommandType = TSRCPCommandType.ctGo
                               };
            SendCommand(cmd);
            pause(100);
            ReceiveAnswer(cmd);
            if (cmd.CommandType == TSRCPCommandType.ctCmdOK || cmd.CommandType == TSRCPCommandType.ctCmdOKGo)
                FSessionID = cmd.DevHandshake.SessionID;
            else
            {
                Disconnect();
                throw new Exception("Client refused connection");
            }
        }

        /********************************  Get / Set Methods  ********************************/

        protected void SetClientMode(TSRCPClientMode Value)
        {
            // The mode is sent during the handshake, so any change while connected is ignored.
            if (!Connected)
                FClientMode = Value;
        }

        protected virtual void SetVersion(TSRCPCommandVersion Value)
        {
            FVersion = Value;
        }

        /********************************  Funktions  ********************************/

        /// <summary>
        /// send a srcp command
        /// </summary>
        /// <param name="Cmd"></param>
        public void SendCommand(TSRCPCmd Cmd)
        {
            // A command already marked as an error raises OnErrorEvent and is not sent. While
            // disconnected, only a log line is written.
            if (Cmd.IsErrorCmd())
            {
                DoError();
            }
            else
            {
                if (Connected)
                {
                    String TestString = Cmd.Command;
                    DoLog("Snd: " + TestString);
                    WriteLn(TestString);
                }
                else
                {
                    DoLog("Err: not connected");
                }
            }
        }

        /// <summary>
        /// receive a srcp answer and store it in a srcp command
        /// </summary>
        /// <param name="Cmd"></param>
        /// <returns></returns>
        public bool ReceiveAnswer(TSRCPCmd Cmd)
        {
            bool Result;

            // Waits up to 5000 ms for one line and parses it into Cmd. When not connected, it
            // marks Cmd as ctETempProhibited and returns false without reading.
            if (Connected)
            {
                String Response = ReadLnWait(5000);
                Result = DoReceiveAnswer(Cmd, Response);
            }
            else
            {
                Cmd.CommandType = TSRCPCommandType.ctETempProhibited;
                DoLog("Err: " + Cmd.Command);
                Result = false;
            }
            return Result;
        }

        /// <summary>
        /// ToArray takes a snapshot, so the receive callback can keep enqueuing while the lines are
        /// logged.
        /// </summary>
        private void LogDataQueue(String Aanswer)
        {
            Log.LogList.Add(Aanswer + " " + this.ToString() + " Queue: " + "\n");
            if (ReceivedDataQueue.Count > 0)
            {
                object[] o = ReceivedDataQueue.ToArray();
                foreach (object answer in o)
                {
                    Log.LogList.Add("## " + answer + "\n");
                }
            }
            else
            {
                Log.LogList.Add("No Items");
            }
        }

        /********************************  Events  ********************************/
        public override void Connect(int ATimeout)
        {
            // The four handshake steps must run in this order, because each one sends one command
            // and waits for its reply line. Any exception ends in Disconnect, including the one
            // ReceiveWelcome throws when the TCP connect failed, so a failed handshake leaves the
            // client disconnected.
            base.Connect(ATimeout);
            pause(100);
            try
            {
                ReceiveWelcome();
                SetUsedVersion();
                SetConnectionMode();
                StartClient();
            }
            catch
            {
                Disconnect();
            }
        }

        public override void Disconnect()
        {
            // The session is terminated while the socket is still open, because closing first
            // would leave no connection to send the termination on.
            DoDisconnect(null);
            base.Disconnect();
        }

        internal void DoLog(String S)
        {
            if ((FLogEnabled) && (OnLogEvent != null))
            {
                OnLogEvent(S);
            }
        }

        private void DoError()
        {
            if (OnErrorEvent != null)
            {
                OnErrorEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// The raw line is kept in Response even when empty. An empty line, which means a read
        /// timed out, returns false without touching Cmd. An unparsable line turns Cmd's group into
        /// dgInvalid before the error check.
        /// </summary>
        protected bool DoReceiveAnswer(TSRCPCmd Cmd, String S)
        {
            bool Result = false;

            FResponse = S;
            if (S != "")
            {
                if (!Cmd.ExamineAnswer(S))
                    Cmd.DeviceGroup = TSRCPDeviceGroup.dgInvalid;
                if (Cmd.IsErrorCmd())
                {
                    DoError();
                }
                else
                {
                    Result = true;
                }
            }
            return Result;
        }

        /// <summary>
        /// Sends a session termination, waits up to 2000 ms for the reply and ignores its result.
        /// FSessionID returns to -1 even if sending throws, so the termination is tried only once
        /// per session.
        /// </summary>
        protected virtual void DoDisconnect(object sender)
        {
            if (FSessionID != -1)
            {
                var cmd = new TSRCPCmd();
                try
                {
                    cmd.SRCPVersion = FVersion;
                    cmd.DeviceGroup = TSRCPDeviceGroup.dgSession;
                    cmd.CommandType = TSRCPCommandType.ctTerm;
                    cmd.DevSession.SessionID = SessionID;
                    SendCommand(cmd);
                    String S = ReadLnWait(2000);
                    DoReceiveAnswer(cmd, S);
                }
                finally
                {
                    FSessionID = -1;
                }
            }
        }

        /// <summary>
        /// Polls ReadLn for up to ATimeout milliseconds, sleeping 1 ms between polls. It returns
        /// "" if nothing arrives in that time.
        /// </summary>
        internal String ReadLnWait(int ATimeout)
        {
            long start = Stopwatch.GetTimestamp();
            String readLn = ReadLn();
            while (readLn.Length == 0 && (Stopwatch.GetTimestamp() - start) * 1000 / Stopwatch.Frequency < ATimeout)
            {
                Thread.Sleep(1);
                readLn = ReadLn();
            }
            return readLn;
        }
    }

    /// <summary>
    /// Forces command mode before connecting, because the mode cannot change once connected.
    /// </summary>
    public class TSRCPCommandClient : TSRCPBaseClient
    {
        public override void Connect(int ATimeout)
        {
            if (!Connected)
                SetClientMode(TSRCPClientMode.cmCommand);
            base.Connect(ATimeout);
        }
    }

    /// <summary>
    /// A reader thread takes each line from the queue and routes it to registered device groups.
    /// </summary>
    public class TSRCPInfoClient : TSRCPBaseClient
    {
        /// <summary>
        /// One command object is parsed anew for every received line and passed to the groups.
        /// SetVersion keeps its version in step with the client.
        /// </summary>
        private readonly TSRCPCmd FCmd;
        private TSRCPInfoReadThreadObject FInfoThreadObj;
        private readonly ArrayList FDeviceGroups = new ArrayList();

        public TSRCPInfoClient()
        {
            FCmd = new TSRCPCmd {SRCPVersion = FVersion};
        }

        /// <summary>
        /// Empty override, so the info connection sends no session termination when it disconnects.
        /// </summary>
        protected override void DoDisconnect(object sender)
        {
        }

        protected override void SetVersion(TSRCPCommandVersion Value)
        {
            base.SetVersion(Value);
            FCmd.SRCPVersion = Version;
        }

        public void RegisterDeviceGroup(TSRCPBaseDeviceGroup DeviceGroup)
        {
            lock (FDeviceGroups)
                FDeviceGroups.Add(DeviceGroup);
        }

        public void UnregisterDeviceGroup(TSRCPBaseDeviceGroup DeviceGroup)
        {
            lock (FDeviceGroups)
                FDeviceGroups.Remove(DeviceGroup);
        }

        /// <summary>
        /// Parses the reader thread's current line into FCmd under HelperClass.LockThis. The reader
        /// already holds that lock, and Monitor locks are re-entrant, so the nesting does not
        /// block. Lock messages are routed by the group that was locked, all others by their own
        /// group. Each registered group of that kind then receives FCmd when its event mode accepts
        /// the bus: semAll takes every bus, semExact and semBus need an equal bus, and any other
        /// mode takes none.
        /// </summary>
        public void DoDataReceive()
        {
            TSRCPDeviceGroup ADeviceGroup;

            lock (HelperClass.LockThis)
            {
                DoReceiveAnswer(FCmd, FInfoThreadObj.RecvData);
            }

            if (FCmd.DeviceGroup == TSRCPDeviceGroup.dgLock)
                ADeviceGroup = FCmd.DevLock.LockDevGroup;
            else
                ADeviceGroup = FCmd.DeviceGroup;

            // Groups that register or unregister on another thread wait until the message is handed on.
            lock (FDeviceGroups)
            for (int DeviceCount = 0; DeviceCount < FDeviceGroups.Count; DeviceCount++)
            {
                var DeviceGroup = (TSRCPBaseDeviceGroup) FDeviceGroups[DeviceCount];
                if (DeviceGroup.DeviceGroup == ADeviceGroup)
                {
                    bool busMatch;
                    switch (DeviceGroup.EventMode)
                    {
                        case TSRCPEventMode.semExact:
                            busMatch = DeviceGroup.Bus == FCmd.Bus;
                            break;
                        case TSRCPEventMode.semBus:
                            busMatch = DeviceGroup.Bus == FCmd.Bus;
                            break;
                        case TSRCPEventMode.semAll:
                            busMatch = true;
                            break;
                        default:
                            busMatch = false;
                            break;
                    }
                    if (busMatch)
                    {
                        DeviceGroup.SetDataAnswer(FCmd);
                    }
                }
            }
        }

        public override void Disconnect()
        {
            // The reader thread is joined before the socket closes, so no DoDataReceive runs after
            // shutdown starts. The groups of the ended session receive nothing more.
            if (FInfoThreadObj != null)
                FInfoThreadObj.Stopp();
            base.Disconnect();
            FInfoThreadObj = null;
            FDeviceGroups.Clear();
        }


        /// <summary>
        /// The reader thread starts only if the whole handshake left the client connected, so a
        /// failed Connect starts no thread.
        /// </summary>
        public override void Connect(int ATimeout)
        {
            if (!Connected)
                SetClientMode(TSRCPClientMode.cmInfo);
            base.Connect(ATimeout);
            if (Connected)
            {
                FInfoThreadObj = new TSRCPInfoReadThreadObject(this);
                FInfoThreadObj.Start();
            }
        }
    }

    /// <summary>
    /// Reader thread that polls the client's queue every 10 ms and calls DoDataReceive for each
    /// non-empty line.
    /// </summary>
    internal class TSRCPInfoReadThreadObject
    {
        protected Thread FInfoThread;
        private readonly TSRCPInfoClient FClient;
        /// <summary>
        /// Set by Stopp and checked once per loop pass, so a stop waits at most one pass.
        /// </summary>
        private bool StopRequested;
        /// <summary>
        /// Holds the last line read, which DoDataReceive parses through RecvData.
        /// </summary>
        private String FRecvData = "";

        public TSRCPInfoReadThreadObject(TSRCPInfoClient AClient)
        {
            FClient = AClient;
            StopRequested = false;
            FInfoThread = new Thread(StartThread);
        }

        public Thread getThread
        {
            get { return FInfoThread; }
        }

        public System.Threading.ThreadState state
        {
            // Reports Unstarted once Stopp has cleared the thread.
            get
            {
                if (FInfoThread != null)
                    return FInfoThread.ThreadState;
                else
                    return System.Threading.ThreadState.Unstarted;
            }
        }

        public String RecvData
        {
            get { return FRecvData; }
        }

        public void Start()
        {
            StopRequested = false;
            FInfoThread.Start();
        }

        public void Stopp()
        {
            StopRequested = true;
            FInfoThread.Join();
            FInfoThread = null;
        }

        public void StartThread()
        {
            // The loop also ends when the client reports disconnected, for example after the
            // server closed the connection.
            while ((!StopRequested) && FClient.Connected)
            {
                if (FClient != null)
                {
                    FRecvData = FClient.ReadLn();
                    if (FRecvData != "")
                    {
                        lock (HelperClass.LockThis)
                        {
                            FClient.DoDataReceive();
                        }
                    }
                }

                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Writes a snapshot of the client's queue to Log.LogList.
        /// </summary>
        private void LogDataQueue()
        {
            Log.LogList.Add("InfoClient Queue: \n");
            if (FClient.ReceivedDataQueue.Count > 0)
            {
                object[] o = FClient.ReceivedDataQueue.ToArray();
                foreach (object answer in o)
                {
                    Log.LogList.Add("**  " + answer);
                }
            }
        }
    }
}
