/*
 * Adds a free-form data object, a description, a lock flag and a lock id to the base solenoid.
 * These are plain stored values with no validation, and AssignTo copies them after the base
 * solenoid fields.
 */
using System;

namespace MoBaSRCP
{
    public class TMoBaAdvancedSolenoid : TMoBaBaseSolenoid
    {
        private object FData;
        private string FDescription = "";
        private bool FLocked;
        private long FLockID;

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

        public override void AssignTo(Object dest)
        {
            base.AssignTo(dest);
            // A destination that is not an advanced solenoid still receives the base fields but
            // none of these extras.
            TMoBaAdvancedSolenoid TD = dest as TMoBaAdvancedSolenoid;
            if (TD != null)
            {
                TD.FData = FData;
                TD.FDescription = FDescription;
                TD.FLocked = FLocked;
                TD.FLockID = FLockID;
            }
        }


    }
}
