/*
 * Holds the server-state word of a command and passes the command's data string through to the
 * owner. A state is read by matching known descriptions from the owner's table and written back as
 * the description at the state's index.
 */
using System;
using System.Net.Sockets;

namespace MoBaSRCP
{
    public class TSRCPDeviceServer : TSRCPBaseDevice
    {
        protected TSRCPCmd FOwner;
        /// <summary>
        /// Stays ssInvalid until a state word is recognised.
        /// </summary>
        private TSRCPServerState FState = TSRCPServerState.ssInvalid;

        public TSRCPDeviceServer(TSRCPCmd AOwner) : base(AOwner)
        {
            FOwner = AOwner;
        }

        public TSRCPServerState ServerState
        {
            get
            {
                return FState;
            }
        }

        public override void SetDefaultData()
        {
            FState = TSRCPServerState.ssInvalid;
        }

        public override void GetDataPointString(TSRCPDataPoint DP, TSRCPString S)
        {
            switch (DP)
            {
                case TSRCPDataPoint.dpState:
                    S.Add(FOwner.SRCPTabls.SRCPServerStates[(int)FState].Desc);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Resets to ssInvalid before searching, so text with no known state leaves ssInvalid
        /// rather than the old state. Tries table entries from ssRunning below index 4 and takes
        /// the first description contained in S.
        /// </summary>
        private bool GetSServerState(String S)
        {
            bool res = false;
            FState = TSRCPServerState.ssInvalid;
            for (int i = (int)TSRCPServerState.ssRunning; i < 4; i++)
            {
                if (S.Contains(Owner.SRCPTabls.SRCPServerStates[i].Desc))
                {
                    FState = (TSRCPServerState)i;
                    res = true;
                    break;
                }
            }
            return res;
        }

        public override bool SetDataPointString(TSRCPDataPoint DP, string S)
        {
            bool res = false;
            switch (DP)
            {
                case TSRCPDataPoint.dpState:
                    res = GetSServerState(S);
                    break;
                default:
                    break;
            }
            return res;
        }

        /// <summary>
        /// No local copy is kept: GetData reads and SetData writes the owner's DataString.
        /// </summary>
        public string GetData()
        {
            string res = FOwner.DataString;
            return res;
        }

        public void SetData(string Value)
        {
            FOwner.DataString = Value;
        }
    }
}
