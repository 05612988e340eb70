/*
 * Reads one XML element into a report entry by matching each child's local name against a fixed
 * set of names. Text values are stored as strings, and structured children are wrapped in
 * FactDescriptor, XmlPropertyReader or FootnoteItem. Children with other names are ignored.
 * Afterwards every value can be read and replaced through paired getter and setter methods.
 */
using System;
using System.Collections.Generic;
using System.Xml;

internal sealed class ReportEntry : XmlDescriptorBase
{
	private string title;

	private string subtitle;

	private string code;

	private FactDescriptor period;

	private string unit;

	private string currency;

	private List<XmlPropertyReader> facts;

	private List<FootnoteItem> footnotes;

	private string rate;

	private string itemLabel;

	private string reference;

	internal ReportEntry(XmlNode node) : base(node)
	{
		// Names compare by LocalName with ordinal, case-sensitive Equals, so namespace prefixes do
		// not matter. A repeated text child overwrites the earlier one, while repeated fact and
		// footnote children each add an entry.
		foreach (XmlNode child in node.ChildNodes)
		{
			if (child.LocalName.Equals(StringTable2.fmp(1901576058)))
			{
				this.title = child.InnerText;
			}
			else if (child.LocalName.Equals(StringTable2.fmp(1901575958)))
			{
				this.subtitle = child.InnerText;
			}
			else if (child.LocalName.Equals(StringTable2.fmp(1901575988)))
			{
				this.code = child.InnerText;
			}
			else if (child.LocalName.Equals(StringTable2.fmp(1901575981)))
			{
				this.period = new FactDescriptor(child);
			}
			else if (child.LocalName.Equals(StringTable2.fmp(1901575873)))
			{
				this.unit = child.InnerText;
			}
			else if (child.LocalName.Equals(StringTable2.fmp(1901575927)))
			{
				this.currency = child.InnerText;
			}
			else if (child.LocalName.Equals(StringTable2.fmp(1901575827)))
			{
				// Goes through Facts() so the list is created on first use.
				this.Facts().Add(new XmlPropertyReader(child));
			}
			else if (child.LocalName.Equals(StringTable2.fmp(1901575819)))
			{
				this.Footnotes().Add(new FootnoteItem(child));
			}
			else if (child.LocalName.Equals(StringTable2.fmp(1901575871)))
			{
				this.rate = child.InnerText;
			}
			else if (child.LocalName.Equals(StringTable2.fmp(1901575769)))
			{
				this.itemLabel = child.InnerText;
			}
			else if (child.LocalName.Equals(StringTable2.fmp(1901575794)))
			{
				this.reference = child.InnerText;
			}
		}
	}

	public string Title()
	{
		return this.title;
	}

	public void Title(string value)
	{
		this.title = value;
	}

	public string Subtitle()
	{
		return this.subtitle;
	}

	public void Subtitle(string value)
	{
		this.subtitle = value;
	}

	public string Code()
	{
		return this.code;
	}

	public void Code(string value)
	{
		this.code = value;
	}

	public FactDescriptor Period()
	{
		return this.period;
	}

	public void Period(FactDescriptor value)
	{
		this.period = value;
	}

	public string Unit()
	{
		return this.unit;
	}

	public void Unit(string value)
	{
		this.unit = value;
	}

	public string Currency()
	{
		return this.currency;
	}

	public void Currency(string value)
	{
		this.currency = value;
	}

	/// <summary>
	/// Created lazily, so an entry with no fact children returns an empty list rather than null.
	/// After Facts(null), the next call creates a new empty list.
	/// </summary>
	public List<XmlPropertyReader> Facts()
	{
		if (this.facts == null)
		{
			this.facts = new List<XmlPropertyReader>();
		}
		return this.facts;
	}

	public void Facts(List<XmlPropertyReader> value)
	{
		this.facts = value;
	}

	public List<FootnoteItem> Footnotes()
	{
		if (this.footnotes == null)
		{
			this.footnotes = new List<FootnoteItem>();
		}
		return this.footnotes;
	}

	/// <summary>
	/// This Facts overload takes footnote items and replaces the list that Footnotes() returns.
	/// </summary>
	public void Facts(List<FootnoteItem> value)
	{
		this.footnotes = value;
	}

	public string Rate()
	{
		return this.rate;
	}

	public void Rate(string value)
	{
		this.rate = value;
	}

	public string ItemLabel()
	{
		return this.itemLabel;
	}

	public void ItemLabel(string value)
	{
		this.itemLabel = value;
	}

	public string Reference()
	{
		return this.reference;
	}

	public void Reference(string value)
	{
		this.reference = value;
	}
}
