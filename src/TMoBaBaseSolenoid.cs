/*
 * Models a solenoid accessory with 32 port values, each kept within 0..MaxAction, an activation
 * time and the index of the port written last. Assigning a protocol re-clamps the stored port
 * values against the new maximum. AssignTo copies the settings and ports, then subscribes this
 * instance's handler to the destination's OnActionOffEvent. When the destination's subscribers are
 * invoked, they are forwarded to this instance's subscribers. Event add and remove use a
 * compare-exchange loop rather than a lock.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

namespace MoBaSRCP
{
    public class TMoBaBaseSolenoid : TMoBaBaseDevice
    {
        /// <summary>
        /// Fixed at 32 entries regardless of the protocol's MaxPort.
        /// </summary>
        private readonly int[] FPorts = new int[32];
        private long FActivationTime = 200;
        private int FActivePort;

        public TMoBaSolenoidProtocol Protocol
        {
            get { return GetProtocol(); }
            set { SetProtocol(value); }
        }

        public long ActivationTime
        {
            get{ return FActivationTime;}
            set {FActivationTime = value;}
        }
        public int ActivePort
        {
            get { return FActivePort; }
            set { FActivePort = value; }
        }
        public int MaxPort
        {
            get { return GetMaxPort(); }            
        }

        public int MaxAction
        {
            get { return GetMaxAction(); }            
        }

        public int PortCount
        {
            get { return GetPortCount(); }            
        }

        /// <summary>
        /// Without a protocol, port values may go up to 32768.
        /// </summary>
        private int GetMaxAction()
        {
            int Res;
            if (FProtocol == null)
                Res = MaxInt;
            else
                Res = Protocol.MaxValue;
            return Res;
        }

        /// <summary>
        /// Reports 0 ports while no protocol is assigned.
        /// </summary>
        private int GetMaxPort()
        {
            int Res;
            if (FProtocol == null)
                Res = 0;
            else
                Res = Protocol.MaxPort;
            return Res;
        }

        private int GetPortCount()
        {
            return FPorts.Length;
        }

        protected TMoBaSolenoidProtocol GetProtocol()
        {
            return (TMoBaSolenoidProtocol)base.Protocol;
        }

        protected void SetProtocol(TMoBaSolenoidProtocol Value)
        {
            base.Protocol = Value;
        }

        private void TimerCallback(Object Sender)
        {
        }

        protected override void RecalculateSettings()
        {
            base.RecalculateSettings();
            for(int i = 0; i<FPorts.Length;i++)
            {
                // Only the upper bound is re-applied here; values can only be lowered.
                if (FPorts[i] > MaxAction)
                    FPorts[i] = MaxAction;
            }

        }

        public override void AssignTo(Object dest)
        {
            base.AssignTo(dest);
            TMoBaBaseSolenoid TD = dest as TMoBaBaseSolenoid;
            if (TD != null)
            {
                TD.FActivationTime = ActivationTime;
                // Both arrays always have 32 entries, so the indexes match.
                for (int i = 0; i < PortCount; i++)
                {
                    TD.FPorts[i] = FPorts[i];
                }
                TD.FActivePort = FActivePort;
                // Assigning again onto the same destination does not subscribe twice.
                TD.OnActionOffEvent -= this.HandleOnActionOff;
                // Whenever the destination's subscriber list is invoked, this instance's
                // HandleOnActionOff runs and passes Sender on to this instance's own subscribers.
                TD.OnActionOffEvent += this.HandleOnActionOff;
                
            }
        }

        public int GetPorts(int Index)
        {
            // There is no bounds check, so an index outside 0..31 throws IndexOutOfRangeException.
            return FPorts[Index];
        }

        public void SetPorts(int Index, int Value)
        {
            // An index of 32 or more is silently ignored and leaves ActivePort unchanged, while a
            // negative index throws.
            if (Index < FPorts.Length)
            {
                if (Value > MaxAction)
                    Value = MaxAction;
                else if (Value < 0)
                    Value = 0;
                FPorts[Index] = Value;
                // ActivePort follows the port written last.
                FActivePort = Index;
            }
        }

        private TMoBaSRCPSimpleDel FOnActionOff;

        public event TMoBaSRCPSimpleDel OnActionOffEvent
        {
            add
            {
                TMoBaSRCPSimpleDel OldDel;
                TMoBaSRCPSimpleDel CurrDel = FOnActionOff;
                // If another thread swapped the list between the read and the exchange,
                // CompareExchange returns the newer list and the loop retries, so concurrent adds
                // are not lost.
                do
                {
                    OldDel = CurrDel;
                    TMoBaSRCPSimpleDel NewDel = (TMoBaSRCPSimpleDel)Delegate.Combine(OldDel, value);
                    CurrDel = Interlocked.CompareExchange<TMoBaSRCPSimpleDel>(ref FOnActionOff, NewDel, OldDel);
                }
                while (CurrDel != OldDel);
            }
            remove
            {
                TMoBaSRCPSimpleDel OldDel;
                TMoBaSRCPSimpleDel CurrDel = FOnActionOff;
                // The same retry loop as add, here removing value from the latest list.
                do
                {
                    OldDel = CurrDel;
                    TMoBaSRCPSimpleDel NewDel = (TMoBaSRCPSimpleDel)Delegate.Remove(OldDel, value);
                    CurrDel = Interlocked.CompareExchange<TMoBaSRCPSimpleDel>(ref FOnActionOff, NewDel, OldDel);
                }
                while (CurrDel != OldDel);
            }
        }

        private void HandleOnActionOff(object Sender)
        {
            // Passes Sender on to this instance's subscribers, and does nothing when there are
            // none.
            if (FOnActionOff != null)
                FOnActionOff(Sender);
        }
    }
}
