/*
 * Reads a border description from a RecordReader4 token stream into Style, Weight, Color and an
 * optional dash list, then maps it to a CellBorderType. ReadProperties and ReadDashes loop on
 * tokens until kind 0, handle the kinds they know and hand every other token's payload to bqyq;
 * ReadDashes is the nested reader entered on kind 6.
 */
using System.Drawing;
using Aspose.Cells;

internal sealed class BorderInfo2
{
	internal BorderInfo2()
	{
		// These defaults give Thin from GetBorderType when no token overrides Style or Weight.
		this.Style = 1;
		this.Weight = 1.0;
	}

	internal CellBorderType GetBorderType()
	{
		switch (this.Style)
		{
		case 0:
			if (this.DashPattern != null && this.DashPattern[0] < 2.0)
			{
				return CellBorderType.Dotted;
			}
			return CellBorderType.Dashed;
		case 1:
			// Thresholds are inclusive: 0.5 gives Hair, 1.5 gives Medium, 2.5 gives Thick.
			if (this.Weight <= 0.5)
			{
				return CellBorderType.Hair;
			}
			if (this.Weight <= 1.0)
			{
				return CellBorderType.Thin;
			}
			if (this.Weight <= 2.0)
			{
				return CellBorderType.Medium;
			}
			return CellBorderType.Thick;
		default:
			return CellBorderType.None;
		}
	}

	internal static BorderInfo2 Load(RecordReader4 fs)
	{
		BorderInfo2 border = new BorderInfo2();
		border.ReadProperties(fs);
		return border;
	}

	private void ReadProperties(RecordReader4 fs)
	{
		fs.bqzm();
		for (;;)
		{
			ParseToken num = fs.bqyr();
			int kind = num.Kind;
			switch (kind)
			{
			case 0:
				return;
			case 1:
				this.Color = ColorReader.ajja(fs);
				continue;
			case 2:
				this.Weight = fs.bqyu();
				continue;
			case 6:
				this.ReadDashes(fs);
				continue;
			// Kind 9 is skipped without calling bqyq.
			case 9:
				continue;
			}
			fs.bqyq(num.Payload);
		}
	}

	internal void ReadDashes(RecordReader4 fs)
	{
		fs.bqzm();
		for (;;)
		{
			ParseToken num = fs.bqyr();
			switch (num.Kind)
			{
			case 0:
				return;
			case 1:
				this.Style = fs.bqzh();
				continue;
			case 4:
				if (this.DashPattern == null)
				{
					this.DashPattern = new ValueList(4, 4);
				}
				this.DashPattern.bfqw((double)fs.bqyu());
				continue;
			}
			fs.bqyq(num.Payload);
		}
	}

	internal double Weight;

	internal Color Color;

	internal int Style;

	internal ValueList DashPattern;
}
