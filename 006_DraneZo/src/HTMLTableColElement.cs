/*
 * Holds two small value objects read from XML. AttributeData collects four attributes from a node,
 * matched by local name regardless of case, into its label, order, type name and tag value fields.
 * NullableFloatValue keeps an optional float loaded through the load context, formats it with a
 * given culture and compares it to text parsed with the invariant culture. Its text and label
 * strings live in the inherited property store rather than in fields.
 */
using System;
using System.Globalization;
using System.Xml;

internal sealed class AttributeData
{
	internal string GetLabel()
	{
		return this.label;
	}

	internal void SetLabel(string value)
	{
		this.label = value;
	}

	internal uint GetOrder()
	{
		return this.order;
	}

	internal void SetOrder(uint value)
	{
		this.order = value;
	}

	internal string GetTypeName()
	{
		return this.typeName;
	}

	internal void SetTypeName(string value)
	{
		this.typeName = value;
	}

	internal string GetTagValue()
	{
		return this.tagValue;
	}

	internal void SetTagValue(string value)
	{
		this.tagValue = value;
	}

	/// <summary>
	/// Builds a fresh instance, so fields whose attributes are absent keep their defaults: null
	/// strings and an order of zero.
	/// </summary>
	internal static AttributeData Parse(XmlNode node)
	{
		AttributeData data = new AttributeData();
		AttributeData.ReadAttributes(node, data);
		return data;
	}

	private static void ReadAttributes(XmlNode node, AttributeData data)
	{
		// Attributes that match none of the four names are ignored, and a repeated name overwrites
		// the earlier value.
		foreach (XmlAttribute attribute in node.Attributes)
		{
			if (attribute.LocalName.Equals(StringTable5.Lookup(-845035548), StringComparison.OrdinalIgnoreCase))
			{
				data.SetLabel(attribute.Value);
			}
			else if (attribute.LocalName.Equals(StringTable5.Lookup(-844455026), StringComparison.OrdinalIgnoreCase))
			{
				uint order;
				// An order that does not parse as an unsigned integer, such as "-1" or "abc", is
				// skipped and leaves the previous order in place.
				if (uint.TryParse(attribute.Value, out order))
				{
					data.SetOrder(order);
				}
			}
			else if (attribute.LocalName.Equals(StringTable5.Lookup(-844457688), StringComparison.OrdinalIgnoreCase))
			{
				data.SetTypeName(attribute.Value);
			}
			else if (attribute.LocalName.Equals(StringTable5.Lookup(-845080060), StringComparison.OrdinalIgnoreCase))
			{
				data.SetTagValue(attribute.Value);
			}
		}
	}

	private string label;

	private uint order;

	private string typeName;

	private string tagValue;
}

internal sealed class NullableFloatValue : ConfigNode2, ILocalizer
{
	public float? GetFloatValue()
	{
		return this.floatValue;
	}

	public void SetFloatValue(float? value)
	{
		this.floatValue = value;
	}

	public override object Clone()
	{
		// The float field is set on the copy after the base clone returns.
		NullableFloatValue copy = (NullableFloatValue)base.Clone();
		copy.floatValue = this.floatValue;
		return copy;
	}

	internal override void LoadXml(LoadContext context, XmlNode node)
	{
		// The float is read before the base class loads the rest of the node.
		this.floatValue = context.ReadNullableFloat(node);
		base.LoadXml(context, node);
	}

	internal override ConfigNode2 CloneTyped()
	{
		return new NullableFloatValue();
	}

	internal override string GetKeyName()
	{
		return StringTable5.Lookup(-844705360);
	}

	internal string GetTextValue()
	{
		return (string)this.GetProperty(StringTable5.Lookup(-844939683)).GetValue();
	}

	internal void SetTextValue(string value)
	{
		this.GetProperty(StringTable5.Lookup(-844939683)).SetValue(value);
	}

	internal string GetLabelText()
	{
		return (string)this.GetProperty(StringTable5.Lookup(-844424022)).GetValue();
	}

	internal void SetLabelText(string value)
	{
		this.GetProperty(StringTable5.Lookup(-844424022)).SetValue(value);
	}

	public string Format(CultureInfo culture)
	{
		// A missing value formats as null rather than as an empty string.
		if (!this.floatValue.HasValue)
		{
			return null;
		}
		return this.floatValue.Value.ToString(culture);
	}

	/// <summary>
	/// Parses the text with the invariant culture and compares for exact float equality. A missing
	/// value, or text whose parse throws any exception, yields false; with a value of 1.5, "1.5"
	/// matches and "abc" does not.
	/// </summary>
	public bool Matches(string text)
	{
		if (!this.floatValue.HasValue)
		{
			return false;
		}
		bool result;
		try
		{
			float parsed = float.Parse(text, CultureInfo.InvariantCulture);
			result = parsed.Equals(this.floatValue.Value);
		}
		catch (Exception)
		{
			result = false;
		}
		return result;
	}

	private float? floatValue;
}
