/*
 * Keeps client-side state for one device group and its locks, in step with a server reached
 * through a command client and an info client. Each request (GetData, SetData, Lock, Unlock,
 * Terminate, Initalize) fills the shared FCmd with generic fields, then calls a virtual Do* hook
 * for device fields, then sends. ReceiveAnswer refills that same FCmd, and answers go through
 * SetDataAnswer. SetDataAnswer filters by event mode and timestamp, then calls the
 * Set*Data/DoSet*Data hooks and raises the change, init, term, lock or unlock events.
 * TSRCPAddressedDeviceGroup adds an address, TSRCPCustomLoco adds loco fields and functions, and
 * TMoBaSRCPLocoClient copies them to and from a TMoBaAdvancedLoco.
 */
using System.Collections.Generic;
namespace MoBaSRCP
{
public class TSRCPBaseDeviceGroup
{
	/// <summary>
	/// The array size is the integer value of ststLock plus one, so every timestamp type cast to
	/// int up to ststLock indexes its own slot.
	/// </summary>
	private const int NrOfTimeStampTypes = (int)TSRCPTimeStampType.ststLock + 1;
	protected int FBus;
	private TSRCPCommandClient FCommandClient;
	private TSRCPInfoClient FInfoClient;
	/// <summary>
	/// Session ID of the lock holder; -1 means no lock, which is what GetLocked tests.
	/// </summary>
	private long FLockClient;
	/// <summary>
	/// Set during the single retry in GetData, SetData and Initalize, so nested calls do not retry
	/// again.
	/// </summary>
	private bool FRecursive;
	/// <summary>
	/// True only while SetData re-reads data after a ctEForbidden answer; subclasses read it to
	/// tell that refresh apart from an ordinary info answer.
	/// </summary>
	protected bool FSetGetActiv;
	private readonly TSRCPTimeStamp[] FTimeStamps = new TSRCPTimeStamp[NrOfTimeStampTypes];
	/// <summary>
	/// One command object carries every request and its answer, so each round trip must finish
	/// before the next one starts or their fields overwrite each other.
	/// </summary>
	protected TSRCPCmd FCmd = new TSRCPCmd();
	/// <summary>
	/// Subclasses set this in their constructor; SetDataAnswer only handles non-lock answers whose
	/// group matches it.
	/// </summary>
	protected TSRCPDeviceGroup FDeviceGroup = TSRCPDeviceGroup.dgInvalid;
	protected TSRCPDeviceState FDeviceState = TSRCPDeviceState.sdsTerminated;
	private TSRCPEventMode FEventMode = TSRCPEventMode.semAll;
	public event TMoBaSRCPSimpleDel OnChangeEvent;
	public event TMoBaSRCPSimpleDel OnTermEvent;
	public event TMoBaSRCPSimpleDel OnInitEvent;
	public event TMoBaSRCPSimpleDel OnUnlockEvent;
	public event TMoBaSRCPSimpleDel OnLockEvent;
	/// <summary>
	/// Fills every slot so SetTimeStamps can copy into an existing object without checking for
	/// null.
	/// </summary>
	public TSRCPBaseDeviceGroup()
	{
		for (int i = 0; i < NrOfTimeStampTypes; i++)
			FTimeStamps[i] = new TSRCPTimeStamp();
	}

	public TSRCPDeviceGroup DeviceGroup
	{
		get
		{
			return FDeviceGroup;
		}
	}

	public long CmdSessionID
	{
		get
		{
			return GetCmdSessionID();
		}
	}

	public bool Locked
	{
		get
		{
			return GetLocked();
		}
	}

	public long LockClient
	{
		get
		{
			return FLockClient;
		}
	}

	public TSRCPCommandClient CommandClient
	{
		get
		{
			return FCommandClient;
		}
		set
		{
			SetCommandClient(value);
		}
	}

	public TSRCPDeviceState DeviceState
	{
		get
		{
			return FDeviceState;
		}
	}

	public TSRCPInfoClient InfoClient
	{
		get
		{
			return FInfoClient;
		}
		set
		{
			SetInfoClient(value);
		}
	}

	public int Bus
	{
		get
		{
			return FBus;
		}
		set
		{
			FBus = value;
		}
	}

	public TSRCPEventMode EventMode
	{
		get
		{
			return FEventMode;
		}
		set
		{
			FEventMode = value;
		}
	}

