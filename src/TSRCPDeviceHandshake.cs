/*
 * Holds the handshake fields: protocol version, connection mode, session id and the keyword that
 * tells SET and OK lines apart. SetDataPointString checks each incoming word against the owner's
 * tables and stores it, and GetDataPointString writes the same fields back out. The
 * extended-command word is special. Reading it refines the owner's command type through
 * InternalSetCommandType, and writing it derives the word back from that type.
 */
using System;
using System.Net.Sockets;

namespace MoBaSRCP
{
    public class TSRCPDeviceHandshake : TSRCPBaseDevice
    {
        protected TSRCPCmd FOwner;
        private long FSessionID;
        /// <summary>
        /// Stays cmtInvalid until a mode word is recognised or Mode is set.
        /// </summary>
        private TSRCPConnectionModeType FMode = TSRCPConnectionModeType.cmtInvalid;
        /// <summary>
        /// Starts at cv082, but SetDefaultData resets it to cvUnknown.
        /// </summary>
        private TSRCPCommandVersion FVersion = TSRCPCommandVersion.cv082;

        public TSRCPDeviceHandshake(TSRCPCmd AOwner) : base(AOwner)
        {
            FOwner = AOwner;
        }

        public TSRCPCommandVersion Version
        {
            get
            {
                return FVersion;
            }
            set
            {
                FVersion = value;
            }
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

        public TSRCPConnectionModeType Mode
        {
            get
            {
                return FMode;
            }
            set
            {
                FMode = value;
            }
        }

        /// <summary>
        /// A SET becomes ctSetVersion or ctSetMode from the word found; an OK reply becomes the GO,
        /// PROTOCOL or CONNECTIONMODE type. Checks run in order, so text with two keywords keeps
        /// the later type, e.g. "GO PROTOCOL" ends as ctOKProtocol. The types set in the first
        /// block are not in the second block's list, so one call never changes the type twice
        /// across blocks. With no keyword the type is unchanged and false is returned.
        /// </summary>
        private bool SetSExtendedCmd(String S)
        {
            bool res = false;

            if (Owner.CommandType == TSRCPCommandType.ctSet)
            {
                if (S.Contains("PROTOCOL")) { Owner.InternalSetCommandType(TSRCPCommandType.ctSetVersion); res = true; }
                if (S.Contains("CONNECTIONMODE")) { Owner.InternalSetCommandType(TSRCPCommandType.ctSetMode); res = true; }
            }

            // 201 and 202 already name their type by the code; 200 is told apart by the word.
            if (Owner.CommandType == TSRCPCommandType.ctCmdOK || Owner.CommandType == TSRCPCommandType.ctOKProtocol || Owner.CommandType == TSRCPCommandType.ctOKConnectionMode)
            {
                if (S.Contains("GO")) { Owner.InternalSetCommandType(TSRCPCommandType.ctCmdOKGo); res = true; }
                if (S.Contains("PROTOCOL")) { Owner.InternalSetCommandType(TSRCPCommandType.ctOKProtocol); res = true; }
                if (S.Contains("CONNECTIONMODE")) { Owner.InternalSetCommandType(TSRCPCommandType.ctOKConnectionMode); res = true; }
            }
            return res;
        }

        /// <summary>
        /// The parsed version is stored even when unknown, so a failed read leaves cvUnknown in
        /// place.
        /// </summary>
        private bool SetSVersion(String S)
        {
            FVersion = Owner.VersionStringToVersion(S);
            return TSRCPCommandVersion.cvUnknown != FVersion;
        }

        /// <summary>
        /// Tries connection-mode table entries from cmtInfo up to index 2 and takes the first whose
        /// description appears anywhere in S; with no match FMode keeps its earlier value and false
        /// is returned.
        /// </summary>
        private bool SetSConnectioMode(String S)
        {
            bool res = false;
            for (int i = (int)TSRCPConnectionModeType.cmtInfo; i < 3; i++)
            {
                if (S.Contains(Owner.SRCPTabls.SRCPConnectionModes[i].Desc))
                {
                    FMode = (TSRCPConnectionModeType)i;
                    res = true;
                    break;
                }
            }
            return res;
        }

        /// <summary>
        /// StrToSRCPLong writes straight into FSessionID through the ref argument; its success is
        /// the result.
        /// </summary>
        private bool SetSSessionID(String S)
        {
            bool res = HelperClass.StrToSRCPLong(S, ref FSessionID);
            return res;
        }

        /// <summary>
        /// Maps the command type back to the keyword SetSExtendedCmd looks for; types without a
        /// keyword give an empty string.
        /// </summary>
        private String GetSExtendedCmd()
        {
            String res;
            switch (Owner.CommandType)
            {
                case TSRCPCommandType.ctSetMode:
                    res = "CONNECTIONMODE";
                    break;
                case TSRCPCommandType.ctSetVersion:
                    res = "PROTOCOL";
                    break;
                case TSRCPCommandType.ctCmdOKGo:
                    res = "GO";
                    break;
                case TSRCPCommandType.ctOKProtocol:
                    res = "PROTOCOL";
                    break;
                case TSRCPCommandType.ctOKConnectionMode:
                    res = "CONNECTIONMODE";
                    break;
                default:
                    res = "";
                    break;
            }
            return res;
        }

        /// <summary>
        /// The version resets to cvUnknown here, not to the cv082 of its initialiser; the session
        /// id becomes -1.
        /// </summary>
        public override void SetDefaultData()
        {
            FSessionID = -1;
            FVersion = TSRCPCommandVersion.cvUnknown;
            FMode = TSRCPConnectionModeType.cmtInvalid;
        }

        public override void GetDataPointString(TSRCPDataPoint DP, TSRCPString S)
        {
            switch (DP)
            {
                case TSRCPDataPoint.dpSRCP:
                    S.Add("SRCP");
                    break;
                case TSRCPDataPoint.dpVersion:
                    S.Add(Owner.GetSSRCPVersion(FVersion));
                    break;
                case TSRCPDataPoint.dpMode:
                    S.Add(Owner.SRCPTabls.SRCPConnectionModes[(int)FMode].Desc);
                    break;
                case TSRCPDataPoint.dpSessionID:
                    S.Add(SessionID);
                    break;
                case TSRCPDataPoint.dpExtendedCmd:
                    S.Add(GetSExtendedCmd());
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// dpSRCP only checks that the word contains SRCP; any other unlisted data point returns
        /// false.
        /// </summary>
        public override bool SetDataPointString(TSRCPDataPoint DP, string S)
        {
            bool res;

            switch (DP)
            {
                case TSRCPDataPoint.dpExtendedCmd:
                    res = SetSExtendedCmd(S);
                    break;
                case TSRCPDataPoint.dpSRCP:
                    res = S.Contains("SRCP");
                    break;
                case TSRCPDataPoint.dpVersion:
                    res = SetSVersion(S);
                    break;
                case TSRCPDataPoint.dpMode:
                    res = SetSConnectioMode(S);
                    break;
                case TSRCPDataPoint.dpSessionID:
                    res = SetSSessionID(S);
                    break;
                default:
                    res = false;
                    break;
            }
            return res;
        }
    }
}
