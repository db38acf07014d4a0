using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MoBaSRCP
{
    /// <summary>
    /// Holds one SRCP line, either as a command sent to the server or as an answer received from
    /// it, and converts between the text form and its parts: command type, bus, device group,
    /// timestamp, response code and the device-specific data points.
    /// </summary>
    public class TSRCPCmd
    {
        /// <summary>
        /// One slot per device group, indexed by the group's enum value; the constructor fills the
        /// slots it knows and GetDevices returns null for an index past the end.
        /// </summary>
        readonly TSRCPBaseDevice[] FDevices = new TSRCPBaseDevice[13];
        private int FBus;
        private TSRCPCommandType FCommandType = TSRCPCommandType.ctInvalid;
        private TSRCPCommandClass FCommandClass;
        private string FDataString = "";
        private TSRCPDeviceGroup FDeviceGroup = TSRCPDeviceGroup.dgInvalid;
        private int FDPPosition;
        private int FResponseCode;
        /// <summary>
        /// The tables map command types to response codes and texts per protocol version, so
        /// FSRCPVersion must be a valid table index whenever a code is looked up.
        /// </summary>
        private readonly TSRCPTabls FSRCPTabls = new TSRCPTabls();
        private TSRCPCommandVersion FSRCPVersion = TSRCPCommandVersion.cvUnknown;
        /// <summary>
        /// The syntax row for the current version, device group and command type; it is recomputed
        /// whenever one of those three changes, and null means no row matches.
        /// </summary>
        private TCmdSyntax FSyntaxLine;
        private TSRCPTimeStamp FTimeStamp;

        /// <summary>
        /// Die Eigenschaft Bus liefert die Nummer des Bus, auf das der akuelle Befehl angewendet werden soll.
        /// </summary>
        public int Bus
        {
            get => FBus;
            set => FBus = value;
        }

        /// <summary>
        /// Die Eigenschaft Command liefert den aktullen SRCP Befehl.
        /// </summary>
        public string Command => GetCommand();

        /// <summary>
        /// Die Eigenschaft CommandClass liefert die Klasse der Bestätigung (OK/Error) des aktullen Befehls.
        /// </summary>
        public TSRCPCommandClass CommandClass => FCommandClass;

        /// <summary>
        /// Die Eigenschaft CommandType liefert den aktullen Befehlstyp.
        /// </summary>
        public TSRCPCommandType CommandType
        {
            get => FCommandType;
            set => SetCommandType(value);
        }

        public string SCommandType => GetSCommandType();

        /// <summary>
        /// Die Eigenschaft DevAddress liefert die Adresse auf dem gewählten Bus (Lok- oder Accessoiredecoderadresse) 
        /// des aktuellen Befehls.
        /// </summary>
        public int DevAddress { get; set; }

        /// <summary>
        /// Die Eigenschaft DevFeedback liefert den Befehlsteil des Gruppe FEEDBACK (EGM). Dieser Teil enthält alle
        /// expizit zulässigen Werte einer Antwort bzw. die für das Kommando zulässigen Werte einer Anforderung.
        /// </summary>
        public TSRCPDeviceFeedback DevFeedback => GetDevFeedback();

        /// <summary>
        /// Die Eigenschaft DevAccessoire liefert den Befehlsteil des Gruppe ACCESSOIRE (GA). Dieser Teil enthält alle
        /// expizit zulässigen Werte einer Antwort bzw. die für das Kommando zulässigen Werte einer Anforderung.
        /// </summary>
        public TSRCPDeviceAccessoire DevAccessoire => GetDevAccessoire();

        /// <summary>
        /// Die Eigenschaft DevLoco liefert den Befehlsteil des Gruppe LOCO (GL). Dieser Teil enthält alle
        /// expizit zulässigen Werte einer Antwort bzw. die für das Kommando zulässigen Werte einer Anforderung.
        /// </summary>
        public TSRCPDeviceLoco DevLoco => GetDevLoco();

        /// <summary>
        /// Die Eigenschaft DevServiceMode liefert den Befehlsteil des Gruppe SERVICE-MODE (RST). Dieser Teil enthält alle
        /// expizit zulässigen Werte einer Antwort bzw. die für das Kommando zulässigen Werte einer Anforderung.
        /// </summary>
        public TSRCPDeviceServiceMode DevServiceMode => GetDevServiceMode();

        /// <summary>
        /// Die Eigenschaft DevLock liefert den Befehlsteil des Gruppe LOCK (AS). Dieser Teil enthält alle
        /// expizit zulässigen Werte einer Antwort bzw. die für das Kommando zulässigen Werte einer Anforderung.
        /// </summary>
        public TSRCPDeviceLock DevLock => GetDevLock();

        /// <summary>
        /// Die Eigenschaft DevPower liefert den Befehlsteil des Gruppe POWER (Strom). Dieser Teil enthält alle
        /// expizit zulässigen Werte einer Antwort bzw. die für das Kommando zulässigen Werte einer Anforderung.
        /// </summary>
        public TSRCPDevicePower DevPower => GetDevPower();

        /// <summary>
        /// Die Eigenschaft DevTime liefert den Befehlsteil des Gruppe TIME (Zeit). Dieser Teil enthält alle
        /// expizit zulässigen Werte einer Antwort bzw. die für das Kommando zulässigen Werte einer Anforderung.
        /// </summary>
        public TSRCPDeviceTime DevTime => GetDevTime();

        /// <summary>
        /// Die Eigenschaft DevSession liefert den Befehlsteil des Gruppe SESSION (SZ), Sitzung. Dieser Teil enthält alle
        /// expizit zulässigen Werte einer Antwort bzw. die für das Kommando zulässigen Werte einer Anforderung.
        /// </summary>
        public TSRCPDeviceSession DevSession => GetDevSession();

        /// <summary>
        /// Die Eigenschaft DevDescription liefert den Befehlsteil des Gruppe DESCRIPTION (BS) Beschreibung. Dieser Teil enthält alle
        /// expizit zulässigen Werte einer Antwort bzw. die für das Kommando zulässigen Werte einer Anforderung.
        /// </summary>
        public TSRCPDeviceDescription DevDescription => GetDevDescription();

        /// <summary>
        /// Die Eigenschaft DevServer liefert den Befehlsteil des Gruppe SERVER (SV). Dieser Teil enthält alle
        /// expizit zulässigen Werte einer Antwort bzw. die für das Kommando zulässigen Werte einer Anforderung.
        /// </summary>
        public TSRCPDeviceServer DevServer => GetDevServer();

        /// <summary>
        /// Die Eigenschaft DevHandshake liefert den Befehlsteil der Gruppe Handshake (SET).
        /// Dieser Teil enthält alle expizit zulässigen Werte einer Antwort bzw. die für den Handshake zulässigen Werte.
        /// </summary>
        public TSRCPDeviceHandshake DevHandshake => GetDevHandshake();

        /// <summary>
        /// Die Eigenschaft DevWelcome liefert den Befehlsteil der Gruppe WELCOME (GO).
        /// Dieser Teil enthält alle expizit zulässigen Werte einer Antwort bzw. die für die Initialisierung zulässigen Werte.
        /// </summary>
        public TSRCPDeviceWelcome DevWelcome => GetDevWelcome();

        public string SAnswerType => GetSAnswerType();

        /// <summary>
        /// Die Eigenschaft DeviceGroup liefert den Typ der aktuellen Gruppe.
        /// </summary>
        public TSRCPDeviceGroup DeviceGroup
        {
            get => FDeviceGroup;
            set => SetDeviceGroup(value);
        }

        /// <summary>
        /// Die Eigenschaft SDeviceGroup liefert die aktuelle Gruppe als Text.
        /// </summary>
        public string SDeviceGroup => GetSDeviceGroup();

        /// <summary>
        /// Die Eigenschaft DataString liefert den kompletten SRCP Befehl als Text.
        /// </summary>
        public string DataString
        {
            get => FDataString;
            set => FDataString = value;
        }

        /// <summary>
        /// Die Eigenschaft ResponseCode liefert den 3-stelligen Code einer beim Antwort (Info Message . oder OK, oder Fehler ERROR).
        /// </summary>
        public int ResponseCode
        {
            get => FResponseCode;
            set => FResponseCode = value;
        }

        /// <summary>
        /// Die Eigenschaft SRCPVersion liefert die Version des aktuellen SRCP Befehls.
        /// </summary>
        public TSRCPCommandVersion SRCPVersion
        {
            get => FSRCPVersion;
            set => SetSRCPVersion(value);
        }

        /// <summary>
        /// Die Eigenschaft STimeStamp liefert den im aktuellen SRCP Befehl enthaltenen Zeitstempel als Text.
        /// </summary>
        public string STimeStamp => GetSTimeStamp();

        /// <summary>
        /// Die Eigenschaft TimeStamp liefert den im aktuellen SRCP Befehl enthaltenen Zeitstempel als Zahl.
        /// </summary>
        public TSRCPTimeStamp TimeStamp
        {
            get => FTimeStamp;
            set => FTimeStamp = value;
        }

        /// <summary>
        /// Die Eigenschaft DPPosition liefert die aktuelle Position in der Befehlszeile während der Interpretation.
        /// </summary>
        public int DPPosition
        {
            get => FDPPosition;
            set => FDPPosition = value;
        }

        public TSRCPTabls SRCPTabls => FSRCPTabls;

        /// <summary>
        /// Every device receives this command as its owner, so all devices share the bus, version
        /// and device group held here.
        /// </summary>
        public TSRCPCmd()
        {
            FDevices[(int)TSRCPDeviceGroup.dgFeedback] = new TSRCPDeviceFeedback(this);
            FDevices[(int)TSRCPDeviceGroup.dgAccessoire] = new TSRCPDeviceAccessoire(this);
            FDevices[(int)TSRCPDeviceGroup.dgLoco] = new TSRCPDeviceLoco(this);
            FDevices[(int)TSRCPDeviceGroup.dgServiceMode] = new TSRCPDeviceServiceMode(this);
            FDevices[(int)TSRCPDeviceGroup.dgLock] = new TSRCPDeviceLock(this);
            FDevices[(int)TSRCPDeviceGroup.dgPower] = new TSRCPDevicePower(this);
            FDevices[(int)TSRCPDeviceGroup.dgTime] = new TSRCPDeviceTime(this);
            FDevices[(int)TSRCPDeviceGroup.dgSession] = new TSRCPDeviceSession(this);
            FDevices[(int)TSRCPDeviceGroup.dgDescription] = new TSRCPDeviceDescription(this);
            FDevices[(int)TSRCPDeviceGroup.dgServer] = new TSRCPDeviceServer(this);
            FDevices[(int)TSRCPDeviceGroup.dgHandshake] = new TSRCPDeviceHandshake(this);
            FDevices[(int)TSRCPDeviceGroup.dgWelcome] = new TSRCPDeviceWelcome(this);
            // The timestamp object is created here and only its value is replaced later, so
            // STimeStamp never sees a null timestamp.
            FTimeStamp = new TSRCPTimeStamp();
        }

        /// <summary>
        /// Picks the first table row whose command type matches. Only types below 24 (commands,
        /// info and confirmations) have syntax rows; errors are formatted by ErrorCommand instead.
        /// </summary>
        private void SelectSyntaxLine()
        {
            FSyntaxLine = null;
            if (FSRCPTabls.VersionInfos[(int)FSRCPVersion].Tables != null)
            {
                TCmdSyntax[] P = FSRCPTabls.VersionInfos[(int)FSRCPVersion].Tables[(int)FDeviceGroup].Table;
                if (P != null && (int)FCommandType < 24)
                {
                    // The loop stops at the first match, so if a table holds duplicate rows for
                    // one type, only the first of them is used.
                    foreach (TCmdSyntax Ch in P.Where(Ch => Ch.CmdType == FCommandType))
                    {
                        FSyntaxLine = Ch;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Builds an error answer from the error table. The table index is the command type minus
        /// 24, so this is only valid for error types; an answer carries its timestamp in front of
        /// the code.
        /// </summary>
        private void ErrorCommand(TSRCPString S)
        {
            if (FCommandClass == TSRCPCommandClass.ccAnswer)
            {
                S.Add(STimeStamp);
            }
            // Example: command type 26 reads row 2 of the error table.
            int I = (int)FCommandType - 24;
            S.Add(FSRCPTabls.ErrorCommandTypes[I].RespCode[(int)FSRCPVersion]);
            S.Add(SCommandType);
            S.Add(FSRCPTabls.ErrorCommandTypes[I].Desc);
        }

        /// <summary>
        /// Builds an OK answer from the stored response code rather than looking it up, so a code
        /// read from the server is written back unchanged.
        /// </summary>
        private void ConfirmationCommand(TSRCPString S)
        {
            if (FCommandClass == TSRCPCommandClass.ccAnswer)
            {
                S.Add(STimeStamp);
            }
            S.Add(FResponseCode);
            S.Add(SCommandType);
            S.Add(FSRCPTabls.ConfirmationCommandTypes[(int)FCommandType - FSRCPTabls.ConfirmationCodeOffset].Desc);
        }

        /// <summary>
        /// Writes the data points of the selected syntax row in order. With no matching row, the
        /// command becomes invalid and is written as an error line instead.
        /// </summary>
        private void SyntaxCommand(TSRCPString S)
        {
            FDPPosition = 0;
            bool Cont = true;
            if (FSyntaxLine != null)
            {
                while (Cont)
                {
                    TSRCPDataPoint Dp = GetNextDataPoint();
                    if (TSRCPDataPoint.dpDummy != Dp)
                    {
                        GetDataPointString(Dp, S);
                    }
                    else
                    {
                        Cont = false;
                    }
                }
            }
            else
            {
                FCommandType = TSRCPCommandType.ctInvalid;
                ErrorCommand(S);
            }
        }

        /// <summary>
        /// Formats the current state as a protocol line. The device interpretation state is reset
        /// first so that each call walks the data points from the start.
        /// </summary>
        public string GetCommand()
        {
            TSRCPString S = new TSRCPString();
            InitInterpretation();
            if (IsErrorCmd())
            {
                ErrorCommand(S);
            }
            else
            {
                if (TSRCPCommandType.ctCmdOK == FCommandType)
                {
                    ConfirmationCommand(S);
                }
                else
                {
                    SyntaxCommand(S);
                }
            }
            return S.NewValue;
        }


        /// <summary>
        /// An answer begins with a numeric timestamp. When the first word parses as a number, it is
        /// stored and removed from s. When it does not, the line is treated as the welcome text and
        /// s is left as it was.
        /// </summary>
        private bool ExtractTimeStamp(ref string s)
        {
            bool Result = false;
            string[] Trenner = s.Split(' ');
            double value;
            // Versuche den ersten Abschnitt in eine Zahl umzuwandeln
            try
            {
                value = Convert.ToDouble(Trenner[0], CultureInfo.InvariantCulture);
                Result = true;
            }
            catch
            {
                value = 0;
            }
            // Falls Result==TRUE dann enthielt das Startticjet eine Zahl
            // und der erste Abschnitt ist kein ENM sondern ein Startticket
            if (Result == true)
            {
                FTimeStamp.TimeStampValue = value;
                s = s.Remove(0, Trenner[0].Length); // entferne Startticket aus Kommando
                s = s.Trim();
            }
            return Result;
        }


        /// <summary>
        /// Removes the first word from s and reads it as the three-digit response code, which also
        /// sets FResponseCode; the command type is then looked up from that code for the current
        /// version.
        /// </summary>
        private TSRCPCommandType ExtractCommandType(ref string s)
        {
            string Encm = s;
            string[] Trenner = Encm.Split(' ');
            s = s.Remove(0, Trenner[0].Length); // entferne ENM aus Kommando
            s = s.Trim();
            HelperClass.StrToSRCPInt(Trenner[0], ref FResponseCode);
            TSRCPCommandType TC = CodeToCommandType(FResponseCode);
            return TC;
        }


        //----- ExtractAnswerData ----------------------
        private bool ExtractAnswerData(ref string s)
        {
            bool Result = false;
            // The offset counts the data points already consumed in the syntax row: timestamp and
            // code, then the answer word, then bus and group.
            int Offset = 2;
            s = s.Trim();
            string[] Sp1 = s.Split(' ');
            s = s.Remove(0, Sp1[0].Length);
            if (SetDataPointString(TSRCPDataPoint.dpCommand, Sp1[0]))
            {
                Offset++;
                if (((int)FCommandType > 13) && ((int)FCommandType < 19))
                {
                    Offset += ExtractAnswerDeviceGroup(ref s);
                    Result = ExtractDataPoints(ref s, Offset);
                }
                else
                {
                    s = s.Trim();
                    if (s == "")
                    {
                        Result = (TSRCPCommandType.ctCmdOK == FCommandType);
                    }
                    else
                    {
                        DeviceGroup = TSRCPDeviceGroup.dgHandshake;
                        Result = ExtractDataPoints(ref s, Offset);
                    }
                }
            }
            else
            {
                // When the answer word does not match, the rest of the line is kept in DataString
                // so it can be inspected.
                FDataString = Sp1[0] + " " + s;
            }
            return Result;
        }

        /// <summary>
        /// Reads bus and device group and returns how many data points were used (1 or 2). When the
        /// bus cannot be read, the command becomes an error and the group is skipped.
        /// </summary>
        private int ExtractAnswerDeviceGroup(ref string s)
        {
            s = s.Trim();
            int Result = 0;
            string[] Sp2 = s.Split(' ');
            s = s.Remove(0, Sp2[0].Length);
            s = s.Trim();
            Result++;
            if (!SetDataPointString(TSRCPDataPoint.dpBusAddress, Sp2[0]))
            {
                InternalSetCommandType(TSRCPCommandType.ctEUnknownCommand);
            }
            if (!IsErrorCmd())
            {
                // This uses the second word of the split taken before the bus was removed, which
                // is still the group text.
                s = s.Remove(0, Sp2[1].Length);
                s = s.Trim();
                Result++;
                if (!SetDataPointString(TSRCPDataPoint.dpDevGroup, Sp2[1]))
                {
                    InternalSetCommandType(TSRCPCommandType.ctEUnknownValue);
                }
            }
            return Result;
        }
        //----- ExtractAnswerData ---------------------- #

        //----- ExtrFunction --------------------------+
        private int ExtractCommandDeviceGroup(ref string s)
        {
            int Result = -1;
            SetInvalid();
            string[] Sp1 = s.Split(' ');
            s = s.Remove(0, Sp1[0].Length);
            s = s.Trim();
            string Cmd = Sp1[0];
            TSRCPCommandType CT = CommandStringToCommandType(Cmd);
            // Values below 13 are command types; any other result means the word is not a known
            // command.
            if ((int)CT < 13)
            {
                // A one-word command such as GO has no second word.
                Cmd = Sp1.Length > 1 ? Sp1[1] : "";
                s = s.Remove(0, Cmd.Length);
                s = s.Trim();
                if (HelperClass.StrToSRCPInt(Cmd, ref FBus))
                {
                    Cmd = Sp1[2];
                    s = s.Remove(0, Sp1[2].Length);
                    s = s.Trim();
                    DeviceGroup = DevGroupStringToDeviceGroup(Cmd);
                    InternalSetCommandType(CT);
                    // Only the first ten device groups may be addressed by a bus command.
                    if ((int)FDeviceGroup < 10)
                    {
                        Result = 3;
                    }
                    else
                    {
                        InternalSetCommandType(TSRCPCommandType.ctInvalid);
                    }
                }
                else
                {
                    if ((CT == TSRCPCommandType.ctSet) || (CT == TSRCPCommandType.ctGo))
                    {
                        DeviceGroup = TSRCPDeviceGroup.dgHandshake;
                        InternalSetCommandType(CT);
                        s = Cmd + " " + s;
                        if (FCommandType != TSRCPCommandType.ctGo)
                        {
                            Result = 1;
                        }
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// An error answer keeps its text only when its first word is "ERROR"; any other text makes
        /// the command invalid.
        /// </summary>
        private bool ExtraktError(ref string s)
        {
            bool Result = false;
            string[] Sp1 = s.Split(' ');
            s = s.Remove(0, Sp1[0].Length);
            s = s.Trim();
            if (Sp1[0] == "ERROR")
            {
                FDataString = s;
                Result = true;
            }
            else
            {
                InternalSetCommandType(TSRCPCommandType.ctInvalid);
            }
            return Result;
        }
        //----- ExtrFunction -------------------------- #

        //----- ExtractDataPoints ----------------------
        private bool ExtractDataPoints(ref string s, int Offset)
        {
            bool Result = true;
            bool Cont = true;
            FDPPosition = Offset;
            if (FSyntaxLine != null)
            {
                while (Cont)
                {
                    TSRCPDataPoint Dp = GetNextDataPoint();
                    if (TSRCPDataPoint.dpDummy != Dp)
                    {
                        string Val;
                        if (Dp != TSRCPDataPoint.dpAddData)
                        {
                            string[] Sp1 = s.Split(' ');
                            s = s.Remove(0, Sp1[0].Length);
                            s = s.Trim();
                            Val = Sp1[0];
                        }
                        else  // data points ADD_DATA     
                        {  // restlichen String zuweisen               
                            Val = s;
                            s = "";
                        }
                        Result = SetDataPointString(Dp, Val);
                    }
                    if (Result == false || Dp == TSRCPDataPoint.dpDummy)
                    {
                        Cont = false;
                    }
                }
            }
            return Result;
        }
        //----- ExtractDataPoints ---------------------- #

        //----- ReceivedAllExpectedData
        private bool ReceivedAllExpectedData()
        {
            bool Result = true;
            TSRCPBaseDevice Dg = GetDevices(FDeviceGroup);
            if (Dg != null)
            {
                Result = Dg.EndOfData(FDataString);
            }
            return Result;
        }// ReceivedAllExpectedData

        //------------ private methods -------------------------       

        /// <summary>
        /// GetSTimeStamp() - Funktion liefert den aktullen Zeitstempel in Formatierter Form
        /// </summary>
        private string GetSTimeStamp()
        {
            string R = string.Format("{0:0.000}", FTimeStamp.TimeStampValue);
            return R.Contains(',') ? R.Replace(',', '.') : R;
        }

        private void SetSRCPVersion(TSRCPCommandVersion Value)
        {
            FSRCPVersion = Value;
            SelectSyntaxLine();
        }

        /// <summary>
        /// Changes the type without touching the command class. The response code and syntax row
        /// follow the new type, so set the version before calling this.
        /// </summary>
        public void InternalSetCommandType(TSRCPCommandType Value)
        {
            FCommandType = Value;
            FResponseCode = CommandTypeToCode(FCommandType);
            SelectSyntaxLine();
        }

        /// <summary>
        /// Types below 13 are commands and the rest are answers; types 21 to 23 also force the
        /// handshake group. The group is set directly here, and the syntax row is selected once, in
        /// InternalSetCommandType.
        /// </summary>
        private void SetCommandType(TSRCPCommandType Value)
        {
            if ((int)Value < 13)
            {
                FCommandClass = TSRCPCommandClass.ccCommand;
            }
            else
            {
                FCommandClass = TSRCPCommandClass.ccAnswer;
                if ((int)Value > 20)
                {
                    if ((int)Value < 24)
                    {
                        FDeviceGroup = TSRCPDeviceGroup.dgHandshake;
                    }
                }
            }
            InternalSetCommandType(Value);
        }

        private void SetDeviceGroup(TSRCPDeviceGroup Value)
        {
            if (FDeviceGroup != Value)
            {
                FDeviceGroup = Value;
                SelectSyntaxLine();
            }
        }

        /// <summary>
        /// The text for command types up to 10 comes from the table; the other ranges map to fixed
        /// words: 11 and 12 to SET, 13 to 18 to INFO, 19 to 23 to OK, and 24 and above to ERROR.
        /// </summary>
        private string GetSCommandType()
        {
            if ((int)FCommandType <= 10)
            {
                return FSRCPTabls.CommandCommandTypes[(int)FCommandType].Desc;
            }
            if ((int)FCommandType < 13)
            {
                return "SET";
            }
            if ((int)FCommandType < 19)
            {
                return "INFO";
            }
            return ((int)FCommandType < 24) ? "OK" : "ERROR";
        }

        private string GetSAnswerType()
        {
            return SCommandType;
        }



        private string GetSDeviceGroup()
        {
            return FSRCPTabls.DeviceGroups[(int)FDeviceGroup].Desc;
        }

        //=============================================================================================

        public TSRCPBaseDevice GetDevices(TSRCPDeviceGroup Index)
        {
            TSRCPBaseDevice Result = null;
            if ((int)Index < FDevices.Length)
            {
                Result = FDevices[(int)Index];
            }
            return Result;
        }

        private TSRCPDeviceAccessoire GetDevAccessoire()
        {
            return (TSRCPDeviceAccessoire)FDevices[(int)TSRCPDeviceGroup.dgAccessoire];
        }

        private TSRCPDeviceDescription GetDevDescription()
        {
            return (TSRCPDeviceDescription)FDevices[(int)TSRCPDeviceGroup.dgDescription];
        }

        private TSRCPDeviceFeedback GetDevFeedback()
        {
            return (TSRCPDeviceFeedback)FDevices[(int)TSRCPDeviceGroup.dgFeedback];
        }

        private TSRCPDeviceHandshake GetDevHandshake()
        {
            return (TSRCPDeviceHandshake)FDevices[(int)TSRCPDeviceGroup.dgHandshake];
        }

        private TSRCPDeviceLock GetDevLock()
        {
            return (TSRCPDeviceLock)FDevices[(int)TSRCPDeviceGroup.dgLock];
        }

        private TSRCPDeviceLoco GetDevLoco()
        {
            return (TSRCPDeviceLoco)FDevices[(int)TSRCPDeviceGroup.dgLoco];
        }

        private TSRCPDevicePower GetDevPower()
        {
            return (TSRCPDevicePower)FDevices[(int)TSRCPDeviceGroup.dgPower];
        }

        private TSRCPDeviceServer GetDevServer()
        {
            return (TSRCPDeviceServer)FDevices[(int)TSRCPDeviceGroup.dgServer];
        }

        private TSRCPDeviceServiceMode GetDevServiceMode()
        {
            return (TSRCPDeviceServiceMode)FDevices[(int)TSRCPDeviceGroup.dgServiceMode];
        }

        private TSRCPDeviceSession GetDevSession()
        {
            return (TSRCPDeviceSession)FDevices[(int)TSRCPDeviceGroup.dgSession];
        }

        private TSRCPDeviceTime GetDevTime()
        {
            return (TSRCPDeviceTime)FDevices[(int)TSRCPDeviceGroup.dgTime];
        }

        //-------------------------------------------------------
        /// <summary>
        /// Funktion liefert die SRCP Version als String
        /// </summary>
        public string GetSSRCPVersion(TSRCPCommandVersion V)
        {
            return FSRCPTabls.VersionInfos[(int)V].Desc;
        } //GetSSRCPVersion ------------------------------

        private TSRCPDeviceWelcome GetDevWelcome()
        {
            return (TSRCPDeviceWelcome)FDevices[(int)TSRCPDeviceGroup.dgWelcome];
        }


        /// <summary>
        /// Returns the next data point of the syntax row that the current device accepts, skipping
        /// the ones it rejects. The row has 10 positions (0 to 9). After the last position, or when
        /// there is no device for the group, it returns dpDummy; when there is no row, it also
        /// resets the position to 0.
        /// </summary>
        protected TSRCPDataPoint GetNextDataPoint()
        {
            TSRCPDataPoint dataPoint;
            TSRCPDataPoint[] dataPoints = new TSRCPDataPoint[10];
            if (FSyntaxLine != null && FDPPosition <= 9)
            {
                bool NextPoint;
                do
                {
                    FSyntaxLine.getDataPoints(ref dataPoints);
                    dataPoint = dataPoints[FDPPosition];
                    FDPPosition++;
                    if (FDPPosition - 1 <= 9)
                    {
                        TSRCPBaseDevice x = GetDevices(FDeviceGroup);
                        if (x != null)
                        {
                            NextPoint = x.CheckNextDataPoint(dataPoint);
                        }
                        else
                        {
                            dataPoint = TSRCPDataPoint.dpDummy;
                            NextPoint = true;
                        }
                    }
                    else
                    {
                        dataPoint = TSRCPDataPoint.dpDummy;
                        NextPoint = true;
                    }
                } while (!NextPoint);

            }
            else
            {
                dataPoint = TSRCPDataPoint.dpDummy;
                FDPPosition = 0;
            }
            return dataPoint;
        }

        protected void SetDeviceGroupDefaultData()
        {
            int I;
            // Resets groups 1 to 11 (welcome included). InitInterpretation below stops at 10, so
            // welcome and handshake are excluded there.
            for (TSRCPDeviceGroup DG = TSRCPDeviceGroup.dgFeedback; (int)DG < 12; DG++)
            {
                I = (int)DG;
                FDevices[I].SetDefaultData();
            }
        }

        
        protected void InitInterpretation()
        {
            TSRCPBaseDevice Device;
            for (TSRCPDeviceGroup DG = TSRCPDeviceGroup.dgFeedback; (int)DG < 11; DG++)
            {
                Device = FDevices[(int)DG];
                Device.InitInterpretation();
            }
        }

        protected string GetParameterList()
        {
            string bindResult = "";
            if (TSRCPDeviceGroup.dgInvalid != FDeviceGroup)
            {
                bindResult = FDevices[(int)FDeviceGroup].GetParameterList();
            }
            return bindResult;
        }


        // ---------------------------------------------
        private void GetDataPointString(TSRCPDataPoint DP, TSRCPString S)
        {
            switch (DP)
            {
                case TSRCPDataPoint.dpTimeStamp:
                    S.Add(STimeStamp);
                    break;
                case TSRCPDataPoint.dpResponseCode:
                    S.Add(ResponseCode);
                    break;
                case TSRCPDataPoint.dpCommand:
                    S.Add(SCommandType);
                    break;
                case TSRCPDataPoint.dpAnswerType:
                    S.Add(SAnswerType);
                    break;
                case TSRCPDataPoint.dpDevGroup:
                    S.Add(SDeviceGroup);
                    break;
                case TSRCPDataPoint.dpBusAddress:
                    S.Add(Bus);
                    break;
                case TSRCPDataPoint.dpParameter:
                    S.Add(GetParameterList());
                    break;
                case TSRCPDataPoint.dpInit:
                    S.Add("TERM");
                    break;
                default:
                    if (DP == TSRCPDataPoint.dpAddData)
                    {
                        S.Add(DataString);
                    }
                    if (TSRCPDeviceGroup.dgInvalid != FDeviceGroup)
                    {
                        FDevices[(int)FDeviceGroup].GetDataPointString(DP, S);
                    }
                    break;
            }
        } // GetDataPointString


        //-------------------------------------------------------
        /// <summary>
        ///  Funktion liefert den DatenPunkte als String
        /// </summary>
        protected bool SetDataPointString(TSRCPDataPoint DP, string S)
        {
            bool R = false;
            switch (DP)
            {
                case TSRCPDataPoint.dpCommand:
                    R = S.Contains(SCommandType);
                    break;
                case TSRCPDataPoint.dpAnswerType:
                    R = S.Contains(SAnswerType);
                    break;
                case TSRCPDataPoint.dpDevGroup:
                    // Setting the group also reselects the syntax row, and an unknown group text
                    // turns the command into an insufficient-data error.
                    DeviceGroup = DevGroupStringToDeviceGroup(S);
                    R = (TSRCPDeviceGroup.dgInvalid == DeviceGroup) ? false : true;
                    break;
                case TSRCPDataPoint.dpBusAddress:
                    R = HelperClass.StrToSRCPInt(S, ref FBus);
                    break;
                case TSRCPDataPoint.dpParameter:
                    R = SetParameter(S);
                    break;
                case TSRCPDataPoint.dpAddData:
                    FDataString = S;
                    R = true;
                    break;
                case TSRCPDataPoint.dpInit:
                    R = S.Contains("TERM");
                    break;
                case TSRCPDataPoint.dpTerm:
                    R = S.Contains("TERM");
                    break;
            }

            if (!R || (TSRCPDataPoint.dpAddData == DP))
            {
                if ((TSRCPDeviceGroup.dgInvalid != FDeviceGroup) && (FDevices[(int)FDeviceGroup] != null))
                {
                    R = FDevices[(int)FDeviceGroup].SetDataPointString(DP, S);
                }
            }
            return R;
        }

        protected bool SetParameter(string S)
        {
            bool Rslt = false;
            return Rslt;
        }

        //-------------------------------------------------------
        /// <summary>
        /// Wandelt den SRCP Befehlstyp in den zugehörigen SRCP Antwortcode
        /// </summary>
        public int CommandTypeToCode(TSRCPCommandType CT)
        {
            int Rslt;
            if ((int)CT <= 14)
            {
                Rslt = 0;
            }
            else if ((int)CT < 19)
            {
                int I = (int)CT - SRCPTabls.InfoTypeCodeOffset;
                Rslt = FSRCPTabls.InfoCommandTypes[I].RespCode[(int)FSRCPVersion];
            }
            else if ((int)CT >= 19 && (int)CT < 24)
            {
                int I = (int)CT - SRCPTabls.ConfirmationCodeOffset;
                Rslt = SRCPTabls.ConfirmationCommandTypes[I].RespCode[(int)FSRCPVersion];
            }
            else
            {
                int I = (int)CT - SRCPTabls.ErrorcodeOffset;
                Rslt = SRCPTabls.ErrorCommandTypes[I].RespCode[(int)FSRCPVersion];
            }

            return Rslt;
        }

        //-------------------------------------------------------
        /// <summary>
        ///  Funktion wandelt SRCP Antwortcode in den SRCP Befehlstyp
        /// </summary>
        public TSRCPCommandType CodeToCommandType(int Code)
        {
            TSRCPCommandType Rslt = TSRCPCommandType.ctInvalid;
            {
                if (Code >= 100 && Code <= 199)
                {
                    for (int I = 0; I < FSRCPTabls.InfoCommandTypes.Length; I++)
                    {
                        if (FSRCPTabls.InfoCommandTypes[I].RespCode[(int)FSRCPVersion] == Code)
                        {
                            Rslt = FSRCPTabls.InfoCommandTypes[I].CmdType;
                            break;
                        }
                    }
                }
            }

            if (Code >= 200 && Code <= 299)
            {
                for (int I = 0; I < FSRCPTabls.ConfirmationCommandTypes.Length; I++)
                {
                    if (FSRCPTabls.ConfirmationCommandTypes[I].RespCode[(int)FSRCPVersion] == Code)
                    {
                        Rslt = FSRCPTabls.ConfirmationCommandTypes[I].CmdType;
                        break;
                    }
                }
            }

            if ((Code >= 400) && (Code <= 699))
            {
                for (int I = 0; I < FSRCPTabls.ErrorCommandTypes.Length; I++)
                {
                    if (FSRCPTabls.ErrorCommandTypes[I].RespCode[(int)FSRCPVersion] == Code)
                    {
                        Rslt = FSRCPTabls.ErrorCommandTypes[I].CmdType;
                        break;
                    }
                }
            }
            return Rslt;
        }

        //-------------------------------------------------- 
        /// <summary>
        /// Umwandlung ANK Code in SEM Code
        /// </summary>
        public TSRCPCommandType CommandStringToCommandType(string Cmd)
        {
            TSRCPCommandType Rslt = TSRCPCommandType.ctEWrongValue;  // wrong command
            for (int I = 0; I < FSRCPTabls.CommandCommandTypes.Length; I++)
            {
                if (FSRCPTabls.CommandCommandTypes[I].Desc.Contains(Cmd))
                {
                    Rslt = FSRCPTabls.CommandCommandTypes[I].CmdType;
                    break;
                }
            }

            return Rslt;
        }

        //-------------------------------------------------------
        /// <summary>
        /// Wandelt ANK DeviceGroup in SEM TSRCPDeviceGroup
        /// </summary>
        public TSRCPDeviceGroup DevGroupStringToDeviceGroup(string DevGroup)
        {
            TSRCPDeviceGroup Rslt = TSRCPDeviceGroup.dgInvalid;
            {
                for (TSRCPDeviceGroup I = TSRCPDeviceGroup.dgFeedback; (int)I < 11; I++)
                {
                    if (FSRCPTabls.DeviceGroups[(int)I].Desc.Contains(DevGroup))
                    {
                        Rslt = I;
                        break;
                    }
                }
            }

            if (Rslt == TSRCPDeviceGroup.dgInvalid)
            {
                InternalSetCommandType(TSRCPCommandType.ctEUnsufficientData);
            }

            return Rslt;
        }

        //-------------------------------------------------------
        public TSRCPCommandVersion VersionStringToVersion(string S)
        {
            TSRCPCommandVersion Rslt = TSRCPCommandVersion.cvUnknown;
            // Checks versions 1 and 2 in turn; the input only needs to contain the version text.
            for (TSRCPCommandVersion I = TSRCPCommandVersion.cv073; (int)I < 3; I++)
            {
                if (S.Contains(FSRCPTabls.VersionInfos[(int)I].Desc))
                {
                    Rslt = I;
                    break;
                }
            }
            return Rslt;
        }
        //--2-----------------------------------------------
        /// <summary>
        /// Funktion prueft Antwort
        /// </summary>
        /// <param name="ACmd"></param>
        /// <returns></returns>
        //-------------------------------------------------------
        public bool ExamineAnswer(string ACmd)
        {
            SetInvalid();
            bool Result = false;
            FCommandClass = TSRCPCommandClass.ccAnswer;
            if (ACmd == "")
            {
                InternalSetCommandType(TSRCPCommandType.ctInvalid);
            }
            else
            {
                if (ExtractTimeStamp(ref ACmd))
                {
                    InternalSetCommandType(ExtractCommandType(ref ACmd));
                    if (!IsErrorCmd())
                    {
                        Result = ExtractAnswerData(ref ACmd);
                        if (Result)
                        {
                            if (ACmd != "")
                            {
                                FDataString = ACmd;
                            }
                            if (!ReceivedAllExpectedData())
                            {
                                InternalSetCommandType(TSRCPCommandType.ctEUnsufficientData);
                                Result = false;
                            }

                        }
                    }
                    else
                    {
                        Result = ExtraktError(ref ACmd);
                    }
                }
                else
                {
                    InternalSetCommandType(TSRCPCommandType.ctWelcome);
                    SetDeviceGroup(TSRCPDeviceGroup.dgWelcome);
                    Result = ExtractDataPoints(ref ACmd, 0);
                }

            }
            return Result;
        }

        //-------------------------------------------------------
        /// <summary>
        /// Funktion prüft des aktuellen Befehl.
        /// </summary>
        /// <param name="ACmd"></param>
        /// <returns></returns>
        //-------------------------------------------------------
        public bool ExamineCommand(string ACmd)
        {
            bool Result = false;
            SetInvalid();
            FCommandClass = TSRCPCommandClass.ccCommand;
            if (ACmd == "")
            {
                InternalSetCommandType(TSRCPCommandType.ctInvalid);
            }
            else
            {
                int Offset = ExtractCommandDeviceGroup(ref ACmd);
                if (0 < Offset)
                {
                    Result = ExtractDataPoints(ref ACmd, Offset);
                }
            }
            if (Result)
            {
                FDataString = ACmd;
                if (!ReceivedAllExpectedData())
                {
                    InternalSetCommandType(TSRCPCommandType.ctEUnsufficientData);
                    Result = false;
                }
            }
            return Result;
        }

        /// <summary>
        /// Funktion prüft des aktuellen Befehl
        /// </summary>
        /// <returns></returns>
        //-------------------------------------------------------
        public bool IsErrorCmd()
        {
            // Only types above 24 count as errors, so type 24 itself is not treated as one here.
            bool Result = ((int)FCommandType > 24);
            return Result;
        }

        //-------------------------------------------------------
        /// <summary>
        /// Funktion setzt den aktuellen Befehl in den ungültigen Grundzustand zurück.
        /// </summary>
        public void SetInvalid()
        {
            DeviceGroup = TSRCPDeviceGroup.dgInvalid;
            FDataString = "";
            InternalSetCommandType(TSRCPCommandType.ctInvalid);
            SetDeviceGroupDefaultData();
        }
    }
}
