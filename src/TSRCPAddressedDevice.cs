using System;

namespace MoBaSRCP
{
    /// <summary>
    /// SRCP-Meldung die mit einer Addresse adressiert werden müssen
    /// </summary>
    public class TSRCPAddressedDevice : TSRCPBaseDevice
    {
        /// <summary>
        /// Konstruktor 
        /// </summary>
        /// <param name="AOwner">Besitzeradresse</param>
        public TSRCPAddressedDevice(TSRCPCmd AOwner)
            : base(AOwner)
        {
            // The address is not stored here; it lives in the owner's DevAddress, which every
            // device object sharing that owner reads and writes.
            owner = AOwner;
        }


        /// <summary>
        /// gibt die Gerätedresse ohne Ki-Codierung zurück bzw. stetzt diese.
        /// </summary>
        public int Address
        {
            get
            {
                int result = owner.DevAddress;
                return result;
            }

            set
            {
                owner.DevAddress = value;
            }
        }


        /// <summary>
        /// setzt die Defaultdaten des SRCP-Meldung
        /// </summary>
        public override void SetDefaultData()
        {
            // -1 is the default address before one is parsed or set.
            Address = -1;
        }

        /// <summary>
        /// gib SRCP-Datenpunkt aus der Version VZ0206 als String zurück
        /// </summary>
        /// <param name="DP">Datenpunkt (VZ0206)</param>
        /// <param name="S">SRCP-Meldung</param>
        public override void GetDataPointString(TSRCPDataPoint DP, TSRCPString S)
        {
            // Only the address is written at this level; subclasses handle their own data points
            // and fall back here.
            switch (DP)
            {
                case TSRCPDataPoint.dpAddress:
                    S.Add(Address);
                    break;

                default:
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

            bool result;

            if (DP == TSRCPDataPoint.dpAddress)
            {
                // The address is stored only when the text parses; on failure the owner's previous
                // address stays and false is returned.
                result = HelperClass.StrToSRCPInt(S, ref I);
                if (result == true)
                    owner.DevAddress = I;
            }
            else
            {
                // Every other data point is rejected at this level.
                result = false;
            }

            return result;
        }
    }
}