	private void SetCommandClient(TSRCPCommandClient Value)
	{
		FCommandClient = Value;
	}

	/// <summary>
	/// Unregisters from the old info client before registering with the new one, so through this
	/// setter the group sits with at most one info client; null just detaches.
	/// </summary>
	private void SetInfoClient(TSRCPInfoClient Value)
	{
		if (FInfoClient != null)
			FInfoClient.UnregisterDeviceGroup(this);
		if (Value != null)
			Value.RegisterDeviceGroup(this);
		FInfoClient = Value;
	}

	/// <summary>
	/// In semAll or semBus it asks the server for the lock state and routes the answer through
	/// SetDataAnswer, which can change FLockClient. In other modes no query is sent and the cached
	/// FLockClient decides the result. A missing command client or a failed answer resets it to -1.
	/// </summary>
	private bool GetLocked()
	{
		TSRCPAddressedDeviceGroup Addr;
		if (FEventMode == TSRCPEventMode.semAll || FEventMode == TSRCPEventMode.semBus)
		{
			if (FCommandClient != null)
			{
				FCmd.DeviceGroup = TSRCPDeviceGroup.dgLock;
				FCmd.CommandType = TSRCPCommandType.ctGet;
				FCmd.Bus = FBus;
				FCmd.DevLock.LockDevGroup = FDeviceGroup;
				// Only addressed groups send their address; every other group sends address 0.
				if (this is TSRCPAddressedDeviceGroup)
				{
					Addr = this as TSRCPAddressedDeviceGroup;
					if (Addr != null)
					{
						FCmd.DevLock.Address = Addr.Address;
					}
				}
				else
				{
					FCmd.DevLock.Address = 0;
				}

				CommandClient.SendCommand(FCmd);
				if (CommandClient.ReceiveAnswer(FCmd))
				{
					SetDataAnswer(FCmd);
				}
				else
				{
					FLockClient = -1;
				}
			}
			else
			{
				FLockClient = -1;
			}
		}
		return (FLockClient != -1);
	}

	private long GetCmdSessionID()
	{
		if (FCommandClient != null)
		{
			return FCommandClient.SessionID;
		}
		return -1;
	}

	/// <summary>
	/// An out-of-range index is ignored. The value is copied into the existing slot, not stored as
	/// a reference.
	/// </summary>
	public void SetTimeStamps(TSRCPTimeStamp Value, int Index)
	{
		if (Index < NrOfTimeStampTypes && Index >= 0)
			FTimeStamps[Index].TimeStampValue = Value.TimeStampValue;
	}

	/// <summary>
	/// A null slot is replaced by a zero timestamp. There is no range check, so an index outside
	/// the array throws IndexOutOfRangeException.
	/// </summary>
	public TSRCPTimeStamp GetTimeStamps(TSRCPTimeStampType Index)
	{
		TSRCPTimeStamp result = FTimeStamps[(int)Index];
		if (result == null)
		{
			result = new TSRCPTimeStamp();
			result.TimeStampValue = 0;
			FTimeStamps[(int)Index] = result;
		}

		return FTimeStamps[(int)Index];
	}

	/// <summary>
	/// Answers for this group pass the event-mode filter, then are dispatched by info type. Lock
	/// answers skip the bus check and go to the lock or unlock path. Any other group, or any
	/// command type besides the four info types, is ignored. Example: in semBus with FBus 1, an
	/// answer on bus 2 is dropped.
	/// </summary>
	public virtual void SetDataAnswer(TSRCPCmd Cmd)
	{
		if (Cmd.DeviceGroup == FDeviceGroup)
		{
			bool write;
			switch (EventMode)
			{
				case TSRCPEventMode.semExact:
					write = (Cmd.Bus == FBus);
					break;
				case TSRCPEventMode.semBus:
					write = (Cmd.Bus == FBus);
					break;
				case TSRCPEventMode.semAll:
					write = true;
					break;
				default:
					write = false;
					break;
			}
			if ((write))
			{
				var at = Cmd.CommandType;
				switch (at)
				{
					case TSRCPCommandType.ctInfoGet:
						SetInfoData(Cmd);
						break;
					case TSRCPCommandType.ctInfoGuess:
						SetInfoData(Cmd);
						break;
					case TSRCPCommandType.ctInfoInit:
						SetInitData(Cmd);
						break;
					case TSRCPCommandType.ctInfoTerm:
						SetTermData(Cmd);
						break;
				}
			}
		}
		else if (Cmd.DeviceGroup == TSRCPDeviceGroup.dgLock)
		{
			var at = Cmd.CommandType;
			switch (at)
			{
				case TSRCPCommandType.ctInfoGet:
					SetLockData(Cmd.DevLock);
					break;
				case TSRCPCommandType.ctInfoGuess:
					SetLockData(Cmd.DevLock);
					break;
				case TSRCPCommandType.ctInfoInit:
					SetLockData(Cmd.DevLock);
					break;
				case TSRCPCommandType.ctInfoTerm:
					SetUnlockData(Cmd.DevLock);
					break;
			}
		}
	}

