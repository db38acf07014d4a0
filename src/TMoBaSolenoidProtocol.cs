/*
 * Extends the base protocol with a port limit (default 3) and a value limit (default 1) for
 * solenoid protocols.
 */
namespace MoBaSRCP
{
	/// <summary>
	///  Summary description for TMoBaSolenoidProtocol.
	/// </summary>
	public class TMoBaSolenoidProtocol : TMoBaBaseProtocol
	{
		private int FMaxPort = 3;
		private int FMaxValue = 1;

		public int MaxPort
		{
			get => FMaxPort;
			set => FMaxPort = value;
		}

		public int MaxValue
		{
			get => FMaxValue;
			set => FMaxValue = value;
		}
	}
}
