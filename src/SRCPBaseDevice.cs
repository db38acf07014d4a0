/*
 * Keeps the state of SRCP device groups (power, accessory, time and server description) and moves
 * it between each object's own fields and a command object. Each class overrides hook methods of
 * its base. DoSetInfoData and DoSetInitData copy values out of a received command into fields.
 * DoGetData, DoSetData and DoInitalize write fields into the device-specific part of the shared
 * FCmd. The time group also drives its own life cycle through Enabled, calling the inherited
 * Initalize, SetData and Terminate, and the empty subclasses add nothing to their parents.
 */
using System;

namespace MoBaSRCP
{
    /// <summary>
    /// Holds one on/off value. DoGetData and DoSetData both copy it into FCmd.DevPower, and every
    /// info message overwrites it.
    /// </summary>
    internal class TSRCPCustomPower : TSRCPBaseDeviceGroup
    {
        private bool FPowerOn;

        public TSRCPCustomPower()
        {
            FDeviceGroup = TSRCPDeviceGroup.dgPower;
        }

        public bool PowerOn
        {
            get { return FPowerOn; }
            set { FPowerOn = value; }
        }

        protected override void DoSetInfoData(TSRCPCmd cmd)
        {
            base.DoSetInfoData(cmd);
            PowerOn = cmd.DevPower.PowerOn;
        }

        protected override void DoGetData()
        {
            FCmd.DevPower.PowerOn = FPowerOn;
        }

        protected override void DoSetData()
        {
            FCmd.DevPower.PowerOn = FPowerOn;
        }

        protected override void DoTerminate() {}

        protected override void DoInitalize() {}

        protected override void DoLock() {}

        protected override void DoUnlock() {}
    }

    internal class TSRCPPower : TSRCPCustomPower {}


    internal class TSRCPAccessoire : TSRCPAddressedDeviceGroup
    {
        private int FDelay = 200;

        private TSRCPProtocols FProtocol = TSRCPProtocols.spMotorola;

        /// <summary>
        /// Starts with sub-protocol, port and value at 0, the Motorola protocol and a delay of 200,
        /// which are the same values the field initializers give.
        /// </summary>
        public TSRCPAccessoire()
        {
            FDeviceGroup = TSRCPDeviceGroup.dgAccessoire;
            SubProtocol = 0;
            FProtocol = TSRCPProtocols.spMotorola;
            Port = 0;
            Value = 0;
            FDelay = 200;
        }

        public TSRCPProtocols Protocol
        {
            get { return FProtocol; }
            set { FProtocol = value; }
        }

        public int SubProtocol { get; set; }

        public int Port { get; set; }

        public int Value { get; set; }

        public int Delay
        {
            get { return FDelay; }
            set { FDelay = value; }
        }

        /// <summary>
        /// After the base call, address, port and value are copied from FCmd.DevAccessoire.
        /// </summary>
        protected override void DoSetInfoData(TSRCPCmd cmd)
        {
            base.DoSetInfoData(cmd);
            Address = FCmd.DevAccessoire.Address;
            Port = FCmd.DevAccessoire.Port;
            Value = FCmd.DevAccessoire.Value;
        }

        /// <summary>
        /// Init data resets SubProtocol to 0 and leaves Value as it was.
        /// </summary>
        protected override void DoSetInitData(TSRCPCmd cmd)
        {
            base.DoSetInitData(cmd);
            Address = FCmd.DevAccessoire.Address;
            Port = FCmd.DevAccessoire.Port;
            SubProtocol = 0;
        }

        /// <summary>
        /// Only the port is added to FCmd for a get, while DoSetData also carries the value and the
        /// delay.
        /// </summary>
        protected override void DoGetData()
        {
            base.DoGetData();
            FCmd.DevAccessoire.Port = Port;
        }

        protected override void DoSetData()
        {
            base.DoSetData();
            FCmd.DevAccessoire.Port = Port;
            FCmd.DevAccessoire.Value = Value;
            FCmd.DevAccessoire.Delay = Delay;
        }

        /// <summary>
        /// The protocol is written into FCmd only here at initialization, and neither get nor set
        /// commands write it.
        /// </summary>
        protected override void DoInitalize()
        {
            base.DoInitalize();
            FCmd.DevAccessoire.Protocol = Protocol;
        }
    }

    internal class TSRCPFeedback : TSRCPCustomFeedback {}


    internal class TSRCPLoco : TSRCPCustomLoco {}


    /// <summary>
    /// TimeDate keeps a date number and the milliseconds of the day. Multiplicator and Divisor are
    /// the clock factors written into FCmd at initialization.
    /// </summary>
    internal class TSRCPCustomTime : TSRCPBaseDeviceGroup
    {
        private int FDivisor = 1;

        private int FMultiplicator = 1;

        private TTimeStamp FTimeDate = new TTimeStamp();
        public TSRCPCustomTime()
        {
            FDeviceGroup = TSRCPDeviceGroup.dgTime;
        }

        public DateTime Date_Time
        {
            get { return GetDateTime(); }
            set { SetDateTime(value); }
        }

        public TTimeStamp TimeDate
        {
            get { return FTimeDate; }
            set { SetTimeDate(value); }
        }

        public int Multiplicator
        {
            get { return FMultiplicator; }
            set { SetMultiplicator(value); }
        }

        public int Divisor
        {
            get { return FDivisor; }
            set { SetDivisor(value); }
        }

        public bool Enabled
        {
            get { return GetEnabled(); }
            set { SetEnabled(value); }
        }