	protected void SetInfoData(TSRCPCmd Cmd)
	{
		bool write;
		// In semAll mode an answer is dropped when its timestamp is older than the stored one, so
		// stale info events do not overwrite state; two lines with one timestamp are two messages.
		// Other modes always apply.
		if (EventMode == TSRCPEventMode.semAll && GetTimeStamps(TSRCPTimeStampType.ststData).TimeStampValue > Cmd.TimeStamp.TimeStampValue)
		{
			write = false;
		}
		else
		{
			write = true;
		}

		if ((write))
		{
			DoSetInfoData(Cmd);
			if (OnChangeEvent != null)
			{
				OnChangeEvent(this);
			}
		}
	}

	/// <summary>
	/// Unlike SetInfoData this uses &gt;=, so in semAll an init carrying the same timestamp as the
	/// stored one is dropped as a duplicate. The state becomes Initialized before the hook runs.
	/// </summary>
	protected void SetInitData(TSRCPCmd Cmd)
	{
		bool write;
		if (EventMode == TSRCPEventMode.semAll && GetTimeStamps(TSRCPTimeStampType.ststInit).TimeStampValue >= Cmd.TimeStamp.TimeStampValue)
		{
			write = false;
		}
		else
		{
			write = true;
		}

		if ((write))
		{
			FDeviceState = TSRCPDeviceState.sdsInitialized;
			DoSetInitData(Cmd);
			if (OnInitEvent != null)
			{
				OnInitEvent(this);
			}
		}
	}

	/// <summary>
	/// Terms share the ststInit slot with inits. Example: after an init stored at 100, a term at
	/// 100 is dropped, while a term at 101 is applied and stores 101.
	/// </summary>
	protected void SetTermData(TSRCPCmd Cmd)
	{
		bool write;
		if (EventMode == TSRCPEventMode.semAll && GetTimeStamps(TSRCPTimeStampType.ststInit).TimeStampValue >= Cmd.TimeStamp.TimeStampValue)
		{
			write = false;
		}
		else
		{
			write = true;
		}

		if ((write))
		{
			FDeviceState = TSRCPDeviceState.sdsTerminated;
			DoSetTermData(Cmd);
			if (OnTermEvent != null)
			{
				OnTermEvent(this);
			}
		}
	}

	/// <summary>
	/// Only an info GET records the holder's session ID. Guess and init answers still run the hook
	/// and raise OnLockEvent.
	/// </summary>
	protected void SetLockData(TSRCPDeviceLock Dev)
	{
		bool write;
		if (EventMode == TSRCPEventMode.semAll && GetTimeStamps(TSRCPTimeStampType.ststLock).TimeStampValue >= Dev.TimeStamp.TimeStampValue)
		{
			write = false;
		}
		else
		{
			write = true;
		}

		if ((write))
		{
			if (Dev.CommandType == TSRCPCommandType.ctInfoGet)
				FLockClient = Dev.SessionID;
			DoSetLockData(Dev);
			if (OnLockEvent != null)
			{
				OnLockEvent(this);
			}
		}
	}

	protected void SetUnlockData(TSRCPDeviceLock Dev)
	{
		bool write;
		if (EventMode == TSRCPEventMode.semAll && GetTimeStamps(TSRCPTimeStampType.ststLock).TimeStampValue >= Dev.TimeStamp.TimeStampValue)
		{
			write = false;
		}
		else
		{
			write = true;
		}

		if ((write))
		{
			FLockClient = -1;
			DoSetUnlockData(Dev);
			if (OnUnlockEvent != null)
			{
				OnUnlockEvent(this);
			}
		}
	}

