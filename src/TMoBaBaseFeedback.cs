/*
 * Tracks a feedback contact's value together with status bits kept in FState. Each write marks the
 * value as changed and can record a short activation. Reading Value or Activ clears the "changed
 * since read" and "was active" bits. Callers should therefore query WasActiv or HasChanged before
 * reading Value. IsActiv returns the raw value without clearing anything.
 */
using System;

namespace MoBaSRCP
{
    public class TMoBaBaseFeedback : TMoBaBaseDevice
    {
        const int FBMaskInvertedMode = 0x00000001;

        const int FBMaskWasActiv = 0x00000002;

        const int FBMaskChangedAccess = 0x00000004;

        const int FBMaskChangedSet = 0x00000008;

        int FState;
        int FValue;

        public int Value
        {
            get { return GetValue(); }
            set { SetValue(value); }
        }

        public bool Activ
        {
            get { return GetActiv(); }
            set { SetActiv(value); }
        }

        private void BoolToFlag(bool NewState, int Mask)
        {
            if (NewState)
                FState |= Mask;
            else
                FState &= ~Mask;
        }
        private bool FlagToBool(int Mask)
        {
            bool res = !((FState & Mask) == 0);
            return res;
        }

        private bool GetActiv()
        {
            // Goes through the Value getter, so checking Activ also clears the changed and
            // was-active bits.
            return !(Value == 0);
        }

        private int GetValue()
        {
            int res = FValue;
            BoolToFlag(false, FBMaskChangedAccess);
            BoolToFlag(false, FBMaskWasActiv);
            return res;
        }

        private void SetActiv(bool AValue)
        {
            if (AValue)
                SetValue(1);
            else
                SetValue(0);
        }

        private void SetValue(int AValue)
        {
            if (FValue != AValue)
            {
                // Sets WasActiv when a nonzero value changes before the previous change was read.
                // For example, writing 1 and then 0 with no read in between leaves WasActiv true,
                // so a brief activation is not lost.
                if ((FValue != 0) && (FlagToBool(FBMaskChangedAccess)))
                {
                    BoolToFlag(true, FBMaskWasActiv);
                }
                BoolToFlag(true, FBMaskChangedAccess);
                BoolToFlag(true, FBMaskChangedSet);
            }
            else
            {
                // ChangedSet reflects only the latest write: writing the same value again clears
                // it.
                BoolToFlag(false, FBMaskChangedSet);
            }
            FValue = AValue;
        }

        public override void AssignTo(Object dest)
        {
            base.AssignTo(dest);
            if (dest is TMoBaBaseFeedback)
            {
                (dest as TMoBaBaseFeedback).FValue = FValue;
                (dest as TMoBaBaseFeedback).FState = FState;
            }
        }

        /// <summary>
        /// Returns the raw value and, unlike Value, leaves all flags untouched.
        /// </summary>
        public int IsActiv()
        {
            return FValue;
        }
        public bool WasActiv()
        {
            return FlagToBool(FBMaskWasActiv);
        }
        public bool HasChanged()
        {
            return FlagToBool(FBMaskChangedAccess);
        }
        public bool ChangedState()
        {
            return FlagToBool(FBMaskChangedSet);
        }
    }
}
