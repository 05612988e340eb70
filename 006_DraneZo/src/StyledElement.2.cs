/*
 * Base for block nodes that carry a level, an offset with its kind and a cell reference. It adds
 * these to the node's printed description and can copy options into a style record.
 */
using System;

internal abstract class StyledElement : BlockNode3
{
	internal int level;

	internal float offset;

	internal LayoutNode offsetKind;

	internal CellRef cellRef;

	internal readonly OccurrenceCounter startCounter = new OccurrenceCounter();

	internal readonly OccurrenceCounter endCounter = new OccurrenceCounter();

	internal StyledElement(NodeKind4 kind)
		: base(kind)
	{
	}

	internal override void WriteDescription(DocumentPrinter printer)
	{
		base.WriteDescription(printer);
		// Nothing about the offset is printed when it is zero or its kind is 0; a Percent kind
		// adds an extra marker after the common one.
		if (!offset.Equals(0f))
		{
			if (offsetKind != 0)
			{
				printer.AppendText(StringTable5.Lookup(-843645199));
				if (offsetKind == LayoutNode.Percent)
				{
					printer.AppendText(StringTable5.Lookup(-844951219));
				}
				// Offsets beyond ±20000 print a sign marker and then the fixed value 1310720000
				// (20000 × 65536) instead of the real value. Smaller offsets are scaled by 65536,
				// so 1.5 becomes 98304.
				if (Math.Abs(offset) > 20000f)
				{
					if (offset > 0f)
					{
						printer.AppendChar('>');
					}
					else
					{
						printer.AppendText(StringTable5.Lookup(-843645297));
					}
				}
				new Dimension2((Math.Abs(offset) > 20000f) ? 1310720000 : ((int)(offset * 65536f)), cellRef).ftxx(printer, null);
			}
		}
		if (level != 0)
		{
			printer.AppendText(StringTable5.Lookup(-843645291)).AppendFixed(level);
		}
		// The marker is added only when fach returns 0 and the paragraph kind is Collapse.
		if (fach() == 0 && agca() == BlockNode3.ParagraphKind.Collapse)
		{
			printer.AppendText(StringTable5.Lookup(-843645276));
		}
	}

	/// <summary>
	/// Copies agby and the agbt, agbu and agbv fields into a fresh record.
	/// </summary>
	internal StyleRecord2 CloneOptions()
	{
		StyleRecord2 record = new StyleRecord2();
		record.agbz(agby());
		record.agbt = agbt;
		record.agbu = agbu;
		record.agbv = agbv;
		return record;
	}

	internal static StyledElement CreateDefault()
	{
		return new IndentedElement();
	}
}
