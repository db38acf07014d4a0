/*
 * Keeps one feedback object per contact of the bus, numbered from address 1, and updates the
 * matching one after the base class has stored an INFO line's contact value and timestamp.
 */
using MoBaSRCP;
using System;
using System.Collections.Generic;

namespace MoBaSRCP {
    internal class TMoBaSRCPFeedbackClient : TSRCPCustomFeedback {
        private readonly List<TMoBaSRCPFeedback> _ffbList = new List<TMoBaSRCPFeedback>();

        public int Count {
            get { return GetCount(); }
        }

        public TMoBaSRCPFeedback GetFeedbacks(int index) {
            return index >= 0 && index < _ffbList.Count ? _ffbList[index] : null;
        }

        private int GetCount() {
            return _ffbList.Count;
        }

        /// <summary>
        /// Any change in count rebuilds the whole list and drops earlier values; a count of 3 gives
        /// addresses 1, 2 and 3.
        /// </summary>
        private void SetCount(int value) {
            if (value != _ffbList.Count) {
                _ffbList.Clear();
                for (var i = 0; i < value; i++) {
                    var fb = new TMoBaSRCPFeedback { Bus = Bus, Address = _ffbList.Count + 1 };
                    _ffbList.Add(fb);
                }
            }
        }

        protected override void DoSetInfoData(TSRCPCmd cmd) {
            base.DoSetInfoData(cmd);
            SetCount(ContactCount);
            // SRCP addresses start at 1, while the list starts at 0.
            var index = Address - 1;
            var fb = GetFeedbacks(index);
            if (fb == null)
                return;
            fb.Value = GetContacts(index);
            fb.TimeStamp = GetContactTimeStamp(index);
        }
    }
}
