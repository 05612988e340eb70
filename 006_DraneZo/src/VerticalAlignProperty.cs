/*
 * Holds a text run's vertical alignment, reports it as a single name/value pair with no child
 * rules, and writes run attributes for it.
 */
using System.ComponentModel;

internal sealed class VerticalAlignProperty : IStyleCatalog
{
	internal enum WverticalAlignRunType
	{
		[Description("baseline")]
		Baseline,
		[Description("superscript")]
		Superscript,
		[Description("subscript")]
		Subscript,
		[Description("null value")]
		NullValue
	}

	private WverticalAlignRunType verticalAlign = WverticalAlignRunType.NullValue;

	internal VerticalAlignProperty(WverticalAlignRunType alignmentType)
	{
		verticalAlign = alignmentType;
	}

	public NameValuePair2[] GetSheets()
	{
		return new NameValuePair2[1]
		{
			NameValuePair2.fbvt(StringTable5.Lookup(-844727135), verticalAlign)
		};
	}

	public ChildNode2[] GetRules()
	{
		return new ChildNode2[0];
	}

	internal void WriteRunProperties(ContentWriter sb)
	{
		switch (verticalAlign)
		{
		// Baseline and NullValue write nothing; subscript and superscript write the same two
		// attribute names, differing only in the first value, while the second attribute is
		// identical for both.
		default:
			return;
		case WverticalAlignRunType.Subscript:
			sb.bmmb(new XmlAttribute2(StringTable5.Lookup(-844725610), StringTable5.Lookup(-844714816)));
			sb.bmmb(new XmlAttribute2(StringTable5.Lookup(-844736787), StringTable5.Lookup(-844714794)));
			break;
		case WverticalAlignRunType.Superscript:
			sb.bmmb(new XmlAttribute2(StringTable5.Lookup(-844725610), StringTable5.Lookup(-844714791)));
			sb.bmmb(new XmlAttribute2(StringTable5.Lookup(-844736787), StringTable5.Lookup(-844714794)));
			break;
		}
	}
}
