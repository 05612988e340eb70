/*
 * Reads one XML section. Three attributes fill bcxg, bcxh and the flag bcxi, which is true when
 * the mode attribute is absent, empty or equal to one table string. Each child element is handed
 * to one of four constructors chosen by its tag name, and any other child element throws
 * ArgumentException.
 */
using System;
using System.Xml;

internal sealed class XmlSectionReader : uib<sgg>
{
	internal override void ReadSection(XmlElement element)
	{
		bcxg = icf.bxzw(element, StringTable.fqxy(-1519966364), false);
		bcxh = icf.bxzy(element, StringTable.fqxy(-1520032886), true);
		string mode = icf.bxzu(element, StringTable.fqxy(-1519966315), false);
		bcxi = string.IsNullOrEmpty(mode) || mode == StringTable.fqxy(-1520408178);
		XmlNodeList childNodes = element.ChildNodes;
		foreach (XmlNode item in childNodes)
		{
			// Text, comment and other non-element nodes are skipped rather than rejected.
			if (!(item is XmlElement child))
			{
				continue;
			}
			string childName = child.Name;
			if (childName == StringTable.fqxy(-1519966310))
			{
				// Each handler is constructed with this reader as its second argument, and its
				// instance is not kept here.
				new tku(child, this);
			}
			else if (childName == StringTable.fqxy(-1519966221))
			{
				new zda(child, this);
			}
			else if (childName == StringTable.fqxy(-1519966231))
			{
				new udu(child, this);
			}
			else if (childName == StringTable.fqxy(-1519967231))
			{
				new iyi(child, this);
			}
			else
			{
				// The error message is formatted from the parent section's name, not the
				// unexpected child's name.
				throw new ArgumentException(string.Format(StringTable.fqxy(-1519853285), element.Name, StringTable.fqxy(-1519966347)));
			}
		}
	}
}
