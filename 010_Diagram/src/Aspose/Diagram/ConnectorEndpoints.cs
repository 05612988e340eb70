/*
 * Copies the from/to sheet, cell and part values of a Connect into a mutable holder. It also
 * decides whether the connect's target sheet fills the begin slot or the end slot. LoadConnect
 * runs from the constructor and from SetAndLoad, and the begin and end positions persist between
 * calls. Both positions start at -1, so a free slot is recognised by a value below zero. The
 * connect's ToPart is stored in firstToPart or secondToPart, following the same begin/end choice.
 */
using System;

namespace Aspose.Diagram
{
	internal sealed class ConnectorEndpoints
	{
		public ConnectorEndpoints(Connect connect)
		{
			this.LoadConnect(connect);
		}

		public double GetFromSheet()
		{
			return this.fromSheet;
		}

		public void SetFromSheet(double value)
		{
			this.fromSheet = value;
		}

		public string GetFromCell()
		{
			return this.fromCell;
		}

		public void SetFromCell(string value)
		{
			this.fromCell = value;
		}

		public FromPartValue GetFromPart()
		{
			return this.fromPart;
		}

		public void SetFromPart(FromPartValue value)
		{
			this.fromPart = value;
		}

		public double GetToSheet()
		{
			return this.toSheet;
		}

		public void SetToSheet(double value)
		{
			this.toSheet = value;
		}

		public string GetToCell()
		{
			return this.toCell;
		}

		public void SetToCell(string value)
		{
			this.toCell = value;
		}

		public ToPartValue GetToPart()
		{
			return this.toPart;
		}

		public void SetToPart(ToPartValue value)
		{
			this.toPart = value;
		}

		public double GetBeginPosition()
		{
			return this.beginPosition;
		}

		public void SetBeginPosition(double value)
		{
			this.beginPosition = value;
		}

		public double GetEndPosition()
		{
			return this.endPosition;
		}

		public void SetEndPosition(double value)
		{
			this.endPosition = value;
		}

		public Connect GetConnect()
		{
			return this.connect;
		}

		public void SetConnect(Connect value)
		{
			this.connect = value;
		}

		public void LoadConnect(Connect connect)
		{
			this.SetFromSheet((double) connect.FromSheet);
			this.SetFromCell(connect.FromCell);
			this.SetFromPart(connect.FromPart);
			this.SetToSheet((double) connect.ToSheet);
			this.SetToCell(connect.ToCell);
			this.SetToPart(connect.ToPart);
			double sheet = connect.ToSheet;
			bool isFirst = true;
			// A from-cell equal to ResourceText06 always takes the begin slot, even if that slot
			// is already filled. A from-cell equal to ResourceText07 always takes the end slot.
			if (this.GetFromCell() != null && this.GetFromCell().Equals(StringResources.ResourceText06))
			{
				this.SetBeginPosition(sheet);
			}
			else if (this.GetFromCell() != null && this.GetFromCell().Equals(StringResources.ResourceText07))
			{
				this.SetEndPosition(sheet);
				isFirst = false;
			}
			else if (this.GetBeginPosition() < 0.0)
			{
				this.SetBeginPosition(sheet);
			}
			else if (this.GetEndPosition() < 0.0)
			{
				this.SetEndPosition(sheet);
				isFirst = false;
			}
			ToPartValue part = connect.ToPart;
			if (isFirst)
			{
				this.firstToPart = part;
			}
			else
			{
				this.secondToPart = part;
			}
		}

		/// <summary>
		/// Only SetAndLoad and SetConnect store the Connect. The constructor leaves the field null,
		/// so GetConnect returns null after plain construction.
		/// </summary>
		public void SetAndLoad(Connect connect)
		{
			this.SetConnect(connect);
			this.LoadConnect(connect);
		}
		private double fromSheet;
		private string fromCell;
		private FromPartValue fromPart;
		private double toSheet;
		private string toCell;
		private ToPartValue toPart;
		/// <summary>
		/// -1 marks an unassigned slot, which LoadConnect detects with a test for values below
		/// zero.
		/// </summary>
		private double beginPosition = -1.0;
		private double endPosition = -1.0;
		private Connect connect;
		public ToPartValue firstToPart;
		public ToPartValue secondToPart;
	}
}
