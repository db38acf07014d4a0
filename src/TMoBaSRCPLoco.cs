/*
 * Adds an SRCP state, a bus number and a timestamp to the advanced loco. The state starts as
 * uninitialized and the bus starts at 0. AssignTo copies these values after the inherited fields.
 */
using System;

namespace MoBaSRCP
{
    public class TMoBaSRCPLoco : TMoBaAdvancedLoco
    {

        private int _fBus;
        private TMoBaSRCPState _fsrcpState = TMoBaSRCPState.mssUninitilized;
        private TSRCPTimeStamp _fTimeStamp = new TSRCPTimeStamp();
        public TMoBaSRCPLoco()
        {
            _fBus = 0;
        }
        public TMoBaSRCPState SRCPState
        {
            get { return _fsrcpState; }
            set { _fsrcpState = value; }
        }
        public int Bus
        {
            get { return _fBus; }
            set { _fBus = value; }
        }
        public TSRCPTimeStamp TimeStamp
        {
            get { return _fTimeStamp; }
            set { _fTimeStamp = value; }
        }

        public override void AssignTo(Object dest)
        {
            base.AssignTo(dest);
            TMoBaSRCPLoco TD = dest as TMoBaSRCPLoco;
            if (TD == null)
                return;
            TD._fsrcpState = _fsrcpState;
            TD._fBus = _fBus;
            // This is a reference assignment, so both locos then share one timestamp object.
            TD._fTimeStamp = _fTimeStamp;

        }


    }
}
