/*
 * Holds SRCP keywords, profile key names and protocol texts as constants, plus shared static
 * state: the loco and solenoid protocol lists and the StartDate epoch. InitHelperClass must run
 * before the lists are used; it creates both lists, fills the private default spec arrays and
 * copies each spec into a new list entry. The SRCP parse and format helpers map the '=' and '*'
 * tokens to negative sentinel values and back. The SRCP-to-MoBa lookups either add a bus to a
 * matching list entry or append a new automatic one, so they change the shared lists. Date helpers
 * convert between DateTime, Julian day numbers and day/millisecond stamps.
 */
using System;
using System.Text;
using System.Globalization;

namespace MoBaSRCP
{
    /// <summary>
    /// Every member is static, so the protocol lists and StartDate exist once for the whole
    /// process.
    /// </summary>
    internal static class HelperClass
    {        
        
        /// <summary>
        /// GetDateFromJd subtracts this 13 from e to get the month when e is above 13.5; e.g. e =
        /// 14 gives month 1.
        /// </summary>
        public const int NrOfDev = 13;
        public const int MaxSrcpDataPoint = 9;

    	public const string Space = " "; 
        public const string SemCol = ";";

        public const string sSRCPOK = "OK";
        public const string sSRCPInfo = "INFO";
        public const string sSRCPError = "ERROR";

        public const string sSRCPInit = "INIT";
        public const string sSRCPTerm = "TERM";
        public const string sSRCPSet = "SET";
        public const string sSRCPSrcp = "SRCP";
        public const string sSRCPSrcpOther = "SRCPOTHER";
        public const string sSRCPOn = "ON";
        public const string sSRCPOff = "OFF";
        public const string sSRCPConnectionMode = "CONNECTIONMODE";
        public const string sSRCPProtocol = "PROTOCOL";
        public const string sSRCPGo = "GO";


        public const char sSRCPAnalog = 'A';
        public const char sSRCPFleischman = 'F';
        public const char sSRCPLoconet = 'L';
        public const char sSRCPMotorola = 'M';
        public const char sSRCPNMRA = 'N';
        public const char sSRCPProtByServer = 'P';
        public const char sSRCPSelectrix = 'S';
        public const char sSRCPZimo = 'Z';


        /// <summary>
        /// Single-character tokens that StrToSRCPInt and StrToSRCPLong turn into SRCPDataNoChange
        /// and SRCPDataAll, and that SRCPIntToStr writes back for those two values.
        /// </summary>
        public const char sSRCPNoChange = '=';
        public const char sSRCPAllData = '*';

        public const char sSRCPForward = '1';
        public const char sSRCPBackwards = '0';
        public const char sSRCPEmergencyStop = '2';

        public const string sSRCPSM_NMRA = "NMRA";


        public const string RSSRCPCLIConnectError = "server not responding";
        public const string RSSRCPCLIUnsupportedVersion = "unsupported version";
        public const string RSSRCPCLIInvalidWelcome = "invalid welcome string";
        public const string RSSRCPCLIRefusedStart = "Client refused connection";

        /// <summary>
        /// The sentinels are negative so they never clash with a parsed non-negative value. A
        /// literal "-2" or "-3" parses to the same values as "=" and "*".
        /// </summary>
        public const int SRCPDataInvalid = -1;
        public const int SRCPDataNoChange = -2;
        public const int SRCPDataAll = -3;

        public const int MaxFBContacts = 1984;
        /// <summary>
        /// 24 × 60 × 60 × 1000 = 86,400,000 milliseconds in a day.
        /// </summary>
        public const double MilliSecPerDay = 86400000;

        #region mobaloco
	
        /// <summary>
        /// Equals the eight entries of MoBaToSrcpProtTranslation, whose indices 0 to 7 are chosen
        /// in MoBaToSRCPProtocol.
        /// </summary>
        public const int MAXBASEPROTOCOLS = 8;

        /// <summary>
        /// Size of MoBaDefaultLocoProtocolSpec and the bound of both loco loops; every index 0 to
        /// 10 needs its own case in InitDefaultLocoProtocolSpec, or LoadDefaultProtocolSettings
        /// reads a null slot and throws.
        /// </summary>
        private const int MAXLOCOPROTOCOLS = 11;

        /// <summary>
        /// Same rule for the solenoid spec array: indices 0 and 1 each need a case.
        /// </summary>
        private const int MAXSOLENOIDPROTOCOLS = 2;

        public const string SDirSeperator = "\\";
        public const string SProfileExtension = "mpr";
        public const string SProfileName = "Name";
        public const string SProfileSettings = "Settings";
        public const string SLocoProtocol = "LocoProtocol";
        public const string SLocoProtocolNo = "LocoProtocol%d";
        public const string SLocoProtocols = "LocoProtocols";
        public const string SName = "Name";
        public const string SDescription = "Desc";
        public const string SMaxAddress = "MaxAddress";
        public const string SBase = "Base";
        public const string SExtension = "Extension";
        public const string SGroups = "Groups";  
	
        public const string SMaxSteps = "MaxSteps";
        public const string SMinSteps = "MinSteps";
        public const string SMaxFunctions = "MaxFunctions";

        public const string SSolenoidProtocol = "SolenoidProtocol";
        public const string SSolenoidProtocolNo= "SolenoidProtocol%d";
        public const string SSolenoidProtocols = "SolenoidProtocols";

        public const string SMaxPort = "MaxPort";
        public const string SMaxValue = "MaxValue";      
	 
