/*
 * Reads five child elements of an XML node into string fields by case-sensitive local name,
 * ignoring namespace: denominator into name, divide into description, measure into category,
 * numerator into source and unit into reference. Other children are skipped; a repeated element
 * overwrites the earlier value, so the last one wins; a missing element leaves its field null.
 * Only direct children are read, and InnerText flattens any markup inside them.
 */
using System.Xml;

internal sealed class XmlPropertyReader
{
	private string name;

	private string description;

	private string category;

	private string source;

	private string reference;

	internal XmlPropertyReader(XmlNode root)
	{
		foreach (XmlNode locationType in root.ChildNodes)
		{
			if (locationType.LocalName.Equals("denominator"))
			{
				this.name = locationType.InnerText;
			}
			else if (locationType.LocalName.Equals("divide"))
			{
				this.description = locationType.InnerText;
			}
			else if (locationType.LocalName.Equals("measure"))
			{
				this.category = locationType.InnerText;
			}
			else if (locationType.LocalName.Equals("numerator"))
			{
				this.source = locationType.InnerText;
			}
			else if (locationType.LocalName.Equals("unit"))
			{
				this.reference = locationType.InnerText;
			}
		}
	}

	public string Name()
	{
		return this.name;
	}

	public void Name(string value)
	{
		this.name = value;
	}

	public string Description()
	{
		return this.description;
	}

	public void Description(string value)
	{
		this.description = value;
	}

	public string Category()
	{
		return this.category;
	}

	public void Category(string value)
	{
		this.category = value;
	}

	public string Source()
	{
		return this.source;
	}

	public void Source(string value)
	{
		this.source = value;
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
