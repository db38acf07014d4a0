/*
 * Wraps an ArrayList of TMoBaLocoProtocol entries with add, insert, remove, extract, indexed
 * get/set and first/last access; unlike the base list, no member here sets FChanged, and the three
 * name strings are fixed at construction.
 */
using System;
using System.Collections;

namespace MoBaSRCP
{
	/// <summary>
	///  Summary description for TMoBaLocoProtocolList.
	/// </summary>
	internal class TMoBaLocoProtocolList
	{
		protected bool FChanged;

		protected bool FOwnsProtocols;
		private readonly ArrayList FLocoProtocolList = new ArrayList();
		protected string FProtocol = "";
		protected string FProtocolNo = "";
		protected string FProtocols = "";

		public TMoBaLocoProtocolList()
		{
			FProtocol = "LocoProtocol";
			FProtocolNo = "LocoProtocol%d";
			FProtocols = "LocoProtocols";
		}

		public bool OwnsProtocols
		{
			get => FOwnsProtocols;
			set => FOwnsProtocols = value;
		}

		public int Count => FLocoProtocolList.Count;

		public TMoBaLocoProtocol GetItems(int Index)
		{
			// An index outside 0..Count-1 throws ArgumentOutOfRangeException; a stored null comes
			// back as null.
			return (TMoBaLocoProtocol)FLocoProtocolList[Index];
		}

		public void SetItems(int Index, TMoBaLocoProtocol Value)
		{
			// Unlike the base list's SetItems, an out-of-range index throws instead of being
			// ignored.
			FLocoProtocolList[Index] = Value;
		}

		protected TMoBaLocoProtocol CreateProtocol()
		{
			var Result = new TMoBaLocoProtocol();

			return Result;
		}

		/// <summary>
		/// Clear the profile.
		/// </summary>
		public void Clear()
		{
			FLocoProtocolList.Clear();
		}

		public int Add(TMoBaLocoProtocol AProt)
		{
			var Result = FLocoProtocolList.Add(AProt);

			return Result;
		}

		public void Remove(TMoBaLocoProtocol AProt)
		{
			FLocoProtocolList.Remove(AProt);
		}

		public int IndexOf(TMoBaLocoProtocol AProt)
		{
			return FLocoProtocolList.IndexOf(AProt);
		}

		public TMoBaLocoProtocol Extract(TMoBaLocoProtocol Item)
		{
			// Matches by reference, since the class defines no == overload, and returns the
			// removed entry, or null when it is not in the list.
			for (var i = 0; i < FLocoProtocolList.Count; i++)
			{
				var lItem = (TMoBaLocoProtocol)FLocoProtocolList[i];
				if (lItem == Item)
				{
					FLocoProtocolList.Remove(Item);
					return lItem;
				}
			}

			return null;
		}

		public void Insert(int Index, TMoBaLocoProtocol AProt)
		{
			FLocoProtocolList.Insert(Index, AProt);
		}

		public TMoBaLocoProtocol First()
		{
			// First and Last return null on an empty list rather than throwing.
			if (FLocoProtocolList.Count > 0)
			{
				return (TMoBaLocoProtocol)FLocoProtocolList[0];
			}

			return null;
		}

		public TMoBaLocoProtocol Last()
		{
			if (FLocoProtocolList.Count > 0)
			{
				return (TMoBaLocoProtocol)FLocoProtocolList[FLocoProtocolList.Count - 1];
			}

			return null;
		}
	}
}
