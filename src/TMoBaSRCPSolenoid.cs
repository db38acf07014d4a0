/*
 * Adds an SRCP bus, an SRCP state and 32 timestamps to the advanced solenoid, one for each of the
 * base solenoid's 32 ports. Every timestamp starts as a new object whose value is 0.0.
 */
using System;

namespace MoBaSRCP
{
    public   class TMoBaSRCPSolenoid : TMoBaAdvancedSolenoid
    {
        private int _fBus;
        private readonly TSRCPTimeStamp[] _fTimeStamps = new TSRCPTimeStamp[32];
        private TMoBaSRCPState _fsrcpState = TMoBaSRCPState.mssUninitilized;
        public TMoBaSRCPSolenoid()
        {
            // construction of TimeStamp array
            for (int i = 0; i < _fTimeStamps.Length; i++)
            {
                TSRCPTimeStamp Temp;
                TSRCPTimeStamp TempTimeStamp = new TSRCPTimeStamp();
                TempTimeStamp.TimeStampValue = 0.0;
                Temp = TempTimeStamp;
                _fTimeStamps[i] = Temp;
            }
        }
        public int TimeStampCount
        {
            get { return _fTimeStamps.Length; }
        }
        public int Bus
        {
            get { return _fBus; }
            set { _fBus = value; }
        }
        public TMoBaSRCPState SRCPState
        {
            get { return _fsrcpState; }
            set { _fsrcpState = value; }
        }
        public TSRCPTimeStamp GetTimeStamps(int index)
        {
            // An index of 32 or more returns null, while a negative index throws.
            if (index < _fTimeStamps.Length)
            {
                return _fTimeStamps[index];
            }
            return null;
        }
        public void SetTimeStamps(int index, TSRCPTimeStamp value)
        {
            // There is no bounds check or null check; an out-of-range index throws, and null is
            // stored as given.
            _fTimeStamps[index] = value;
        }

        public override void AssignTo(Object dest)
        {
            base.AssignTo(dest);
            if (dest is TMoBaSRCPSolenoid)
            {
                (dest as TMoBaSRCPSolenoid)._fsrcpState = _fsrcpState;
                (dest as TMoBaSRCPSolenoid)._fBus = _fBus;
                // Copies references, so the source and destination share the same timestamp
                // objects.
                for (int i = 0; i < _fTimeStamps.Length; i++)
                {
                    (dest as TMoBaSRCPSolenoid)._fTimeStamps[i] = _fTimeStamps[i];
                }
            }
        }
    }
}
