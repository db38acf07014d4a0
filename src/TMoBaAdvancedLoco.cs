/*
 * Extends the base loco with a free-form data object, a description, a lock flag and a lock id,
 * plus a speed value on a 1..MaxSpeed scale. The speed scale is converted to and from the
 * protocol's speed steps. Reads derive Speed from SpeedStep, and writes round to the nearest step,
 * so a value that is set can read back slightly differently. AssignTo copies these extras after
 * the base loco fields.
 */
using System;

namespace MoBaSRCP
{
    public class TMoBaAdvancedLoco : TMoBaBaseLoco
    {

        object FData;
        string FDescription = "";
        bool FLocked;
        long FLockID;
        int FMaxSpeed = 100;
        public TMoBaAdvancedLoco()
        {
            FLocked = false;
            FMaxSpeed = 100;
            FLockID = 0;
            FData = null;
            FDescription = "";
        }

        public object Data
        {
            get { return FData; }
            set { FData = value; }
        }

        public string Description
        {
            get { return FDescription; }
            set { FDescription = value; }
        }

        public bool Locked
        {
            get { return FLocked; }
            set { FLocked = value; }
        }

        public long LockID
        {
            get { return FLockID; }
            set { FLockID = value; }
        }

        public int MaxSpeed
        {
            get { return FMaxSpeed; }
            set { SetMaxSpeed(value); }
        }

        public int Speed
        {
            get { return GetSpeed(); }
            set { SetSpeed(value); }
        }

        private int GetSpeed()
        {
            // Integer division truncates. For example, SpeedStep 7, MaxSpeed 100 and MaxSteps 14
            // give 700 / 14 = 50.
            return SpeedStep * MaxSpeed / MaxSteps;
        }

        private void  SetMaxSpeed(int Value)
        {
            if (Value < 1)
                FMaxSpeed = 1;
            else
                FMaxSpeed = Value;
            // After the limit is lowered, a current speed above it is pulled down through the
            // Speed setter, which recomputes SpeedStep for the new scale.
            if (Speed > FMaxSpeed)
                Speed = MaxSpeed;
        }

        private void SetSpeed(int Value)
        {
            if (Value < 0)
                Value = 0;
            else if (Value > FMaxSpeed)
                Value = FMaxSpeed;
            // Example with MaxSteps 28 and FMaxSpeed 100: Value 50 gives 14.0 and step 14, Value
            // 51 gives 14.28 and step 14, and Value 52 gives 14.56 and step 15.
            double result = (double)(Value * MaxSteps) / FMaxSpeed;
            Int32 Res = (int)result;
            double Frac = result - Res;
            
            // Rounds half up: a fraction of exactly 0.5 moves to the next step.
            if (Frac >= 0.5)
                Res++;
            SpeedStep = Res;
        }

        public override void AssignTo(Object dest)
        {
            base.AssignTo(dest);
            if (dest is TMoBaAdvancedLoco)
            {
                (dest as TMoBaAdvancedLoco).FMaxSpeed = FMaxSpeed;
                (dest as TMoBaAdvancedLoco).FData = FData;
                (dest as TMoBaAdvancedLoco).FDescription = FDescription;
                (dest as TMoBaAdvancedLoco).FLocked = FLocked;
                (dest as TMoBaAdvancedLoco).FLockID = FLockID;
            }

        }
    }
}
