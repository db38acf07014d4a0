/*
 * Stores the data of an accessory message (protocol, port, value and delay) and converts each
 * field to and from one text token, chosen by a TSRCPDataPoint. GetDataPointString appends a
 * field's token to a TSRCPString, and SetDataPointString parses one token into a field. Datapoints
 * not handled here go to TSRCPAddressedDevice, which reads and writes the address kept in the
 * owning TSRCPCmd. The protocol is written and read as one letter: M, N or P.
 */
using System;
using System.Globalization;

namespace MoBaSRCP
{
    /// <summary>
    /// SRCP-Meldung für Zubehör
    /// </summary>
    public class TSRCPDeviceAccessoire : TSRCPAddressedDevice
    {
        /// <summary>
        ///  interne Delay - Instanz
        /// </summary>
        private Int64 FDelay;
        /// <summary>
        /// interne Besitzer - Instanz
        /// </summary>
        protected TSRCPCmd FOwner;
        /// <summary>
        /// interne Port - Instanz
        /// </summary>
        private int FPort;
        /// <summary>
        /// interne SRCPProtocol - Instanz
        /// </summary>
        private TSRCPProtocols FProtocol;
        /// <summary>
        /// interne Wert - Instanz
        /// </summary>
        private int FValue;

        /// <summary>
        /// Konstruktor 
        /// </summary>
        /// <param name="AOwner">Besitzeradresse</param>
        public TSRCPDeviceAccessoire(TSRCPCmd AOwner)
            : base(AOwner)
        {
            // FOwner refers to the same TSRCPCmd that the base constructor stored in owner, so
            // both names reach one object.
            FOwner = AOwner;
        }

        /// <summary>
        /// Protocol - Eigenschaft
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
        /// Wert - Eigenschaft
        /// </summary>
        public int Value
        {
            get
            {
                return FValue;
            }

            set
            {
                FValue = value;
            }
        }

        /// <summary>
        /// Port - Eigenschaft
        /// </summary>
        public int Port
        {
            get
            {
                return FPort;
            }

            set
            {
                FPort = value;
            }
        }

        /// <summary>
        /// Delay - Eigenschaft
        /// </summary>
        public Int64 Delay
        {
            get
            {
                return FDelay;
            }

            set
            {
                FDelay = value;
            }
        }

        /// <summary>
        /// gets string protocol name
        /// </summary>
        public string GetSProtocol()
        {
            // Turns the protocol into its one-letter token. A protocol without a letter, such as
            // spInvalid after a failed SetSProtocol, gives an empty string, and TSRCPString.Add
            // leaves that empty string out.
            switch (FProtocol)
            {
                case TSRCPProtocols.spMotorola:
                    return 'M'.ToString(CultureInfo.InvariantCulture);
                
                case TSRCPProtocols.spNMRA:
                    return 'N'.ToString(CultureInfo.InvariantCulture);
                
                case TSRCPProtocols.spProtByServer:
                    return 'P'.ToString(CultureInfo.InvariantCulture);

                default:
                    return "";
            }
        }

        /// <summary>
        ///sets protocol string name
        /// </summary>
        public bool SetSProtocol(string S)
        {
            bool result = true;
            // Blanks around the token are removed first, so " N " is read as NMRA. A token of any
            // other length, or a letter other than M, N and P (lowercase included), stores
            // spInvalid and returns false.
            S=S.Trim();

            if (S.Length == 1)
            {
                switch (S[0])
                {
                    case 'M':
                        FProtocol = TSRCPProtocols.spMotorola;
                        break;

                    case 'N':
                        FProtocol = TSRCPProtocols.spNMRA;
                        break;

                    case 'P':
                        FProtocol = TSRCPProtocols.spProtByServer;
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
        /// setzt die Defaultdaten des SRCP-Meldung
        /// </summary>
        public override void SetDefaultData()
        {
            // Port and value start at -1, delay at 0 and protocol at Motorola; the base call then
            // sets Address to -1 through the owner's DevAddress.
            FValue = -1;

            FPort = -1;

            FDelay = 0;

            FProtocol = TSRCPProtocols.spMotorola;

            base.SetDefaultData();
        }

        /// <summary>
        /// gib SRCP-Datenpunkt aus der Version VZ0206 als String zurück
        /// </summary>
        /// <param name="DP">Datenpunkt (VZ0206)</param>
        /// <param name="S">SRCP-Meldung</param>
        public override void GetDataPointString(TSRCPDataPoint DP, TSRCPString S)
        {
            // Port and value go through the int overload of TSRCPString.Add and delay through the
            // long overload; other datapoints, such as dpAddress, are written by the base class.
            switch (DP)
            {
                // VZ0206

                case TSRCPDataPoint.dpProtocol:
                    S.Add(GetSProtocol());
                    break;

                case TSRCPDataPoint.dpPort:
                    S.Add(Port);
                    break;

                // eigene Definition
                case TSRCPDataPoint.dpValue:
                    S.Add(Value);
                    break;

                case TSRCPDataPoint.dpDelay:
                    S.Add(Delay);
                    break;

                default:
                    base.GetDataPointString(DP, S);
                    break;
            }
        }

        /// <summary>
        /// setze SRCP-Datenpunkt aus der Version VZ0206 an Hand eines Strings
        /// </summary>
        /// <param name="DP">Datenpunkt</param>
        /// <param name="S">SRCP-Meldung</param>
        public override bool SetDataPointString(TSRCPDataPoint DP, string S)
        {
            int I=0;
            
            // The token is parsed as an int before the switch, and for port, value and delay this
            // parse result is what the method returns. Protocol and base-handled datapoints
            // replace it with their own result, so "M" for dpProtocol returns true although it is
            // not a number.
            bool result = HelperClass.StrToSRCPInt(S, ref I);
            switch (DP)
            {
                // VZ0206
                case TSRCPDataPoint.dpProtocol:
                    result=SetSProtocol(S);
                    break;

                case TSRCPDataPoint.dpPort:
                    Port = I;
                    break;

                // eigene Definition
                case TSRCPDataPoint.dpValue:
                    Value = I;
                    break;

                case TSRCPDataPoint.dpDelay:
                    Delay = I;
                    break;

                default:
                    result = base.SetDataPointString(DP, S);
                    break;
            }
            return result;
        }
    }
}
