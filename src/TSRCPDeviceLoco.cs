/*
 * Holds the data of a locomotive message and converts each field to and from text tokens chosen by
 * a TSRCPDataPoint: protocol letter, sub-protocol, speed step and step count, speed and maximum
 * speed, drive mode and a list of function values. While a message is read, CheckNextDataPoint
 * tells whether a datapoint applies to the protocol already read, SetDataPointString stores one
 * token at a time, and EndOfData feeds the remaining text in as function values. Function tokens
 * fill the list through the cursor FFunctionIndex. SetDefaultData is what makes the function
 * tokens of a new message start again at slot 0. Datapoints not handled here go to
 * TSRCPAddressedDevice for the address.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace MoBaSRCP
{
    /// <summary>
    /// SRCP-Meldung für Lokomotiven
    /// </summary>
    public class TSRCPDeviceLoco : TSRCPAddressedDevice
    {
        /// <summary>
        /// interne Funktion - Instanz
        /// </summary>
        readonly List<int> functions = new List<int>();
        /// <summary>
        /// interne Funktionsindex - Instanz
        /// </summary>
        private int FFunctionIndex;
        /// <summary>
        /// interne Höchstgeschwindigkeit - Instanz
        /// </summary>
        private int FMaxSpeed;
        /// <summary>
        /// interne Höchstgeschwindigkeit-Schritt - Instanz
        /// </summary>
        private int FMaxSpeedStep;
        /// <summary>
        /// interne Besitzer - Instanz
        /// </summary>
        protected TSRCPCmd FOwner;
        /// <summary>
        /// interne Geschwindigkeit - Instanz
        /// </summary>
        private int FSpeed;
        /// <summary>
        /// interne Geschwindigkeit-Schritt - Instanz
        /// </summary>
        private int FSpeedStep;
        /// <summary>
        /// interne SRCPDriveMode - Instanz
        /// </summary>
        private TSRCPDriveMode FDriveMode = TSRCPDriveMode.dmForward;
        /// <summary>
        /// interne SRCPProtocol - Instanz
        /// </summary>
        private TSRCPProtocols FProtocol = TSRCPProtocols.spMotorola;
        /// <summary>
        /// interne SubProtokol - Instanz
        /// </summary>
        private int FSubProtocol;

        /// <summary>
        /// Konstruktor 
        /// </summary>
        /// <param name="AOwner">Besitzeradresse</param>
        public TSRCPDeviceLoco(TSRCPCmd AOwner)
            : base(AOwner)
        {
            // FOwner refers to the same TSRCPCmd as the base field owner.
            FOwner = AOwner;
        }


        /// <summary>
        /// gibt das SRCP-Protokolltyp 
        /// </summary>
        public TSRCPProtocols Protocol
        {
            get
            {
                return FProtocol;
            }

            set
            {
                FProtocol = value;
            }
        }

        /// <summary>
        /// gibt das SRCP-Unterprotokoll zurück 
        /// </summary>
        public int SubProtocol
        {
            get
            {
                return FSubProtocol;
            }

            set
            {
                FSubProtocol = value;
            }
        }

        /// <summary>
        /// gibt die gesendeten SRCP-Geschwindigkeitsstufe zurück  
        /// </summary>
        public int SpeedStep
        {
            get
            {
                return FSpeedStep;
            }

            set
            {
                FSpeedStep = value;
            }
        }

        /// <summary>
        /// gibt die max. SRCP-Geschwindigkeitsstufe zurück
        /// </summary>
        public int MaxSpeedStep
        {
            get
            {
                return FMaxSpeedStep;
            }

            set
            {
                FMaxSpeedStep = value;
            }
        }

        /// <summary>
        /// gibt die gesendeten SRCP-Geschwindigkeit zurück
        /// </summary>
        public int Speed
        {
            get
            {
                return FSpeed;
            }

            set
            {
                FSpeed = value;
            }
        }

        /// <summary>
        /// gibt die max. SRCP-Geschwindigkeit zurück
        /// </summary>
        public int MaxSpeed
        {
            get
            {
                return FMaxSpeed;
            }

            set
            {
                FMaxSpeed = value;
            }
        }

        /// <summary>
        /// gibt die Anzahl der SRCP-Funktionswerte zurück
        /// </summary>
        public int FunctionCount
        {
            get
            {
                return functions.Count;
            }

            set
            {
                // A count equal to the current one keeps the stored values. Any other count
                // discards them and fills the list with that many zeros, so going from [1,1,0] to
                // 5 gives [0,0,0,0,0]. A count of 0 or below leaves the list empty.
                if (value != functions.Count)
                {
                    functions.Clear();
                    for (int i = 0; i < value; i++)
                    {
                        functions.Add(0);
                    }
                }
            }
        }

        /// <summary>
        /// gibt die SRCP-Fahrtrichtung zurück
        /// </summary>
        public TSRCPDriveMode DriveMode
        {
            get
            {
                return FDriveMode;
            }

            set
            {
                FDriveMode = value;
            }
        }


        /// <summary>
        /// kopiert die Daten in die Funktionsarray 
        /// </summary>
        public void CopyFunctions(List<int> Func)
        {
            // The list's contents are replaced by the elements of Func. FFunctionIndex is left as
            // it is, so later function tokens still write from the old cursor position.
            functions.Clear();
            functions.AddRange(Func);
        }

        /// <summary>
        /// gibt die Funktion mit dem Index zurück
        /// </summary>
        public int GetFunction(int Index)
        {
            // An index at or past the end gives -1 instead of an exception. A negative index
            // reaches the list indexer, which throws ArgumentOutOfRangeException.
            if (Index < functions.Count)
                return functions[Index];
            else
                return -1;
        }

        /// <summary>
        /// setzt die Funktion am Index
        /// </summary>
        public void SetFunction(int Index, int Value)
        {
            int len = functions.Count;

            // When Index lies past the end, the list is padded with zeros to Index + 1 entries and
            // the saved values are written back at their old positions. For example, [5,7] with
            // SetFunction(4,1) becomes [5,7,0,0,1], and an empty list with SetFunction(2,9)
            // becomes [0,0,9].
            if (Index + 1 > len)
            {
                if (len > 0)
                {
                    int[] tempFunctions = functions.ToArray();

                    for (int i = len; i < Index + 1; i++)
                    {
                        functions.Add(0);
                    }

                    for (int i = 0; i < tempFunctions.Length; i++)
                    {
                        functions[i] = tempFunctions[i];
                    }
                }
                else
                {
                    for (int i = 0; i < Index + 1; i++)
                    {
                        functions.Add(0);
                    }
                }
            }

            // After the padding the slot exists, so this write fails only for a negative Index.
            functions[Index] = Value;
        }

        /// <summary>
        /// setzt die Defaultdaten des SRCP-Meldung
        /// </summary>
        public override void SetDefaultData()
        {
            // Marks every field as unset: counts, speeds and sub-protocol become -1, the speed
            // step 0, drive mode and protocol invalid. The function list and its cursor start over
            // at slot 0.
            if (functions.Count > 0)
                functions.Clear();

            FMaxSpeedStep = -1;

            FSpeedStep = 0;

            FSpeed = -1;

            FSubProtocol = -1;

            FMaxSpeed = -1;

            FDriveMode = TSRCPDriveMode.dmInvalid;

            FProtocol = TSRCPProtocols.spInvalid;

            FFunctionIndex = 0;
        }

        /// <summary>
        /// setze SRCP-Datenpunkt aus der Version VZ0206 an Hand eines Strings
        /// </summary>
        /// <param name="DP">Datenpunkt (VZ0206)</param>
        /// <param name="S">SRCP-Meldung</param>
        public override bool SetDataPointString(TSRCPDataPoint DP, string S)
        {
            int I = 0;

            bool result = HelperClass.StrToSRCPInt(S, ref I);
            switch (DP)
            {
                // VZ0206
                case TSRCPDataPoint.dpProtocol:
                    // SetSProtocol's result replaces the parse result, so a letter token succeeds
                    // although it is not a number.
                    result = SetSProtocol(S);
                    break;

                case TSRCPDataPoint.dpSubProtocol:
                    FSubProtocol = I;
                    break;

                // eigene Definition
                case TSRCPDataPoint.dpSpeedStep:
                    SpeedStep = I;
                    break;

                case TSRCPDataPoint.dpSpeedSteps:
                    MaxSpeedStep = I;
                    break;

                case TSRCPDataPoint.dpFunctionCount:
                    // Setting the count resizes the list with zeros as FunctionCount describes,
                    // but FFunctionIndex keeps its value.
                    FunctionCount = I;
                    break;

                case TSRCPDataPoint.dpDriveMode:
                    result = SetSDriveMode(S);
                    break;

                case TSRCPDataPoint.dpSpeed:
                    Speed = I;
                    break;

                case TSRCPDataPoint.dpMaxSpeed:
                    MaxSpeed = I;
                    break;

                case TSRCPDataPoint.dpFunction:
                    // Each dpFunction token goes into the next slot of the function list.
                    result = SetSFunction(S);
                    break;

                default:
                    // Anything else, such as dpAddress, is handled by TSRCPAddressedDevice, which
                    // returns false for datapoints it does not know.
                    result = base.SetDataPointString(DP, S);
                    break;
            }
            return result;
        }

        /// <summary>
        /// setzt das SRCP-Protokoll in String
        /// </summary>
        protected bool SetSProtocol(string S)
        {
            bool result = true;
            // Blanks around the token are removed. Only one of the letters A, F, L, M, N, P, S or
            // Z is accepted; any other token stores spInvalid and returns false.
            S = S.Trim();
            if (S.Length == 1)
            {
                switch (S[0])
                {
                    case 'A':
                        FProtocol = TSRCPProtocols.spAnalog;
                        break;

                    case 'F':
                        FProtocol = TSRCPProtocols.spFleischman;
                        break;

                    case 'L':
                        FProtocol = TSRCPProtocols.spLoconet;
                        break;

                    case 'M':
                        FProtocol = TSRCPProtocols.spMotorola;
                        break;

                    case 'N':
                        FProtocol = TSRCPProtocols.spNMRA;
                        break;

                    case 'P':
                        FProtocol = TSRCPProtocols.spProtByServer;
                        break;

                    case 'S':
                        FProtocol = TSRCPProtocols.spSelectrix;
                        break;

                    case 'Z':
                        FProtocol = TSRCPProtocols.spZimo;
                        break;

                    default:
                        FProtocol = TSRCPProtocols.spInvalid;
                        result = false;
                        break;
                }
            }
            else
            {
                FProtocol = TSRCPProtocols.spInvalid;
                result = false;
            }
            return result;
        }

        /// <summary>
        /// gib SRCP-Datenpunkt aus der Version VZ0206 als String zurück
        /// </summary>
        /// <param name="DP">Datenpunkt (VZ0206)</param>
        /// <param name="S">SRCP-Meldung</param>
        public override void GetDataPointString(TSRCPDataPoint DP, TSRCPString S)
        {
            // A datapoint handled here adds one token, except dpFunction, which adds all function
            // values separated by blanks. An empty token, as from an invalid protocol or drive
            // mode, is left out by TSRCPString.Add.
            switch (DP)
            {
                // VZ0206
                case TSRCPDataPoint.dpProtocol:
                    S.Add(GetSProtocol());
                    break;

                case TSRCPDataPoint.dpSubProtocol:
                    S.Add(GetSSubProtocol());
                    break;

                // eigene Definition
                case TSRCPDataPoint.dpSpeedStep:
                    S.Add(SpeedStep);
                    break;

                case TSRCPDataPoint.dpSpeedSteps:
                    S.Add(MaxSpeedStep);
                    break;

                case TSRCPDataPoint.dpFunctionCount:
                    S.Add(FunctionCount);
                    break;

                case TSRCPDataPoint.dpDriveMode:
                    S.Add(GetSDriveMode());
                    break;

                case TSRCPDataPoint.dpSpeed:
                    S.Add(Speed);
                    break;

                case TSRCPDataPoint.dpMaxSpeed:
                    S.Add(MaxSpeed);
                    break;

                case TSRCPDataPoint.dpFunction:
                    S.Add(GetSFunction());
                    break;

                default:
                    base.GetDataPointString(DP, S);
                    break;
            }
        }

        /// <summary>
        /// prüft ob der nächste Datenpunkt in der Version VZ0206 definiert ist
        /// </summary>
        /// <param name="DP">Datenpunkt (VZ0206)</param>
        public override bool CheckNextDataPoint(TSRCPDataPoint DP)
        {
            bool result = true;
            // A sub-protocol is expected only for Motorola and NMRA, and an analog locomotive has
            // neither a speed step count nor a function count. For example, after protocol A,
            // dpSpeedSteps returns false; after protocol N, dpSubProtocol returns true.
            if (DP == TSRCPDataPoint.dpSubProtocol)
            {
                if ((FProtocol != TSRCPProtocols.spMotorola) && (FProtocol != TSRCPProtocols.spNMRA))
                    result = false;
            }
            else if (FProtocol == TSRCPProtocols.spAnalog)
            {

                if ((DP == TSRCPDataPoint.dpSpeedSteps) || (DP == TSRCPDataPoint.dpFunctionCount))
                    result = false;
            }
            return result;
        }

        /// <summary>
        /// erst wenn alle Daten eingelesen sind und der \n kommt wird überprüft ob alle notwendigen Datenpunkte gesetzt wurden bzw. alles korrekt eingelesen wurde
        /// </summary>
        public override bool EndOfData(string S)
        {
            bool result = true;
            // Text left after the last datapoint is split at single blanks, and each piece is
            // stored as a function value. The &= runs every call, so all valid pieces are stored
            // and the result is false if any piece fails; in "1 x 0", both 1 and 0 are stored. Two
            // blanks in a row give an empty piece, which is passed on as well.
            if (S != "")
            {

                foreach (string T in S.Split(' '))
                {
                    result &= SetDataPointString(TSRCPDataPoint.dpFunction, T);
                }

            }
            return result;
        }

        /// <summary>
        /// gibt das SRCP-Protokoll als String zurück
        /// </summary>
        private string GetSProtocol()
        {
            // Inverse of SetSProtocol: each protocol maps to its letter, and a protocol without a
            // letter, such as spInvalid, gives an empty string.
            switch (FProtocol)
            {
                case TSRCPProtocols.spAnalog:
                    return 'A'.ToString(CultureInfo.InvariantCulture);
                
                case TSRCPProtocols.spFleischman:
                    return 'F'.ToString(CultureInfo.InvariantCulture);
                
                case TSRCPProtocols.spLoconet:
                    return 'L'.ToString(CultureInfo.InvariantCulture);
                
                case TSRCPProtocols.spMotorola:
                    return 'M'.ToString(CultureInfo.InvariantCulture);
                
                case TSRCPProtocols.spNMRA:
                    return 'N'.ToString(CultureInfo.InvariantCulture);
                
                case TSRCPProtocols.spProtByServer:
                    return 'P'.ToString(CultureInfo.InvariantCulture);

                case TSRCPProtocols.spSelectrix:
                    return 'S'.ToString(CultureInfo.InvariantCulture);

                case TSRCPProtocols.spZimo:
                    return 'Z'.ToString(CultureInfo.InvariantCulture);

                default:
                    return "";
            }
        }

        /// <summary>
        /// gibt das SRCP-Unterprotokoll als String zurück
        /// </summary>
        private string GetSSubProtocol()
        {
            // Only a positive sub-protocol is written; the default -1, or 0, gives an empty token
            // that TSRCPString.Add leaves out.
            if (0 < FSubProtocol)
                return HelperClass.SRCPIntToStr(FSubProtocol);
            else
                return "";
        }

        /// <summary>
        /// gibt die Fahrtrichtung als String zurück
        /// </summary>
        private string GetSDriveMode()
        {
            // The drive mode tokens are 0 for backwards, 1 for forward, 2 for emergency stop and =
            // for no change; dmInvalid gives an empty string.
            switch (FDriveMode)
            {
                case TSRCPDriveMode.dmNoChange:
                    return '='.ToString(CultureInfo.InvariantCulture);
                
                case TSRCPDriveMode.dmForward:
                    return '1'.ToString(CultureInfo.InvariantCulture);
                
                case TSRCPDriveMode.dmBackwards:
                    return '0'.ToString(CultureInfo.InvariantCulture);
                
                case TSRCPDriveMode.dmEmergencyStop:
                    return '2'.ToString(CultureInfo.InvariantCulture);
                
                default:
                    return "";
            }
        }

        /// <summary>
        /// setzt die Fahrtrichtung als String
        /// </summary>
        private bool SetSDriveMode(string S)
        {
            bool result = true;
            // Inverse of GetSDriveMode after trimming blanks: any token that is not exactly 0, 1,
            // 2 or = stores dmInvalid and returns false.
            S = S.Trim();
            if (S.Length == 1)
            {
                switch (S[0])
                {
                    case '0':
                        FDriveMode = TSRCPDriveMode.dmBackwards;
                        break;

                    case '1':
                        FDriveMode = TSRCPDriveMode.dmForward;
                        break;

                    case '2':
                        FDriveMode = TSRCPDriveMode.dmEmergencyStop;
                        break;

                    case '=':
                        FDriveMode = TSRCPDriveMode.dmNoChange;
                        break;

                    default:
                        FDriveMode = TSRCPDriveMode.dmInvalid;
                        result = false;
                        break;
                }
            }
            else
            {
                FDriveMode = TSRCPDriveMode.dmInvalid;
                result = false;
            }
            return result;
        }

        /// <summary>
        /// gibt die Funktionsarray als String-Zeile zurück
        /// </summary>
        private string GetSFunction()
        {
            int i;
            string tempResult = "";
            // The values are joined with single blanks in list order, so [1,0,1] gives "1 0 1"; an
            // empty list gives an empty string.
            for (i = 0; i < FunctionCount; i++)
            {
                string t1 = HelperClass.SRCPIntToStr(functions[i]);
                if (tempResult == "")
                    tempResult = t1;
                else
                    tempResult = tempResult + " " + t1;
            }

            return tempResult;
        }

        /// <summary>
        /// setzt die Funktionsarray anhand des Strings
        /// </summary>
        private bool SetSFunction(string S)
        {
            int I=0;
            // A token that fails to parse stores nothing and leaves the cursor in place, so the
            // next valid token takes that slot.
            bool result = HelperClass.StrToSRCPInt(S, ref I);
            int len = functions.Count;

            if (result == true)
            {
                // The list is grown with zeros only when the cursor is past its end. After
                // dpFunctionCount 4, the list already has four slots and tokens fill slots 0 to 3.
                // On an empty list, the tokens 1 and 0 give [1] and then [1,0].
                if (FFunctionIndex + 1 > len)
                {
                    for (int i = len; i < FFunctionIndex + 1; i++)
                    {
                        functions.Add(0);
                    }
                }
                functions[FFunctionIndex] = I;
                // The cursor moves on after each stored value and is reset only by SetDefaultData.
                FFunctionIndex++;
            }
            return result;
        }
    }
}
