/*
 * Keeps the list of accessory solenoids known on one SRCP bus and sends the caller's requests to
 * the server. Add, Remove, Change, Lock, Unlock and Update load the caller's solenoid into a
 * shared command client and issue one SRCP command. The server's info lines arrive at a second
 * client, whose events drive the handlers; these create, update or drop list entries and then
 * report them through the owning client's OnAccessoire callbacks. Add also parks a copy in a
 * pending list, so the first matching change can take over the caller's activation time. Lookups
 * scan the list by address.
 */
using MoBaSRCP;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MoBaSRCP
{
    public class TMoBaSRCPAccessoires
    {
        private readonly TMoBaSRCPBus _fBus;
        private readonly TMoBaSRCPAccessoireClient _fsrcpAccessoire;
        /// <summary>
        /// Solenoids as reported by the server; the handlers only add TMoBaSRCPSolenoid objects,
        /// which the as-casts in GetItems and GetSolenoids rely on.
        /// </summary>
        private readonly List<TMoBaAdvancedSolenoid> _fAccessoireList = new List<TMoBaAdvancedSolenoid>();
        /// <summary>
        /// Copies made by Add that are still waiting for their first change line; CopyDelayTime
        /// removes a copy when it matches, and Add removes its copy when the SET fails.
        /// </summary>
        private readonly List<TMoBaAdvancedSolenoid> _fAddedList = new List<TMoBaAdvancedSolenoid>();
        /// <summary>
        /// Activation time given to solenoids that OnInit or OnChange create, unless CopyDelayTime
        /// then applies a pending copy's time.
        /// </summary>
        private long _fDefaultDelay;

        public TMoBaSRCPAccessoires(TMoBaSRCPBus aOwner)
        {
            _fBus = aOwner;
            _fDefaultDelay = 200;
            // One client sends the caller's commands, a second one takes the bus's info lines, so
            // they never rewrite a caller's solenoid.
            _fsrcpAccessoire = new TMoBaSRCPAccessoireClient
            {
                CommandClient = aOwner.CmdClnt,
                Bus = _fBus.BusNumber,
                EventMode = TSRCPEventMode.semBus
            };
            var infoClient = new TMoBaSRCPAccessoireClient
            {
                InfoClient = aOwner.InfoClnt,
                Bus = _fBus.BusNumber,
                EventMode = TSRCPEventMode.semBus
            };

            // Only the info client raises these events, so the list changes only on server lines,
            // never directly on a caller's request.
            infoClient.OnInitEvent += HandleOnInit;
            infoClient.OnTermEvent += HandleOnTerm;
            infoClient.OnChangeEvent += HandleOnChange;
            infoClient.OnLockEvent += HandleLockUnlock;
            infoClient.OnUnlockEvent += HandleLockUnlock;
        }

        public int Bus => GetBus();
        public int Count => GetCount();

        public long DefaultDelay
        {
            get => _fDefaultDelay;
            set => _fDefaultDelay = value;
        }

        private int GetCount()
        {
            return _fAccessoireList.Count;
        }

        // Event handlers
        private void HandleOnInit(object sender)
        {
            if (!(sender is TMoBaSRCPAccessoireClient accClient)) return;

            // Entries are matched by address alone; the bus is overwritten below.
            var solenoid = GetSolenoids(accClient.Solenoid.Address);

            if (solenoid == null)
            {
                solenoid = new TMoBaSRCPSolenoid();
                _fAccessoireList.Add(solenoid);
                solenoid.ActivationTime = _fDefaultDelay;
            }

            solenoid.Protocol = accClient.Solenoid.Protocol;
            solenoid.Address = accClient.Solenoid.Address;
            solenoid.Bus = accClient.Bus;

            // mssUninitilized and mssActivNoRead both end as mssActivNoRead, and every other state
            // becomes mssInitialized.
            switch (solenoid.SRCPState)
            {
                case TMoBaSRCPState.mssUninitilized:
                    solenoid.SRCPState = TMoBaSRCPState.mssActivNoRead;
                    break;
                case TMoBaSRCPState.mssActivNoRead:
                    solenoid.SRCPState = TMoBaSRCPState.mssActivNoRead;
                    break;
                default:
                    solenoid.SRCPState = TMoBaSRCPState.mssInitialized;
                    break;
            }
            _fBus.FsrcpClnt.OnAccessoireInit(this, solenoid);
        }

        private void HandleOnTerm(object sender)
        {
            if (!(sender is TMoBaSRCPAccessoireClient accClient)) return;

            var solenoid = GetSolenoids(accClient.Solenoid.Address);
            if (solenoid != null)
            {
                // The entry leaves the list before it is marked terminated, so the callback gets a
                // solenoid that is no longer listed.
                _fAccessoireList.Remove(solenoid);
                solenoid.SRCPState = TMoBaSRCPState.mssTerminated;
                _fBus.FsrcpClnt.OnAccessoireTerm(this, solenoid);
            }
        }

        private void HandleOnChange(object sender)
        {
            if (!(sender is TMoBaSRCPAccessoireClient accClient)) return;

            var solenoid = GetSolenoids(accClient.Solenoid.Address);
            if (solenoid == null)
            {
                solenoid = new TMoBaSRCPSolenoid();
                _fAccessoireList.Add(solenoid);
                solenoid.ActivationTime = _fDefaultDelay;
            }

            // An entry terminated earlier drops the protocol it held before termination.
            if (solenoid.SRCPState == TMoBaSRCPState.mssTerminated)
                solenoid.Protocol = null;

            var i = accClient.Solenoid.ActivePort;

            // Data are applied only when newer. For example, if the stored port stamp is 100 and
            // the line's data stamp is 120, the port is updated; if the line's stamp is 90, only
            // Bus is set below.
            if (solenoid.GetTimeStamps(i).TimeStampValue < accClient.GetTimeStamps(TSRCPTimeStampType.ststData).TimeStampValue)
            {
                solenoid.Address = accClient.Solenoid.Address;
                solenoid.SetPorts(i, accClient.Solenoid.GetPorts(i));
                solenoid.Bus = accClient.Bus;

                CopyDelayTime(solenoid);

                // Makes the port with the highest stamp active, and ties keep the earlier choice.
                // For example, with the active port 0 at stamp 50 and port 1 at 80, port 1 becomes
                // active.
                for (i = 0; i < solenoid.PortCount; i++)
                {
                    if (solenoid.GetTimeStamps(solenoid.ActivePort).TimeStampValue < solenoid.GetTimeStamps(i).TimeStampValue)
                        solenoid.ActivePort = i;
                }

                // mssActivNoRead and mssInitialized both become mssActivNoRead, and any other
                // state becomes mssUninitilized.
                switch (solenoid.SRCPState)
                {
                    case TMoBaSRCPState.mssActivNoRead:
                        solenoid.SRCPState = TMoBaSRCPState.mssActivNoRead;
                        break;
                    case TMoBaSRCPState.mssInitialized:
                        solenoid.SRCPState = TMoBaSRCPState.mssActivNoRead;
                        break;
                    default:
                        solenoid.SRCPState = TMoBaSRCPState.mssUninitilized;
                        break;
                }
                _fBus.FsrcpClnt.OnAccessoireChange(this, solenoid);
            }
            // The bus is taken from the line even when its data were too old to apply.
            solenoid.Bus = accClient.Bus;
        }

        private void HandleLockUnlock(object sender)
        {
            if (!(sender is TMoBaSRCPAccessoireClient accClient)) return;

            var solenoid = GetSolenoids(accClient.Solenoid.Address);
            if (solenoid == null)
            {
                solenoid = new TMoBaSRCPSolenoid();
                _fAccessoireList.Add(solenoid);
            }

            // A lock line for a terminated entry puts it back to mssUninitilized with no protocol.
            if (solenoid.SRCPState == TMoBaSRCPState.mssTerminated)
            {
                solenoid.Protocol = null;
                solenoid.SRCPState = TMoBaSRCPState.mssUninitilized;
            }

            solenoid.Address = accClient.Solenoid.Address;
            solenoid.Locked = accClient.Solenoid.Locked;
            solenoid.LockID = accClient.Solenoid.LockID;
            solenoid.Bus = accClient.Bus;

            _fBus.FsrcpClnt.OnAccessoireLockUnlock(this, solenoid);
        }

        private int GetBus()
        {
            return _fBus.BusNumber;
        }

        protected void ClearAccessoireList()
        {
            // Empties the list from its end, one element at a time.
            while (_fAccessoireList.Count > 0)
                _fAccessoireList.RemoveAt(_fAccessoireList.Count - 1);
            _fAccessoireList.Clear();
        }

        protected void ClearAddedList()
        {
            while (_fAddedList.Count > 0)
                _fAddedList.RemoveAt(_fAddedList.Count - 1);
            _fAddedList.Clear();
        }

        protected void CopyDelayTime(TMoBaSRCPSolenoid aSolenoid)
        {
            // Takes the first pending copy with the same bus and address, hands over its
            // activation time and removes it; the break stops the loop right after the removal. If
            // no copy matches, the time stays unchanged.
            for (var i = 0; i < _fAddedList.Count; i++)
            {
                var sol = _fAddedList[i] as TMoBaSRCPSolenoid;
                if (sol.Bus == aSolenoid.Bus && sol.Address == aSolenoid.Address)
                {
                    aSolenoid.ActivationTime = sol.ActivationTime;
                    _fAddedList.Remove(sol);
                    break;
                }
            }
        }

        // Public methods
        public bool Add(TMoBaAdvancedSolenoid aSolenoid)
        {
            var b = false;
            // Every public request reuses this one client; its overrides read the caller's
            // solenoid, and Bus is set again before each command.
            _fsrcpAccessoire.Solenoid = aSolenoid;

            if (_fsrcpAccessoire.Solenoid != null)
            {
                _fsrcpAccessoire.Bus = Bus;
                // INIT goes out before the SET, and its result is not checked; only the SET
                // decides the return value.
                _fsrcpAccessoire.Initalize();
                // The copy is listed before the SET is sent, as its info line may come before the
                // answer; CopyDelayTime hands its ActivationTime to the list entry.
                var item = new TMoBaSRCPSolenoid();
                aSolenoid.AssignTo(item);
                item.Bus = Bus;
                _fAddedList.Add(item);
                // On a failed SET the pending copy is taken out again, so only sent additions wait
                // for a change line.
                b = _fsrcpAccessoire.SetData();
                if (!b)
                    _fAddedList.Remove(item);
            }
            return b;
        }

        public bool Remove(TMoBaAdvancedSolenoid aSolenoid)
        {
            _fsrcpAccessoire.Solenoid = aSolenoid;
            _fsrcpAccessoire.Bus = Bus;
            _fsrcpAccessoire.Terminate();
            // Returns true whatever Terminate did.
            return true;
        }

        public bool Change(TMoBaAdvancedSolenoid aSolenoid)
        {
            _fsrcpAccessoire.Solenoid = aSolenoid;
            _fsrcpAccessoire.Bus = Bus;
            var result = _fsrcpAccessoire.SetData();
            return result;
        }

        public bool Lock(TMoBaAdvancedSolenoid aSolenoid, long duration)
        {
            _fsrcpAccessoire.Solenoid = aSolenoid;
            _fsrcpAccessoire.Bus = Bus;
            var b = _fsrcpAccessoire.Lock(duration);
            return b;
        }

        public bool Unlock(TMoBaAdvancedSolenoid aSolenoid)
        {
            _fsrcpAccessoire.Solenoid = aSolenoid;
            _fsrcpAccessoire.Bus = Bus;
            var b = _fsrcpAccessoire.Unlock();
            return b;
        }

        public void Update(TMoBaAdvancedSolenoid aSolenoid)
        {
            _fsrcpAccessoire.Solenoid = aSolenoid;
            _fsrcpAccessoire.Bus = Bus;
            // Sends a GET for the solenoid's address and active port.
            _fsrcpAccessoire.GetData();
        }

        public TMoBaSRCPSolenoid GetItems(int index)
        {
            // An index outside the list makes List throw ArgumentOutOfRangeException.
            return _fAccessoireList[index] as TMoBaSRCPSolenoid;
        }

        public TMoBaSRCPSolenoid GetSolenoids(int address)
        {
            TMoBaSRCPSolenoid result = null;
            // Returns the first entry with the given address, or null when none matches or the
            // list is empty.
            for (var i = 0; i < Count; i++)
            {
                result = _fAccessoireList[i] as TMoBaSRCPSolenoid;
                if (result.Address == address) break;
                result = null;
            }
            return result;
        }

        public void ReadFromIniFile(string ini)
        {
            MessageBox.Show("Not implemented!");
        }

        public void WriteToIniFile(string profileInitFile)
        {
            MessageBox.Show("Not implemented!");
        }
    }
}