	/// <summary>
	/// Counts the types stepped over before a match, from ststData upward; a tstype outside
	/// ststData..ststLock yields the count of all the types iterated.
	/// </summary>
	protected virtual int GetTimeStampTypeIndex(TSRCPTimeStampType tstype)
	{
		int result = 0;
		for (TSRCPTimeStampType tst = TSRCPTimeStampType.ststData; tst <= TSRCPTimeStampType.ststLock; tst = (TSRCPTimeStampType)((int)tst + 1))
		{
			if (tst == tstype)
				break;
			result += 1;
		}

		return result;
	}

	/// <summary>
	/// The base hooks only store the answer's timestamp; overrides call them and then copy device
	/// fields.
	/// </summary>
	protected virtual void DoSetInfoData(TSRCPCmd cmd)
	{
		SetTimeStamps(cmd.TimeStamp, (int)TSRCPTimeStampType.ststData);
	}

	protected virtual void DoSetInitData(TSRCPCmd cmd)
	{
		SetTimeStamps(cmd.TimeStamp, (int)TSRCPTimeStampType.ststInit);
	}

	protected virtual void DoSetTermData(TSRCPCmd cmd)
	{
		SetTimeStamps(cmd.TimeStamp, (int)TSRCPTimeStampType.ststInit);
	}

	protected virtual void DoSetLockData(TSRCPDeviceLock dev)
	{
		SetTimeStamps(dev.TimeStamp, (int)TSRCPTimeStampType.ststLock);
	}

	protected virtual void DoSetUnlockData(TSRCPDeviceLock dev)
	{
		SetTimeStamps(dev.TimeStamp, (int)TSRCPTimeStampType.ststLock);
	}

	/// <summary>
	/// Request hooks run after the generic fields are set and before sending, so overrides can add
	/// device fields to FCmd.
	/// </summary>
	protected virtual void DoGetData()
	{
	}

	protected virtual void DoSetData()
	{
	}

	protected virtual void DoTerminate()
	{
	}

	protected virtual void DoInitalize()
	{
	}

	protected virtual void DoLock()
	{
	}

	protected virtual void DoUnlock()
	{
	}