        /// <summary>
        /// These names and the descriptions below go into the default spec entries: the M and N
        /// ones into loco protocols, MS and NA into solenoid protocols.
        /// </summary>
        public const string SMoBaProtocolNameM1 = "Motorola 1";
        public const string SMoBaProtocolNameM2 = "Motorola 2";
        public const string SMoBaProtocolNameM3 = "Motorola 3";
        public const string SMoBaProtocolNameM4 = "Motorola 4";
        public const string SMoBaProtocolNameM5 = "Motorola 5";
        public const string SMoBaProtocolNameMF = "Motorola Function";
        
        public const string SMoBaProtocolNameNB = "NMRA Base";
        public const string SMoBaProtocolNameN1 = "NMRA 1";
        public const string SMoBaProtocolNameN2 = "NMRA 2";
        public const string SMoBaProtocolNameN3 = "NMRA 3";
        public const string SMoBaProtocolNameN4 = "NMRA 4";

        public const string SMoBaProtocolNameMS = "Motorola Solenoid";
        public const string SMoBaProtocolNameNA = "NMRA Accessory";


        public const string SMoBaProtocolDescM1 = "Old Motorola format (Only 1 function).";
        public const string SMoBaProtocolDescM2 = "New Motorola format (4 extra functions).";
        public const string SMoBaProtocolDescM3 = "New Motorola with 28 speed steps (Winkinger Decoder).";
        public const string SMoBaProtocolDescM4 = "New Motorola with 256 addresses (Uhlenbrock).";
        public const string SMoBaProtocolDescM5 = "New Motorola format (type 2) with 27 speed steps (newer Maerklin Decoders).";
        public const string SMoBaProtocolDescMF = "Old Motorola function decoders";
        
        public const string SMoBaProtocolDescNB = "NMRA Base Line (7-Bit address, 14 speed steps).";
        public const string SMoBaProtocolDescN1 = "NMRA 7-Bit address, 28 speed steps, 4 functions.";
        public const string SMoBaProtocolDescN2 = "NMRA 7-Bit address, 128 speed steps, 4 functions.";
        public const string SMoBaProtocolDescN3 = "NMRA 14-Bit address, 28 speed steps, 4 functions.";
        public const string SMoBaProtocolDescN4 = "NMRA 14-Bit address, 128 speed steps, 4 functions.";

        public const string SMoBaProtocolDescMS = "Motorola solenoid type 1 and 2.";
        public const string SMoBaProtocolDescNA = "NMRA accessory decoder";

        public const string SMoBaDriveModeForward = "Forward";
        public const string SMoBaDriveModeBackwards = "Backwards";
        public const string SMoBaDriveModeChange = "Change";
        public const string SMoBaDriveModeEmergencyStop = "Emergency Stop";
        public const string SMOBaDriveModeNext = "Automatic change";
        public const string SMoBaDriveModeInvalid = "Invalid";

        public const string SMoBaProtBaseDescC = "Custom protocol";
        public const string SMoBaProtBaseDescA = "Analog";
        public const string SMoBaProtBaseDescF = "Fleischmann";
        public const string SMoBaProtBaseDescL = "Loconet";
        public const string SMoBaProtBaseDescM = "Motorola / Märklin";
        public const string SMoBaProtBaseDescN = "NMRA / DCC";
        public const string SMoBaProtBaseDescS = "Selectric";
        public const string SMoBaProtBaseDescZ = "Zimo protocol";

        /// <summary>
        /// Name given to loco entries that SRCPToMoBaLocoProtocol appends when no existing entry
        /// matches.
        /// </summary>
        public const string SAutoLocoProtocolName = "Automatic loco protocol";
        /// <summary>
        /// Name, addresses, speed steps and functions, filled by string.Format.
        /// </summary>
        public const string SAutoLocoProtocolDescription = "{0} with {1} addresses, {2} speed steps and {3} function(s).";
        /// <summary>
        /// Name and two-placeholder description template for solenoid entries appended by
        /// SRCPToMoBaSolenoidProtocol.
        /// </summary>
        public const string SAutoSolenoidProtocolName = "Automatic solenoid protocol";
         public const string SAutoSolenoidProtocolDescription = "{0} with {1} addresses.";

        /// <summary>
        /// {0} is a composite-format placeholder that string.Format fills with the argument given.
        /// </summary>
        public const string SBusSectionName = "Bus{0}Info";
        public const string SAccessoireDelayTime = "AccessoireDelayTime";
        public const string SFBInitString = "FeedbackInitString";
        public const string STimeMultiplicator = "TimeMultiplicator";
        public const string STimeDivisor = "TimeDivisor";

        /// <summary>
        /// Epoch for the TTimeStamp conversions. InitHelperClass does not set it; left unassigned
        /// it is DateTime.MinValue.
        /// </summary>
        public static DateTime StartDate;
        /// <summary>
        /// Null until InitHelperClass runs; a lookup called before that throws
        /// NullReferenceException when it reads Count.
        /// </summary>
        public static TMoBaLocoProtocolList MoBaLocoProtocols;
        public static TMoBaSolenoidProtocolList MoBaSolenoidProtocols;
        public static object LockThis = new object();

