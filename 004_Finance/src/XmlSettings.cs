/*
 * Reads up to eight text values from the direct children of an XML node by matching each child's
 * LocalName against names fetched from StringTable2, and exposes each value through a getter and
 * setter.
 */
using System;
using System.Xml;
using System.Security.Cryptography;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal sealed class XmlSettings
{
	internal XmlSettings(XmlNode node)
	{
		// Only direct children are examined; a repeated child name overwrites the earlier value,
		// and a name that never appears leaves its field null.
		foreach (XmlNode xmlNode in node.ChildNodes)
		{
			// LocalName drops any namespace prefix, string.Equals compares ordinally and
			// case-sensitively, and the else-if chain lets each child fill at most one field.
			if (xmlNode.LocalName.Equals(StringTable2.GetString(1901572356)))
			{
				// InnerText joins the text of the child and all its descendants, so nested markup
				// is flattened to plain text.
				this.value1 = xmlNode.InnerText;
			}
			else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901579458)))
			{
				this.value2 = xmlNode.InnerText;
			}
			else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901579695)))
			{
				this.value3 = xmlNode.InnerText;
			}
			else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901579611)))
			{
				this.value4 = xmlNode.InnerText;
			}
			else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901579635)))
			{
				this.value5 = xmlNode.InnerText;
			}
			else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901579644)))
			{
				this.value6 = xmlNode.InnerText;
			}
			else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901579624)))
			{
				this.value7 = xmlNode.InnerText;
			}
			else if (xmlNode.LocalName.Equals(StringTable2.GetString(1901572119)))
			{
				this.value8 = xmlNode.InnerText;
			}
		}
	}

	public string GetValue1()
	{
		return this.value1;
	}

	public void SetValue1(string value)
	{
		this.value1 = value;
	}

	public string GetValue2()
	{
		return this.value2;
	}

	public void SetValue2(string value)
	{
		this.value2 = value;
	}

	public string GetValue3()
	{
		return this.value3;
	}

	public void SetValue3(string value)
	{
		this.value3 = value;
	}

	public string GetValue4()
	{
		return this.value4;
	}

	public void SetValue4(string value)
	{
		this.value4 = value;
	}

	public string GetValue5()
	{
		return this.value5;
	}

	public void SetValue5(string value)
	{
		this.value5 = value;
	}

	public string GetValue6()
	{
		return this.value6;
	}

	public void SetValue6(string value)
	{
		this.value6 = value;
	}

	public string GetValue7()
	{
		return this.value7;
	}

	public void SetValue7(string value)
	{
		this.value7 = value;
	}

	public string GetValue8()
	{
		return this.value8;
	}

	public void SetValue8(string value)
	{
		this.value8 = value;
	}

	private string value1;

	private string value2;

	private string value3;

	private string value4;

	private string value5;

	private string value6;

	private string value7;

	private string value8;
}
