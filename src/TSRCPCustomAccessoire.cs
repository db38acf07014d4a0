/*
 * Adds the accessory fields to the addressed device base: protocol, subprotocol, port, value and
 * delay. INFO and INIT lines fill them from the command's accessory part. GET, SET and INIT put
 * them into the outgoing command after the base has set the common fields.
 */
using MoBaSRCP;

namespace MoBaSRCP
{
    internal class TSRCPCustomAccessoire : TSRCPAddressedDeviceGroup
    {
        /// <summary>
        /// Delay is sent as the SET delay; its default of 200 matches the default in
        /// TMoBaSRCPAccessoires.
        /// </summary>
        private long FDelay = 200;
        private TSRCPProtocols FProtocol = TSRCPProtocols.spInvalid;

        public TSRCPCustomAccessoire()
        {
            FDeviceGroup = TSRCPDeviceGroup.dgAccessoire;
        }

        public TSRCPProtocols Protocol
        {
            get { return FProtocol; }
            set { FProtocol = value; }
        }

        public int SubProtocol { get; set; }
        public int Port { get; set; }
        public int fValue { get; set; }

        public long Delay
        {
            get { return FDelay; }
            set { FDelay = value; }
        }

        protected override void DoSetInfoData(TSRCPCmd cmd)
        {
            base.DoSetInfoData(cmd);
            Address = cmd.DevAccessoire.Address;
            Port = cmd.DevAccessoire.Port;
            fValue = cmd.DevAccessoire.Value;
        }

        protected override void DoSetInitData(TSRCPCmd cmd)
        {
            base.DoSetInitData(cmd);
            Address = cmd.DevAccessoire.Address;
            Protocol = cmd.DevAccessoire.Protocol;
            // Each INIT line resets the subprotocol to 0; the command's own subprotocol is not
            // read.
            SubProtocol = 0;
        }

        protected override void DoGetData()
        {
            base.DoGetData();
            FCmd.DevAccessoire.Port = Port;
        }

        protected override void DoSetData()
        {
            base.DoSetData();
            FCmd.DevAccessoire.Port = Port;
            FCmd.DevAccessoire.Value = fValue;
            FCmd.DevAccessoire.Delay = Delay;
        }

        protected override void DoInitalize()
        {
            base.DoInitalize();
            FCmd.DevAccessoire.Protocol = Protocol;
        }
    }
}
