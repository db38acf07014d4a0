using System;

namespace MoBaSRCP
{
    /// <summary>
    /// SRCP-Meldung für lock
    /// </summary>
    public class TSRCPDeviceLock : TSRCPAddressedDevice
    {
        /// <summary>
        /// interne Dauerinstanz
        /// </summary>
        private Int64 FDuration;
        /// <summary>
        /// interne Gerätegruppen-Instanz
        /// </summary>
        private TSRCPDeviceGroup FLockDevGroup = TSRCPDeviceGroup.dgInvalid;
        /// <summary>
        /// interne Besitzer-Instanz
        /// </summary>
        protected TSRCPCmd FOwner;
        /// <summary>
        /// interne SessionID-Instanz
        /// </summary>
        private Int64 FSessionID;


        /// <summary>
        /// Konstruktor 
        /// </summary>
        /// <param name="AOwner">Besitzeradresse</param>
        public TSRCPDeviceLock(TSRCPCmd AOwner)
            : base(AOwner)
        {
            FOwner = AOwner;
        }



        /// <summary>
        /// setze die Dauer/Delay
        /// </summary>
        public Int64 Duration
        {
            get
            {
                return FDuration;
            }

            set
            {
                FDuration = value;
            }
        }

        /// <summary>
        /// gibt die LockDevGroup zurück
        /// </summary>
        public TSRCPDeviceGroup LockDevGroup
        {
            get
            {
                // The lock group is kept in the base FDevGroup, so the inherited DeviceGroup
                // reports it only while it equals the owner's group.
                return base.FDevGroup;
            }

            set
            {
                base.FDevGroup = value;
            }
        }

        /// <summary>
        /// Lock SessionID
        /// </summary>
        public Int64 SessionID
        {
            get
            {
                return FSessionID;
            }

            set
            {
                FSessionID = value;
            }
        }


        /// <summary>
        /// setzt die Deviceart anhand des Strings
        /// </summary>
        private bool SetSLockDevGroup(string S)
        {
            // Unknown text maps to dgInvalid; LockDevGroup is overwritten in that case too, and
            // false is returned.
            LockDevGroup = Owner.DevGroupStringToDeviceGroup(S);
            return (!(TSRCPDeviceGroup.dgInvalid == LockDevGroup));
        }

        /// <summary>
        /// gibt die Deviceart zurück
        /// </summary>
        private TSRCPDeviceGroup GetLockDevGroup()
        {
            if ((FLockDevGroup < TSRCPDeviceGroup.dgInvalid) || (FLockDevGroup > TSRCPDeviceGroup.dgFeedback))
                FLockDevGroup = TSRCPDeviceGroup.dgInvalid;
            return FLockDevGroup;
        }

        /// <summary>
        /// initialize default value
        /// </summary>
        public override void SetDefaultData()
        {
            // The base runs first; -1 then marks duration and session as unset.
            base.SetDefaultData();
            FDuration = -1;
            LockDevGroup = TSRCPDeviceGroup.dgInvalid;
            FSessionID = -1;
        }

        /// <summary>
        /// erstelle die SRCP-String-Zeile
        /// </summary>
        /// <param name="DP">Datenpunkt (VZ0206)</param>
        /// <param name="S">SRCP-Meldung</param>
        public override void GetDataPointString(TSRCPDataPoint DP, TSRCPString S)
        {
            switch (DP)
            {
                //VZ0206
                case TSRCPDataPoint.dpDelay:
                    // Duration is Int64, so the long overload of Add is used.
                    S.Add(Duration);
                    break;

                // eigene Definition
                case TSRCPDataPoint.dpAddDevGroup:
                    // The enum value is used as the index into DeviceGroups, so that table needs
                    // an entry for every value LockDevGroup can hold. This includes dgInvalid,
                    // which SetDefaultData sets.
                    S.Add(FOwner.SRCPTabls.DeviceGroups[(int)LockDevGroup].Desc);
                    break;

                case TSRCPDataPoint.dpSessionID:
                    S.Add(SessionID);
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
            long I = 0;

            bool result = HelperClass.StrToSRCPLong(S, ref I);
            switch (DP)
            {
                //VZ0206
                case TSRCPDataPoint.dpDelay:
                    Duration = I;
                    break;

                // eigene Definition
                case TSRCPDataPoint.dpAddDevGroup:
                    // The device group is given as text, so the numeric parse result is replaced.
                    result = SetSLockDevGroup(S);
                    break;

                case TSRCPDataPoint.dpSessionID:
                    SessionID = I;
                    break;

                default:
                    result = base.SetDataPointString(DP, S);
                    break;
            }
            return result;
        }
    }
}
