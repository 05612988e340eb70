/*
 * Holds one paragraph or table alignment, starting at NullValue. TryReadAlignment decodes it from
 * a BlockItem's operand according to which of four codes the item carries. WriteAlignment emits it
 * as attributes through a ContentWriter, and GetSheets reports it as one name/value entry.
 */
using System;
using System.ComponentModel;

internal sealed class JustificationProperty : IStyleCatalog
{
	internal enum WjcValue
	{
		[Description("left")]
		Left = 0,
		[Description("center")]
		Center = 1,
		[Description("right")]
		Right = 2,
		[Description("both")]
		Both = 3,
		[Description("mediumKashida")]
		Medium_kashida = 4,
		[Description("distribute")]
		Distribute = 5,
		[Description("listTab")]
		List_tab = 6,
		[Description("highKashida")]
		High_kashida = 7,
		[Description("lowKashida")]
		Low_kashida = 8,
		[Description("thaiDistribute")]
		Thai_distribute = 9,
		[Description("null value")]
		NullValue = 10
	}

	/// <summary>
	/// Stays NullValue until TryReadAlignment or SetAlignment assigns a value; WriteAlignment sends
	/// NullValue to its default branch.
	/// </summary>
	private WjcValue alignment = WjcValue.NullValue;

	public WjcValue GetAlignment()
	{
		return alignment;
	}

	public void SetAlignment(WjcValue value)
	{
		alignment = value;
	}

	/// <summary>
	/// Returns false only when the code is none of the four handled ones. A handled code with an
	/// unmapped operand, such as 9 under sprmPJc, still returns true and leaves the alignment
	/// unchanged.
	/// </summary>
	internal bool TryReadAlignment(BlockItem item)
	{
		bool result = true;
		switch ((SprmCode)item.cidc().ezvn())
		{
		// The older paragraph code maps 3, 4 and 5 to low, medium and high kashida, while the
		// newer code below reads 3 as Both. Both codes need at least one operand byte.
		case SprmCode.sprmPJc80:
			switch (item.cide()[0])
			{
			case 0:
				alignment = WjcValue.Left;
				break;
			case 1:
				alignment = WjcValue.Center;
				break;
			case 2:
				alignment = WjcValue.Right;
				break;
			case 3:
				alignment = WjcValue.Low_kashida;
				break;
			case 4:
				alignment = WjcValue.Medium_kashida;
				break;
			case 5:
				alignment = WjcValue.High_kashida;
				break;
			}
			break;
		case SprmCode.sprmPJc:
			switch (item.cide()[0])
			{
			case 0:
				alignment = WjcValue.Left;
				break;
			case 1:
				alignment = WjcValue.Center;
				break;
			case 2:
				alignment = WjcValue.Right;
				break;
			case 3:
				alignment = WjcValue.Both;
				break;
			case 4:
				alignment = WjcValue.Distribute;
				break;
			case 5:
				alignment = WjcValue.List_tab;
				break;
			case 6:
				alignment = WjcValue.High_kashida;
				break;
			case 7:
				alignment = WjcValue.Low_kashida;
				break;
			case 8:
				alignment = WjcValue.Thai_distribute;
				break;
			}
			break;
		case SprmCode.sprmTJc90:
		case SprmCode.sprmTJc:
			// The first two operand bytes are read as one unsigned 16-bit value, so BitConverter
			// throws if fewer than two bytes are present. Only 0 to 2 are mapped.
			switch (BitConverter.ToUInt16(item.cide(), 0))
			{
			case 0:
				alignment = WjcValue.Left;
				break;
			case 1:
				alignment = WjcValue.Center;
				break;
			case 2:
				alignment = WjcValue.Right;
				break;
			}
			break;
		default:
			result = false;
			break;
		}
		return result;
	}

	internal void WriteAlignment(ContentWriter writer)
	{
		// Several alignments share one value string here. Both and Distribute use the same one,
		// while the kashida values, NullValue, List_tab and Thai_distribute all fall to the
		// default.
		XmlAttribute2 attribute = new XmlAttribute2(StringTable5.Lookup(-844738536));
		switch (alignment)
		{
		case WjcValue.Left:
			attribute.fbvr(StringTable5.Lookup(-844736838));
			break;
		case WjcValue.Center:
			attribute.fbvr(StringTable5.Lookup(-844727839));
			break;
		case WjcValue.Right:
			attribute.fbvr(StringTable5.Lookup(-844726658));
			break;
		case WjcValue.Both:
		case WjcValue.Distribute:
			attribute.fbvr(StringTable5.Lookup(-844745423));
			break;
		case WjcValue.Low_kashida:
		case WjcValue.Medium_kashida:
		case WjcValue.High_kashida:
		default:
			attribute.fbvr(StringTable5.Lookup(-844740205));
			break;
		}
		writer.bmmb(attribute);
		// Distribute differs from Both in the output only by this second attribute, which reuses
		// the same table string as its value.
		if (alignment == WjcValue.Distribute)
		{
			writer.bmmb(new XmlAttribute2(StringTable5.Lookup(-844727820), StringTable5.Lookup(-844745423)));
		}
	}

	public NameValuePair2[] GetSheets()
	{
		return new NameValuePair2[1]
		{
			NameValuePair2.fbvt(StringTable5.Lookup(-844727135), alignment)
		};
	}

	public ChildNode2[] GetRules()
	{
		return new ChildNode2[0];
	}
}
