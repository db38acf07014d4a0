/*
 * Holds the data of a service-mode message (protocol, address type, bit number and value) and
 * converts these fields to and from text tokens chosen by a TSRCPDataPoint. The address type is
 * read either by its name, looked up in the owner's SRCPAMAddressTypes table, or by its index 0 to
 * 3, in the order CV, CV bit, register, invalid. The dpValue datapoint is positional:
 * FValueCounter counts each value read or written, and for the CV bit type the first value is the
 * bit number and the second is the value. The address type therefore has to be known before the
 * values, and InitInterpretation or SetDefaultData must reset the counter before each pass.
 */
using System;

namespace MoBaSRCP
{
    /// <summary>
    /// SRCP-Meldung für serviceMode 
    /// </summary>
    public class TSRCPDeviceServiceMode : TSRCPAddressedDevice
    {
        /// <summary>
        /// interne bit - Instanz
        /// </summary>
        private int bit;
        /// <summary>
        /// interne AddressType - Instanz
        /// </summary>
        private TSRCPServiceModeType FAddressType = TSRCPServiceModeType.smtInvalid;
        /// <summary>
        /// interne Besitzer - Instanz
        /// </summary>
        protected TSRCPCmd FOwner;
        /// <summary>
        /// interne SRCPProtocol - Instanz
        /// </summary>
        private TSRCPProtocols FProtocol = TSRCPProtocols.spInvalid;
        /// <summary>
        /// interne Wert - Instanz
        /// </summary>
        private int FValue;
        /// <summary>
        /// interne ValueCounter - Instanz
        /// </summary>
        private int FValueCounter;

        /// <summary>
        /// Konstruktor 
        /// </summary>
        /// <param name="AOwner">Besitzeradresse</param>
        public TSRCPDeviceServiceMode(TSRCPCmd AOwner)
            : base(AOwner)
        {
            // FOwner refers to the same TSRCPCmd as the base field owner; its SRCPTabls supplies
            // the address type names.
            FOwner = AOwner;
        }

        /// <summary>
        /// Adresstyp
        /// </summary>
        public TSRCPServiceModeType AddressType
        {
            get
            {
                return FAddressType;
            }

            set
            {
                FAddressType = value;
            }
        }

