/*
 * Keeps an ordered list of TMoBaBaseProtocol entries and a Changed flag that Add, Insert, Move and
 * in-range SetItems raise; Remove and Clear leave it as it is.
 */
using System;
using System.Collections;


namespace MoBaSRCP
{
	/// <summary>
	///  Summary description for TMoBaBaseProtocolList.
	/// </summary>
	internal class TMoBaBaseProtocolList
	{
		protected bool FChanged;

		protected bool FOwnsProtocols;
		private readonly ArrayList ProtocolList = new ArrayList();
		protected string FProtocol = "";
		protected string FProtocolNo = "";
		protected string FProtocols = "";

		public TMoBaBaseProtocolList()
		{
			FOwnsProtocols = true;
		}

		public int Count => ProtocolList.Count;

		public bool Changed
		{
			get => FChanged;
			set => FChanged = value;
		}

		public bool OwnsProtocols
		{
			get => FOwnsProtocols;
			set => FOwnsProtocols = value;
		}

		protected TMoBaBaseProtocol GetItems(int Index)
		{
            return (TMoBaBaseProtocol)ProtocolList[Index];
		}

		protected void SetItems(int Index, TMoBaBaseProtocol Value)
		{
			// Indexes at or past Count are ignored without raising Changed; a negative index still
			// throws from the ArrayList.
			if (Index < ProtocolList.Count)
			{
				ProtocolList[Index] = Value;
				FChanged = true;
			}
		}

		public void Clear()
		{
			ProtocolList.Clear();
		}

		public int IndexOf(TMoBaBaseProtocol Value)
		{
			return ProtocolList.IndexOf(Value);
		}

		/// <summary>
		/// Empties the list and lowers Changed in one step, unlike Clear.
		/// </summary>
		private void DoProfileClear(object Sender)
		{
			ProtocolList.Clear();
			FChanged = false;
		}

		/// <summary>
		/// Reports the flag through the ref parameter instead of a return value.
		/// </summary>
		private void DoChangeQuery(object Sender, ref bool AChanged)
		{
			AChanged = FChanged;
		}

		private void DoResetChanges(object Sender)
		{
			FChanged = false;
		}

		public int Add(TMoBaBaseProtocol AProt)
		{
			var Result = ProtocolList.Add(AProt);
			FChanged = true;
			return Result;
		}

		public void Remove(TMoBaBaseProtocol AProt)
		{
			ProtocolList.Remove(AProt);
		}

		public void Insert(int Index, TMoBaBaseProtocol AProt)
		{
			ProtocolList.Insert(Index, AProt);
			FChanged = true;
		}

		public void Move(int CurIndex, int NewIndex)
		{
			// Swaps the two entries rather than shifting the ones between them: moving 0 to 2 in
			// [A,B,C] gives [C,B,A].
			var Item = (TMoBaBaseProtocol)ProtocolList[CurIndex];
			var LItem = (TMoBaBaseProtocol)ProtocolList[NewIndex];
			ProtocolList[NewIndex] = Item;
			ProtocolList[CurIndex] = LItem;

			FChanged = true;
		}
	}
}
