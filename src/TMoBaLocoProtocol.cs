/*
 * Extends the base protocol with a speed-step range and a function count, defaulting to steps 0 to
 * 15 and one function; the constructor sets those same defaults again.
 */
namespace MoBaSRCP
{
	/// <summary>
	///  Summary description for TMoBaLocoProtocol.
	/// </summary>
	public class TMoBaLocoProtocol : TMoBaBaseProtocol
	{
		private int FMaxFunctions = 1;
		private int FMaxSteps = 15;
		private int FMinSteps;

		public TMoBaLocoProtocol()
		{
			FMinSteps = 0;
			FMaxSteps = 15;
			FMaxFunctions = 1;
		}

		public int MaxSteps
		{
			get => FMaxSteps;
			set => FMaxSteps = value;
		}

		public int MinSteps
		{
			get => FMinSteps;
			set => FMinSteps = value;
		}

		public int MaxFunctions
		{
			get => FMaxFunctions;
			set => FMaxFunctions = value;
		}
	}
}
