/*
 * Holds a device address and the protocol that bounds it. Assigning a different protocol calls
 * RecalculateSettings, which subclasses override to re-clamp their own settings after the address.
 * Without a protocol the address is only forced to be at least 1, while MaxAddress reports 32768.
 */
using System;

namespace MoBaSRCP
{
    [Serializable]
    public class TMoBaBaseDevice
    {
        /// <summary>
        /// Upper bound reported for addresses and steps while no protocol is assigned.
        /// </summary>
        protected const int MaxInt = 32768;
        protected TMoBaBaseProtocol FProtocol;
        int FAddress;

        public TMoBaBaseDevice()
        {
            FAddress = 0;
            FProtocol = null;
        }

        private int GetMaxAddress()
        {
            int Res = 0;
            if (FProtocol == null)
                Res = TMoBaBaseDevice.MaxInt;
            else
                Res = FProtocol.MaxAddress;
            return Res;
        }

        /// <summary>
        /// Examples: 0 or a negative value becomes 1; with a protocol whose MaxAddress is 80, a
        /// value of 100 becomes 80.
        /// </summary>
        private void SetAddress(int Value)
        {
            if (FProtocol == null)
            {
                if (Value <= 0)
                    FAddress = 1;
                else
                    FAddress = Value;

            }
            else
            {
                if (Value > FProtocol.MaxAddress)
                    FAddress = FProtocol.MaxAddress;
                else if (Value <= 0)
                    FAddress = 1;
                else
                    FAddress = Value;
            }
        }

        public TMoBaBaseProtocol Protocol
        {
            get { return FProtocol; }
            set { SetProtocol(value); }
        }

        public int Address
        {
            get { return FAddress; }
            set { SetAddress(value); }
        }

        public int MaxAddress
        {
            get { return GetMaxAddress(); }

        }

        /// <summary>
        /// The protocol reference is shared with the destination, not duplicated.
        /// </summary>
        public virtual void AssignTo(Object dest)
        {
            if (dest is TMoBaBaseDevice)
            {
                (dest as TMoBaBaseDevice).FAddress = FAddress;
                (dest as TMoBaBaseDevice).FProtocol = FProtocol;
            }
        }

        protected virtual void SetProtocol(TMoBaBaseProtocol Value)
        {
            // Reassigning the same protocol skips recalculation.
            if (FProtocol != Value)
            {
                FProtocol = Value;
                RecalculateSettings();
            }
        }
        protected virtual void RecalculateSettings()
        {
            SetAddress(FAddress);
        }
    }
}
