/*
 * Settable description of a protocol: name, text, group count, highest address (256 by default), a
 * protocol base and an extension number; the loco and solenoid protocols derive from it.
 */
namespace MoBaSRCP
{
	/// <summary>
	///  Summary description for TMoBaBaseProtocol.
	/// </summary>
	public class TMoBaBaseProtocol
	{
	    private string FDescription = "";
		private int FGroups;
		private int FMaxAddress = 256;
		private string FName = "";
		private TMoBaProtocolBase FProtocolBase;
		private int FProtocolExtension;

		public string Name
		{
			get => FName;
			set => FName = value;
		}

		public string Description
		{
			get => FDescription;
			set => FDescription = value;
		}

		public int Groups
		{
			get => FGroups;
			set
			{
				// Only 1 to 255 is accepted; any other value is dropped and the previous count, 0
				// at start, stays.
				if (value > 0 && value < 256)
				{
					FGroups = value;
				}
			}
		}

		public int MaxAddress
		{
			get => FMaxAddress;
			set => FMaxAddress = value;
		}

		public TMoBaProtocolBase ProtocolBase
		{
			get => FProtocolBase;
			set => FProtocolBase = value;
		}

		public int ProtocolExtension
		{
			get => FProtocolExtension;
			set => FProtocolExtension = value;
		}
	}
}
