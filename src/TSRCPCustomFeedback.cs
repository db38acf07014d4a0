/*
 * Tracks the contact values of a feedback device, with one timestamp per contact. Each INFO line
 * stores its value at index Address - 1. The lists grow on demand, and a value is written only
 * when its contact's stored stamp is not later than the line's stamp. Enabled follows the device
 * state and initializes or terminates the device as needed, and INIT sends InitString, "S88" by
 * default, as its data.
 */
using System;
using System.Collections.Generic;

namespace MoBaSRCP {
    internal class TSRCPCustomFeedback : TSRCPAddressedDeviceGroup {
        private readonly List<TSRCPTimeStamp> FContactTimeStamps = new List<TSRCPTimeStamp>();
        private readonly List<int> FContacts = new List<int>();
        private string FInitAnswer = "";
        private string FInitString = "";

        public TSRCPCustomFeedback() {
            FDeviceGroup = TSRCPDeviceGroup.dgFeedback;
            FInitString = "S88";
        }

        public string InitString {
            get { return FInitString; }
            set { FInitString = value; }
        }

        public string InitAnswer {
            get { return FInitAnswer; }
        }

        public bool Enabled {
            get { return GetEnabled(); }
            set { SetEnabled(value); }
        }

        public int ContactCount {
            get { return GetContactCount(); }
        }

        private int GetContactCount() {
            return FContacts.Count;
        }

        public void SetContacts(int Index, int Value) {
            // A negative index, meaning address 0 or below, is ignored.
            if (Index < 0)
                return;
            // The lists grow to Index + 1 entries; for example, with 2 contacts and index 4, both
            // lists are rebuilt with 5 entries, the old two are copied back, and the new ones get
            // value 0 and new timestamp objects.
            if (Index + 1 > ContactCount) {
                var a1 = FContacts.ToArray();
                var a2 = FContactTimeStamps.ToArray();
                FContacts.Clear();
                FContactTimeStamps.Clear();
                for (var i = 0; i < Index + 1; i++) {
                    FContacts.Add(0);
                    FContactTimeStamps.Add(new TSRCPTimeStamp());
                }
                for (var i = 0; i < a1.Length; i++) {
                    FContacts[Convert.ToInt32(i)] = a1[i];
                    // Only the stamp value is copied into the new object.
                    SetContactTimeStamp(a2[i], Convert.ToInt32(i));
                }
            }
            var currentTS = GetTimeStamps(TSRCPTimeStampType.ststData).TimeStampValue;
            var contactTS = GetContactTimeStamp(Index).TimeStampValue;
            // A later line with the same timestamp is a newer message, so it is kept too.
            if (contactTS <= currentTS) {
                FContacts[Index] = Value;
                SetContactTimeStamp(GetTimeStamps(TSRCPTimeStampType.ststData), Index);
            }
        }

        public TSRCPTimeStamp GetContactTimeStamp_Debug(int Index) {
            if (Index < ContactCount && Index >= 0) {
                var ts = FContactTimeStamps[Index];
                return ts;
            }
            else {
                var invalid = new TSRCPTimeStamp();
                invalid.TimeStampValue = -1;
                return invalid;
            }
        }

        public TSRCPTimeStamp GetContactTimeStamp(int Index) {
            // An index out of range gives a new stamp of -1 instead of throwing, so it compares as
            // older than any stamp of 0 or above.
            if (Index < ContactCount && Index >= 0) {
                return FContactTimeStamps[Index];
            }
            else {
                var invalid = new TSRCPTimeStamp();
                invalid.TimeStampValue = -1;
                return invalid;
            }
        }

        public void SetContactTimeStamp(TSRCPTimeStamp Value, int Index) {
            if (Index < ContactCount && Index >= 0) {
                // Only the value is copied, so the caller's timestamp object is never stored in
                // the list.
                FContactTimeStamps[Index].TimeStampValue = Value.TimeStampValue;
            }
        }

        private bool GetEnabled() {
            // The device counts as enabled in every state but sdsTerminated.
            return !(FDeviceState == TSRCPDeviceState.sdsTerminated);
        }

        private void SetEnabled(bool Value) {
            if (Value) {
                if (TSRCPDeviceState.sdsTerminated == FDeviceState)
                    Initalize();
            }
            else {
                // Terminate is sent only from the initialized or active state; other states are
                // left as they are.
                if (FDeviceState == TSRCPDeviceState.sdsInitialized ||
                    FDeviceState == TSRCPDeviceState.sdsActiv)
                    Terminate();
            }
        }

        protected override void DoSetInfoData(TSRCPCmd cmd) {
            base.DoSetInfoData(cmd);
            Address = cmd.DevFeedback.Address;
            SetContacts(Address - 1, cmd.DevFeedback.Value);
        }

        protected override void DoInitalize() {
            base.DoInitalize();
            FCmd.DevFeedback.Data = FInitString;
        }

        public int GetContacts(int Index) {
            // Returns -1 when the index is outside the contact list.
            var result = -1;
            if (Index < ContactCount && 0 <= Index) {
                result = FContacts[Index];
            }
            return result;
        }
    }
}
