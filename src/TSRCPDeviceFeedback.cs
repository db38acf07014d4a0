using System;

namespace MoBaSRCP
{
    /// <summary>
    /// SRCP-Meldung für Rückmeldungen
    /// </summary>
    public class TSRCPDeviceFeedback : TSRCPAddressedDevice
    {
        /// <summary>
        /// interne TimeOut - Instanz
        /// </summary>
        private int FTimeOut;
        /// <summary>
        /// interne Rückmelde - Instanz
        /// </summary>
        private int FValue;

        /// <summary>
        /// Konstruktor 
        /// </summary>
        /// <param name="AOwner">Besitzeradresse</param>
        public TSRCPDeviceFeedback(TSRCPCmd AOwner)
            : base(AOwner)
        {
            owner = AOwner;
        }

        /// <summary>
        /// Rückmeldewert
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
        /// SRCP-String Datenpunkt 
        /// </summary>
        public string Data
        {
            get
            {
                // The data text is kept in the owner's DataString, not in this object.
                return owner.DataString;
            }

            set
            {
                owner.DataString = value;
            }
        }

        /// <summary>
        /// TimeOut-Wert
        /// </summary>
        public int TimeOut
        {
            get
            {
                return FTimeOut;
            }
            set
            {
                FTimeOut = value;
            }
        }

        /// <summary>
        /// setzt die Defaultdaten des SRCP-Meldung
        /// </summary>
        public override void SetDefaultData()
        {
            // -1 marks value and timeout as unset; the base class resets the address.
            FValue = -1;
            FTimeOut = -1;
            base.SetDefaultData();
        }

        /// <summary>
        /// gib SRCP-Datenpunkt aus der Version VZ0206 als String zurück
        /// </summary>
        /// <param name="DP">Datenpunkt (VZ0206)</param>
        /// <param name="S">SRCP-Meldung</param>
        public override void GetDataPointString(TSRCPDataPoint DP, TSRCPString S)
        {
            switch (DP)
            {
                case TSRCPDataPoint.dpValue:
                    S.Add(Value);
                    break;

                // The timeout is written under dpDelay, the same data point SetDataPointString
                // reads it from.
                case TSRCPDataPoint.dpDelay:
                    S.Add(TimeOut);
                    break;

                default:
                    base.GetDataPointString(DP, S);
                    break;
            }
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
                case TSRCPDataPoint.dpDelay:
                    TimeOut = I;
                    break;

                case TSRCPDataPoint.dpAddData:
                    // Additional data is accepted whatever the text is, and nothing is stored
                    // here.
                    result = true;
                    break;

                // eigene Definition
                case TSRCPDataPoint.dpValue:
                    Value = I;
                    break;

                default:
                    result = base.SetDataPointString(DP, S);
                    break;
            }
            return result;
        }
    }
}
