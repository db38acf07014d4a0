/*
 * Holds a command's session id and exposes the owner's data string as Data. The id is written as a
 * number and read from a parsed integer.
 */
using System.Net.Sockets;

namespace MoBaSRCP
{
    public class TSRCPDeviceSession : TSRCPBaseDevice
    {
        protected TSRCPCmd FOwner;
        private long FSessionID;

        public TSRCPDeviceSession(TSRCPCmd AOwner) : base(AOwner)
        {
            FOwner = AOwner;
        }

        public long SessionID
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

        public string Data
        {
            get
            {
                return FOwner.DataString;
            }
            set
            {
                FOwner.DataString = value;
            }
        }

        public override void SetDefaultData()
        {
            FSessionID = -1L;
        }

        public override void GetDataPointString(TSRCPDataPoint DP, TSRCPString S)
        {
            switch (DP)
            {
                case TSRCPDataPoint.dpSessionID:
                    S.Add(SessionID);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Every data point is first parsed as an integer. dpAddData returns true whatever the
        /// parse gave. dpSessionID stores the parsed int, widened to long, and returns the parse
        /// result, as do data points this class ignores.
        /// </summary>
        public override bool SetDataPointString(TSRCPDataPoint DP, string S)
        {
            int res = 0;
            bool ok = HelperClass.StrToSRCPInt(S, ref res);
            switch (DP)
            {
                case TSRCPDataPoint.dpAddData:
                    ok = true;
                    break;
                case TSRCPDataPoint.dpSessionID:
                    SessionID = res;
                    break;
                default:
                    break;
            }
            return ok;
        }
    }
}