        /// <summary>
        /// Bit - Eigenschaft
        /// </summary>
        public int Bit
        {
            get
            {
                return bit;
            }

            set
            {
                bit = value;
            }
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
        /// Adress - Eigenschaft
        /// </summary>
        public TSRCPServiceModeType TypeAddress
        {
            // TypeAddress reads and writes the same field as AddressType.
            get
            {
                return FAddressType;
            }

            set
            {
                FAddressType = value;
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
        /// gets string protocol name
        /// </summary>
        private string GetSProtocol()
        {
            string result = "";
            // Only NMRA has a name here; any other protocol gives an empty token, which
            // TSRCPString.Add leaves out.
            if (FProtocol == TSRCPProtocols.spNMRA)
            {
                result = "NMRA";
            }
            else
            {
                result = "";
            }
            return result;
        }


        /// <summary>
        /// gets string Value
        /// </summary>
        private string GetSValue()
        {
            string result;
            // Each call advances the shared counter, so with type CV bit the first call gives Bit
            // and later calls give Value; for example, Bit 3 and Value 1 give "3" and then "1".
            // With any other type, every call gives Value.
            FValueCounter++;
            if (TSRCPServiceModeType.smtCVBit == FAddressType)
            {
                if (1 == FValueCounter)
                {
                    result = HelperClass.SRCPIntToStr(Bit);
                }
                else
                {
                    result = HelperClass.SRCPIntToStr(Value);
                }
            }
            else
            {
                result = HelperClass.SRCPIntToStr(Value);
            }
            return result;
        }

        /// <summary>
        /// gets string AdressTypeIndex
        /// </summary>
        private int GetAddressTypeIndex(TSRCPServiceModeType ActAddressType)
        {
            int result = -1;

            // The indices 0 to 3 serve both as row numbers into SRCPAMAddressTypes and as the
            // dpTypeAddress token; any other type gives -1.
            switch (ActAddressType)
            {
                case TSRCPServiceModeType.smtCV:
                    result = 0;
                    break;

                case TSRCPServiceModeType.smtCVBit:
                    result = 1;
                    break;

                case TSRCPServiceModeType.smtReg:
                    result = 2;
                    break;

                case TSRCPServiceModeType.smtInvalid:
                    result = 3;
                    break;
            }
            return result;
        }

        /// <summary>
        /// gibt den AdresseType anhand des Index zurück
        /// </summary>
        private TSRCPServiceModeType GetAddressTypeFromIndex(int Index)
        {
            TSRCPServiceModeType result;

            // Inverse of GetAddressTypeIndex; any index outside 0 to 3 gives smtInvalid.
            switch (Index)
            {
                case 0:
                    result = TSRCPServiceModeType.smtCV;
                    break;
                case 1:
                    result = TSRCPServiceModeType.smtCVBit;
                    break;
                case 2:
                    result = TSRCPServiceModeType.smtReg;
                    break;
                case 3:
                    result = TSRCPServiceModeType.smtInvalid;
                    break;
                default:
                    result = TSRCPServiceModeType.smtInvalid;
                    break;
            }
            return result;
        }


        /// <summary>
        /// sets string protocol name
        /// </summary>
        private bool SetSProtocol(string S)
        {
            bool result = false;
            // The comparison is ordinal and exact, so "nmra" or a token with blanks fails; on
            // failure FProtocol is left unchanged.
            if (string.CompareOrdinal(S, "NMRA") == 0)
            {
                FProtocol = TSRCPProtocols.spNMRA;
                result = true;
            }
            return result;
        }

        /// <summary>
        /// setzt den Adressetype anhand des Strings
        /// </summary>
        private bool SetSAddressType(string S)
        {
            int I;
            bool result = false;

            // The four table rows are compared in order, and the first exact match sets the type
            // from its index. With no match, the type is left unchanged and false is returned.
            for (I = 0; I < 4; I++)
            {
                int J = string.CompareOrdinal(S, FOwner.SRCPTabls.SRCPAMAddressTypes[I].Desc);
                if (J == 0)
                {
                    FAddressType = GetAddressTypeFromIndex(I);
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// setzt den Wert aus Index
        /// </summary>
        private bool SetIValue(int AValue)
        {
            // Uses the same counter as GetSValue: for CV bit, the tokens 3 and 1 store Bit 3 and
            // Value 1, while for other types each token overwrites Value.
            FValueCounter++;
            bool result = true;
            if (TSRCPServiceModeType.smtCVBit == FAddressType)
            {
                if (1 == FValueCounter)
                {
                    Bit = AValue;
                }
                else
                {
                    Value = AValue;
                }
            }
            else
            {
                Value = AValue;
            }
            return result;
        }


        /// <summary>
        /// setzt die Defaultdaten des SRCP-Meldung
        /// </summary>
        public override void SetDefaultData()
        {
            // Bit and value start at -1, type and protocol at invalid, and the value counter at 0,
            // so the next value is taken as the first.
            FValue = -1;

            bit = -1;

            FAddressType = TSRCPServiceModeType.smtInvalid;

            FValueCounter = 0;

            FProtocol = TSRCPProtocols.spInvalid;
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
                case TSRCPDataPoint.dpProtocol:
                    S.Add(GetSProtocol());
                    break;

                case TSRCPDataPoint.dpValue:
                    S.Add(GetSValue());
                    break;

                case TSRCPDataPoint.dpType:
                    // The type name comes from the table row at the type's index.
                    S.Add(FOwner.SRCPTabls.SRCPAMAddressTypes[GetAddressTypeIndex(AddressType)].Desc);
                    break;

                case TSRCPDataPoint.dpTypeAddress:
                    // dpTypeAddress writes the numeric index instead of the name, for example 1
                    // for CV bit.
                    S.Add(GetAddressTypeIndex(AddressType));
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

            // The token is parsed as an int once. Protocol, value and type names return their own
            // result, while dpTypeAddress returns the parse result and stores smtInvalid for an
            // index outside 0 to 3.
            bool result = HelperClass.StrToSRCPInt(S, ref I);
            switch (DP)
            {
                case TSRCPDataPoint.dpProtocol:
                    result = SetSProtocol(S);
                    break;

                case TSRCPDataPoint.dpValue:
                    result = SetIValue(I);
                    break;

                case TSRCPDataPoint.dpType:
                    result = SetSAddressType(S);
                    break;

                case TSRCPDataPoint.dpTypeAddress:
                    TypeAddress = GetAddressTypeFromIndex(I);
                    break;

                default:
                    // Other datapoints, such as dpAddress, go to TSRCPAddressedDevice.
                    result = base.SetDataPointString(DP, S);
                    break;
            }
            return result;
        }

        /// <summary>
        /// prüft ob der nächste Datenpunkt in der Version VZ0206 definiert ist
        /// </summary>
        /// <param name="DP">Datenpunkt (VZ0206)</param>
        public override bool CheckNextDataPoint(TSRCPDataPoint DP)
        {
            bool result = true;

            // After one value, another dpValue is expected only for the CV bit type: with type CV
            // and counter 1 this returns false, and with CV bit it returns true.
            if ((DP == TSRCPDataPoint.dpValue) && (TSRCPServiceModeType.smtCVBit != FAddressType) && (FValueCounter >= 1))
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// initialisiere die Prüfung des SRCP-Meldung
        /// </summary>
        public override void InitInterpretation()
        {
            // Resetting the counter makes the next dpValue count as the first, which is needed
            // before each read or write of the values.
            base.InitInterpretation();
            FValueCounter = 0;
        }
    }
}
