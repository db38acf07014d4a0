using System;
using System.Collections.Generic;


namespace MoBaSRCP {

  /// <summary>
  /// Keeps one list of locomotive states for a bus; one loco client sends the caller's commands, a
  /// second one receives the server events that update that list, so they never rewrite a caller's
  /// loco.
  /// </summary>
  public class TMoBaSRCPLocos {
    private readonly TMoBaSRCPBus FBus;                      // Owner class 
    private readonly TMoBaSRCPLocoClient FSRCPLocoClient;    // A real SRCP loco
    private readonly List<TMoBaAdvancedLoco> FLocoList = new List<TMoBaAdvancedLoco>();

    /// <summary>
    /// The loco clients use the owner's command and info connections and the bus number it has at
    /// construction, with events reported per bus.
    /// </summary>
    public TMoBaSRCPLocos(TMoBaSRCPBus AOwner) {
      FBus = AOwner;
      FSRCPLocoClient = new TMoBaSRCPLocoClient { 
        CommandClient = AOwner.CmdClnt, 
        Bus = FBus.BusNumber, 
        EventMode = TSRCPEventMode.semBus 
      };
      var LInfoClient = new TMoBaSRCPLocoClient { 
        InfoClient = AOwner.InfoClnt, 
        Bus = FBus.BusNumber, 
        EventMode = TSRCPEventMode.semBus 
      };

      LInfoClient.OnInitEvent += HandleOnInit;
      LInfoClient.OnTermEvent += HandleOnTerm;
      LInfoClient.OnChangeEvent += HandleOnChange;
      LInfoClient.OnLockEvent += HandleLockUnlock;
      LInfoClient.OnUnlockEvent += HandleLockUnlock;
    }

    public int Bus {
      get { return GetBus(); }
    }
     
    public int Count {
      get { return FLocoList.Count; }
    }

    private void HandleOnInit(Object Sender) {            // OnInit-Event from LocoClient
      var LLocoClient = Sender as TMoBaSRCPLocoClient;
      if (LLocoClient == null) return;                   // Sender isn't an SRCPLocoClient

      // Locos are matched by address only, so the first entry with that address is the one
      // updated.
      var LLocos = GetLocos(LLocoClient.Loco.Address);
      if (LLocos == null) {                              // Loco not found!
        LLocos = new TMoBaSRCPLoco();
        FLocoList.Add(LLocos);                           // Add new Loco
      } 

      LLocos.Protocol = LLocoClient.Loco.Protocol;
      LLocos.Address = LLocoClient.Loco.Address;
      LLocos.FunctionCount = LLocoClient.Loco.FunctionCount;
      LLocos.Bus = LLocoClient.Bus; 
      // A new or uninitialized entry becomes mssActivNoRead; an entry already in mssActivNoRead
      // stays there; any other state becomes mssInitialized.
      switch(LLocos.SRCPState) {                        // Set SRCP-State
        case TMoBaSRCPState.mssUninitilized : LLocos.SRCPState = TMoBaSRCPState.mssActivNoRead; break;
        case TMoBaSRCPState.mssActivNoRead : LLocos.SRCPState = TMoBaSRCPState.mssActivNoRead; break;
      default: LLocos.SRCPState = TMoBaSRCPState.mssInitialized; break;
      }

      FBus.FsrcpClnt.OnLocoInit(this, LLocos);  // Raise OnLocoInit-Event
    }

    /// <summary>
    /// On term the entry leaves the list before the event is raised, so handlers get a loco that
    /// GetLocos no longer finds.
    /// </summary>
    private void HandleOnTerm(Object Sender) {            // OnTerm-Event from LocoClient
      var LLocoClient = Sender as TMoBaSRCPLocoClient;
      if (LLocoClient == null) return;                   // Sender isn't an SRCPLocoClient

      var LLocos = GetLocos(LLocoClient.Address);
      if (LLocos != null) {
        FLocoList.Remove(LLocos);                        // Remove SRCPLoco from List
        LLocos.SRCPState = TMoBaSRCPState.mssTerminated;                     // Set SRCP-State
        FBus.FsrcpClnt.OnLocoTerm(this, LLocos);  // Raise OnLocoTerm-Event
      }
    }

    /* EventHandling for SRCP-Loco-Change events  */
    private void HandleOnChange(Object Sender) {          // OnChange-Event from LoCoClient
      var LLocoClient = Sender as TMoBaSRCPLocoClient;
      if (LLocoClient == null) return;                   // Sender isn't an SRCPLocoClient

      var LLoco = GetLocos(LLocoClient.Address);         // Find SRCPLoco
      if (LLoco == null) {                               // Loco not found!
        LLoco = new TMoBaSRCPLoco();
        FLocoList.Add(LLoco);                            // Add new Loco
      }

      // A terminated entry drops its protocol before it is refreshed.
      if (LLoco.SRCPState == TMoBaSRCPState.mssTerminated) LLoco.Protocol = null;
      // Data is copied only when the client's data timestamp is newer, so older or repeated change
      // events neither update the entry nor raise OnLocoChange.
      if (LLoco.TimeStamp.TimeStampValue < LLocoClient.GetTimeStamps(TSRCPTimeStampType.ststData).TimeStampValue) {
        LLoco.Address = LLocoClient.Address;          // Update Loco
        LLoco.Bus = LLocoClient.Bus;
        LLoco.Data = LLocoClient.Loco.Data;
        LLoco.DriveMode = LLocoClient.Loco.DriveMode;
        // Address, step and functions come from the server's line, not from the client's loco,
        // which keeps the protocol of the last INIT line it read and clamps them to it; the entry
        // clamps them to its own protocol.
        LLoco.FunctionCount = LLocoClient.FunctionCount;
        for (int i = 0; i < LLoco.FunctionCount; i++) {
          LLoco.SetFunctions(i, LLocoClient.GetFunctions(i) == 1);
        }
        LLoco.SpeedStep = LLocoClient.SpeedStep;

        // mssActivNoRead and mssInitialized both end as mssActivNoRead; every other state,
        // terminated included, falls back to mssUninitilized.
        switch(LLoco.SRCPState) {                      // Set SRCP-State
          case TMoBaSRCPState.mssActivNoRead : LLoco.SRCPState = TMoBaSRCPState.mssActivNoRead; break;
          case TMoBaSRCPState.mssInitialized: LLoco.SRCPState = TMoBaSRCPState.mssActivNoRead; break;
        default: LLoco.SRCPState = TMoBaSRCPState.mssUninitilized; break;
        }

        FBus.FsrcpClnt.OnLocoChange(this, LLoco);  // Raise OnLocoChange-Event
      }
    }

