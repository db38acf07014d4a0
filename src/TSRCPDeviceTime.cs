/*
 * Holds the fields of a time command: a day count, hour, minute, second and two integer factors.
 * Each data point maps to one field in both directions, with dpFX tied to Multiplicator and dpFY
 * to Divisor. GetDataPointString appends the field as a number, and SetDataPointString parses an
 * integer into it.
 */
using System.Net.Sockets;

namespace MoBaSRCP
{
    public class TSRCPDeviceTime : TSRCPBaseDevice
    {
        protected TSRCPCmd FOwner;
        private int FHour;
        private int FMinute;
        private int FSecond;
        /// <summary>
        /// Kept as long, but SetDataPointString only reads values that fit in an int.
        /// </summary>
        private long FDays;
        private int FDivisor;
        private int FMultiplicator;

        /// <summary>
        /// Divisor and Multiplicator start at 1; the other fields start at 0.
        /// </summary>
        public TSRCPDeviceTime(TSRCPCmd AOwner) : base(AOwner)
        {
            FDivisor = 1;
            FMultiplicator = 1;
            FOwner = AOwner;
        }

        public int Hour
        {
            get
            {
                return FHour;
            }
            set
            {
                FHour = value;
            }
        }

        public int Minute
        {
            get
            {
                return FMinute;
            }
            set
            {
                FMinute = value;
            }
        }

        public int Second
        {
            get
            {
                return FSecond;
            }
            set
            {
                FSecond = value;
            }
        }

        public long Days
        {
            get
            {
                return FDays;
            }
            set
            {
                FDays = value;
            }
        }

        public int Divisor
        {
            get
            {
                return FDivisor;
            }
            set
            {
                FDivisor = value;
            }
        }

        public int Multiplicator
        {
            get
            {
                return FMultiplicator;
            }
            set
            {
                FMultiplicator = value;
            }
        }

        /// <summary>
        /// Only the base reset runs, so the time fields and factors keep their values from the
        /// previous command.
        /// </summary>
        public override void SetDefaultData()
        {
            base.SetDefaultData();
        }

        /// <summary>
        /// Data points without a matching field add nothing.
        /// </summary>
        public override void GetDataPointString(TSRCPDataPoint DP, TSRCPString S)
        {
            switch (DP)
            {
                case TSRCPDataPoint.dpFX:
                    S.Add(FMultiplicator);
                    break;
                case TSRCPDataPoint.dpFY:
                    S.Add(FDivisor);
                    break;
                case TSRCPDataPoint.dpJulDay:
                    S.Add(FDays);
                    break;
                case TSRCPDataPoint.dpHour:
                    S.Add(FHour);
                    break;
                case TSRCPDataPoint.dpMinute:
                    S.Add(FMinute);
                    break;
                case TSRCPDataPoint.dpSecond:
                    S.Add(FSecond);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// S is parsed as an int before the data point is looked at. The matching field is assigned
        /// even when parsing fails. The parse result is returned even for data points with no
        /// field, so an unknown data point with numeric text gives true.
        /// </summary>
        public override bool SetDataPointString(TSRCPDataPoint DP, string S)
        {
            int res = 0;
            bool ok = HelperClass.StrToSRCPInt(S, ref res);
            switch (DP)
            {
                case TSRCPDataPoint.dpSecond:
                    FSecond = res;
                    break;
                case TSRCPDataPoint.dpMinute:
                    FMinute = res;
                    break;
                case TSRCPDataPoint.dpJulDay:
                    FDays = res;
                    break;
                case TSRCPDataPoint.dpHour:
                    FHour = res;
                    break;
                case TSRCPDataPoint.dpFY:
                    FDivisor = res;
                    break;
                case TSRCPDataPoint.dpFX:
                    FMultiplicator = res;
                    break;
                default:
                    break;
            }
            return ok;
        }
    }
}
