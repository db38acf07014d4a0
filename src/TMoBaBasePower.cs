/*
 * Holds one on/off power flag; AssignTo copies it onto another TMoBaBasePower through its PowerOn
 * setter and does nothing for any other target.
 */
namespace MoBaSRCP
{
	/// <summary>
	///  Summary description for TMoBaBasePower.
	/// </summary>
	internal class TMoBaBasePower
	{
		private bool FPowerOn;

		public bool PowerOn
		{
			get => FPowerOn;
			set => SetPowerOn(value);
		}

		private void SetPowerOn(bool Value)
		{
			FPowerOn = Value;
		}

		protected virtual void AssignTo(object Dest)
		{
			var DestPower = Dest as TMoBaBasePower;
			if (DestPower != null)
			{
				DestPower.PowerOn = FPowerOn;
			}
		}
	}
}