	/// <summary>
	/// On success the answer is applied only if it belongs to this group, and the state becomes
	/// active first. On failure, except for the four errors listed, it runs Initalize and tries
	/// GetData once more. FRecursive also stops Initalize from starting its own GetData.
	/// </summary>
	public bool GetData()
	{
		bool result = false;
		if (FCommandClient != null)
		{
			FCmd.SRCPVersion = FCommandClient.Version;
			FCmd.DeviceGroup = FDeviceGroup;
			FCmd.CommandType = TSRCPCommandType.ctGet;
			FCmd.Bus = FBus;
			DoGetData();
			FCommandClient.SendCommand(FCmd);
			result = FCommandClient.ReceiveAnswer(FCmd);
			if (result)
			{
				if (FCmd.DeviceGroup == FDeviceGroup)
				{
					FDeviceState = TSRCPDeviceState.sdsActiv;
					SetDataAnswer(FCmd);
				}
			}
			else
			{
				if (FCmd.CommandType != TSRCPCommandType.ctEUnsupportedDevGroup && FCmd.CommandType != TSRCPCommandType.ctEUnsuppotedOperation && FCmd.CommandType != TSRCPCommandType.ctEForbidden && FCmd.CommandType != TSRCPCommandType.ctEUnknownCommand && !FRecursive)
				{
					FRecursive = true;
					try
					{
						Initalize();
						result = GetData();
					}
					finally
					{
						FRecursive = false;
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// A ctEForbidden answer triggers one refresh through GetData and then one repeat of SetData.
	/// FSetGetActiv stays true for both and is cleared in finally.
	/// </summary>
	public bool SetData()
	{
		bool result = false;
		if (FCommandClient != null)
		{
			FCmd.SRCPVersion = FCommandClient.Version;
			FCmd.DeviceGroup = FDeviceGroup;
			FCmd.CommandType = TSRCPCommandType.ctSet;
			FCmd.Bus = FBus;
			DoSetData();
			FCommandClient.SendCommand(FCmd);
			result = FCommandClient.ReceiveAnswer(FCmd);
			if (!result && FCmd.CommandType == TSRCPCommandType.ctEForbidden && !FRecursive)
			{
				FRecursive = true;
				FSetGetActiv = true;
				try
				{
					GetData();
					result = SetData();
				}
				finally
				{
					FRecursive = false;
					FSetGetActiv = false;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Returns whether the answer was good. FLockClient is not changed here; it changes only when a
	/// lock answer comes through SetDataAnswer.
	/// </summary>
	public bool Lock(long Duration)
	{
		bool result = false;
		if (FCommandClient != null)
		{
			FCmd.SRCPVersion = FCommandClient.Version;
			FCmd.DeviceGroup = TSRCPDeviceGroup.dgLock;
			FCmd.CommandType = TSRCPCommandType.ctSet;
			FCmd.Bus = FBus;
			DoLock();
			if (this is TSRCPAddressedDeviceGroup)
			{
				TSRCPAddressedDeviceGroup Addr = this as TSRCPAddressedDeviceGroup;
				if (Addr != null)
				{
					FCmd.DevLock.Address = Addr.Address;
				}
			}
			else
			{
				FCmd.DevLock.Address = 0;
			}

			// Set after the hook, so these lock fields reflect this group and not anything the
			// hook wrote.
			FCmd.DevLock.LockDevGroup = FDeviceGroup;
			FCmd.DevLock.Duration = Duration;
			FCommandClient.SendCommand(FCmd);
			result = FCommandClient.ReceiveAnswer(FCmd);
		}
		return result;
	}

	/// <summary>
	/// An unlock is a TERM on the lock group for this group and address.
	/// </summary>
	public bool Unlock()
	{
		bool result = false;
		if (FCommandClient != null)
		{
			FCmd.SRCPVersion = FCommandClient.Version;
			FCmd.DeviceGroup = TSRCPDeviceGroup.dgLock;
			FCmd.CommandType = TSRCPCommandType.ctTerm;
			FCmd.Bus = FBus;
			DoUnlock();
			if (this is TSRCPAddressedDeviceGroup)
			{
				TSRCPAddressedDeviceGroup Addr = this as TSRCPAddressedDeviceGroup;
				if (Addr != null)
				{
					FCmd.DevLock.Address = Addr.Address;
				}
			}
			else
			{
				FCmd.DevLock.Address = 0;
			}

			FCmd.DevLock.LockDevGroup = FDeviceGroup;
			FCommandClient.SendCommand(FCmd);
			result = FCommandClient.ReceiveAnswer(FCmd);
		}
		return result;
	}

	/// <summary>
	/// The state is Terminating during the round trip and ends Terminated whatever the answer says.
	/// </summary>
	public void Terminate()
	{
		if (FCommandClient != null)
		{
			FDeviceState = TSRCPDeviceState.sdsTerminating;
			FCmd.SRCPVersion = FCommandClient.Version;
			FCmd.DeviceGroup = FDeviceGroup;
			FCmd.CommandType = TSRCPCommandType.ctTerm;
			FCmd.Bus = FBus;
			DoTerminate();
			FCommandClient.SendCommand(FCmd);
			FCommandClient.ReceiveAnswer(FCmd);
			FDeviceState = TSRCPDeviceState.sdsTerminated;
		}
	}

	public void Initalize()
	{
		if (FCommandClient != null)
		{
			FDeviceState = TSRCPDeviceState.sdsInitializing;
			FCmd.SRCPVersion = FCommandClient.Version;
			FCmd.DeviceGroup = FDeviceGroup;
			FCmd.CommandType = TSRCPCommandType.ctInit;
			FCmd.Bus = FBus;
			DoInitalize();
			FCommandClient.SendCommand(FCmd);
			FCommandClient.ReceiveAnswer(FCmd);
			// A reinitialized error counts as initialized and triggers one GetData, unless we are
			// already inside a retry.
			if (FCmd.CommandType == TSRCPCommandType.ctEDeviceReinitialized)
			{
				FDeviceState = TSRCPDeviceState.sdsInitialized;
				if (!FRecursive)
				{
					FRecursive = true;
					try
					{
						GetData();
					}
					finally
					{
						FRecursive = false;
					}
				}
			}
			else
			{
				// Any other error leaves the device terminated; a normal answer leaves it
				// initialized.
				if (FCmd.IsErrorCmd())
				{
					FDeviceState = TSRCPDeviceState.sdsTerminated;
				}
				else
				{
					FDeviceState = TSRCPDeviceState.sdsInitialized;
				}
			}
		}
	}
}

/// <summary>
/// Each request hook writes Address into FCmd.DevAddress. Term, lock and unlock answers overwrite
/// Address with the address they carry.
/// </summary>
internal class TSRCPAddressedDeviceGroup : TSRCPBaseDeviceGroup
{
	private int FAddress;
	public TSRCPAddressedDeviceGroup()
	{
		FAddress = 0;
	}

	public int Address
	{
		get
		{
			return FAddress;
		}
		set
		{
			FAddress = value;
		}
	}

	protected override void DoSetTermData(TSRCPCmd cmd)
	{
		base.DoSetTermData(cmd);
		Address = cmd.DevAddress;
	}

	protected override void DoSetLockData(TSRCPDeviceLock dev)
	{
		base.DoSetLockData(dev);
		Address = dev.Address;
	}

	protected override void DoSetUnlockData(TSRCPDeviceLock dev)
	{
		base.DoSetUnlockData(dev);
		Address = dev.Address;
	}

	protected override void DoGetData()
	{
		FCmd.DevAddress = Address;
	}

	protected override void DoSetData()
	{
		FCmd.DevAddress = Address;
	}

	protected override void DoTerminate()
	{
		FCmd.DevAddress = Address;
	}

	protected override void DoInitalize()
	{
		FCmd.DevAddress = Address;
	}

	protected override void DoLock()
	{
		FCmd.DevAddress = Address;
	}

	protected override void DoUnlock()
	{
		FCmd.DevAddress = Address;
	}

	/// <summary>
	/// The address to compare comes from the lock part for lock answers, or from the device part,
	/// which gives -1 if it is not an addressed device. In semExact the address must match, and the
	/// base then checks the bus as well. Example: FAddress 3 and an answer for address 5 means it
	/// is dropped.
	/// </summary>
	public override void SetDataAnswer(TSRCPCmd Cmd)
	{
		int DevAddress;
		bool write;
		if (Cmd.DeviceGroup == TSRCPDeviceGroup.dgLock)
		{
			DevAddress = Cmd.DevLock.Address;
		}
		else
		{
			TSRCPBaseDevice Dev = Cmd.GetDevices(Cmd.DeviceGroup);
			if (Dev is TSRCPAddressedDevice)
			{
				DevAddress = (Dev as TSRCPAddressedDevice).Address;
			}
			else
			{
				DevAddress = -1;
			}
		}
		switch (EventMode)
		{
			case TSRCPEventMode.semExact:
				write = FAddress == DevAddress;
				break;
			case TSRCPEventMode.semBus:
				write = true;
				break;
			case TSRCPEventMode.semAll:
				write = true;
				break;
			default:
				write = false;
				break;
		}

		if (write)
		{
			base.SetDataAnswer(Cmd);
		}
	}
}

internal class TSRCPCustomLoco : TSRCPAddressedDeviceGroup
{
	/// <summary>
	/// One int per loco function; the loco client writes 1 for on and 0 for off.
	/// </summary>
	private readonly List<int> FFunctions = new List<int>();
	private TSRCPDriveMode FDriveMode = TSRCPDriveMode.dmForward;
	private int FMaxSpeed = 100;
	private int FMaxSpeedStep;
	private TSRCPProtocols FProtocol = TSRCPProtocols.spInvalid;
	private int FSpeed;
	private int FSpeedStep = 14;
	private int FSubProtocol = 1;
	public TSRCPCustomLoco()
	{
		FMaxSpeedStep = 0;
		FMaxSpeed = 100;
		FSpeed = 0;
		FSubProtocol = 1;
		FSpeedStep = 14;
		FDeviceGroup = TSRCPDeviceGroup.dgLoco;
	}

	public int SpeedStep
	{
		get
		{
			return FSpeedStep;
		}
	}

	/// <summary>
	/// Setting the count clears the list and refills it with zeros, so earlier values are lost;
	/// zero or a negative count leaves it empty.
	/// </summary>
	public int FunctionCount
	{
		get
		{
			return GetFunctionCount();
		}
		set
		{
			FFunctions.Clear();
			if (value > 0)
			{
				for (int i = 0; i < value; i += 1)
				{
					FFunctions.Add(0);
				}
			}
		}
	}

	public TSRCPDriveMode DriveMode
	{
		get
		{
			return FDriveMode;
		}
		set
		{
			FDriveMode = value;
		}
	}

	public TSRCPProtocols Protocol
	{
		get
		{
			return FProtocol;
		}
		set
		{
			FProtocol = value;
		}
	}

	public int SubProtocol
	{
		get
		{
			return FSubProtocol;
		}
		set
		{
			FSubProtocol = value;
		}
	}

	public int MaxSpeedStep
	{
		get
		{
			return FMaxSpeedStep;
		}
		set
		{
			FMaxSpeedStep = value;
		}
	}

	public int Speed
	{
		get
		{
			return FSpeed;
		}
		set
		{
			FSpeed = value;
		}
	}

	public int MaxSpeed
	{
		get
		{
			return FMaxSpeed;
		}
		set
		{
			FMaxSpeed = value;
		}
	}

	private int GetFunctionCount()
	{
		return FFunctions.Count;
	}

	/// <summary>
	/// FunctionCount first resizes and zeroes the list, then the loop copies each function value
	/// from the answer.
	/// </summary>
	protected override void DoSetInfoData(TSRCPCmd cmd)
	{
		base.DoSetInfoData(cmd);
		Address = cmd.DevLoco.Address;
		DriveMode = cmd.DevLoco.DriveMode;
		FSpeedStep = cmd.DevLoco.SpeedStep;
		FMaxSpeedStep = cmd.DevLoco.MaxSpeedStep;
		FunctionCount = cmd.DevLoco.FunctionCount;

		for (int I = 0; I < FunctionCount; I++)
		{
			int Value = cmd.DevLoco.GetFunction(I);
			SetFunctions(I, Value);
		}
	}

	protected override void DoSetInitData(TSRCPCmd cmd)
	{
		base.DoSetInitData(cmd);

		Address = cmd.DevLoco.Address;
		Protocol = cmd.DevLoco.Protocol;
		SubProtocol = cmd.DevLoco.SubProtocol;
		MaxSpeedStep = cmd.DevLoco.MaxSpeedStep;
		FunctionCount = cmd.DevLoco.FunctionCount;
	}

	protected override void DoSetData()
	{
		base.DoSetData();
		FCmd.DevLoco.DriveMode = FDriveMode;
		FCmd.DevLoco.Speed = FSpeed;
		FCmd.DevLoco.MaxSpeed = MaxSpeed;
		FCmd.DevLoco.CopyFunctions(FFunctions);
	}

	protected override void DoInitalize()
	{
		base.DoInitalize();
		FCmd.DevLoco.Protocol = FProtocol;
		FCmd.DevLoco.SubProtocol = FSubProtocol;
		FCmd.DevLoco.MaxSpeedStep = FMaxSpeedStep;
		FCmd.DevLoco.FunctionCount = FunctionCount;
	}

	public void CopyFunctions(List<int> Func)
	{
		FFunctions.Clear();
		FFunctions.AddRange(Func);
	}

	/// <summary>
	/// An index at or past the end returns -1; a negative index throws from List.
	/// </summary>
	public int GetFunctions(int Index)
	{
		if (Index < FFunctions.Count)
		{
			return FFunctions[Index];
		}
		else
		{
			return -1;
		}
	}

	/// <summary>
	/// Grows the list with zeros up to Index, keeping existing values. Example: count 2 and
	/// SetFunctions(4, 1) gives [a, b, 0, 0, 1].
	/// </summary>
	public void SetFunctions(int Index, int Value)
	{
		int Count = FFunctions.Count;
		if (Index + 1 > Count)
		{
			int[] tempArray = FFunctions.ToArray();
			for (int i = Count; i < (Index + 1); i++)
			{
				FFunctions.Add(0);
			}

			for (int i = 0; i < tempArray.Length; i++)
			{
				FFunctions[i] = tempArray[i];
			}
		}
		FFunctions[Index] = Value;
	}
}

/// <summary>
/// Request hooks copy loco values into the group fields before calling base, because base copies
/// those fields into FCmd. Answer hooks call base first and then push the group fields into the
/// loco.
/// </summary>
internal class TMoBaSRCPLocoClient : TSRCPCustomLoco
{
	private TMoBaAdvancedLoco _fLoco;
	public TMoBaSRCPLocoClient()
	{
		_fLoco = new TMoBaAdvancedLoco();
	}

	public TMoBaAdvancedLoco Loco
	{
		get
		{
			return _fLoco;
		}
		set
		{
			SetLoco(value);
		}
	}

	/// <summary>
	/// Null is ignored, so _fLoco is never null after construction.
	/// </summary>
	private void SetLoco(TMoBaAdvancedLoco value)
	{
		if (value != null)
		{
			_fLoco = value;
		}
	}

	protected override void DoSetInfoData(TSRCPCmd cmd)
	{

		base.DoSetInfoData(cmd);
		// Outside semAll, an info answer clears the loco's protocol, except during SetData's
		// forbidden-retry refresh.
		if (EventMode != TSRCPEventMode.semAll)
		{
			if (!FSetGetActiv)
			{
				_fLoco.Protocol = null;
			}
		}

		_fLoco.Address = Address;
		_fLoco.DriveMode = HelperClass.SRCPToMoBaDriveMode(DriveMode, _fLoco.DriveMode);
		_fLoco.SpeedStep = SpeedStep;
		int maxSteps = _fLoco.MaxSteps;
		int SRCPMaxStep = MaxSpeedStep;
		_fLoco.FunctionCount = FunctionCount;
		for (int i = 0; i < _fLoco.FunctionCount; i++)
		{
			// Only the value 1 turns a function on; 0, -1 and any other value turn it off.
			if (GetFunctions(i) == 1)
			{
				_fLoco.SetFunctions(i, true);
			}
			else
			{
				_fLoco.SetFunctions(i, false);
			}
		}
	}

	protected override void DoSetInitData(TSRCPCmd cmd)
	{

		base.DoSetInitData(cmd);
		// Builds the loco protocol from the init fields. If the resulting MaxSteps differs, the
		// group takes the loco's step count.
		_fLoco.Protocol = HelperClass.SRCPToMoBaLocoProtocol(Protocol, SubProtocol, MaxSpeedStep, FunctionCount, Address, Bus);
		_fLoco.Address = Address;
		if (_fLoco.MaxSteps != MaxSpeedStep)
		{
			MaxSpeedStep = _fLoco.MaxSteps;
		}
		_fLoco.FunctionCount = FunctionCount;
	}

	protected override void DoSetTermData(TSRCPCmd cmd)
	{

		base.DoSetTermData(cmd);
		// Outside semAll, a term answer clears the loco's protocol.
		if (EventMode != TSRCPEventMode.semAll)
		{
			_fLoco.Protocol = null;
		}
		_fLoco.Address = Address;
	}

	protected override void DoSetLockData(TSRCPDeviceLock dev)
	{

		base.DoSetLockData(dev);
		_fLoco.Address = Address;
		_fLoco.Locked = true;
		// The loco records the locking session; unlock resets LockID to 0.
		_fLoco.LockID = dev.SessionID;
	}

	protected override void DoSetUnlockData(TSRCPDeviceLock dev)
	{

		base.DoSetUnlockData(dev);
		_fLoco.Address = Address;
		_fLoco.Locked = false;
		_fLoco.LockID = 0;
	}

	protected override void DoGetData()
	{
		// Address must be taken from the loco before base writes it into FCmd.DevAddress.
		Address = _fLoco.Address;
		base.DoGetData();
	}

	protected override void DoSetData()
	{
		Address = _fLoco.Address;
		DriveMode = HelperClass.MoBaToSRCPDriveMode(_fLoco.DriveMode, DriveMode);
		Speed = _fLoco.Speed;
		MaxSpeed = _fLoco.MaxSpeed;
		// Resizing zeroes the functions, so the loop must rewrite every one from the loco before
		// base copies the list into FCmd.
		FunctionCount = _fLoco.FunctionCount;
		for (int i = 0; i < _fLoco.FunctionCount; i++)
		{
			if (_fLoco.GetFunctions(i))
			{
				SetFunctions(i, 1);
			}
			else
			{
				SetFunctions(i, 0);
			}
		}
		base.DoSetData();
	}

	protected override void DoTerminate()
	{
		Address = _fLoco.Address;
		base.DoTerminate();
	}

	protected override void DoInitalize()
	{
		// P starts as the current protocol and S as 0; the converter may overwrite both through
		// ref. FunctionCount comes from the loco's MaxFunctions, not its current count.
		int S = 0;
		TSRCPProtocols P = Protocol;
		HelperClass.MoBaToSRCPProtocol(_fLoco.Protocol, ref P, ref S);
		Protocol = P;
		SubProtocol = S;
		Address = _fLoco.Address;
		MaxSpeedStep = _fLoco.MaxSteps;
		FunctionCount = _fLoco.MaxFunctions;
		base.DoInitalize();
	}

	protected override void DoLock()
	{
		Address = _fLoco.Address;
		base.DoLock();
	}

	protected override void DoUnlock()
	{
		Address = _fLoco.Address;
		base.DoTerminate();
	}
}
}
