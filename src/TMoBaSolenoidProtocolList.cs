/*
 * Keeps an ordered ArrayList of TMoBaSolenoidProtocol entries, mirroring the loco list member for
 * member: indexed get/set, add, insert, remove, extract and first/last access, with no member
 * setting FChanged.
 */
using System.Collections;


namespace MoBaSRCP
{
	/// <summary>
	///  Summary description for TMoBaSolenoidProtocolList.
	/// </summary>
	internal class TMoBaSolenoidProtocolList
	{
		protected bool FChanged;

		protected bool FOwnsProtocols;
		private readonly ArrayList FSolenoidProtocolList = new ArrayList();
		protected string FProtocol = "";
		protected string FProtocolNo = "";
		protected string FProtocols = "";

		public TMoBaSolenoidProtocolList()
		{
			// The three name strings are fixed here; FProtocolNo holds a literal %d placeholder.
			FProtocol = "SolenoidProtocol";
			FProtocolNo = "SolenoidProtocol%d";
			FProtocols = "SolenoidProtocols";
		}

		public bool OwnsProtocols
		{
			get => FOwnsProtocols;
			set => FOwnsProtocols = value;
		}

		public int Count => FSolenoidProtocolList.Count;

		public TMoBaSolenoidProtocol GetItems(int Index)
		{
			return (TMoBaSolenoidProtocol)FSolenoidProtocolList[Index];
		}

		public void SetItems(int Index, TMoBaSolenoidProtocol Value)
		{
			// Replaces in place; an index outside 0..Count-1 throws ArgumentOutOfRangeException
			// rather than growing the list.
			FSolenoidProtocolList[Index] = Value;
		}

		protected TMoBaSolenoidProtocol CreateProtocol()
		{
			var Result = new TMoBaSolenoidProtocol();

			return Result;
		}

		public void Clear()
		{
			FSolenoidProtocolList.Clear();
		}

		public int Add(TMoBaSolenoidProtocol AProt)
		{
			// Returns the new entry's index, which equals the previous Count; null entries and
			// duplicates are accepted.
			var Result = FSolenoidProtocolList.Add(AProt);

			return Result;
		}

		public void Remove(TMoBaSolenoidProtocol AProt)
		{
			FSolenoidProtocolList.Remove(AProt);
		}

		public int IndexOf(TMoBaSolenoidProtocol AProt)
		{
			return FSolenoidProtocolList.IndexOf(AProt);
		}

		public TMoBaSolenoidProtocol Extract(TMoBaSolenoidProtocol Item)
		{
			// Compares by reference and removes only the first match, returning it; returns null
			// when the item is absent.
			for (var i = 0; i < FSolenoidProtocolList.Count; i++)
			{
				var lItem = (TMoBaSolenoidProtocol)FSolenoidProtocolList[i];
				if (lItem == Item)
				{
					FSolenoidProtocolList.Remove(Item);
					return lItem;
				}
			}

			return null;
		}

		public void Insert(int Index, TMoBaSolenoidProtocol AProt)
		{
			FSolenoidProtocolList.Insert(Index, AProt);
		}

		public TMoBaSolenoidProtocol First()
		{
			if (FSolenoidProtocolList.Count > 0)
			{
				return (TMoBaSolenoidProtocol)FSolenoidProtocolList[0];
			}

			return null;
		}

		public TMoBaSolenoidProtocol Last()
		{
			// Last reads index Count-1, so the empty check is needed to avoid reading index -1.
			if (FSolenoidProtocolList.Count > 0)
			{
				return (TMoBaSolenoidProtocol)FSolenoidProtocolList[FSolenoidProtocolList.Count - 1];
			}

			return null;
		}
	}
}
