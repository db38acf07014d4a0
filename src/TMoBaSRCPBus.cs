/*
 * Models one SRCP bus of a client. At construction it learns which device groups the bus offers,
 * either from a given description or by sending GET DESCRIPTION over the command connection, and
 * creates a manager for each offered group: power, locos, accessories, feedbacks or time. A group
 * the bus does not offer leaves its property null, so code using GLs, GAs, Time and the others
 * checks for null. Settings and both connections come from the owning client, and the group
 * managers raise their events through FsrcpClnt.
 */
using MoBaSRCP;
using System;
using System.Windows.Forms;

namespace MoBaSRCP
{
    /// <summary>
    /// Represents a bus containing devices (power, locos, accessories, feedbacks, time)
    /// </summary>
    public class TMoBaSRCPBus {
        /// <summary>
        /// The owning client; the group managers call its OnAccessoire, OnFeedback and power
        /// callbacks through this field.
        /// </summary>
        public TMoBaSRCPClient FsrcpClnt;

        private readonly int _fBusNumber;
        private TMoBaSRCPAccessoires _fAccessoires;
        private bool _fEmergencyStop;
        private TMoBaSRCPFeedbacks _fFeedbacks;
        private bool _fInvalid;
        private TMoBaSRCPLocos _fLocos;
        private TMoBaSRCPPower _fPower;
        private TMoBaSRCPTime _fTime;

        public TMoBaSRCPBus(TMoBaSRCPClient aOwner, TSRCPCustomDescription aDescription) {
            FsrcpClnt = aOwner;
            // The bus stays Invalid until at least one device group has been interpreted, so a
            // description listing no groups, or no query at all while disconnected, leaves it
            // Invalid.
            _fInvalid = true;

            if (aDescription == null) {
                // Without a description the bus number is the owner's current bus count; for
                // example, with two buses known, the new bus gets number 2.
                _fBusNumber = aOwner.BusCount;
                // only call QueryDescription if CmdClnt is connected
                if (CmdClnt.Connected)
                    QueryDescription();
            }
            else {
                _fBusNumber = aDescription.Bus;
                ReadDescription(aDescription);
            }
        }

        protected string BusSectionName => GetBusSectionName();

        public TSRCPCommandClient CmdClnt => GetCmdClnt();

        public TSRCPInfoClient InfoClnt => GetInfoClnt();

        public bool AutoPowerOn {
            get => GetAutoPowerOn();
            set => SetAutoPowerOn(value);
        }

        public int BusNumber => _fBusNumber;

        public bool EmergencyStop {
            get => _fEmergencyStop;
            set => SetEmergencyStop(value);
        }

        public bool Invalid => _fInvalid;

        public TMoBaSRCPPower Power => _fPower;

        public TMoBaSRCPLocos GLs => _fLocos;

        public TMoBaSRCPAccessoires GAs => _fAccessoires;

        public TMoBaSRCPFeedbacks FBs => _fFeedbacks;

        public TMoBaSRCPTime Time => _fTime;

        public void DoPowerChanged(object sender) {
            FsrcpClnt.DoBusPowerEvent(this);
        }

        // private methods

        private bool GetAutoPowerOn() {
            return FsrcpClnt.AutoPowerOn;
        }

        private TSRCPCommandClient GetCmdClnt() {
            return FsrcpClnt.FCmdClnt;
        }

        private TSRCPInfoClient GetInfoClnt() {
            return FsrcpClnt.FInfoClnt;
        }

        /// <summary>
        /// Creates the manager for one group; dgServer and groups not listed add nothing, yet every
        /// call marks the bus valid.
        /// </summary>
        private void InterpreteDevGroup(TSRCPDeviceGroup devGroup) {
            // determine devgroup type
            // call add...
            switch (devGroup) {
                case TSRCPDeviceGroup.dgServer:
                    AddServer();
                    break;

                case TSRCPDeviceGroup.dgPower:
                    AddPower();
                    break;

                case TSRCPDeviceGroup.dgLoco:
                    AddLocos();
                    break;

                case TSRCPDeviceGroup.dgAccessoire:
                    AddAccessoires();
                    break;

                case TSRCPDeviceGroup.dgFeedback:
                    AddFeedbacks();
                    break;

                case TSRCPDeviceGroup.dgTime:
                    AddTime();
                    break;
            }
            _fInvalid = false;
        }

