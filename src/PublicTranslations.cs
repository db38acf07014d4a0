namespace MoBaSRCP
{
	/// <summary>
	///  Summary description for PublicTranslations.
	/// </summary>
	public class TSRCPTranslate
	{
		/// <summary>
		/// Starts as the wrong-value type until a caller assigns a real one.
		/// </summary>
		private TSRCPCommandType _CmdType = TSRCPCommandType.ctEWrongValue;
		private string _Desc = "";
		/// <summary>
		/// The array is shared by reference through RespCode, so callers that change it also change
		/// this object.
		/// </summary>
		private int[] _RespCode = new int[2];

		/// <summary>
		/// CmdType (TSRCPCommandType)
		/// </summary>
		public TSRCPCommandType CmdType
		{
			get => _CmdType;
			set => _CmdType = value;
		}

		/// <summary>
		/// RespCode
		/// </summary>
		public int[] RespCode
		{
			get => _RespCode;
			set => _RespCode = value;
		}

		/// <summary>
		/// Desc
		/// </summary>
		public string Desc
		{
			get => _Desc;
			set => _Desc = value;
		}
	}

	/// <summary>
	/// Summary description for PublicTranslations.
	/// </summary>
	public class TSRCPDevGroupTranslate
	{
		private string _Desc = "";
		private TSRCPDeviceGroup _DevGroup = TSRCPDeviceGroup.dgInvalid;

		/// <summary>
		/// DevGroup (TSRCPDeviceGroup)
		/// </summary>
		public TSRCPDeviceGroup DevGroup
		{
			get => _DevGroup;
			set => _DevGroup = value;
		}

		/// <summary>
		/// Desc
		/// </summary>
		public string Desc
		{
			get => _Desc;
			set => _Desc = value;
		}
	}

	/// <summary>
	/// Summary description for PublicTranslations.
	/// </summary>
	public class TSRCPSMAddressTypeTranslate
	{
		private TSRCPServiceModeType _AddressType = TSRCPServiceModeType.smtInvalid;
		private string _Desc = "";

		/// <summary>
		/// AddressType (TSRCPServiceModeType)
		/// </summary>
		public TSRCPServiceModeType AddressType
		{
			get => _AddressType;
			set => _AddressType = value;
		}

		/// <summary>
		/// Desc
		/// </summary>
		public string Desc
		{
			get => _Desc;
			set => _Desc = value;
		}
	}

	/// <summary>
	/// Summary description for PublicTranslations.
	/// </summary>
	public class TSRCPServerStateTranslate
	{
		private string _Desc = "";
		private TSRCPServerState _State = TSRCPServerState.ssInvalid;

		/// <summary>
		/// Desc
		/// </summary>
		public string Desc
		{
			get => _Desc;
			set => _Desc = value;
		}

		/// <summary>
		/// State
		/// </summary>
		public TSRCPServerState State
		{
			get => _State;
			set => _State = value;
		}
	}

	/// <summary>
	/// Summary description for PublicTranslations.
	/// </summary>
	public class TSRCPConnectionModeTranslate
	{
		private string _Desc = "";
		private TSRCPConnectionModeType _Mode = TSRCPConnectionModeType.cmtInvalid;

		/// <summary>
		/// Desc
		/// </summary>
		public string Desc
		{
			get => _Desc;
			set => _Desc = value;
		}


		public TSRCPConnectionModeType Mode
		{
			get => _Mode;
			set => _Mode = value;
		}
	}
}
