/*
 * Models a locomotive with a drive mode, a speed step clamped to the protocol's
 * MinSteps..MaxSteps, and a list of function flags sized to the protocol's MaxFunctions. Without a
 * protocol the limits are 0..32768 steps and 255 functions. A protocol change runs
 * RecalculateSettings, which re-clamps the address and speed step and rebuilds the function list
 * with every flag false. An out-of-range function index shows a message box instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;

namespace MoBaSRCP
{
    public class TMoBaBaseLoco : TMoBaBaseDevice
    {
        TMoBaDriveMode FDriveMode;
        TMoBaDriveMode FOldDriveMode;
        int FSpeedStep;
        readonly List<bool> FFunctions = new List<bool>();

        public TMoBaBaseLoco()
        {
            // No protocol is assigned yet, so the list starts with 255 false entries; the second
            // assignment repeats the same count.
            FunctionCount = GetMaxFunctions();
            FunctionCount = MaxFunctions;
            FSpeedStep = 0;
            // At this point FDriveMode still holds the enum's default value, so FOldDriveMode
            // starts from that default rather than from forward.
            FOldDriveMode = FDriveMode;
            FDriveMode = TMoBaDriveMode.mdmForward;
        }

        public TMoBaLocoProtocol Protocol
        {
            get { return GetProtocol(); }
            set { SetProtocol(value); }
        }

        public int MaxSteps
        {
            get { return GetMaxSteps(); }
        }

        public int MinSteps
        {
            get { return GetMinSteps(); }
        }

        public int FunctionCount
        {
            get { return GetFunctionCount(); }
            set { SetFunctionCount(value); }
        }

        public TMoBaDriveMode DriveMode
        {
            get { return FDriveMode; }
            set { SetDriveMode(value); }
        }

        public int SpeedStep
        {
            get { return FSpeedStep; }
            set { SetSpeedStep(value); }
        }
        public int MaxFunctions
        {
            get { return GetMaxFunctions(); }
        }

        /// <summary>
        /// A null protocol is ignored, so a loco's protocol cannot be cleared through this
        /// property.
        /// </summary>
        protected void SetProtocol(TMoBaLocoProtocol Value)
        {
            if (Value == null)
                return;
            base.Protocol = Value;
        }

        protected TMoBaLocoProtocol GetProtocol()
        {
            // The explicit cast throws if the stored protocol is not a loco protocol.
            return (TMoBaLocoProtocol)base.Protocol;
        }

        private int GetFunctionCount()
        {
            return FFunctions.Count;
        }
        public bool GetFunctions(int Index)
        {
            // Only the upper bound is checked; a negative index reaches the list indexer, which
            // throws.
            if (Index < FFunctions.Count)
                return FFunctions[Index];
            MessageBox.Show("Error: Index überschreitet Arraygrenze!");
            return false;
        }

        public void SetFunctions(int Index, bool Value)
        {
            if (Index < FFunctions.Count)
            {
                FFunctions[Index] = Value;
            }
            else
            {
                MessageBox.Show("Index überschreitet Arraygrenze (SetFunctions)!");
            }
        }

        private int GetMaxFunctions()
        {
            int res = 0;
            if (Protocol == null)
                res = 255;
            else
                res = Protocol.MaxFunctions;
            return res;
        }
        private int GetMaxSteps()
        {
            int Res = 0;
            if (Protocol == null)
                Res = TMoBaBaseDevice.MaxInt;
            else
                Res = Protocol.MaxSteps;
            return Res;
        }
        private int GetMinSteps()
        {
            int Res = 0;
            if (Protocol == null)
                Res = 0;
            else
                Res = Protocol.MinSteps;
            return Res;
        }
        protected override void RecalculateSettings()
        {
            base.RecalculateSettings();
            SetSpeedStep(FSpeedStep);
            // SetFunctionCount rebuilds the list, so all function states are reset to false on a
            // protocol change.
            SetFunctionCount(MaxFunctions);
        }
        private void SetDriveMode(TMoBaDriveMode Value)
        {
            // Forward and backwards also record FOldDriveMode, while change and emergency stop do
            // not, so FOldDriveMode keeps the last real direction.
            switch (Value)
            {
                case TMoBaDriveMode.mdmForward:
                    FDriveMode = Value;
                    FOldDriveMode = Value;
                    break;
                case TMoBaDriveMode.mdmBackwards:
                    FDriveMode = Value;
                    FOldDriveMode = Value;
                    break;
                case TMoBaDriveMode.mdmChange:
                    FDriveMode = Value;
                    break;
                case TMoBaDriveMode.mdmEmergencyStop:
                    FDriveMode = Value;
                    break;
                case TMoBaDriveMode.mdmNext:
                    // Next toggles between forward and backwards, and from an emergency stop it
                    // restores the remembered direction. For example, forward, then emergency
                    // stop, then Next returns to forward. In change mode, neither branch applies
                    // and the mode stays as it is.
                    if (FDriveMode == TMoBaDriveMode.mdmForward)
                    {
                        SetDriveMode(TMoBaDriveMode.mdmBackwards);
                    }
                    else if (FDriveMode == TMoBaDriveMode.mdmBackwards)
                    {
                        SetDriveMode(TMoBaDriveMode.mdmForward);
                    }
                    if (FDriveMode == TMoBaDriveMode.mdmEmergencyStop)
                    {
                        FDriveMode = FOldDriveMode;
                    }
                    break;
                default:
                    FDriveMode = Value;
                    SetDriveMode(FDriveMode);
                    break;
            }
        }
        private void SetFunctionCount(int Value)
        {
            // Values above MaxFunctions are capped, and zero or negative values leave an empty
            // list.
            if (Value > MaxFunctions)
                Value = MaxFunctions;
            FFunctions.Clear();
            for (int i = 0; i < Value; i++)
            {
                FFunctions.Add(false);
            }
        }
        private void SetSpeedStep(int Value)
        {
            // Example with MaxSteps 14 and MinSteps 0: 20 becomes 14, and -1 becomes 0.
            if (Value > MaxSteps)
                FSpeedStep = MaxSteps;
            else if (Value < MinSteps)
                FSpeedStep = MinSteps;
            else
                FSpeedStep = Value;
        }
    }
}