        /// <summary>
        /// Date_Time converts both ways through HelperClass, so setting it goes through SetTimeDate
        /// and may send the new time.
        /// </summary>
        private DateTime GetDateTime()
        {
            return HelperClass.TimeStampToDateTime(TimeDate);
        }


        /// <summary>
        /// Enabled is true in every device state except terminated.
        /// </summary>
        private bool GetEnabled()
        {
            bool Result = FDeviceState != TSRCPDeviceState.sdsTerminated;
            return Result;
        }

        private void SetDateTime(DateTime Value)
        {
            TimeDate = HelperClass.DateTimeToTimeStamp(Value);
        }

        /// <summary>
        /// The new time is always stored first, then sent with SetData only while enabled. While
        /// terminated it waits until SetEnabled(true) calls SetData.
        /// </summary>
        private void SetTimeDate(TTimeStamp Value)
        {
            FTimeDate = Value;
            if (Enabled)
                SetData();
        }

        /// <summary>
        /// Values below 1 are clamped to 1, so both 0 and -5 give a divisor of 1.
        /// </summary>
        private void SetDivisor(int Value)
        {
            if (Value < 1)
                FDivisor = 1;
            else
                FDivisor = Value;
        }

        /// <summary>
        /// Enabling acts only from the terminated state: it calls Initalize, whose hook writes the
        /// factors into FCmd, and then SetData with the stored time. Disabling terminates only from
        /// the initialized or active state, and every other state is left unchanged.
        /// </summary>
        private void SetEnabled(bool Value)
        {
            if (Value)
            {
                if (TSRCPDeviceState.sdsTerminated == FDeviceState)
                {
                    Initalize();
                    SetData();
                }
            }
            else if ((TSRCPDeviceState.sdsInitialized == FDeviceState) || TSRCPDeviceState.sdsActiv == FDeviceState)
                Terminate();
        }

        /// <summary>
        /// Same clamp as the divisor: values below 1 become 1.
        /// </summary>
        private void SetMultiplicator(int Value)
        {
            if (Value < 1)
                FMultiplicator = 1;
            else
                FMultiplicator = Value;
        }

        protected override void DoSetInfoData(TSRCPCmd cmd)
        {
            base.DoSetInfoData(cmd);
            // The server's Julian day number is shifted by 1721426, the Julian day of 1 January of
            // year 1, into the TTimeStamp date base, and DoSetData adds it back. For example, a day
            // number of 1721427 is stored as date 1.
            FTimeDate.Date = cmd.DevTime.Days - 1721426;
            // Hours, minutes and seconds become milliseconds since midnight, so 13:05:30 gives
            // (46800 + 300 + 30) * 1000 = 47130000.
            FTimeDate.Time = ((cmd.DevTime.Hour * 3600) + (cmd.DevTime.Minute * 60) + cmd.DevTime.Second) * 1000;
        }

        protected override void DoSetInitData(TSRCPCmd cmd)
        {
            base.DoSetInitData(cmd);
            // Factors from init data are taken as received, without the clamp that the setters
            // apply.
            FDivisor = cmd.DevTime.Divisor;
            FMultiplicator = cmd.DevTime.Multiplicator;
        }

        protected override void DoGetData() {}

        protected override void DoSetData()
        {
            // Adds back the shift made in DoSetInfoData. The hour, minute and second come from
            // converting the stored time stamp, so milliseconds are not sent.
            FCmd.DevTime.Days = FTimeDate.Date + 1721426;
            DateTime DatePart = HelperClass.TimeStampToDateTime(FTimeDate);
            FCmd.DevTime.Hour = DatePart.Hour;
            FCmd.DevTime.Minute = DatePart.Minute;
            FCmd.DevTime.Second = DatePart.Second;
        }

        protected override void DoTerminate() {}

        protected override void DoInitalize()
        {
            FCmd.DevTime.Divisor = FDivisor;
            FCmd.DevTime.Multiplicator = FMultiplicator;
        }

        protected override void DoLock() {}

        protected override void DoUnlock() {}
    }

    internal class TSRCPTime : TSRCPCustomTime {}


    /// <summary>
    /// Lists the device groups that the server reports for one bus.
    /// </summary>
    public class TSRCPCustomDescription : TSRCPBaseDeviceGroup
    {
        private readonly System.Collections.Generic.List<TSRCPDeviceGroup> FDeviceGroups = new System.Collections.Generic.List<TSRCPDeviceGroup>();

        public TSRCPCustomDescription()
        {
            FDeviceGroup = TSRCPDeviceGroup.dgDescription;
        }

        public int DeviceGroupsCount
        {
            get { return GetDeviceGroupsCount(); }
        }

        private int GetDeviceGroupsCount()
        {
            return FDeviceGroups.Count;
        }

        protected override void DoSetInfoData(TSRCPCmd cmd)
        {
            int Count = 0;

            base.DoSetInfoData(cmd);
            // The list is cleared first, so repeated info messages replace it instead of appending
            // duplicates, and a count of 0 leaves it empty.
            FDeviceGroups.Clear();
            for (Count = 0; Count < cmd.DevDescription.DevGroupListCount; Count++)
                FDeviceGroups.Add(cmd.DevDescription.GetDevGroupList(Count));
            FBus = cmd.Bus;
        }

        protected override void DoGetData() {}

        protected override void DoSetData() {}

        protected override void DoTerminate() {}

        protected override void DoInitalize() {}

        protected override void DoLock() {}

        protected override void DoUnlock() {}

        /// <summary>
        /// Index must lie from 0 to DeviceGroupsCount - 1, otherwise the List indexer throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public TSRCPDeviceGroup GetDeviceGroups(int Index)
        {
            return FDeviceGroups[Index];
        }
    }
}