        //Translation between moba and srcp protocols.
        public static TMoBaProtocolBase[] SrcpToMoBaProtTranslation = new TMoBaProtocolBase[] 
        {
            TMoBaProtocolBase.mpbAnalog, TMoBaProtocolBase.mpbFleischmann, TMoBaProtocolBase.mpbLoconet, 
            TMoBaProtocolBase.mpbMotorola, TMoBaProtocolBase.mpbNMRA, TMoBaProtocolBase.mpbCustom,
            TMoBaProtocolBase.mpbSelectrix, TMoBaProtocolBase.mpbZimo, TMoBaProtocolBase.mpbCustom
        };
        /// <summary>
        /// Indexed by the 0–7 value MoBaToSRCPProtocol picks; index 0 covers custom and any
        /// unlisted base and maps to spProtByServer. SrcpToMoBaProtTranslation above is instead
        /// indexed by the numeric value of TSRCPProtocols, so its nine entries must follow that
        /// enum's order, and a value of 9 or more throws IndexOutOfRangeException.
        /// </summary>
        public static TSRCPProtocols[] MoBaToSrcpProtTranslation = new TSRCPProtocols[] 
        {
            TSRCPProtocols.spProtByServer, TSRCPProtocols.spAnalog, TSRCPProtocols.spFleischman, 
            TSRCPProtocols.spLoconet, TSRCPProtocols.spMotorola, TSRCPProtocols.spNMRA,
            TSRCPProtocols.spSelectrix, TSRCPProtocols.spZimo
        };


        /// <summary>
        /// Filled by the two InitDefault methods; readonly fixes only the array reference, while
        /// the slots are assigned after construction.
        /// </summary>
        private static readonly TMoBaDefaultLocoProtocolSpec[] MoBaDefaultLocoProtocolSpec = new TMoBaDefaultLocoProtocolSpec[MAXLOCOPROTOCOLS];
        private static readonly TMoBaDefaultSolenoidProtocolSpec[] MoBaDefaultSolenoidProtocolSpec = new TMoBaDefaultSolenoidProtocolSpec[MAXSOLENOIDPROTOCOLS];

        /// <summary>
        /// Initialize protocol classes etc.
        /// </summary>
        public static void InitHelperClass()
        {
            // Fresh lists replace any previous ones, so calling InitHelperClass again drops the
            // automatic entries and Groups sums added by the SRCP lookups.
            MoBaLocoProtocols = new TMoBaLocoProtocolList();
            MoBaSolenoidProtocols = new TMoBaSolenoidProtocolList();

            // The spec arrays must be filled before LoadDefaultProtocolSettings copies from them;
            // in the other order it would read null slots.
            InitDefaultLocoProtocolSpec();
            InitDefaultSolenoidProtocolSpec();

            LoadDefaultProtocolSettings();
        }

        /// <summary>
        /// All default/predefined moba loco protocols.
        /// </summary>
        private static void InitDefaultLocoProtocolSpec()
        {
            // The loop and switch assign each index exactly once. The index is also the entry's
            // position in MoBaLocoProtocols, and the SRCP lookup takes the first matching entry in
            // that order.
            for (int i = 0; i < MAXLOCOPROTOCOLS; i++)
            {
                switch (i)
                {
                    case 0: //Motorola 1
                        MoBaDefaultLocoProtocolSpec[i] = new TMoBaDefaultLocoProtocolSpec(
                            TMoBaProtocolBase.mpbMotorola, 1, SMoBaProtocolNameM1,
                            SMoBaProtocolDescM1, 80, 1, 0, 14);
                        break;
                    case 1: //Motorola 2
                        MoBaDefaultLocoProtocolSpec[i] = new TMoBaDefaultLocoProtocolSpec(
                            TMoBaProtocolBase.mpbMotorola, 2, SMoBaProtocolNameM2,
                            SMoBaProtocolDescM2, 80, 5, 0, 14);
                        break;
                    case 2: //Motorola 3
                        MoBaDefaultLocoProtocolSpec[i] = new TMoBaDefaultLocoProtocolSpec(
                            TMoBaProtocolBase.mpbMotorola, 2, SMoBaProtocolNameM3,
                            SMoBaProtocolDescM3, 255, 5, 0, 28);
                        break;
                    case 3: //Motorola 4
                        MoBaDefaultLocoProtocolSpec[i] = new TMoBaDefaultLocoProtocolSpec(
                            TMoBaProtocolBase.mpbMotorola, 2, SMoBaProtocolNameM4,
                            SMoBaProtocolDescM4, 255, 5, 0, 14);
                        break;
                    case 4: //Motorola 5
                        MoBaDefaultLocoProtocolSpec[i] = new TMoBaDefaultLocoProtocolSpec(
                            TMoBaProtocolBase.mpbMotorola, 2, SMoBaProtocolNameM5,
                            SMoBaProtocolDescM5, 80, 5, 0, 27);
                        break;
                    case 5: // Motorola function
                        MoBaDefaultLocoProtocolSpec[i] = new TMoBaDefaultLocoProtocolSpec(
                            TMoBaProtocolBase.mpbMotorola, 2, SMoBaProtocolNameMF,
                            SMoBaProtocolDescMF, 80, 5, 0, 1);
                        break;
                    case 6: //NMRA base
                        MoBaDefaultLocoProtocolSpec[i] = new TMoBaDefaultLocoProtocolSpec(
                            TMoBaProtocolBase.mpbNMRA, 1, SMoBaProtocolNameNB,
                            SMoBaProtocolDescNB, 99, 1, 0, 14);
                        break;
                    case 7: //NMRA 1
                        MoBaDefaultLocoProtocolSpec[i] = new TMoBaDefaultLocoProtocolSpec(
                            TMoBaProtocolBase.mpbNMRA, 2, SMoBaProtocolNameN1,
                            SMoBaProtocolDescN1, 99, 5, 0, 28);
                        break;
                    case 8: //NMRA 2
                        MoBaDefaultLocoProtocolSpec[i] = new TMoBaDefaultLocoProtocolSpec(
                            TMoBaProtocolBase.mpbNMRA, 2, SMoBaProtocolNameN2,
                            SMoBaProtocolDescN2, 99, 5, 0, 128);
                        break;
                    case 9: //NMRA 3
                        MoBaDefaultLocoProtocolSpec[i] = new TMoBaDefaultLocoProtocolSpec(
                            TMoBaProtocolBase.mpbNMRA, 2, SMoBaProtocolNameN3,
                            SMoBaProtocolDescN3, 10239, 5, 0, 28);
                        break;
                    case 10: //NMRA 4
                        MoBaDefaultLocoProtocolSpec[i] = new TMoBaDefaultLocoProtocolSpec(
                            TMoBaProtocolBase.mpbNMRA, 2, SMoBaProtocolNameN4,
                            SMoBaProtocolDescN4, 10239, 5, 0, 128);
                        break;
                }
            }
        }

