using System;

namespace MoBaSRCP {
  /// <summary>
  /// Wraps the track power of one bus; the bus reads its state once it holds the object.
  /// </summary>
  public class TMoBaSRCPPower {
    private readonly TMoBaSRCPBus FBus;
    private readonly TSRCPPower FPower;         // Power

    public TMoBaSRCPPower(TMoBaSRCPBus AOwner) {
      FBus = AOwner;
      FPower = new TSRCPPower { CommandClient = AOwner.CmdClnt, InfoClient = AOwner.InfoClnt, Bus = FBus.BusNumber, EventMode = TSRCPEventMode.semBus };
      FPower.OnInitEvent += HandleOnInit;
      FPower.OnTermEvent += HandleOnTerm;
      FPower.OnChangeEvent += HandleOnChange;
      FPower.OnLockEvent += HandleLockUnlock;
      FPower.OnUnlockEvent += HandleLockUnlock;
    }
     
    /* Properties */
    public int Bus {
      get { return GetBus(); }
    }
         
    public bool PowerOn {
      get { return GetPowerOn(); }
      set { SetPowerOn(value); }
    }

    private int GetBus() {
      return FBus.BusNumber;
    }

    private bool GetPowerOn() {
      return FPower.PowerOn;
    }

    /// <summary>
    /// Setting PowerOn sends the new state to the server at once.
    /// </summary>
    private void SetPowerOn(bool Value) {
      FPower.PowerOn = Value;
      FPower.SetData();
    }

    #region EventHandling for SRCP-Power events
    // OnInit-Event
    private void HandleOnInit(object Sender) {            
      if (FBus.AutoPowerOn) {
        FBus.Power.Update();
        if (!FBus.Power.PowerOn) {
          FBus.Power.PowerOn = true;
        }
      }
      FBus.FsrcpClnt.OnPowerInit(FBus);
      FBus.FsrcpClnt.OnBusConfigChange(FBus);               // setting the powerstate means changing the bus
    }

    // OnTerm-Event 
    private void HandleOnTerm(object Sender) {            
      FBus.FsrcpClnt.OnPowerTerm(FBus);    // Raise OnPowerTerm-Event
      FBus.FsrcpClnt.OnBusConfigChange(FBus);     // terminating the power state also means a bus config change
    }

    // OnChange-Event
    private void HandleOnChange(object Sender) {         
      FBus.DoPowerChanged(this);
    }

    // OnLock- OnUnlock-Event
    private void HandleLockUnlock(Object Sender) {        
      FBus.FsrcpClnt.OnBusConfigChange(FBus);
    }
    #endregion


     #region public methods
    // Set Powerlock to a specific duration
    public bool Lock(long Duration) {  
      bool LRet = false;
      LRet = FPower.Lock(Duration);
      return LRet;
    }

    // remove PowerLock from Item
    public bool Unlock() {   
      bool LRet = false;
      LRet = FPower.Unlock();
      return LRet;
    }

    // Update Power
    public void Update() {       
      FPower.GetData();
    }
     #endregion
  }
}
