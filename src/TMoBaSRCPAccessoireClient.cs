/*
 * Ties an SRCP accessory device to an advanced solenoid object. When the base class has filled its
 * own fields from an incoming INFO, INIT, TERM, LOCK or UNLOCK line, each receiving override
 * copies address, ports, protocol or lock state into the solenoid. Before a GET, SET, INIT, TERM,
 * LOCK or UNLOCK command is built, each sending override copies the solenoid's values into the
 * base fields. Receiving overrides call the base method first and sending overrides call it last,
 * so the line is parsed before it is read and the fields are set before the command is built.
 */
namespace MoBaSRCP
{
    internal class TMoBaSRCPAccessoireClient : TSRCPCustomAccessoire {
        private TMoBaAdvancedSolenoid _fSolenoid;

        public TMoBaSRCPAccessoireClient() {
            _fSolenoid = new TMoBaAdvancedSolenoid();
        }

        public TMoBaAdvancedSolenoid Solenoid {
            get { return _fSolenoid; }
            set { SetSolenoid(value); }
        }

        /// <summary>
        /// Throws ArgumentNullException on null, so the field keeps the solenoid created in the
        /// constructor or the last one given, and the overrides use it without null checks.
        /// </summary>
        private void SetSolenoid(TMoBaAdvancedSolenoid value) {
            // kann nicht null sein
            if (value == null)
                throw new System.ArgumentNullException(nameof(value));
            _fSolenoid = value;
        }

        protected override void DoSetInfoData(TSRCPCmd cmd) {
            base.DoSetInfoData(cmd);

            // The solenoid's protocol is cleared unless the client runs in semAll event mode or a
            // set/get of its own is in progress (FSetGetActiv).
            if (EventMode != TSRCPEventMode.semAll && !FSetGetActiv) {
                _fSolenoid.Protocol = null;
            }

            _fSolenoid.Address = Address;
            _fSolenoid.SetPorts(Port, fValue);
        }

        protected override void DoSetInitData(TSRCPCmd cmd) {
            base.DoSetInitData(cmd);
            // HelperClass turns the SRCP protocol, subprotocol, address and bus into the
            // solenoid's protocol object.
            _fSolenoid.Protocol = HelperClass.SRCPToMoBaSolenoidProtocol(Protocol, SubProtocol, Address, Bus);
            _fSolenoid.Address = Address;
        }

        protected override void DoSetTermData(TSRCPCmd cmd) {
            base.DoSetTermData(cmd);
            
            if (EventMode != TSRCPEventMode.semAll) {
                _fSolenoid.Protocol = null;
            }

            _fSolenoid.Address = Address;
        }

        protected override void DoSetLockData(TSRCPDeviceLock dev) {
            base.DoSetLockData(dev);
            _fSolenoid.Address = Address;
            _fSolenoid.Locked = true;
            _fSolenoid.LockID = dev.SessionID;
        }

        protected override void DoSetUnlockData(TSRCPDeviceLock dev) {
            base.DoSetUnlockData(dev);
            _fSolenoid.Address = Address;
            _fSolenoid.Locked = false;
            _fSolenoid.LockID = 0;
        }

        protected override void DoGetData() {
            Address = _fSolenoid.Address;
            // A GET needs only the address and the port to ask for.
            Port = _fSolenoid.ActivePort;
            base.DoGetData();
        }

        protected override void DoSetData() {
            Address = _fSolenoid.Address;
            Port = _fSolenoid.ActivePort;
            // SET sends the value stored for the active port, and the solenoid's activation time
            // goes out as the SRCP delay.
            fValue = _fSolenoid.GetPorts(_fSolenoid.ActivePort);
            Delay = _fSolenoid.ActivationTime;
            base.DoSetData();
        }

        protected override void DoTerminate() {
            Address = _fSolenoid.Address;
            base.DoTerminate();
        }

        protected override void DoInitalize() {
            // The helper fills protocol and subprotocol by ref, starting from the current Protocol
            // and subprotocol 0.
            var subprotocol = 0;
            var protocol = Protocol;
            HelperClass.MoBaToSRCPProtocol(_fSolenoid.Protocol, ref protocol, ref subprotocol);
            Protocol = protocol;
            SubProtocol = subprotocol;
            Address = _fSolenoid.Address;
            base.DoInitalize();
        }

        protected override void DoLock() {
            Address = _fSolenoid.Address;
            base.DoLock();
        }

        protected override void DoUnlock() {
            Address = _fSolenoid.Address;
            base.DoUnlock();
        }
    }
}