        /// <summary>
        /// All default/predefined moba Solenoid protocols.
        /// </summary>
        private static void InitDefaultSolenoidProtocolSpec()
        {
            // Same pattern as the loco specs: one case per index, added to the solenoid list in
            // index order.
            for (int i = 0; i < MAXSOLENOIDPROTOCOLS; i++)
            {
                switch (i)
                {
                    case 0: //Motorola
                        MoBaDefaultSolenoidProtocolSpec[i] = new TMoBaDefaultSolenoidProtocolSpec(
                            TMoBaProtocolBase.mpbMotorola, 0, SMoBaProtocolNameMS,
                            SMoBaProtocolDescMS, 256, 1, 1);
                        break;
                    case 1: //NMRA accessory
                        MoBaDefaultSolenoidProtocolSpec[i] = new TMoBaDefaultSolenoidProtocolSpec(
                            TMoBaProtocolBase.mpbNMRA, 0, SMoBaProtocolNameNA,
                            SMoBaProtocolDescNA, 4096, 1, 1);
                        break;
                }
            }
        }

        /// <summary>
        /// Load or basic set default protocol settings in the protocol lists.
        /// </summary>
        private static void LoadDefaultProtocolSettings()
        {
             TMoBaLocoProtocol lp;
            TMoBaSolenoidProtocol sp;

            MoBaLocoProtocols.OwnsProtocols = true;
            MoBaLocoProtocols.Clear();
            for (int i = 0; i < MAXLOCOPROTOCOLS; i++)
            {
                // Each list entry is a new object filled field by field, so later changes to its
                // Groups by the SRCP lookups leave the spec array untouched. Groups itself is not
                // copied from the spec.
                lp = new TMoBaLocoProtocol();
                lp.ProtocolBase = MoBaDefaultLocoProtocolSpec[i].ProtocolBase;
                lp.ProtocolExtension = MoBaDefaultLocoProtocolSpec[i].ProtocolExtension;
                lp.Name = MoBaDefaultLocoProtocolSpec[i].Name;
                lp.Description = MoBaDefaultLocoProtocolSpec[i].Description;
                lp.MaxAddress = MoBaDefaultLocoProtocolSpec[i].MaxAddress;
                lp.MinSteps = MoBaDefaultLocoProtocolSpec[i].MinSteps;
                lp.MaxSteps = MoBaDefaultLocoProtocolSpec[i].MaxSteps;
                lp.MaxFunctions = MoBaDefaultLocoProtocolSpec[i].MaxFunctions;
                MoBaLocoProtocols.Add(lp);
            }

            MoBaSolenoidProtocols.OwnsProtocols = true;            
            MoBaSolenoidProtocols.Clear();
            for (int i = 0; i < MAXSOLENOIDPROTOCOLS; i++)
            {
                // Same copy for solenoid entries; here MaxPort and MaxValue come from the spec,
                // whereas appended automatic entries get 1 for both.
                sp = new TMoBaSolenoidProtocol();
                sp.ProtocolBase = MoBaDefaultSolenoidProtocolSpec[i].ProtocolBase;
                sp.ProtocolExtension = MoBaDefaultSolenoidProtocolSpec[i].ProtocolExtension;
                sp.Name= MoBaDefaultSolenoidProtocolSpec[i].Name;
                sp.Description = MoBaDefaultSolenoidProtocolSpec[i].Description;
                sp.MaxAddress = MoBaDefaultSolenoidProtocolSpec[i].MaxAddress;
                sp.MaxPort = MoBaDefaultSolenoidProtocolSpec[i].MaxPort;
                sp.MaxValue = MoBaDefaultSolenoidProtocolSpec[i].MaxValue;
                MoBaSolenoidProtocols.Add(sp);
            }

        }
        #endregion mobaloco

