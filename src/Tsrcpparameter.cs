using System;

namespace MoBaSRCP
{
	/// <summary>
	/// Syntax wie die SRCP-Befehlszeile aufgebaut sein muss.
	/// Wie sie ausgewertet wird etc.
	/// </summary>
	public class TCmdSyntax
	{
		/// <summary>
		/// Every syntax row holds exactly this many data points. The constructor and the copy
		/// methods always copy this many, so the arrays passed in must be at least this long; extra
		/// elements are ignored.
		/// </summary>
		private const int FMaxSRCPDataPoint = 10;

		/// <summary>
		/// Meldungstyp
		/// </summary>
		protected TSRCPCommandType FCmdType;
		
		/// <summary>
		/// Datenarray nach VZ0206
		/// </summary>
		protected TSRCPDataPoint[] DataPointArray = new TSRCPDataPoint[FMaxSRCPDataPoint];

		/// <summary>
		/// Konstruktor
		/// </summary>
		public TCmdSyntax()
		{
		}

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="PCmdType">Meldungstyp</param>
		/// <param name="PDataPoints">VZ0206-Datenarray</param>
		public TCmdSyntax(TSRCPCommandType PCmdType, TSRCPDataPoint[] PDataPoints)
		{
			FCmdType = PCmdType;
			for (int I = 0; I < FMaxSRCPDataPoint; I++)
			{
				// The elements are copied, so later changes to the caller's array don't alter this
				// syntax.
				DataPointArray[I] = PDataPoints[I];
			}
		}

        /// <summary>
        /// Meldungstyp
        /// </summary>
        public TSRCPCommandType CmdType { get { return FCmdType; } set { FCmdType = value; } }

		/// <summary>
		/// setze die VZ0206-Datenpunkte
		/// </summary>
		/// <param name="Value">VZ0206-Datenarray</param>
		public void setDataPoints(TSRCPDataPoint[] Value)
		{
			for (int I = 0; I < FMaxSRCPDataPoint; I++)
			{
				DataPointArray[I] = Value[I];
			}
		}

		/// <summary>
		/// gib die VZ0206-Datenpunkte zurück
		/// </summary>
		/// <param name="Value">VZ0206-Datenarray</param>
		public void getDataPoints(ref TSRCPDataPoint[] Value)
		{
			for (int I = 0; I < FMaxSRCPDataPoint; I++)
			{
				// The elements are written into the caller's array, which must hold at least
				// FMaxSRCPDataPoint entries; the array itself is never replaced.
				Value[I] = DataPointArray[I];
			}
		}
	}

	/// <summary>
	/// Hilfsstruktur-Klasse
	/// </summary>
	public class TDevGroupInfo
	{
        /// <summary>
		/// Gerätegruppen-Typ
		/// </summary>
        public TSRCPDeviceGroup DevGroupType { get; set; }

		/// <summary>
		/// Tabelle mit den Befehlsdefinitionen 
		/// </summary>
        public TCmdSyntax[] Table { get; set; }
	}

	/// <summary>
	/// Hilfsstruktur
	/// </summary>
	public class TSRCPVersionOverview
	{
        /// <summary>
		/// Versionstyp 0101, 0201, etc.
		/// </summary>
        public TSRCPCommandVersion Version { get; set; }

		/// <summary>
		/// Tabelle mit TDevGroupInfo-Zeilen 
		/// </summary>
		public TDevGroupInfo[] Tables { get; set; }
        
        /// <summary>
		/// Gibt einen Hilfstext zurück
		/// </summary>
        public string Desc { get; set; }
	}

	/// <summary>
	/// Hilfsklasse (Interpretation maximal 9 Datenpunkte)
	/// </summary>
	internal class TSRCPDataState
	{
		/// <summary>
		/// Anzahl Datenpunkte
		/// </summary>
		public const int MaxSRCPDataPoint = 9;

		/// <summary>
		/// Direkte Überprüfung kann VZ0206-Datenpunkt nicht interpretieren
		/// </summary>
		public const int SRCPDataInvalid = -1;

		/// <summary>
		/// VZ0206 dpChange Marker
		/// </summary>
		public const int SRCPDataNoChange = -2;

		/// <summary>
		/// VZ0206 dpAll Marker
		/// </summary>
		public const int SRCPDataAll = -3;
	}

	/// <summary>
	/// Hilfsklasse
	/// </summary>
	public class TSRCPString
	{
		private string FValue = "";

		/// <summary>
		/// setze einen neuen Datenwert
		/// </summary>
		public string NewValue
		{
			get
			{
				return FValue;
			}

			set
			{
				// Null is rejected, so Add and Next never work on a null value.
				if(value == null) 
					throw new System.ArgumentNullException("value");
				FValue = value;
			}
		}

		/// <summary>
		/// füge dem Datenwert neue Daten hinzu
		/// </summary>
		public void Add(string S)
		{
			// The first part is stored as given; later non-empty parts are added after one blank,
			// and empty ones are dropped. For example, Add("M"), Add("") and Add("5") give "M 5".
			if (FValue == string.Empty)
				FValue = S;
			else if (S != "")
				FValue = FValue + " " + S;
		}

		/// <summary>
		/// füge dem Datenwert neue Daten hinzu
		/// </summary>
		public void Add(int Value)
		{
			Add(HelperClass.SRCPIntToStr(Value));
		}

		/// <summary>
		/// füge dem Datenwert neue Daten hinzu
		/// </summary>
		public void Add(long Value)
		{
			Add(HelperClass.SRCPLongToStr(Value));
		}

		/// <summary>
		/// leere den Datenwert
		/// </summary>
		public void Clear()
		{
			FValue = "";
		}

		/// <summary>
		/// gib den ersten Datenblock von links zurück
		/// </summary>
		public String Next()
		{
			String Result;

			// Next returns the text up to the first blank and trims leading and trailing blanks
			// from the rest, so repeated blanks give no empty parts. For example, "M  5 1" returns
			// "M" and leaves "5 1". Text with no blank is returned whole, and an empty value
			// returns "".
			int Posi = FValue.IndexOf(' ');
			if (0 <= Posi)
			{
				Result = FValue.Substring(0, Posi);
				FValue = FValue.Substring(Posi + 1).Trim(' ');
			}
			else
			{
				Result = FValue;
				FValue = "";
			}
			return Result;
		}
	}
}