        private void QueryDescription() {
            // Sends GET DESCRIPTION for this bus and reads the answer into the same command
            // object; then each device group the answer lists is interpreted in order.
            var cmd = new TSRCPCmd();
            cmd.SRCPVersion = CmdClnt.Version;
            cmd.DeviceGroup = TSRCPDeviceGroup.dgDescription;
            cmd.CommandType = TSRCPCommandType.ctGet;
            cmd.DevDescription.DescriptionDevGroup = TSRCPDeviceGroup.dgInvalid;
            cmd.Bus = _fBusNumber;
            CmdClnt.SendCommand(cmd);
            CmdClnt.ReceiveAnswer(cmd);
            for (var i = 0; i < cmd.DevDescription.DevGroupListCount; i++) {
                InterpreteDevGroup(cmd.DevDescription.GetDevGroupList(i));
            }
        }

        private void ReadDescription(TSRCPCustomDescription aDescription) {
            for (var i = 0; i < aDescription.DeviceGroupsCount; i++) {
                InterpreteDevGroup(aDescription.GetDeviceGroups(i));
            }
        }

        private void SetAutoPowerOn(bool value) {
            FsrcpClnt.AutoPowerOn = value;
        }

        private void SetEmergencyStop(bool value) {
            // A bus without locos (GLs null) has none to stop.
            if (value) {
                // With true, every loco is set to emergency stop and sent with Change; with false,
                // only locos still in emergency stop get mdmNext and are sent, and the others are
                // left alone.
                for (var i = 0; i < (GLs?.Count ?? 0); i++) {
                    GLs.GetItems(i).DriveMode = TMoBaDriveMode.mdmEmergencyStop;
                    GLs.Change(GLs.GetItems(i));
                }
            }
            else {
                for (var i = 0; i < (GLs?.Count ?? 0); i++) {
                    if (GLs.GetItems(i).DriveMode == TMoBaDriveMode.mdmEmergencyStop) {
                        GLs.GetItems(i).DriveMode = TMoBaDriveMode.mdmNext;
                        GLs.Change(GLs.GetItems(i));
                    }
                }
            }
            // The flag is stored after all changes are sent, whatever Change returned.
            _fEmergencyStop = value;
        }

        private string GetBusSectionName() {
            // Bus 1, for example, gives "Bus1Info".
            var result = string.Format("Bus{0}Info", BusNumber);
            return result;
        }

        protected void AddAccessoires() {
            _fAccessoires = new TMoBaSRCPAccessoires(this);
            // The profile is read only when the owner has a profile active; a single space is
            // passed as the file name.
            if (FsrcpClnt.ProfileActive) {
                _fAccessoires.ReadFromIniFile(" ");
            }
        }

        protected void AddFeedbacks() {
            _fFeedbacks = new TMoBaSRCPFeedbacks(this);
        }

        protected void AddLocos() {
            _fLocos = new TMoBaSRCPLocos(this);
        }

        protected void AddPower() {
            _fPower = new TMoBaSRCPPower(this);
            // Power state is asked for as soon as the group is created.
            _fPower.Update();
        }

        protected void AddServer() {
        }

        protected void AddTime() {
            _fTime = new TMoBaSRCPTime(this);
            if (FsrcpClnt.ProfileActive) {
                _fTime.ReadFromIniFile(" ");
            }
        }

        protected void ReadFromIniFile(string ini) {
            // read Timer
            if (Time != null)
                Time.ReadFromIniFile(ini);

            // read accessoires

            if (GAs != null)
                GAs.ReadFromIniFile(ini);
        }

        protected void WriteToIniFile(string ini) {
            // write Timer
            if (Time != null)
                Time.WriteToIniFile(ini);

            // write accessoires
            if (GAs != null)
                GAs.WriteToIniFile(ini);
        }

        // public functions

        public void EmergencyStop1() {
            // Sends the same stop as setting EmergencyStop to true, but leaves the stored flag
            // unchanged.
            for (var i = 0; i < (GLs?.Count ?? 0); i++) {
                GLs.GetItems(i).DriveMode = TMoBaDriveMode.mdmEmergencyStop;
                GLs.Change(GLs.GetItems(i));
            }
        }
    }
}