        #region date/time
        /// <summary>
        /// Convert an integer SRCP value to string.
        /// </summary>
        /// <param name="value">The input returning a string.</param>
        /// <returns>The string if the given value.</returns>
        public static string SRCPIntToStr(int value)
        {
            // Only the two sentinels have a token: -2 gives "=", -3 gives "*", and -1 or any other
            // negative gives an empty string. Non-negative values are written with the invariant
            // culture, e.g. 42 gives "42".
            if (value < 0)
            {
                switch (value)
                {
                    case SRCPDataNoChange:
                        return sSRCPNoChange.ToString(CultureInfo.InvariantCulture);
                    case SRCPDataAll:
                        return sSRCPAllData.ToString(CultureInfo.InvariantCulture);
                    default:
                        return "";
                }
            }
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Convert a long SRCP value to string.
        /// </summary>
        /// <param name="value">THe input returning a string.</param>
        /// <returns>The string if the given value.</returns>
        public static string SRCPLongToStr(long value)
        {
            // Unlike SRCPIntToStr, every negative value, sentinels included, gives an empty
            // string.
            if (value < 0)
                return "";
            else
                return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Convert a string to SRCP integer.
        /// </summary>
        /// <param name="s">Input.</param>
        /// <param name="value">Return the int value.</param>
        /// <returns>True if the int value is valid.</returns>
        public static bool StrToSRCPInt(string s, ref int value)
        {
            // s must not be null: Trim would throw NullReferenceException before the try block is
            // reached.
            s = s.Trim();

            try
            {
                // Convert.ToInt32 throws FormatException for non-numeric text, including an empty
                // string, and OverflowException beyond the int range; both land in the catch. E.g.
                // " 7 " gives 7 and true.
                value = Convert.ToInt32(s);
                return true;
            }
            catch
            {
                // value is set to SRCPDataInvalid first, so every false return leaves -1 in the
                // caller's variable; only the exact one-character tokens "*" (giving -3) and "="
                // (giving -2) still return true.
                value = SRCPDataInvalid;
                if (s.Length == 1)
                {
                    switch (s[0])
                    {
                        case sSRCPAllData:
                            value = SRCPDataAll;
                            return true;
                        case sSRCPNoChange:
                            value = SRCPDataNoChange;
                            return true;
                        default:
                            return false;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Convert a string to a SRCP long value.
        /// </summary>
        /// <param name="s">Input.</param>
        /// <param name="value">The long value of the string.</param>
        /// <returns>Ture if the value is vlaid.</returns>
        public static bool StrToSRCPLong(string s, ref long value)
        {
            // Same rules as StrToSRCPInt but over the long range; "*" yields -3 and "=" yields -2
            // as long.
            s = s.Trim();
            try
            {
                value = Convert.ToInt64(s);
                return true;
            }
            catch
            {
                value = SRCPDataInvalid;

                if (s.Length == 1)
                {
                    switch (s[0])
                    {
                        case sSRCPAllData:
                            value = SRCPDataAll;
                            return true;
                        case sSRCPNoChange:
                            value = SRCPDataNoChange;
                            return true;
                        default:
                            return false;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// CConvert a DateTime to a julian day
        /// </summary>
        /// <param name="dDate">DateTime to convert.</param>
        /// <param name="iZone">Timezone of the source time.</param>
        /// <returns>THe julian day.</returns>
        public static double GetJulianDay(DateTime dDate, int iZone)
        {
			// Works in universal time: the zone hours are removed first, so the result is the
			// Julian day of the UT instant.
			dDate = CalcUtFromZt(dDate, iZone);
			double g;
			double i;
        	double year = (double) dDate.Year;
        	double month = (double) dDate.Month;
			double day = (double) dDate.Day;

        	double hour = (double) dDate.Hour;
			double minute = (double) dDate.Minute;
			double second = (double) dDate.Second;

			// Fractional day from the time of day; milliseconds are ignored. E.g. 18:00 on day 5
			// gives tag = 5 + 18/24 = 5.75.
			double tag = day + (hour + minute/60 + second/60/60)/24;

			// g switches the Gregorian correction a on from year 1582 onward; for earlier years a
			// is 0.
			if (year < 1582) 
			{
				g = 0;
			}
			else
			{
				g = 1;
			}

			// January and February count as months 13 and 14 of the previous year, which puts the
			// leap day at the end of the shifted year. E.g. a January date of year Y continues as
			// year Y-1, month 13.
			if (Math.Abs(month - 1) < 0.01 || Math.Abs(month - 2) < 0.01) 
			{
				year = year - 1;
				month = month + 12;
			}
			// Century correction: for shifted year 1999, b = 19 and a = 2 - 19 + 4 = -13.
			double b = (long)Math.Floor((double)(year/100));
			double a = (2 - b + (long)Math.Floor((double)(b/4))) * g;

			if (year < 0) 
			{
				i = (int)Math.Floor(365.25 * year - 0.75);
			}
			else
			{
				// Whole days up to the shifted year; e.g. year 1999 gives floor(365.25 × 1999) =
				// floor(730134.75) = 730134.
				i = (int)Math.Floor(365.25 * year);
			}
			// Days before the shifted month; month 13 gives floor(30.6001 × 14) = 428.
			double j = (int)Math.Floor(30.6001 * (month + 1));

			// With the numbers above, a + i + j + 1720994.5 = 2451543.5, and a tag of 1.5 (day 1
			// at 12:00) then yields 2451545.0.
			double jd = a + i + j + 1720994.5;

			jd = jd + tag;
			return jd;            
        }

        /// <summary>
        /// Convert zone time to universal time.
        /// </summary>
        /// <param name="dDate">Zure time.</param>
        /// <param name="iZone">Time zone.</param>
        /// <returns>REturn the universal time.</returns>
        public static DateTime CalcUtFromZt(DateTime dDate, int iZone)
        {
            // Both branches subtract iZone hours: zone 2 turns 14:00 into 12:00, and zone -5 turns
            // 07:00 into 12:00. AddHours and Subtract keep the DateTime's Kind, so the result is
            // not marked as UTC.
            if (iZone < 0)
            {
                return dDate.AddHours((double)Math.Abs(iZone));
            }
            else
            {
                return dDate.Subtract(new System.TimeSpan(iZone, 0, 0));
            }
        }

        /// <summary>
        /// Inverse of CalcUtFromZt: both branches add iZone hours, so zone 2 turns 12:00 into 14:00
        /// and zone -5 turns 12:00 into 07:00.
        /// </summary>
        public static DateTime CalcZtFromUt(DateTime dDate, int iZone)
        {
            if (iZone < 0)
            {
                return dDate.Subtract(new System.TimeSpan(Math.Abs(iZone), 0, 0));
            }
            else
            {
                return dDate.AddHours((double)iZone);
            }

        }

        /// <summary>
        /// Convert juilan datetime to DateTime.
        /// </summary>
        /// <param name="fJd">Julian date.</param>
        /// <param name="iZone">Time zone of the source time.</param>
        /// <returns>The converted DateTime.</returns>
        public static DateTime GetDateFromJd(double fJd, int iZone)
        {
            int y, m, d, c, a, b;
            DateTime retVal;

            // Julian days start at noon; adding 0.5 moves the boundary to midnight, so Z is the
            // whole day and F the fraction of the calendar day. E.g. 2451545.0 gives Z = 2451545
            // and F = 0.5.
            fJd = fJd + 0.5;
            int Z = (int)Math.Floor(fJd);
            double F = fJd - (double)Z;

            // Above this day number the Gregorian correction is applied; otherwise b is Z
            // unchanged. For Z = 2451545, a = floor(584328.75 / 36524.25) = 15 and b = 2451545 + 1
            // + 15 - 3 = 2451558, where a / 4 is integer division before the cast.
            if (Z > 2299160.0)
            {
                a = (int)Math.Floor((Z - 1867216.25) / 36524.25);
                b = (int)(Z + 1 + a - Math.Floor((double)(a / 4)));
            }
            else
            {
                b = Z;
            }
            // In the example C = 2453082 and Dr = floor(2452959.9 / 365.25) = 6715. m here holds a
            // day count, floor(365.25 × 6715) = 2452653, not the month.
            int C = b + 1524;
            int Dr = (int)Math.Floor(((C - 122.1) / 365.25));
            m = (int)Math.Floor(365.25 * Dr);
            // e = floor(429 / 30.6001) = 14 in the example; e carries the shifted month.
            int e = (int)Math.Floor((C - m) / 30.6001);

            // Day plus fraction: 429 + 0.5 - 428 = 1.5 gives day 1. The fraction is then split
            // into hours, minutes and seconds by repeated floor, giving 12:00:00, and anything
            // below a second is dropped.
            double DBruch = C - m + F - (int)Math.Floor(30.6001 * e);
            d = (int)Math.Floor((double)DBruch);
            DBruch = (DBruch - d) * 24.0;
            int hour = (int)Math.Floor((double)DBruch);
            DBruch = (DBruch - hour) * 60.0;
            int Min = (int)Math.Floor((double)DBruch);
            DBruch = (DBruch - Min) * 60.0;
            int sec = (int)Math.Floor((double)DBruch);

            // Undoes the month shift: e up to 13 gives month e - 1, and e above 13.5 gives e -
            // NrOfDev. In the example c = 1.
            if (e < 13.5)
            {
                c = e - 1;
            }
            else
            {
                c = e - NrOfDev;
            }
            // January and February move back to the following year: months 1 and 2 use Dr - 4715,
            // so the example gives 6715 - 4715 = 2000. Months 3 to 12 use Dr - 4716.
            if (c > 2.5)
            {
                y = (int)Math.Floor(Dr - 4716.0);
            }
            else
            {
                y = (int)Math.Floor(Dr - 4715.0);
            }

            // The DateTime constructor throws ArgumentOutOfRangeException if y is outside 1 to
            // 9999 or the day does not exist in that month.
            retVal = new DateTime(y, (int)Math.Floor((double)c), d, hour, Min, sec);
			// Converts back to zone time, so passing the same zone here and to GetJulianDay
			// returns the original time, apart from dropped milliseconds and floating-point
			// rounding.
			retVal = CalcZtFromUt(retVal, iZone);
			return retVal;
        }

        /// <summary>
        /// Get a timestamp as milliseconds since midnight.
        /// </summary>
        /// <returns></returns>
        public static double GetTimeStamp()
        {
            // Local time of day in milliseconds; e.g. 01:00:00.500 gives 3,600,500.
            TimeSpan ts = DateTime.Now - DateTime.Today;
            double time = ts.TotalMilliseconds;
            return time;
        }

        /// <summary>
        /// Convert a timestamp to datetime or vice versa.
        /// </summary>
        /// <param name="stmp">The timestamp.</param>
        /// <returns>The datetime.</returns>
        public static DateTime TimeStampToDateTime(TTimeStamp stmp)
        {
            // Date is taken as days and Time as milliseconds added to StartDate, and both are cast
            // to int. E.g. Date 3 and Time 5000 give StartDate plus three days and five seconds.
            TimeSpan ts = new TimeSpan((int)stmp.Date, 0, 0, 0, (int)stmp.Time);
            DateTime dt = StartDate + ts;
            return dt;
        }

        public static TTimeStamp DateTimeToTimeStamp(DateTime dt)
        {
            // Date counts whole days from StartDate (TimeSpan.Days truncates toward zero), while
            // Time counts from dt's own midnight. The pair maps back to dt in TimeStampToDateTime
            // only when StartDate has no time-of-day part. E.g. StartDate at midnight and dt two
            // days later at 06:30 give Date 2 and Time 23,400,000.
            TimeSpan ts = dt - StartDate;
            TTimeStamp stmp = new TTimeStamp();
            stmp.Date = ts.Days;
            DateTime dtmp = dt.Date;
            TimeSpan tsmp = dt - dtmp;
            stmp.Time = (int) tsmp.TotalMilliseconds;
            return stmp;
        }
        #endregion dat/time

        #region protocol convert translate
        /// <summary>
        /// Convert TMoBaBaseProtocol to Srcp protocol.
        /// </summary>
        /// <param name="moBaProtocol">The MoBa protocol.</param>
        /// <param name="srcpProtocol">The SRCP protocol to convert</param>
        /// <param name="srcpSubProtocol">The SRCP sub protocol to convert.</param>
        public static void MoBaToSRCPProtocol(TMoBaBaseProtocol moBaProtocol, ref TSRCPProtocols srcpProtocol, ref int srcpSubProtocol)
		{
			// index starts at 0, so mpbCustom and any base not tested below map to entry 0,
			// spProtByServer. The if chain sets index from the base; e.g. mpbNMRA gives 5 and thus
			// spNMRA.
			int index = 0;
			if (moBaProtocol != null) 
			{
				if (moBaProtocol.ProtocolBase == TMoBaProtocolBase.mpbCustom) 
				{
					index = 0;
				}
				if (moBaProtocol.ProtocolBase == TMoBaProtocolBase.mpbAnalog) 
				{
					index = 1;
				}
				if (moBaProtocol.ProtocolBase == TMoBaProtocolBase.mpbFleischmann) 
				{
					index = 2;
				}
				if (moBaProtocol.ProtocolBase == TMoBaProtocolBase.mpbLoconet) 
				{
					index = 3;
				}
				if (moBaProtocol.ProtocolBase == TMoBaProtocolBase.mpbMotorola) 
				{
					index = 4;
				}
				if (moBaProtocol.ProtocolBase == TMoBaProtocolBase.mpbNMRA) 
				{
					index = 5;
				}
				if (moBaProtocol.ProtocolBase == TMoBaProtocolBase.mpbSelectrix) 
				{
					index = 6;
				}
				if (moBaProtocol.ProtocolBase == TMoBaProtocolBase.mpbZimo) 
				{
					index = 7;
				}
				srcpProtocol = MoBaToSrcpProtTranslation[index];
				// The extension number passes through unchanged as the SRCP sub protocol.
				srcpSubProtocol = moBaProtocol.ProtocolExtension;
			} 
			else 
			{
				// A null protocol gives spInvalid with sub protocol 0 instead of throwing.
				srcpProtocol = TSRCPProtocols.spInvalid;
				srcpSubProtocol = 0;
			} 
        }

        /// <summary>
        /// Convert TMoBaDriveMode to TSRCPDriveMode
        /// </summary>
        /// <param name="moBaDm">The mdrive mode to convert.</param>
        /// <param name="srcpdm">The SRCP drive mode.</param>
        /// <returns>Return SRCP drive mode.</returns>
        public static TSRCPDriveMode MoBaToSRCPDriveMode(TMoBaDriveMode moBaDm, TSRCPDriveMode srcpdm)
        {
			// The incoming srcpdm is overwritten in every case.
			switch (moBaDm) 
			{
				case TMoBaDriveMode.mdmForward: 
					srcpdm = TSRCPDriveMode.dmForward;
					break;
				case TMoBaDriveMode.mdmBackwards: 
					srcpdm = TSRCPDriveMode.dmBackwards;
					break;
				// Change is sent as forward.
				case TMoBaDriveMode.mdmChange:
					srcpdm = TSRCPDriveMode.dmForward;
					break;
				case TMoBaDriveMode.mdmEmergencyStop: 
					srcpdm = TSRCPDriveMode.dmEmergencyStop;
					break;
				default:
					srcpdm = TSRCPDriveMode.dmInvalid;
					break;
			}
        	return srcpdm;
        }

        /// <summary>
        /// Convert TSRCPDriveMode to TMoBaDriveMode.
        /// </summary>
        /// <param name="srcpdm">The SRCP Drive modet to convert.</param>
        /// <param name="moBaDm">The MoBa drive mode.</param>
        /// <returns>Return mode drive mode.</returns>
        public static TMoBaDriveMode SRCPToMoBaDriveMode(TSRCPDriveMode srcpdm, TMoBaDriveMode moBaDm)
        {
			// Any SRCP mode other than the three listed, dmInvalid included, gives mdmInvalid.
			TMoBaDriveMode retVal = TMoBaDriveMode.mdmInvalid;
			switch (srcpdm) 
			{
				case TSRCPDriveMode.dmForward: 
					retVal = TMoBaDriveMode.mdmForward;
					break;
				case TSRCPDriveMode.dmBackwards: 
					retVal = TMoBaDriveMode.mdmBackwards;
					break;
				case TSRCPDriveMode.dmEmergencyStop: 
					retVal = TMoBaDriveMode.mdmEmergencyStop;
					break;
			}
        	return retVal;
        }

        /// <summary>
        /// Convert SRCP protocol to TMoBaLocoProtocol.
        /// </summary>
        /// <param name="srcpProt">The SRCP protocol to convert.</param>
        /// <param name="srcpSub">The SRCP sub protocol to convert</param>
        /// <param name="speedSteps">Number of speed steps.</param>
        /// <param name="funcCount">Number of function signals.</param>
        /// <param name="address">Lococ address.</param>
        /// <param name="bus">Bus number.</param>
        /// <returns></returns>
        public static TMoBaLocoProtocol SRCPToMoBaLocoProtocol(TSRCPProtocols srcpProt, int srcpSub, int speedSteps, int funcCount, int address, int bus)
		{
			// After the loop this variable still points at the entry where the break happened, and
			// the match branch below relies on that.
			TMoBaLocoProtocol moBaProtocol = null;
			int i;
			TMoBaLocoProtocol moMoBaProtocol = null;
			TMoBaLocoProtocol newProtocol = new TMoBaLocoProtocol();

			// Indexed by the numeric enum value, as for SrcpToMoBaProtTranslation. The bus number
			// is stored in Groups so that a match can add it to an existing entry.
			newProtocol.ProtocolBase = SrcpToMoBaProtTranslation[(int)srcpProt];
			newProtocol.ProtocolExtension  = srcpSub;
			newProtocol.MaxSteps = speedSteps;
			newProtocol.MaxFunctions = funcCount;
			newProtocol.MinSteps = 0;
			newProtocol.Groups = bus;

			// Scans in list order and takes the first entry with the same base, extension, step
			// count and function count whose MaxAddress covers the address; MinSteps is not
			// compared. An address of 0 or below never matches, so each such call appends a new
			// entry.
			for (i = 0; i < MoBaLocoProtocols.Count;i++) 
			{
				moBaProtocol = (TMoBaLocoProtocol) MoBaLocoProtocols.GetItems(i);
				if (newProtocol.ProtocolBase == moBaProtocol.ProtocolBase && 
					newProtocol.ProtocolExtension == moBaProtocol.ProtocolExtension && 
					newProtocol.MaxSteps == moBaProtocol.MaxSteps && 
					newProtocol.MaxFunctions == moBaProtocol.MaxFunctions &&
					address > 0 && address <= moBaProtocol.MaxAddress)
				{
					// Groups grows by plain addition: an entry with Groups 1 matched for bus 2
					// ends with 3, and the same bus matched twice is added twice.
					moBaProtocol.Groups = moBaProtocol.Groups + newProtocol.Groups;
					newProtocol = null;
					break;
				}
			}
			if (newProtocol == null) 
			{
				moMoBaProtocol = moBaProtocol;
			} 
			else 
			{
				// The new entry covers at least this address, so the next call for it finds the entry.
				newProtocol.MaxAddress = Math.Max(newProtocol.MaxAddress, address);
				newProtocol.Name = SAutoLocoProtocolName;
				// {0} is filled with the automatic name, giving e.g. "Automatic loco protocol with
				// 80 addresses, 28 speed steps and 4 function(s)."
				newProtocol.Description = string.Format(SAutoLocoProtocolDescription,newProtocol.Name, newProtocol.MaxAddress, newProtocol.MaxSteps, newProtocol.MaxFunctions);
				MoBaLocoProtocols.Add(newProtocol);
				// The returned object is the same instance now held in the shared list, so the
				// caller and later lookups share its Groups and limits.
				moMoBaProtocol = newProtocol;
			}

            return moMoBaProtocol;
        }

        /// <summary>
        ///  Convert SRCP to TMoBaSolenoidProtocol
        /// </summary>
        /// <param name="srcpProt">The SRCP protocol to convert.</param>
        /// <param name="srcpSub">The SRCP sub protocol to convert</param>
        /// <param name="address">Feedback address.</param>
        /// <param name="bus">Bus number.</param>
        /// <returns></returns>
        public static TMoBaSolenoidProtocol SRCPToMoBaSolenoidProtocol(TSRCPProtocols srcpProt, int srcpSub, int address, int bus)
		{
			int i;
			TMoBaSolenoidProtocol moBaProtocol = null;
			TMoBaSolenoidProtocol moMoBaProtocol = null;
			TMoBaSolenoidProtocol newProtocol = new TMoBaSolenoidProtocol();
			newProtocol.ProtocolBase = SrcpToMoBaProtTranslation[(int)srcpProt];
			newProtocol.ProtocolExtension = srcpSub;
			// New solenoid entries start with MaxPort and MaxValue of 1. The match below ignores
			// both and compares only base, extension and address range.
			newProtocol.MaxPort = 1;
			newProtocol.MaxValue = 1;
			newProtocol.Groups = bus;

			for (i = 0; i < MoBaSolenoidProtocols.Count;i++) 
			{
				moBaProtocol = (TMoBaSolenoidProtocol) MoBaSolenoidProtocols.GetItems(i);
			
				if (newProtocol.ProtocolBase == moBaProtocol.ProtocolBase && 
					newProtocol.ProtocolExtension == moBaProtocol.ProtocolExtension && 
					address > 0 && address <= moBaProtocol.MaxAddress)
				{
					// As with locos, the bus is added onto the matched entry's Groups.
					moBaProtocol.Groups = moBaProtocol.Groups + newProtocol.Groups;
					newProtocol = null;
					break;
				}
			}
			if (newProtocol == null) 
			{
				moMoBaProtocol = moBaProtocol;
			}
			else 
			{
				// Raising MaxAddress to at least the address lets the next call with this address
				// find the entry.
				newProtocol.MaxAddress = Math.Max(newProtocol.MaxAddress, address);
				newProtocol.Name = SAutoSolenoidProtocolName;
				// Gives e.g. "Automatic solenoid protocol with 100 addresses."
				newProtocol.Description = string.Format(SAutoSolenoidProtocolDescription, newProtocol.Name, newProtocol.MaxAddress);
				MoBaSolenoidProtocols.Add(newProtocol);
				moMoBaProtocol = newProtocol;
			}
            return moMoBaProtocol;
        }
        #endregion protocol convert translate
    }

    /// <summary>
    /// UTIility class to hold a time and date stam.
    /// </summary>
    public class TTimeStamp
    {
        /// <summary>
        /// Date counts days since 1 January of year 1. Time is the milliseconds since today's
        /// midnight, because a time-only string parses onto the current date. Both Parse calls use
        /// the current culture.
        /// </summary>
        public TTimeStamp()
        {
            // DateTime.Now is read once, so Date and Time come from the same instant.
            DateTime tick = DateTime.Now;
            DateTime tst = DateTime.Parse("01.01.0001");
            TimeSpan ts = tick - tst;
            // Whole days from the parsed start date to now.
            Date = ts.Days;
            tst = DateTime.Parse("00:00:00");
            ts = tick - tst;
            // Any fraction of a millisecond is truncated by the cast to long.
            Time = (long)ts.TotalMilliseconds;
        }

        /// <summary>
        /// The constructor counts Date from year 1, while DateTimeToTimeStamp counts from
        /// StartDate; the two agree only while StartDate is DateTime.MinValue.
        /// </summary>
        public long Date { get; set; }
        public long Time { get; set; }
    }
}
