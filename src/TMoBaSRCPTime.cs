/*
 * Wraps the model-time object of one bus and passes its init, term and change events on to the
 * owner's client object, handing it this wrapper. The constructor connects the time object to the
 * owner's command and info connections and to the bus number the owner has at that moment, with
 * events reported per bus. The properties read and write the time object's fields directly, and
 * Update asks it to fetch the current data.
 */
using System;
using System.Windows.Forms;

namespace MoBaSRCP {

  public class TMoBaSRCPTime {
    private readonly TMoBaSRCPBus FBus;
    private readonly TSRCPTime FTime;

    public TMoBaSRCPTime(TMoBaSRCPBus AOwner) {
      FBus = AOwner;
      FTime = new TSRCPTime { CommandClient = AOwner.CmdClnt, InfoClient = AOwner.InfoClnt, Bus = FBus.BusNumber, EventMode = TSRCPEventMode.semBus };
      FTime.OnInitEvent += HandleOnInit;
      FTime.OnTermEvent += HandleOnTerm;
      FTime.OnChangeEvent += HandleOnChange;
    }

     
    #region Properties
    public int Bus {
      get { return GetBus(); }
    }

    public int Multiplicator {
      get { return GetMultiplicator(); }
      set { SetMultiplicator(value); }
    }
      
    public int Divisor {
      get { return GetDivisor(); }
      set { SetDivisor(value); }
    }

    public bool Enabled {
      get { return GetEnabled(); }
      set { SetEnabled(value); }
    }

    public DateTime Date_Time {
      get { return GetDateTime(); }
      set { SetDateTime(value); }
    }

    public TTimeStamp TimeDate {
      get { return GetTimeDate(); }
      set { SetTimeDate(value); }
    }
    #endregion


    /// <summary>
    /// Reads the bus from the time object, which keeps the number the owner had at construction.
    /// </summary>
    private int GetBus() {
      return FTime.Bus;
    }

    private DateTime GetDateTime() {
      return FTime.Date_Time;
    }

    private int GetDivisor() {
      return FTime.Divisor;
    }

    private bool GetEnabled() {
      return FTime.Enabled;
    }

    private int GetMultiplicator() {
      return FTime.Multiplicator;
    }

    private TTimeStamp GetTimeDate() {
      return FTime.TimeDate;
    }

    #region EventHandling for SRCP-Time events
    // OnChange-Event
    private void HandleOnChange(object Sender) {          
      // Only this wrapper is passed on, so receivers read the changed values through its
      // properties.
      FBus.FsrcpClnt.OnTimeChange(this);   // Raise OnTimeChange-Event
    }

    // OnInit-Event
    private void HandleOnInit(object Sender) {            
      FBus.FsrcpClnt.OnTimeInit(this);     // Raise OnTimeInit-Event
    }

    // OnTerm-Event 
    private void HandleOnTerm(object Sender) { 
      FBus.FsrcpClnt.OnTimeTerm(this);     // Raise OnTimeTerm-Eventt
    }
    #endregion


    /// <summary>
    /// Goes through the TimeDate property, so a DateTime reaches the time object only as the
    /// timestamp the helper produces.
    /// </summary>
    private void SetDateTime(DateTime Value) {
      TimeDate = HelperClass.DateTimeToTimeStamp(Value);
    }

    private void SetDivisor(int Value) {
      FTime.Divisor = Value;
    }

    private void SetEnabled(bool Value) {
      FTime.Enabled = Value;
    }       

    private void SetMultiplicator(int Value) {
      FTime.Multiplicator = Value;
    }

    private void SetTimeDate(TTimeStamp Value) {
      FTime.TimeDate = Value;
    }


    #region public methods
    // Update Time
    public void Update() {       
      FTime.GetData();
    }

    public void ReadFromIniFile(string ProfileInitFile) {
      MessageBox.Show("Not implemented!");
    }

    public void WriteToIniFile(string ProfileInitFile) {
      MessageBox.Show("Not implemented!");
    }
    #endregion
  }
}