    /* Handling for Lock and Unlock */
    private void HandleLockUnlock(Object Sender) {        // OnLock- OnUnlock-Event from LocoClient
      if (!(Sender is TMoBaSRCPLocoClient)) return;      // Sender isn't an SRCPLocoClient
                
      var LLocoClient = (TMoBaSRCPLocoClient) Sender;

      var LLoco = GetLocos(LLocoClient.Address);         // Find SRCPLoco
      if (LLoco == null) {                               // Loco not found!
        LLoco = new TMoBaSRCPLoco();
        FLocoList.Add(LLoco);                            // Add new Loco
      }

      // A lock event on a terminated entry revives it as uninitialized without a protocol.
      if (LLoco.SRCPState == TMoBaSRCPState.mssTerminated) {
        LLoco.Protocol = null;
        LLoco.SRCPState = TMoBaSRCPState.mssUninitilized;
      }

      LLoco.Address = LLocoClient.Address;            // Update SRCPLoco
      LLoco.Locked = LLocoClient.Loco.Locked;
      LLoco.LockID = LLocoClient.Loco.LockID;
      LLoco.Bus = LLocoClient.Bus;

      FBus.FsrcpClnt.OnLocoLockUnlock(this, LLoco);      // Raise OnLocoLockUnlock-Event
    }

    private int GetBus() {
      return FBus.BusNumber;
    }

    protected void ClearLocoList() {
      while(0 < FLocoList.Count) {
        FLocoList.RemoveAt(FLocoList.Count - 1);
      }
      FLocoList.Clear(); 
    }

    /* public methods */
    // Add locos to FLocoList
    public bool Add(TMoBaAdvancedLoco ALoco) {        
      bool LRet = false;
      // Every public call reassigns the shared client's loco and bus, so calls from more than one
      // thread can interleave on one client.
      FSRCPLocoClient.Loco = ALoco;
      if (FSRCPLocoClient.Loco != null) {
        FSRCPLocoClient.Bus = Bus;
        FSRCPLocoClient.Initalize();
        LRet = FSRCPLocoClient.SetData();
      }
      return LRet;
    }

    // Remove locos from FLocoList
    public bool Remove(TMoBaAdvancedLoco ALoco) {       
      bool LRet = false;
      FSRCPLocoClient.Loco = ALoco;
      if (FSRCPLocoClient.Loco != null) {
        FSRCPLocoClient.Bus = Bus;
        FSRCPLocoClient.Terminate();
        LRet = true;
      }
      return LRet;
    }

    // Set Locolock to a specific duration
    public bool Lock(TMoBaAdvancedLoco ALoco, long Duration) {  
      bool LRet = false;
      FSRCPLocoClient.Loco = ALoco;
      if (FSRCPLocoClient.Loco != null) {
        FSRCPLocoClient.Bus = Bus;
        LRet = FSRCPLocoClient.Lock(Duration);
      }
      return LRet;
    }

    // remove Lock from Item
    public bool Unlock(TMoBaAdvancedLoco ALoco) {   
      bool LRet = false;
      FSRCPLocoClient.Loco = ALoco;
      if (FSRCPLocoClient.Loco != null) {
        FSRCPLocoClient.Bus = Bus;
        LRet = FSRCPLocoClient.Unlock();
      }
      return LRet;
    }

    // Update Loco
    public void Update(TMoBaAdvancedLoco ALoco) {       
      FSRCPLocoClient.Loco = ALoco;
      if (FSRCPLocoClient.Loco != null) {
        FSRCPLocoClient.Bus = Bus;
        FSRCPLocoClient.GetData();
      }
    }

    // Returns a loco from FLocolist
    public TMoBaSRCPLoco GetItems(int Index) {       
      // Index must be within 0 to Count - 1; otherwise the list throws.
      return (TMoBaSRCPLoco) FLocoList[Index];
    }

    // Search a loco inside list and returns loco
    public TMoBaSRCPLoco GetLocos(int Address) {    
      TMoBaSRCPLoco LLoco = null;
      for(int i = 0; i < Count; i++) {
        LLoco = ((TMoBaSRCPLoco) FLocoList[i]);
        if (LLoco.Address == Address) break; 
        LLoco = null;
      }
      return LLoco;
    }

    // update loco inside server
    public bool Change(TMoBaAdvancedLoco ALoco) {
      bool LRet = false;
      FSRCPLocoClient.Loco = ALoco;
      if (FSRCPLocoClient.Loco != null) {
        FSRCPLocoClient.Bus = Bus;
        LRet = FSRCPLocoClient.SetData();
      }
      return LRet;
    }
  }
}
