/*
 * Exposes the feedback contacts of one bus through a single client that both sends commands and
 * receives info lines. Its init, term and change events become the owning client's OnFeedback
 * callbacks. Enabled and InitString pass straight through to that client, so switching Enabled can
 * initialize or terminate the device.
 */
using MoBaSRCP;
using System;
using System.Windows.Forms;

namespace MoBaSRCP
{
    /// <summary>
    /// Represents feedback (contacts) from SRCP bus.
    /// </summary>
    public class TMoBaSRCPFeedbacks
    {
        private readonly TMoBaSRCPBus _fBus;
        private readonly TMoBaSRCPFeedbackClient _fsrcpFeedback;

        public TMoBaSRCPFeedbacks(TMoBaSRCPBus aOwner)
        {
            _fBus = aOwner;
            _fsrcpFeedback = new TMoBaSRCPFeedbackClient
            {
                CommandClient = aOwner.CmdClnt,
                InfoClient = aOwner.InfoClnt,
                Bus = _fBus.BusNumber,
                EventMode = TSRCPEventMode.semBus
            };

            _fsrcpFeedback.OnInitEvent += HandleOnInit;
            _fsrcpFeedback.OnTermEvent += HandleOnTerm;
            _fsrcpFeedback.OnChangeEvent += HandleOnChange;
        }

        public int Bus => GetBus();

        public int Count => GetCount();

        public string InitString
        {
            get => GetInitString();
            set => SetInitString(value);
        }

        public bool Enabled
        {
            get => GetEnabled();
            set => SetEnabled(value);
        }

        private int GetBus()
        {
            return _fBus.BusNumber;
        }

        private int GetCount()
        {
            return _fsrcpFeedback.Count;
        }

        private bool GetEnabled()
        {
            return _fsrcpFeedback.Enabled;
        }

        private string GetInitString()
        {
            return _fsrcpFeedback.InitString;
        }

        private void HandleOnChange(object sender)
        {
            if (sender is TMoBaSRCPFeedbackClient) {
                var fb = sender as TMoBaSRCPFeedbackClient;
                // Address is 1-based, so the item is taken at Address - 1; an address outside the
                // list yields null, which is passed on as it is.
                var newItem = GetItems(fb.Address - 1);
                _fBus.FsrcpClnt.OnFeedbackChange(this, newItem);
            }
        }

        private void HandleOnInit(object Sender)
        {
            if (Sender is TMoBaSRCPFeedbackClient feedbackClient) {
                // Init and term report a new feedback holding only the bus and Value -1, not a
                // contact from the list.
                var fb = new TMoBaSRCPFeedback();
                try {
                    fb.Bus = Bus;
                    fb.Value = -1;
                    _fBus.FsrcpClnt.OnFeedbackInit(this, fb);
                }
                finally {
                    fb = null;
                }
            }
        }

        private void HandleOnTerm(object Sender)
        {
            if (Sender is TMoBaSRCPFeedbackClient feedbackClient) {
                var fb = new TMoBaSRCPFeedback();
                try {
                    fb.Bus = Bus;
                    fb.Value = -1;
                    _fBus.FsrcpClnt.OnFeedbackTerm(this, fb);
                }
                finally {
                    fb = null;
                }
            }
        }

        private void SetEnabled(bool Value)
        {
            _fsrcpFeedback.Enabled = Value;
        }

        private void SetInitString(string Value)
        {
            _fsrcpFeedback.InitString = Value;
        }

        // Public methods
        public void Update(int Index)
        {
            // The argument is used directly as the SRCP address, while GetItems takes a zero-based
            // index.
            _fsrcpFeedback.Address = Index;
            _fsrcpFeedback.GetData();
        }

        private TMoBaSRCPFeedback GetItems(int Index)
        {
            return _fsrcpFeedback.GetFeedbacks(Index);
        }
    }
}
